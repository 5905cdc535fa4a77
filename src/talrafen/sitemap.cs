/*
 * Builds a two-level nested HTML list of active categories for a sitemap. Top-level categories
 * with parentid 0 are read first, and then a second pair of queries fetches the active children of
 * each one, so the number of round trips grows with the number of top-level categories. Both
 * levels link to Category-<id>-1.html and show HTML-encoded names in the requested language,
 * sorted by ordernumber ascending.
 */
using System;
using System.Linq;
using System.Data;
using zenvinor;
using System.Net;

namespace talrafen
{
    public class sitemap
    {
        /// <summary>
        /// 获取分类列表,输出分类列表的完整元素，公用功能调用
        /// </summary>
        /// <param name="languageid"></param>
        /// <returns></returns>
        public static string Categorylist(string connStr, string languageid)
        {
            try
            {
                string result = "";
                // Only active root categories (state 1) are taken, and their IDs feed the IN list
                // below.
                string sqlstr = "select ID from category where parentid=0 and state=1";
                string ids = common.GetIds(connStr, sqlstr);
                sqlstr = "select categoryid,name from category_desc where languageid=" + Convert.ToInt32(languageid) + " and categoryid in (" + ids + ") order by ordernumber asc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    result += "<ul>";//栏目
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        result += "<li><a href='Category-";
                        result += ds.Tables[0].Rows[i]["categoryid"] == null ? "-1" : ds.Tables[0].Rows[i]["categoryid"].ToString();
                        result += "-1.html'>";
                        result += ds.Tables[0].Rows[i]["name"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["name"].ToString());
                        result += "</a>";

                        // sqlstr and ids are reused here, because the outer rows are already held
                        // in ds; categories below the second level are never read.
                        sqlstr = "select ID from category where state=1 and parentid=";
                        sqlstr += ds.Tables[0].Rows[i]["categoryid"] == null ? "-1" : ds.Tables[0].Rows[i]["categoryid"].ToString();
                        ids = common.GetIds(connStr, sqlstr);
                        sqlstr = "select categoryid,name from category_desc where languageid=" + Convert.ToInt32(languageid) + " and categoryid in (" + ids + ") order by ordernumber asc";
                        DataSet ds1 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                        // Each parent li gets a nested ul whenever ds1 is non-null, even an empty
                        // one; e.g. root 3 with no children gives <li><a
                        // href='Category-3-1.html'>Name</a><ul></ul></li>.
                        if (ds1 != null)
                        {
                            result += "<ul>";
                            for (int k = 0; k < ds1.Tables[0].Rows.Count; k++)
                            {
                                result += "<li><a href='Category-";
                                result += ds1.Tables[0].Rows[k]["categoryid"] == null ? "-1" : ds1.Tables[0].Rows[k]["categoryid"].ToString();
                                result += "-1.html'>";
                                result += ds1.Tables[0].Rows[k]["name"] == null ? "" : WebUtility.HtmlEncode(ds1.Tables[0].Rows[k]["name"].ToString());
                                result += "</a></li>";
                            }
                            result += "</ul>";
                        }
                        result += "</li>";
                    }
                    result += "</ul>";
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
