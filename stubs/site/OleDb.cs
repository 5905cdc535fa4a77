// 替身: 代替 System.Data.OleDb 的 Jet "Excel 8.0" 读取 (Mono 上 OleDb 没有实现, Linux 上也没有 Jet).
// 只有 product_import.Importproduct (src/talrafen/office/product_import.cs) 用到的成员: 连接串的 Data Source 指定 .xls 文件,
// SELECT 中的 [名称$] 指定工作表; 用 NPOI 读取, 第一行为列名 (与 Jet 的 HDR=Yes 一样), 其余行为数据.
// 编译进网站程序集, 源代码中的类型优先于 Mono 的 System.Data (警告 CS0436 已屏蔽).
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public OleDbConnection(string connectionString) { }
        public void Open() { }
        public void Close() { }
    }

    public class OleDbDataAdapter
    {
        private string sql;
        private string connstr;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            sql = selectCommandText;
            connstr = selectConnectionString;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            string path = Regex.Match(connstr, "Data Source=([^;]*)").Groups[1].Value;
            string sheetname = Regex.Match(sql, @"\[(.*)\$\]").Groups[1].Value;
            ISheet sheet;
            using (FileStream fs = File.OpenRead(path))
            {
                sheet = new HSSFWorkbook(fs).GetSheet(sheetname);
            }
            DataTable table = dataSet.Tables.Add(srcTable);
            IRow head = sheet.GetRow(0);
            for (int i = 0; head != null && i < head.LastCellNum; i++)
            {
                string name = head.GetCell(i) == null ? "" : head.GetCell(i).ToString();
                table.Columns.Add(name == "" || table.Columns.Contains(name) ? "F" + (i + 1) : name);
            }
            for (int r = 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                DataRow dr = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    if (row.GetCell(i) != null) dr[i] = row.GetCell(i).ToString();
                }
                table.Rows.Add(dr);
            }
            return table.Rows.Count;
        }
    }
}
