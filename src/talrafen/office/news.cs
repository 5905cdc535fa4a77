/*
 * Builds the admin news list as HTML table rows, counts news titles per language, and deletes
 * selected news items. Getnews resolves the language, gathers news IDs ordered by update time,
 * fetches that language's titles for one page and renders each as a row with a checkbox, a public
 * page link, the update time, and edit and delete links. Newscount applies the same language and
 * search filter to return a count. Deletenews removes description rows and then news rows for a
 * comma-separated ID list. Failures give an empty string, "0" or false.
 */
using System;
using zenvinor;
using System.Data;
using System.Data.SqlClient;
using System.Net;
namespace talrafen.office
{
    public class news
    {
        /// <summary>
        /// Passing the literal string "null" turns the search off, while a null reference still
        /// adds the filter with an empty pattern, like '%%'. size and page go straight to Pageing.
        /// </summary>
        public static string Getnews(string connStr, string language, string searchtxt, int size, int page)
        {
            try
            {
                string returnValue = "";
                string languageid = common.GetLanguageId(connStr, language);
                string sql = "select ID from news order by updatatime desc";
                // The result is spliced into the IN clause below, so it has to be in SQL list
                // form.
                string ids = common.GetIds(connStr, sql);
                string languagedir = "";
                // The default language links to pages at the site root; any other language gets
                // its directory and a slash, so newsid 5 under directory X links to
                // ../X/News-5.html.
                if (common.Checkdefultlanguage(connStr, languageid))
                {
                    languagedir = "";
                }
                else
                {
                    languagedir = common.GetLnaguageDir(connStr, languageid) + "/";
                }
                sql = "select newsid,title,updatatime from news_desc where languageid=" + languageid + " and  newsid in (" + ids + ")";
                if (searchtxt != "null")
                {
                    // Doubling single quotes keeps the literal intact, so O'Brien is sent as
                    // O''Brien.
                    sql = sql + " and title like '%" + (searchtxt == null ? "" : searchtxt.Replace("'", "''")) + "%'";
                }
                DataSet ds = sqlcomm.Pageing(sqlconn.Sqlconnect(connStr), sql, size, page);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // A missing newsid falls back to "0" for the checkbox value and links.
                        string newsid = ds.Tables[0].Rows[i]["newsid"] == null ? "0" : ds.Tables[0].Rows[i]["newsid"].ToString();
                        returnValue = returnValue + "<tr style='line-height:27px;' " + "onmouseover=\"overbgcolor('content_2_1')\" onmouseout=\"outbgcolor('content_2_1')\"" + ">";
                        returnValue = returnValue + "<td align='center' nowrap width='5%'> ";
                        returnValue = returnValue + "<input type='checkbox' name='content[]' value='" + newsid + "' id='content_2_1' />";
                        returnValue = returnValue + "</td><td align='left' width='50%'>";
                        returnValue = returnValue + "<a href='../" + languagedir + "News-" + newsid + ".html' target='_blank'>";
                        // The title is HTML-encoded before it is written into the anchor.
                        returnValue = returnValue + (ds.Tables[0].Rows[i]["title"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["title"].ToString()));
                        returnValue = returnValue + "</a></td><td align='center' width='20%'>";
                        returnValue = returnValue + (ds.Tables[0].Rows[i]["updatatime"] == null ? "" : ds.Tables[0].Rows[i]["updatatime"].ToString());
                        returnValue = returnValue + "</td><td align='center' width='10%'>";
                        returnValue = returnValue + "<a href='news_edit.aspx?action=edit&content_id=" + newsid + "' title='编辑'><img src='images/blue/edit.gif' border='0' /></a>&nbsp;";
                        returnValue = returnValue + "<a href='news.aspx?action=del&content_id=" + newsid + "' onClick=\"return window.confirm('确定删除该信息?');\" title='删除'><img src='images/blue/delete.gif' border='0' /></a>";
                        returnValue = returnValue + "</td></tr>";
                    }
                }
                return returnValue;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// 获取某语言新闻数量 (与 Getnews 同样按语言目录和搜索词, searchtxt 为 "null" 时不搜索)
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string Newscount(string connStr, string language, string searchtxt)
        {
            try
            {
                // @title is always in the parameter array, even when the SQL has no title filter.
                string sql = "select count(ID) from news_desc where languageid=@languageid" + (searchtxt != "null" ? " and title like @title" : "");
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@languageid", SqlDbType.Int);
                // A non-numeric language ID throws here, and the catch returns "0".
                param[0].Value = Convert.ToInt32(common.GetLanguageId(connStr, language));
                param[1] = new SqlParameter("@title", SqlDbType.VarChar);
                param[1].Value = "%" + searchtxt + "%";
                object result = zenvinor.sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql, param);
                return result == null ? "0" : result.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }
        /// <summary>
        /// 删除选中新闻
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="newsids"></param>
        /// <returns></returns>
        public static bool Deletenews(string connStr, string newsids)
        {
            try
            {
                // Every piece must parse as an int before anything is deleted: "3,7" passes, while
                // "3,x" or "3,,7" returns false.
                string[] idlist = newsids.Split(',');
                for (int k = 0; k < idlist.Length; k++)
                {
                    int id;
                    if (!int.TryParse(idlist[k], out id))
                    {
                        return false;
                    }
                }

                // Descriptions are deleted before news rows, each through its own connection call.
                string sql = "delete from news_desc where newsid in (" + newsids + ")";
                int result1 = zenvinor.sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql);
                sql = "delete from news where [ID] in (" + newsids + ")";
                int result2 = zenvinor.sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql);

                // Both counts cover the whole list, so the result is true if at least one row went
                // from each table, even when some IDs matched nothing.
                if (result1 > 0 && result2 > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
