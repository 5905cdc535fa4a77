using System;
using System.Data.SqlClient;

namespace zenvinor
{
    public class sqlconn
    {
        /// <summary>
        /// 获取连接
        /// </summary>
        /// <param name="connStr">连接字符串</param>
        /// <returns></returns>
        public static SqlConnection Sqlconnect(string connStr)
        {
            try
            {
                if (!string.IsNullOrEmpty(connStr))
                {
                    return new SqlConnection(connStr);
                }
                return null;
            }
            catch(Exception)
            {
                return null;
            }
        }
    }
}
