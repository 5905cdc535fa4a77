/*
 * Gives the detail string and breadcrumb segment for one downloadable item in one language.
 * Downloadinfmation joins title, update time, file path and description with '^', taking the text
 * from download_desc and the path from the download table. Navigation returns the item's own title
 * as an HTML-encoded segment prefixed with " &gt;". Both catch every exception and fall back to an
 * empty default.
 */
using System;
using System.Linq;
using System.Data;
using zenvinor;
using System.Net;

namespace talrafen
{
    public class download_inf
    {
        /// <summary>
        /// 获取下载详细信息（title,updatatime,filepath,description）
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string Downloadinfmation(string connStr, string languageid, string id)
        {
            try
            {
                // Three separators for four empty fields. This is returned when no DataSet comes
                // back or anything throws.
                string result = "^^^";
                // A non-numeric languageid or id makes Convert.ToInt32 throw, which ends in the
                // catch.
                string sqlstr = "select * from download_desc where languageid=" + Convert.ToInt32(languageid) + " and downloadid=" + Convert.ToInt32(id);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    result = "";
                    // Only Rows[0] is used, so a missing description row throws and the result
                    // falls back to "^^^".
                    result += ds.Tables[0].Rows[0]["title"] == null ? "" : ds.Tables[0].Rows[0]["title"].ToString();
                    result += "^";
                    result += ds.Tables[0].Rows[0]["updatatime"] == null ? "" : ds.Tables[0].Rows[0]["updatatime"].ToString();
                    result += "^";
                    // The file path is read from download by [ID], using the same id as downloadid
                    // in download_desc. It is fetched only after the description row has been
                    // found.
                    sqlstr = "select filepath from download where [ID]=" + Convert.ToInt32(id);
                    object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                    result += obj == null ? "" : obj.ToString();
                    result += "^";
                    // The string ends with the description and no trailing '^', unlike the news
                    // detail string.
                    result += ds.Tables[0].Rows[0]["description"] == null ? "" : ds.Tables[0].Rows[0]["description"].ToString();
                }
                return result;
            }
            catch (Exception)
            {
                return "^^^";
            }
        }

        /// <summary>
        /// 获取导航
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string Navigation(string connStr, string languageid, string id)
        {
            try
            {
                string result = "";
                // Unlike the news breadcrumb, this uses the item's own title, not a category name,
                // for example " &gt;Manual". It returns "" when there is no match or on error.
                string sqlstr = "select title from download_desc where languageid=" + Convert.ToInt32(languageid) + " and downloadid=" + Convert.ToInt32(id);
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                if (obj != null)
                {
                    result += " &gt;";
                    result += WebUtility.HtmlEncode(obj.ToString());
                }
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
