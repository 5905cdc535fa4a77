/*
 * Builds home-page fragments from SQL tables: a news list, a product list, the company summary, a
 * breadcrumb tail, product count settings and active adverts. The news and product lists are
 * filled in two steps, first picking row IDs from a base table and then reading language-specific
 * text from the matching _desc table. All the methods are static and share no state, so they can
 * be called in any order, and each query gets its connection from sqlconn.Sqlconnect(connStr).
 * Numeric arguments go through Convert.ToInt32 before being placed in SQL, so a non-numeric value
 * throws and the catch returns an empty string, or null for the two ArrayList methods.
 */
using System;
using System.Linq;
using System.Data;
using zenvinor;
using System.Collections;
using System.Net;

namespace talrafen
{
    public class index
    {
        /// <summary>
        /// 获取新闻中心的数据
        /// </summary>
        /// <param name="languageid"></param>
        /// <param name="columnid"></param>
        /// <returns></returns>
        public static string Newslist(string connStr, string languageid, string columnid)
        {
            try
            {
                string result = "";
                // Takes the five most recently updated entries of the column, and columnid must
                // parse as an integer or the catch returns an empty string.
                string sqlstr = "select top 5(ID) from columncategoryinf where columncategoryid=" + Convert.ToInt32(columnid) + " order by updatatime desc";
                // The IDs come back as text and are placed straight into the IN list of the next
                // query.
                string ids = common.GetIds(connStr, sqlstr);
                // This query has no ORDER BY, so the list follows the database's row order rather
                // than updatatime, and only entries that have text in the requested language
                // appear.
                sqlstr = "select columncategoryinfid,title from columncategoryinf_desc where languageid=" + Convert.ToInt32(languageid) + " and columncategoryinfid in (" + ids + ")";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // When ds is null the result stays empty, with no ul wrapper.
                if (ds != null)
                {
                    result += "<ul>";
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        result += "<li><a href='column_inf-";
                        // The encoded title fills both the title attribute and the link text; e.g.
                        // ID 7 with title A&B gives <li><a href='column_inf-7.html'
                        // title='A&amp;B'>A&amp;B</a></li>.
                        string title = ds.Tables[0].Rows[i]["title"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["title"].ToString());
                        result += ds.Tables[0].Rows[i]["columncategoryinfid"] == null ? "-1" : ds.Tables[0].Rows[i]["columncategoryinfid"].ToString();
                        result += ".html' title='" + title + "'>";
                        result += title;
                        result += "</a></li>";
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

        /// <summary>
        /// 获取公司简介
        /// </summary>
        /// <param name="languageid"></param>
        /// <returns></returns>
        public static string Companyintroduce(string connStr, string languageid)
        {
            try
            {
                // The summary is returned exactly as stored, without HTML encoding, so it can
                // carry markup.
                string sqlstr = "select summary from company_desc where languageid=" + Convert.ToInt32(languageid);
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                return obj == null ? "" : obj.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取产品列表，输出格式为“产品ID^图片^产品名称”，多条被放在ArrayList中
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="type">产品列表类型</param>
        /// <param name="count">数量</param>
        /// <returns></returns>
        public static ArrayList Productlist(string connStr, string languageid, string type, string count)
        {
            try
            {
                ArrayList result = new ArrayList();
                string temp = "";
                // type is matched as a substring of the state column through charindex, with
                // single quotes doubled so it stays inside the string literal, and count caps how
                // many of the highest IDs are taken.
                string sqlstr = "select top " + Convert.ToInt32(count) + "(ID) from product where charindex('" + (type ?? "").Replace("'", "''") + "',state)>=1 order by [ID] desc";
                string ids = common.GetIds(connStr, sqlstr);
                // Rows are ordered by ordernumber, not by the ID order of the first query.
                sqlstr = "select productid,name from product_desc where languageid=" + Convert.ToInt32(languageid) + " and productid in (" + ids + ") order by ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        temp = "";
                        string productid = ds.Tables[0].Rows[i]["productid"] == null ? "-1" : ds.Tables[0].Rows[i]["productid"].ToString();
                        temp += productid;
                        temp += "^";
                        // One extra query per product fetches its image, and only the first row's
                        // smallimage is used.
                        sqlstr = "select smallimage from product_image where productid=" + productid;
                        DataSet ds_pic = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                        string smallimage = "";
                        if (ds_pic != null && ds_pic.Tables[0].Rows.Count > 0)
                        {
                            smallimage = ds_pic.Tables[0].Rows[0]["smallimage"] == null ? "" : ds_pic.Tables[0].Rows[0]["smallimage"].ToString();
                        }
                        // An empty value falls back to a placeholder, so the middle field is never
                        // empty; e.g. product 12 named Lamp with no image gives
                        // 12^upload/photo/nopic.gif^Lamp.
                        smallimage = smallimage == "" ? "upload/photo/nopic.gif" : smallimage;
                        temp += smallimage;
                        temp += "^";
                        string title = ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        temp += title;
                        result.Add(temp);
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // Failure returns null rather than an empty list, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// 获取导航
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <returns></returns>

        public static string Navigation(string connStr, string languageid)
        {
            try
            {
                string result = "";
                string sqlstr = "select name from company_desc where languageid=" + Convert.ToInt32(languageid);
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                if (obj != null)
                {
                    // The encoded > serves as a breadcrumb separator before the company name, and
                    // with no name found the result is empty.
                    result += "&gt;";
                    result += WebUtility.HtmlEncode(obj.ToString());
                }
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取产品数量：几个推荐，几个新产品
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string Getproductnum(string connStr)
        {
            try
            {
                string result = "";
                string sqlstr = "select fea_productnum,new_productnum from config";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // Only the first config row is read; e.g. fea_productnum 4 and new_productnum 8
                // give 4,8, and the result is an empty string when config has no rows.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    result += ds.Tables[0].Rows[0]["fea_productnum"] == null ? "" : ds.Tables[0].Rows[0]["fea_productnum"].ToString();
                    result += ",";
                    result += ds.Tables[0].Rows[0]["new_productnum"] == null ? "" : ds.Tables[0].Rows[0]["new_productnum"].ToString();
                }
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取广告的信息(type,filepath,link,name)
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static ArrayList Getadinformation(string connStr, string languageid)
        {
            try
            {
                ArrayList result = new ArrayList();
                string temp = "";
                // Only adverts with state 1 in the given language are read, highest ordernumber
                // first.
                string sqlstr = "select * from advert where state=1 and languageid=" + Convert.ToInt32(languageid) + " order by ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        temp = "";
                        // Each advert becomes type,filepath,link,name built from the raw column
                        // text, without HTML encoding.
                        temp += ds.Tables[0].Rows[i]["type"] == null ? "" : ds.Tables[0].Rows[i]["type"].ToString();
                        temp += ",";
                        temp += ds.Tables[0].Rows[i]["filepath"] == null ? "" : ds.Tables[0].Rows[i]["filepath"].ToString();
                        temp += ",";
                        temp += ds.Tables[0].Rows[i]["link"] == null ? "" : ds.Tables[0].Rows[i]["link"].ToString();
                        temp += ",";
                        temp += ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        result.Add(temp);
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // As in Productlist, any error yields null instead of an empty list.
                return null;
            }
        }
    }
}
