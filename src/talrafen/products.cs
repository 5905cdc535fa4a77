/*
 * Serves the public product listing: one page of visible products in one language, the count of
 * visible products, and the configured view style. The list is built in two steps, first a page of
 * IDs from product, then their descriptions, with one extra image query for each product.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen
{
    public class products
    {
        public products()
        {
        }
        /// <summary>
        /// Each entry is "id^name^image^summary". The page of IDs is chosen by newest updatatime,
        /// but the second query orders that page by the description's ordernumber, descending.
        /// </summary>
        public static ArrayList Productlist(string connStr, string languageid, int size, int page) 
        {
            try
            {
                ArrayList backal = new ArrayList();
                string backstr = "";
                string sqlq = "select ID from product where isshow=1 order by updatatime desc";
                string pageids = common.GetPagedIds(connStr,sqlq, "ID", size, page);
                sqlq = "select productid,name,summary from product_desc where productid in (" + pageids + ") and languageid=" + int.Parse(languageid)+" order by ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        backstr = "";
                        string pname = ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        string pid = ds.Tables[0].Rows[i]["productid"] == null ? "-1" : ds.Tables[0].Rows[i]["productid"].ToString();
                        backstr += pid + "^" + pname + "^";
                        sqlq = "select smallimage from product_image where productid=" + pid;
                        DataSet ds1 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                        string imagestr = "";
                        if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
                        {
                            imagestr = ds1.Tables[0].Rows[0]["smallimage"] == null ? "" : ds1.Tables[0].Rows[0]["smallimage"].ToString();
                        }
                        // Only the first image row is read. With no image row or an empty
                        // smallimage, the placeholder path "upload/photo/nopic.gif" is used
                        // instead.
                        backstr += string.IsNullOrEmpty(imagestr) ? "upload/photo/nopic.gif" : imagestr;
                        backstr += "^";
                        backstr += ds.Tables[0].Rows[i]["summary"] == null ? "" : ds.Tables[0].Rows[i]["summary"].ToString();
                        backal.Add(backstr);
                    }
                }
                return backal;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Category "0" counts all visible products. Any other value must parse as an integer,
        /// otherwise "0" is returned. The count is returned as a string.
        /// </summary>
        public static string Productcount(string connStr, string category)
        {
            try
            {
                string sqlq = "select count(*) from product where isshow=1";
                if (category != "0")
                {
                    sqlq += " and categoryid=" + int.Parse(category);
                }
                object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                return temp == null ? "0" : temp.ToString();
            }
            catch (Exception) {
                return "0";
            }
        }
        public static string Productshowtype(string connStr)
        {
            try
            {
                // Returns viewstyle from config as a string, or "" when nothing comes back or the
                // query fails.
                string sqlq = "select viewstyle from config";
                object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                return temp == null ? "" : temp.ToString();
            }
            catch (Exception){
                return "";
            }
        }
    }
}
