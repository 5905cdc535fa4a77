/*
 * Reads, inserts and updates rows of the [user] table, and checks whether a login name is still
 * free. The items array is [0] loginname, [1] realname, [2] password, [3] phone, [4] email, plus
 * [5] ip on insert only. Each method uses its own connection and maps any exception to null or
 * false.
 */
namespace talrafen.office
{
    using zenvinor;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class user_edit
    {
        /// <summary>
        /// Returns the rows matching the ID. It returns null when the DataSet is null or when
        /// userid is not numeric.
        /// </summary>
        public static DataTable Getuser(string connStr, string userid)
        {
            try
            {
                string sql = "select * from [user] where [ID]=" + Convert.ToInt32(userid);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Needs at least six items; ip is written only here, never by Updateuser.
        /// </summary>
        public static bool Insertuser(string connStr, string[] items)
        {
            try
            {
                string sql = "insert into [user] (loginname,realname,password,phone,email,ip,updatatime) values (@loginname,@realname,@password,@phone,@email,@ip,@updatatime)";
                SqlParameter[] param = new SqlParameter[7];
                param[0] = new SqlParameter("@loginname", SqlDbType.VarChar);
                param[0].Value = items[0];
                param[1] = new SqlParameter("@realname", SqlDbType.VarChar);
                param[1].Value = items[1];
                param[2] = new SqlParameter("@password", SqlDbType.VarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@phone", SqlDbType.VarChar);
                param[3].Value = items[3];
                param[4] = new SqlParameter("@email", SqlDbType.VarChar);
                param[4].Value = items[4];
                param[5] = new SqlParameter("@ip", SqlDbType.VarChar);
                param[5].Value = items[5];
                param[6] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[6].Value = DateTime.Now;
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rewrites all five fields, including password, from items. A caller that keeps the old
        /// password must therefore pass it in again. An empty userid becomes -1, which updates
        /// nothing unless a row has that ID.
        /// </summary>
        public static bool Updateuser(string connStr, string[] items, string userid)
        {
            try
            {
                string sql = "update [user] set loginname=@loginname,realname=@realname,password=@password,phone=@phone,email=@email,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[7];
                param[0] = new SqlParameter("@loginname", SqlDbType.VarChar);
                param[0].Value = items[0];
                param[1] = new SqlParameter("@realname", SqlDbType.VarChar);
                param[1].Value = items[1];
                param[2] = new SqlParameter("@password", SqlDbType.VarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@phone", SqlDbType.VarChar);
                param[3].Value = items[3];
                param[4] = new SqlParameter("@email", SqlDbType.VarChar);
                param[4].Value = items[4];
                param[5] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[5].Value = DateTime.Now;
                param[6] = new SqlParameter("@ID", SqlDbType.Int);
                param[6].Value = (userid == "") ? -1 : Convert.ToInt32(userid);
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the name is free, that is, when no row has this loginname. This is the
        /// reverse sense of Checkrename. An error also returns false, which reads as "taken". A
        /// null username is searched as "".
        /// </summary>
        public static bool Checkusername(string connStr, string username)
        {
            try
            {
                string sql = "select [ID] from [user] where loginname=@loginname";
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@loginname", SqlDbType.VarChar);
                param[0].Value = username ?? "";
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql, param);
                return (obj == null);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
