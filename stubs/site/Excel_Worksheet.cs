// 替身: 代替 Office 主互操作程序集 Microsoft.Office.Interop.Excel (本机没有 Excel/COM).
// 只有 _Worksheet.Name: product_import.cs 中的强制转换和 mail_template.cs 的 using 用到它;
// ExcelClass.CurrentSheet 返回实现它的对象 (NPOI 工作表).
namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; set; }
    }
}
