/*
 * Searches products for the public site. Searchproducts returns one page of matches and
 * Productcount returns the total for the same filter. A product matches when it has isshow=1 and a
 * product_desc name in the chosen language that contains the search text, optionally limited to a
 * category and its direct children. Each page item is one string, productid^name^image^summary,
 * and the image falls back to a placeholder.
 */
using System.Collections;

namespace talrafen
{
    using zenvinor;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class search
    {
        /// <summary>
        /// The category is normalised through int, then widened to itself plus its direct children
        /// only, one level deep. For example, category 3 with children 8 and 9 gives "3,8,9", while
        /// category "0" turns the category filter off. Returns null on any error, unlike
        /// Productcount, which returns "0".
        /// </summary>
        public static System.Collections.ArrayList Searchproducts(string connStr, string languageid, string searchStr, string category, int size, int page)
        {
            System.Collections.ArrayList str;
            try
            {
                str = new System.Collections.ArrayList();
                string item = "";
                category = Convert.ToInt32(category).ToString();
                String sql = "select ID from category where parentid=" + category;
                string ids = common.GetIds(connStr, sql);
                if (ids == "")
                {
                    ids = category;
                }
                else
                {
                    ids = category + "," + ids;
                }
                // Single quotes are doubled so the text stays inside the SQL literal, for example
                // O'Neil becomes O''Neil. The characters % and _ typed by the user still act as
                // LIKE wildcards.
                sql = "select [ID] from product where isshow=1 and [ID] in (select productid from product_desc where languageid=" + Convert.ToInt32(languageid) + " and [name] like '%" + (searchStr ?? "").Replace("'", "''") + "%') ";
                if (category != "0")
                {
                    sql = sql + "and categoryid in (" + ids + ")";
                }
                sql = sql + "order by updatatime";
                // The returned text is embedded below as a subquery inside IN (...), so it has to
                // select a single ID column.
                sql = common.GetPagedIds(connStr, sql, "ID", size, page);
                // The outer query has no ORDER BY, so SQL Server returns its rows in no guaranteed
                // order. The updatatime order above only decides which IDs fall on the page.
                sql = "select productid,name,summary from product_desc where productid in (" + sql + ") and languageid=" + Convert.ToInt32(languageid);
                sql = sql + " and [name] like '%" + (searchStr ?? "").Replace("'", "''") + "%'";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        item = "";
                        string name = ((ds.Tables[0].Rows[i]["name"] == null) ? "" : ds.Tables[0].Rows[i]["name"].ToString());
                        string productid = ((ds.Tables[0].Rows[i]["productid"] == null) ? "-1" : ds.Tables[0].Rows[i]["productid"].ToString());
                        DataSet dataSet;
                        item = item + productid + "^" + name + "^";
                        // Takes the first product_image row's smallimage, one extra query per
                        // result.
                        sql="select smallimage from product_image where productid="+productid;
                        dataSet=sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr),sql);
                        string smallimage="";
                        if(dataSet!=null && dataSet.Tables[0].Rows.Count>0)
                        {
                            smallimage=(dataSet.Tables[0].Rows[0]["smallimage"]==null)?"":dataSet.Tables[0].Rows[0]["smallimage"].ToString();
                        }
                        // Both a missing image row and an empty or NULL value fall back to the
                        // placeholder path.
                        if(string.IsNullOrEmpty(smallimage))
                        {
                            item = item + "upload/photo/nopic.gif";
                        }
                        else
                        {
                            item = item + smallimage;
                        }
                        item = item + "^";
                        item = item + ((ds.Tables[0].Rows[i]["summary"] == null) ? "" : ds.Tables[0].Rows[i]["summary"].ToString());
                        str.Add(item);
                    }
                }
                return str;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same category widening and category-0 rule as Searchproducts, but first
        /// collects every shown product ID with GetIds and then counts matching descriptions with
        /// parameters.
        /// </summary>
        public static string Productcount(string connStr, string languageid, string searchStr, string category)
        {
            try
            {
                category = Convert.ToInt32(category).ToString();
                string sql = "select ID from category where parentid=" + category;
                string ids = common.GetIds(connStr, sql);
                if (ids == "")
                {
                    ids = category;
                }
                else
                {
                    ids = category + "," + ids;
                }
                sql = "select ID from product where isshow=1";
                if (category != "0")
                {
                    sql = sql + " and categoryid in (" + ids + ")";
                }
                string idss = common.GetIds(connStr, sql);
                sql = "select count(*) from product_desc where productid in (" + idss + ") and languageid=@languageid";
                sql = sql + " and [name] like @name";
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@languageid", SqlDbType.Int);
                param[0].Value = (languageid == "") ? -1 : Convert.ToInt32(languageid);
                param[1] = new SqlParameter("@name", SqlDbType.VarChar);
                // Since the text is sent as a parameter, quotes need no escaping, but % and _
                // still act as wildcards. A null searchStr concatenates to "%%", which matches
                // every name.
                param[1].Value = "%" + searchStr + "%";
                object count = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql, param);
                if (count == null)
                {
                    return "0";
                }
                return count.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }
    }
}
