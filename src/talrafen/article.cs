/*
 * Builds the text for a page showing one news item in a chosen language, plus a breadcrumb segment
 * for a column category. Newsarticle reads the item's text from news_desc and its picture from
 * news, joins them with '^', then adds HTML links to other recent items in the same language.
 * Navigation looks up a category name. Each query opens its own connection through
 * sqlconn.Sqlconnect and runs through sqlcomm. Any exception turns into a fixed empty default
 * string.
 */
using System;
using System.Linq;
using System.Data;
using zenvinor;
using System.Net;

namespace talrafen
{
    public class article
    {
        /// <summary>
        /// 获取新闻信息，输出格式为“新闻标题^发布时间^图片^新闻内容^首页显示的最近新闻标题(<li></li>)”
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="id"></param>
        /// <param name="count">首页显示的最近新闻的数量</param>
        /// <returns></returns>
        public static string Newsarticle(string connStr, string languageid, string id, string count)
        {
            //信息详细内容
            try
            {
                // Four separators for five empty fields. This is returned unchanged when the
                // detail query gives no DataSet, so a caller splitting on '^' still gets five
                // parts.
                string result = "^^^^";
                // languageid and id pass through Convert.ToInt32 before going into the SQL text,
                // so a non-numeric string throws FormatException and ends in the catch below.
                string sqlstr = "select * from news_desc where languageid=" + Convert.ToInt32(languageid) + " and newsid=" + Convert.ToInt32(id);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                sqlstr = "select picture from news where [ID]=" + Convert.ToInt32(id);
                // The picture comes from the news table keyed by [ID], while the text comes from
                // news_desc keyed by newsid; both use the same id value.
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    result = "";
                    // Only the first row is read, and with no matching row Rows[0] throws, which
                    // leads to the empty default. A database NULL arrives as DBNull, and its
                    // ToString is empty.
                    result += ds.Tables[0].Rows[0]["title"] == null ? "" : ds.Tables[0].Rows[0]["title"].ToString();
                    result += "^";
                    result += ds.Tables[0].Rows[0]["updatatime"] == null ? "" : ds.Tables[0].Rows[0]["updatatime"].ToString();
                    result += "^";
                    result += obj == null ? "" : obj.ToString();
                    result += "^";
                    result += ds.Tables[0].Rows[0]["description"] == null ? "" : ds.Tables[0].Rows[0]["description"].ToString();
                    result += "^";

                    // Skips the current item and takes the newest count items in the same
                    // language. For example, count "5" and id "12" give "select top 5 ... where
                    // newsid!=12 ... order by updatatime desc".
                    sqlstr = "select top " + Convert.ToInt32(count) + " newsid,title from news_desc where newsid!=" + Convert.ToInt32(id) + " and languageid=" + Convert.ToInt32(languageid) + " order by updatatime desc";
                    DataSet ds1 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                    if (ds1 != null)
                    {
                        for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                        {
                            result += "<li>";
                            // The title is HTML-encoded once and used both in the title attribute
                            // and as the link text.
                            string title = ds1.Tables[0].Rows[i]["title"] == null ? "" : WebUtility.HtmlEncode(ds1.Tables[0].Rows[i]["title"].ToString());
                            // Links follow the pattern News-{newsid}.html, so newsid 7 gives
                            // News-7.html.
                            result += "<a href='News-";
                            result += ds1.Tables[0].Rows[i]["newsid"] == null ? "" : ds1.Tables[0].Rows[i]["newsid"].ToString();
                            result += ".html' title='" + title + "'>";
                            result += title;
                            result += "</a></li>";
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // Any failure, such as a parse error, a missing row or a failed query, gives the
                // same five-field empty string.
                return "^^^^";
            }
        }
        /// <summary>
        /// 获取导航
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="id">栏目id</param>
        /// <returns></returns>

        public static string Navigation(string connStr, string languageid, string id)
        {
            try
            {
                string result = "";
                // On a match the result is " &gt;" plus the encoded category name, for example "
                // &gt;Products". When nothing matches or the call fails, the result is "".
                string sqlstr = "select name from columncategory_desc where languageid=" + Convert.ToInt32(languageid) + " and columncategoryid=" + Convert.ToInt32(id);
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
