/*
 * Reads and updates mail templates in mail_model, keyed by typeid. Getmailmodel flattens one
 * template into a caret-separated string, and Updatemailmodel writes a positional array back. Both
 * catch any exception and return the empty result or false.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using zenvinor;
using System.Net.NetworkInformation;
using Microsoft.Office.Interop.Excel;

namespace talrafen.office
{
    public class mail_template
    {
        /// <summary>
        /// Returns subject^mail_type^content^typeid. "^^^" has the same layout with four empty
        /// fields and is returned for a non-numeric typeid, no matching row or any exception. Only
        /// the first matching row is used.
        /// </summary>
        public static string Getmailmodel(string connStr, string typeid)
        {
            try
            {
                string result = "^^^";
                int id;
                if (!int.TryParse(typeid, out id))
                {
                    return result;
                }
                string sql = "select subject,mail_type,content from mail_model where typeid=" + id;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    result = "";
                    result += ds.Tables[0].Rows[0]["subject"] == null ? "" : ds.Tables[0].Rows[0]["subject"].ToString();
                    result += "^";
                    result += ds.Tables[0].Rows[0]["mail_type"] == null ? "" : ds.Tables[0].Rows[0]["mail_type"].ToString();
                    result += "^";
                    result += ds.Tables[0].Rows[0]["content"] == null ? "" : ds.Tables[0].Rows[0]["content"].ToString();
                    result += "^";
                    // The last field is typeid exactly as received, not the parsed id.
                    result += typeid;
                }
                return result;
            }
            catch (Exception)
            {
                return "^^^";
            }
        }

        /// <summary>
        /// items: 0 subject, 1 mail type (blank means 1), 2 content, 3 typeid (blank means -1).
        /// Zero affected rows, such as for an unknown typeid, returns false.
        /// </summary>
        public static bool Updatemailmodel(string connStr, string[] items)
        {
            try
            {
                string sql = "update mail_model set subject=@subject,mail_type=@mail_type,content=@content where typeid=@typeid";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@subject", SqlDbType.VarChar),
                new SqlParameter("@mail_type", SqlDbType.Int),
			    new SqlParameter("@content", SqlDbType.Text),
                new SqlParameter("@typeid", SqlDbType.Int)};
                param[0].Value = items[0];
                param[1].Value = items[1] == "" ? 1 : Convert.ToInt32(items[1]);
                param[2].Value = items[2];
                param[3].Value = items[3] == "" ? -1 : Convert.ToInt32(items[3]);

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
