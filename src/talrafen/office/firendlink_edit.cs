/*
 * Loads, inserts and updates entries in the friendlylink table. The insert and update methods take
 * the same items array layout: name, url, logo and ordernumber at indices 0 to 3. They bind these
 * values as SQL parameters, stamp updatatime with the current server time, and report success as
 * at least one affected row. Every method turns an exception into a null or false result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{

    /// <summary>
    /// firendlink_edit 的摘要说明
    /// </summary>
    public class firendlink_edit
    {
        //获取友情链接(单个)
        public static DataTable Getfriendlink(string connStr, string friendlinkid)
        {
            try
            {
                // The id is parsed to an int before it is concatenated. A blank or non-numeric id
                // throws, and the catch returns null.
                string sqlstr = "select * from friendlylink where [ID]=" + int.Parse(friendlinkid).ToString();
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    // The table is returned even if it has zero rows, so callers must check
                    // Rows.Count before reading row 0.
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        //插入友情链接信息
        public static bool Insertfriendlink(string connStr, string[] items)
        {
            try
            {
                string sqlstr = "insert into friendlylink (name,url,logo,ordernumber,updatatime) values (@name,@url,@logo,@ordernumber,@updatatime)";
                SqlParameter[] sqlParameter = new SqlParameter[5];
                sqlParameter[0] = new SqlParameter("@name", SqlDbType.VarChar);
                sqlParameter[0].Value = items[0];
                sqlParameter[1] = new SqlParameter("@url", SqlDbType.VarChar);
                sqlParameter[1].Value = items[1];
                sqlParameter[2] = new SqlParameter("@logo", SqlDbType.VarChar);
                sqlParameter[2].Value = items[2];
                sqlParameter[3] = new SqlParameter("@ordernumber", SqlDbType.Int);
                // A blank ordernumber defaults to 99. Text that is not a number makes
                // Convert.ToInt32 throw, so the method returns false and inserts nothing.
                sqlParameter[3].Value = (items[3] == "" ? 99 : Convert.ToInt32(items[3]));
                sqlParameter[4] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                sqlParameter[4].Value = System.DateTime.Now;
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, sqlParameter);
                // The insert counts as successful only if at least one row was affected. The same
                // applies to the update below.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //更新友情链接信息
        public static bool Updatefriendlink(string connStr, string[] items, string friendlinkid)
        {
            try
            {
                string sqlstr = "update friendlylink set name=@name,url=@url,logo=@logo,ordernumber=@ordernumber,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] sqlParameter = new SqlParameter[6];
                sqlParameter[0] = new SqlParameter("@name", SqlDbType.VarChar);
                sqlParameter[0].Value = items[0];
                sqlParameter[1] = new SqlParameter("@url", SqlDbType.VarChar);
                sqlParameter[1].Value = items[1];
                sqlParameter[2] = new SqlParameter("@logo", SqlDbType.VarChar);
                sqlParameter[2].Value = items[2];
                sqlParameter[3] = new SqlParameter("@ordernumber", SqlDbType.Int);
                // The ordernumber default is the same as in Insertfriendlink, so a blank field
                // gives 99 here too.
                sqlParameter[3].Value = (items[3] == "" ? 99 : Convert.ToInt32(items[3]));
                sqlParameter[4] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                sqlParameter[4].Value = System.DateTime.Now;
                sqlParameter[5] = new SqlParameter("@ID", SqlDbType.Int);
                // A blank id becomes -1 rather than throwing. The update then affects only a row
                // whose ID is -1, and otherwise returns false because zero rows changed.
                sqlParameter[5].Value = (friendlinkid == "" ? -1 : Convert.ToInt32(friendlinkid));
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, sqlParameter);
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
