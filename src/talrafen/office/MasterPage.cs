/*
 * Reads the version and company name from the first row of the config table and joins them into
 * one comma-separated string, returning an empty string if anything throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    /// <summary>
    /// 首页模板类
    /// </summary>
    public class MasterPage
    {
        /// <summary>
        /// 执行首页操作
        /// </summary>
        public static string Getconfig(string connStr)
        {
            try
            {
                string config = "";
                string strSql = "select version,companyname from config";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strSql);
                // When the DataSet is null the result stays empty with no comma; if the table has
                // no rows, Rows[0] throws and the catch returns an empty string, while version 2.0
                // and name Shop give "2.0,Shop".
                if (ds != null)
                {
                    config += ds.Tables[0].Rows[0]["version"] == null ? "" : ds.Tables[0].Rows[0]["version"].ToString();
                    config += ",";
                    config += ds.Tables[0].Rows[0]["companyname"] == null ? "" : ds.Tables[0].Rows[0]["companyname"].ToString();
                }
                return config;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
