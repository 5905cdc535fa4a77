/*
 * Lists and counts rows of the download table for a paged listing. Downloadlist pages the IDs
 * newest first through common.GetPagedIds, then loads the matching descriptions in one language in
 * a single query. Downloadcount counts every download row regardless of language. Both swallow
 * exceptions, returning null or "0".
 */
using System;
using System.Data;
using System.Collections;

using System.Data.SqlClient;

using talrafen;
namespace talrafen
{
    public class download
    {
        /// <summary>
        /// Each entry is one caret-joined string id^title^summary. For example, id 12, title
        /// "Manual" and summary "PDF" give "12^Manual^PDF", so callers split on '^' to recover the
        /// three fields.
        /// </summary>
        public static ArrayList Downloadlist(string connStr, string languageid, int size, int page)
        {
            try
            {
                ArrayList lists = new ArrayList();
                string strTxt = "";
                string strIds = common.GetPagedIds(connStr, "select ID from download order by updatatime desc", "ID", size, page);
                // Convert.ToInt32 makes a non-numeric languageid throw, which the catch turns into
                // a null list.
                string strSql = "select downloadid,title,summary from download_desc where downloadid in (" + strIds + ") and languageid=" + Convert.ToInt32(languageid);
                DataSet ds = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        strTxt = "";
                        string strId = ds.Tables[0].Rows[i]["downloadid"] == null ? "0" : ds.Tables[0].Rows[i]["downloadid"].ToString();
                        string strTitle = ds.Tables[0].Rows[i]["title"] == null ? "" : ds.Tables[0].Rows[i]["title"].ToString();
                        strTxt = strTxt + strId +"^"+strTitle + "^";
                        strTxt += ds.Tables[0].Rows[i]["summary"] == null ? "" : ds.Tables[0].Rows[i]["summary"].ToString();
                        lists.Add(strTxt);
                    }
                }
                return lists;
            }
            catch (Exception ex) { return null; }
            finally { }
        }

        public static string Downloadcount(string connStr)
        {
            try
            {
                string strSql = "select count(*) from download";
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                return o == null ? "0" : o.ToString();
            }
            catch (Exception ex) { return "0"; }
            finally { }
        }
    }
}
