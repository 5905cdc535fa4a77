/*
 * Supports a SQL Server backup page. One method lists user tables as preselected HTML options, and
 * the other issues a backup database command to a disk path.
 */
using System;
using System.Data;





namespace talrafen.office
{
    /// <summary>
    /// 数据库备份
    /// </summary>
    public class database_backup
    {
        /// <summary>
        /// 获取数据表
        /// </summary>
        public static string Getdatatable(string connStr)
        {
            try
            {
                string options = "";
                // SysObjects rows with XType 'U' are user tables, sorted here by name.
                string commandstr = "SELECT Name FROM SysObjects Where XType='U' ORDER BY Name";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string tablename = (dataset.Tables[0].Rows[i]["Name"] == null) ? "" : dataset.Tables[0].Rows[i]["Name"].ToString();
                        // Every option is marked selected, so all tables start out chosen in the
                        // list.
                        options += "<option value='" + tablename + "' selected='selected'>" + tablename + "</option>";
                    }
                }
                return options;
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 数据库备份
        /// </summary>
        public static bool Backupdatabase(string connStr, string path, string database)
        {
            try
            {
                // A closing bracket in the database name is doubled so it stays inside the
                // bracketed identifier, and a single quote in the path is doubled so it stays
                // inside the string literal. Null arguments become empty strings.
                string commandstr = "backup database [" + (database ?? "").Replace("]", "]]") + "] to disk='" + (path ?? "").Replace("'", "''") + "'";
                //ExBackup 出错时返回0 (成功时 ExecuteNonQuery 返回 -1)
                return zenvinor.sqlcomm.ExBackup(zenvinor.sqlconn.Sqlconnect(connStr), commandstr) != 0;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
