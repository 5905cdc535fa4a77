// 设计器字段: 页面标记中 runat="server" 的控件 (标记中的 ID 与字段名相同)

public partial class office_product
{
    protected System.Web.UI.WebControls.HyperLink pagefirst;
    protected System.Web.UI.WebControls.HyperLink pageback;
    protected System.Web.UI.WebControls.HyperLink pagenext;
    protected System.Web.UI.WebControls.HyperLink pagelast;
    protected System.Web.UI.WebControls.HyperLink pagefirst_2;
    protected System.Web.UI.WebControls.HyperLink pageback_2;
    protected System.Web.UI.WebControls.HyperLink pagenext_2;
    protected System.Web.UI.WebControls.HyperLink pagelast_2;
}
