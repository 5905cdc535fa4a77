/*
 * Gathers the data for a product detail page. Productinformation returns a seven-field caret
 * string. Imageinf lists the three paths of each image, and Otherproduct picks recently updated,
 * shown products from the same category, each with a thumbnail. Navigation climbs from the
 * product's category through active parent categories to build an HTML breadcrumb ending at the
 * product. Getotherproductnum reads a count from config, and Updateclicknum increments the
 * product's click counter. Every method catches all exceptions and returns an empty or null
 * fallback.
 */
using System;
using System.Collections;
using System.Data;

namespace talrafen
{
    public class productinformation
    {
        public static string Productinformation(string connStr,string languageid, string productid)
        {
            // Returns "name^website^company^type^summary^description^price". It returns "^^^^^^"
            // (seven empty fields) on any exception.
            try
            {
                string sres = "^^^^^^";
                string sql = "select product_desc.*,product.price from product_desc,product where product.ID=product_desc.productid and productid=" + Convert.ToInt32(productid) + " and languageid=" + Convert.ToInt32(languageid);
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                // An empty but non-null result makes Rows[0] throw. The catch then returns the
                // seven empty fields as well.
                if (dataset != null)
                {
                    string name = dataset.Tables[0].Rows[0]["name"] == null ? "" : dataset.Tables[0].Rows[0]["name"].ToString();

                    sres = "";
                    sres = sres+name+"^";

                    // Website and company name are site-wide values. Company name is filtered only
                    // by language, not by product.
                    sql = "select website from config";
                    object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                    sres += o == null ? "" : o.ToString();
                    sres += "^";

                    sql = "select name from company_desc where languageid=" + Convert.ToInt32(languageid);
                    object companyname = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                    sres += companyname == null ? "" : companyname.ToString();
                    sres += "^";

                    // type is read from the product table with a separate query, although price
                    // already comes from the joined row.
                    sql = "select type from product where ID=" + Convert.ToInt32(productid);
                    object type = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                    sres += type == null ? "" : type.ToString();
                    sres += "^";

                    sres += dataset.Tables[0].Rows[0]["summary"] == null ? "" : dataset.Tables[0].Rows[0]["summary"].ToString();
                    sres += "^";
                    sres += dataset.Tables[0].Rows[0]["description"] == null ? "" : dataset.Tables[0].Rows[0]["description"].ToString();
                    sres += "^";
                    sres += dataset.Tables[0].Rows[0]["price"] == null ? "" : dataset.Tables[0].Rows[0]["price"].ToString();
                }

                return sres;
            }
            catch (Exception)
            {
                return "^^^^^^";
            }
        }

        /// <summary>
        /// 图片
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="productid"></param>
        /// <returns></returns>
        public static ArrayList Imageinf(string connStr, string productid)
        {
            // Returns one "originalimage^bigimage^smallimage" entry per image row. The list is
            // empty when the product has no images, and the method returns null on any exception.
            try
            {
                ArrayList arrlist = new ArrayList();

                string res = "";
                string sql = "select * from product_image where productid=" + Convert.ToInt32(productid);
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string originalimage = dataset.Tables[0].Rows[i]["originalimage"] == null ? "" : dataset.Tables[0].Rows[i]["originalimage"].ToString();
                        string bigimage = dataset.Tables[0].Rows[i]["bigimage"] == null ? "" : dataset.Tables[0].Rows[i]["bigimage"].ToString();
                        string smallimage = dataset.Tables[0].Rows[i]["smallimage"] == null ? "" : dataset.Tables[0].Rows[i]["smallimage"].ToString();

                        res = originalimage + "^" + bigimage + "^" + smallimage;
                        arrlist.Add(res);
                    }
                }
                
                return arrlist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 相关产品
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="productid"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ArrayList Otherproduct(string connStr, string languageid, string productid, string count)
        {
            try
            {
                // Returns "productid^name^image" entries, using a placeholder picture when a
                // product has none. Returns null on any exception.
                ArrayList arrlist = new ArrayList();

                string res = "";
                #region 获得产品的CategoryId
                string sql = "select categoryid from product where ID=" + Convert.ToInt32(productid);
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                #endregion

                #region 获得与该产品相关的产品
                // count passes through Convert.ToInt32; "4" gives "select top 4 ...". Products
                // come newest updatatime first, and the current product is not excluded.
                sql = "select top " + Convert.ToInt32(count) + " ID from product where isshow=1 and categoryid=";
                // For an unknown product the filter becomes categoryid=-1.
                sql += o == null ? "-1" : o.ToString();
                sql += " order by updatatime desc";

                string ids = common.GetIds(connStr, sql);
                #endregion

                #region 获得产品信息
                // Rows come back in the database's order, because an IN list does not keep the
                // updatatime order used to pick the IDs.
                sql = "select * from product_desc where languageid=" + Convert.ToInt32(languageid) + " and productid in (" + ids + ")";

                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        res = "";

                        #region 获得产品ID和名称
                        string otherproductid = dataset.Tables[0].Rows[i]["productid"] == null ? "0" : dataset.Tables[0].Rows[i]["productid"].ToString();
                        res = res + otherproductid + "^";

                        string name = dataset.Tables[0].Rows[i]["name"] == null ? "" : dataset.Tables[0].Rows[i]["name"].ToString();
                        res = res + name + "^";
                        #endregion

                        #region 获得图片信息
                        sql = "select * from product_image where productid=" + otherproductid;
                        DataSet imageset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                        string image = "";

                        // Only the first image row's smallimage is used as the thumbnail.
                        if (imageset != null && imageset.Tables[0].Rows.Count > 0)
                        {
                            image = imageset.Tables[0].Rows[0]["smallimage"] == null ? "" : imageset.Tables[0].Rows[0]["smallimage"].ToString();
                        }
                        
                        res += image == "" ? "upload/photo/nopic.gif" : image;
                        #endregion

                        arrlist.Add(res);
                    }
                }
                #endregion

                return arrlist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 导航信息
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="productid"></param>
        /// <returns></returns>
        public static string Navigation(string connStr, string languageid, string productid)
        {
            // Builds links from the root category down to the product. For example, a product in
            // category 8 whose parent is 3 gives "&gt; <a href='Category-3-1.html'...>…</a>&gt; <a
            // href='Category-8-1.html'...>…</a>&gt; <a href='Product-42.html'...>…</a>". Returns
            // "" on any exception.
            try
            {
                string str = "";

                string sql = "select categoryid from product where ID=" + Convert.ToInt32(productid);
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                string categoryid = o == null ? "-1" : o.ToString();
                // Each pass looks up the current category's parent, but only for categories with
                // state 1. Tracing the example: pass 1 finds 8 and moves to 3; pass 2 finds 3 and
                // moves to its parentid, say 0; pass 3 finds no active row for 0 and stops.
                while (true)
                {
                    sql = "select parentid from category where state=1 and ID=" + categoryid;
                    object o1 = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                    if (o1 != null)
                    {
                        sql = "select name from category_desc where categoryid=" + categoryid + " and languageid=" + Convert.ToInt32(languageid);
                        object o2 = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                        if (o2 != null)
                        {
                            string s = "";
                            s = "&gt; <a href='Category-" + categoryid + "-1.html' title='" + o2.ToString() + "'>" + o2.ToString() + "</a>";
                            // Prepending while climbing puts the root-most category first.
                            str = s + str;
                        }

                        categoryid = o1 == null ? "-1" : o1.ToString();
                    }
                    else
                    {
                        sql = "select name from category_desc where categoryid=" + categoryid + " and languageid=" + Convert.ToInt32(languageid);
                        object o2 = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                        if (o2 != null)
                        {
                            string s = "";
                            s = "&gt; <a href='Category-" + categoryid + "-1.html' title='" + o2.ToString() + "'>" + o2.ToString() + "</a>";
                            str = s + str;
                        }
                        break;
                    }
                }

                sql = "select name from product_desc where productid=" + Convert.ToInt32(productid) + " and languageid=" + Convert.ToInt32(languageid);
                object productname = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                // The product link uses productid exactly as passed in, while the name lookup uses
                // its integer form.
                str = str + "&gt; <a href='Product-" + productid + ".html' title='";
                str += productname == null ? "" : productname.ToString();
                str += "'>";
                str += productname == null ? "" : productname.ToString();
                str += "</a>";

                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 得到相关产品的个数
        /// </summary>
        /// <returns></returns>
        public static string Getotherproductnum(string connStr)
        {
            try
            {
                // Returns "" when the value is null or the query fails, so the caller must handle
                // a non-numeric result.
                string sql = "select other_productnum from config";
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static bool Updateclicknum(string connStr, string productid)
        {
            try
            {
                // The increment happens inside the UPDATE, so it takes a single statement. The
                // result is true only when the product row exists.
                string sql = "update product set clicknum=(clicknum+1) where [ID]=" + Convert.ToInt32(productid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
