/*
 * Builds a page of news items for one language and returns the total news count for paging.
 * Newslist first asks the paging helper for the IDs on the requested page. It then loads the
 * titles and summaries for those IDs and returns each item as "newsid^title^summary". Newscount
 * counts every row in news so a caller can work out the number of pages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen
{
    /// <summary>
    /// news 的摘要说明
    /// </summary>
    public class news
    {
        //新闻列表
        public static System.Collections.ArrayList Newslist(string connStr, string languageid, int size, int page)
        {
            try
            {
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string get_item = "^^";
                string sqlstr = "select ID from news order by updatatime desc";
                // The page of IDs is chosen over all news, ordered newest updatatime first, before
                // any language filter is applied. A page can therefore hold fewer items than size
                // when some news have no text in the requested language.
                string newsids = common.GetPagedIds(connStr, sqlstr, "ID", size,page);

                // The page IDs go straight into the IN list. The correlated subquery sorts by the
                // parent news row's updatatime, so the output keeps the same newest-first order as
                // the paging query.
                sqlstr = "select newsid,title,summary from news_desc where newsid in (" + newsids + ") and languageid=" + int.Parse(languageid).ToString() + " order by (select updatatime from news where [ID]=news_desc.newsid) desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // When ds is non-null but has no rows, an empty list is returned. An exception,
                // including a non-numeric languageid, returns null.
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        get_item = "";
                        string title = ds.Tables[0].Rows[i]["title"] == null ? "" : ds.Tables[0].Rows[i]["title"].ToString();
                        string newsid = ds.Tables[0].Rows[i]["newsid"] == null ? "" : ds.Tables[0].Rows[i]["newsid"].ToString();
                        // A database NULL title or newsid becomes "" through DBNull.ToString().
                        // Each entry keeps exactly three fields, as in "15^Title^Summary".
                        get_item += newsid + "^" + title;
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["summary"] == null ? "" : ds.Tables[0].Rows[i]["summary"].ToString();
                        list.Add(get_item);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        //获取新闻总数
        public static string Newscount(string connStr)
        {
            try
            {
                string sqlstr = "select count(*) from news";
                object itemnumObject = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                // The count covers all news in every language. A null result or any exception
                // yields the string "0", so the caller can always parse it as a number.
                return itemnumObject == null ? "0" : itemnumObject.ToString();
            }
            catch (Exception ex)
            {
                return "0";
            }
        }
    }
}
