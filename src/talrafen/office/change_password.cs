using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;

namespace talrafen.office
{
    public class change_password
    {
        /// <summary>
        /// 更改用户密码
        /// </summary>
        /// <param name="user_id">用户的id</param>
        /// <param name="password">新密码</param>
        /// <param name="oldpassword">旧密码</param>
        /// <returns></returns>
        public static bool Updatepassword(string connStr,string user_id,string password,string oldpassword)
        {
            try
            {
                string sql = "select * from [user] where [ID]=@ID and password=@password";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] {
                new SqlClient.SqlParameter("@ID",SqlDbType.Int),
                new SqlClient.SqlParameter("@password",SqlDbType.VarChar)
                };

                parameters[0].Value = user_id == "" ? -1 : Convert.ToInt32(user_id);
                parameters[1].Value = oldpassword;
                
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql,parameters);
                if (o == null)
                {
                    return false;
                }

                sql = "update [user] set password=@password where [ID]=@ID";
                SqlClient.SqlParameter[] parameters2 = new SqlClient.SqlParameter[] {
                    new SqlClient.SqlParameter("@password",SqlDbType.VarChar),
                    new SqlClient.SqlParameter("@ID",SqlDbType.Int)
                };

                parameters2[0].Value = password;
                parameters2[1].Value = user_id == null ? -1 : Convert.ToInt32(user_id);

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters2);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
