using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

/// <summary>
/// Excel 文件操作类 (用 NPOI 生成 Excel 97-2003 .xls, 不需要安装 Excel)
/// </summary>
public class ExcelClass
{
    private HSSFWorkbook book;
    private ISheet sheet;

    /// <summary>
    /// 当前工作表 (可转换为 Microsoft.Office.Interop.Excel._Worksheet 设置表名)
    /// </summary>
    public object CurrentSheet
    {
        get { return new Worksheet(this); }
    }

    /// <summary>
    /// 创建新的工作簿和工作表
    /// </summary>
    public void CreateExceFile()
    {
        book = new HSSFWorkbook();
        sheet = book.CreateSheet("Sheet1");
    }

    /// <summary>
    /// 设置单元格的值 (行, 列 从1开始)
    /// </summary>
    public void setValue(int rowno, int colno, string value)
    {
        IRow row = sheet.GetRow(rowno - 1) ?? sheet.CreateRow(rowno - 1);
        row.CreateCell(colno - 1).SetCellValue(value);
    }

    /// <summary>
    /// 保存为 .xls 文件
    /// </summary>
    public void SaveAs(string fileName)
    {
        using (FileStream fs = File.Create(fileName))
        {
            book.Write(fs);
        }
    }

    /// <summary>
    /// 释放工作簿
    /// </summary>
    public bool KillAllExcelApp()
    {
        book = null;
        sheet = null;
        return true;
    }

    private class Worksheet : Microsoft.Office.Interop.Excel._Worksheet
    {
        private ExcelClass excel;
        public Worksheet(ExcelClass e) { excel = e; }
        public string Name
        {
            get { return excel.sheet.SheetName; }
            set { excel.book.SetSheetName(excel.book.GetSheetIndex(excel.sheet), value); }
        }
    }
}
