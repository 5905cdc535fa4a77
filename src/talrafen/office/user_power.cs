/*
 * Reads and replaces a user's entries in the user_power table, where each row holds one power
 * value for a numeric userid. Getuserpower joins the stored values into a comma-separated string.
 * Updatepower takes such a string, deletes the user's rows and inserts one row per item in a
 * single batch. Both reject a userid that does not parse as an integer and turn exceptions into ""
 * or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;//加载这个是为了使用sql连接的方法和配置参数信息
using zenvinor;

namespace talrafen.office
{
    /// <summary>
    /// 管理员权限类
    /// </summary>
    public class user_power
    {
        /// <summary>
        /// 获取用户权限
        /// </summary>
        /// <returns>权限字符</returns>
        public static string Getuserpower(string connStr,string userid)
        {
            try
            {
                int id;
                // The parsed id is not used. The check ensures userid is an integer before it is
                // placed into the SQL text.
                if (!int.TryParse(userid, out id))
                    return "";
                string powers = "";
                string strSql = "select [power] from user_power where userid=" + userid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strSql);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Rows holding 3 and 7 build "3,7,", which the final trim turns into
                        // "3,7". When no rows are found, the result is "".
                        powers += ds.Tables[0].Rows[i]["power"] == null ? "" : ds.Tables[0].Rows[i]["power"].ToString();
                        powers += ",";
                    }
                }
                // TrimEnd removes every trailing comma, including those left by empty power values
                // at the end.
                return powers.TrimEnd(new char[] { ',' });
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 修改权限
        /// </summary>
        /// <param name="connStr">数据库连接字符串</param>
        /// <param name="userid">用户id</param>
        /// <param name="powers">权限集合</param>
        /// <returns>bool</returns>
        public static bool Updatepower(string connStr, string userid, string powers)
        {
            try
            {
                int id;
                if (!int.TryParse(userid, out id))
                    return false;
                //删除旧权限和添加新权限在同一个事务中执行
                string strSql = "delete from user_power where userid=" + userid;
                // Split keeps empty items, so "" inserts one empty power and "3,,7" inserts three
                // rows.
                string[] arrpower = powers.Split(new char[] { ',' });
                for (int j = 0; j < arrpower.Length; j++)
                {
                    // Single quotes are doubled so the value stays inside the SQL string literal.
                    strSql += ";insert into user_power (userid,[power]) values (" + userid + ",'" + arrpower[j].Replace("'", "''") + "')";
                }
                int a = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strSql);
                // True only when ExNonQuery reports more than zero affected rows.
                if (a > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
