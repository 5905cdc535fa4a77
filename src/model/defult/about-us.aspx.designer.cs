// 设计器字段: 页面标记中 runat="server" 的控件 (标记中的 ID 与字段名相同)

public partial class model_defult_about_us
{
    protected ASP.model_defult_header head;
    protected ASP.model_defult_left left;
    protected ASP.model_defult_footer foot;
}
