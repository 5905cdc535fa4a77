using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;

namespace talrafen.office
{
    public class database_optimize
    {
        /// <summary>
        /// 得到所有的数据库表
        /// </summary>
        /// <returns></returns>
        public static string Getdatatable(string connStr)
        {
            try
            {
                string str = "";
                string sql = "SELECT Name FROM SysObjects Where XType='U' ORDER BY Name";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr),sql);
                
                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string tablename = dataset.Tables[0].Rows[i]["Name"] == null ? "" : dataset.Tables[0].Rows[i]["Name"].ToString();
                        str+="<option value='"+tablename+"' selected='selected'>"+tablename+"</option>";
                    }
                }

                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
