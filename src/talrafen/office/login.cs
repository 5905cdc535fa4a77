using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;
using OleDb = System.Data.OleDb;

namespace talrafen.office
{
    public class login
    {
        /// <summary>
        /// 检测用户是否存在
        /// </summary>
        /// <param name="connStr">数据库连接字符串</param>
        /// <param name="name">用户名</param>
        /// <param name="pwd">密码</param>
        /// <returns></returns>
        public static string Checkuser(string connStr, string name, string pwd)
        {
            try
            {
                string sql = "select ID from [user] where loginname=@loginname and password=@password";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] 
                {
                    new SqlClient.SqlParameter("@loginname",SqlDbType.VarChar),
                    new SqlClient.SqlParameter("@password",SqlDbType.VarChar)
                };
                parameters[0].Value = name;
                parameters[1].Value = pwd;

                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 更新用户的登录时间
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static bool ChangeLogintime(string connStr,string userid)
        {
            try
            {
                string sql = "update [user] set lastlogintime='" + DateTime.Now.ToString() + "' where [ID]=" + Convert.ToInt32(userid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 取回密码检查用户存
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="username"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public static string CheckEmail(string connStr, string username, string email)
        {
            try
            {
                string sql = "select password from [user] where loginname=@loginname and email=@email";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] {
                    new SqlClient.SqlParameter("@loginname",SqlDbType.VarChar),
                    new SqlClient.SqlParameter("@email",SqlDbType.VarChar)
                };
                parameters[0].Value = username;
                parameters[1].Value = email;

                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return o != null ? o.ToString() : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取得服务器的邮箱地址 邮箱主机 邮箱密码
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string GetServerEmail(string connStr)
        {
            try
            {
                string str = "";
                string sql = "select smtp_email,smtp_host,smtp_password from config";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                if (dataset != null && dataset.Tables[0].Rows.Count > 0)
                {
                    str += dataset.Tables[0].Rows[0]["smtp_email"] == null ? "" : dataset.Tables[0].Rows[0]["smtp_email"].ToString();
                    str += ",";
                    str += dataset.Tables[0].Rows[0]["smtp_host"] == null ? "" : dataset.Tables[0].Rows[0]["smtp_host"].ToString();
                    str += ",";
                    str += dataset.Tables[0].Rows[0]["smtp_password"] == null ? "" : dataset.Tables[0].Rows[0]["smtp_password"].ToString();
                }
                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取得服务器的邮箱模版
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="typeid"></param>
        /// <returns></returns>
        public static string Getmailmodel(string connStr, string typeid)
        {
            try
            {
                string sql = "select content from mail_model where typeid="+Convert.ToInt32(typeid);
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
