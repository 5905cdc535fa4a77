/*
 * Builds data for product category pages: the category header, one page of products or the child
 * categories, a product count and a breadcrumb trail. Results are returned as caret-separated
 * strings or lists of them, and every method turns an exception into a fallback value of its usual
 * type. In ProductinfList and CheckCategoryid, a category with active child categories is treated
 * as a branch that lists those children; one without is treated as a leaf that lists its products.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;





namespace talrafen
{
    /// <summary>
    /// 产品列表
    /// </summary>
    public class productlist
    {
        /// <summary>
        /// 产品列表信息
        /// </summary>
        public static string Productlist(string connStr, string languageid, string categoryid)
        {
            try
            {
                // A lone caret is two empty fields, name and summary, matching the shape of a
                // found record.
                string categoryinf = "^";
                string commandstr = "select name,summary from category_desc where categoryid=" + Convert.ToInt32(categoryid) + " and languageid=" + Convert.ToInt32(languageid);
                DataSet categoryset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                if (categoryset != null)
                {
                    categoryinf = "";
                    // If no description exists for this language, Rows[0] throws and the catch
                    // returns the same "^".
                    categoryinf += (categoryset.Tables[0].Rows[0]["name"] == null) ? "" : categoryset.Tables[0].Rows[0]["name"].ToString();
                    categoryinf += "^";
                    categoryinf += (categoryset.Tables[0].Rows[0]["summary"] == null) ? "" : categoryset.Tables[0].Rows[0]["summary"].ToString();
                }
                return categoryinf;
            }
            catch (Exception e)
            {

                return "^";
            }
        }

        /// <summary>
        /// 产品列表
        /// </summary>
        public static ArrayList ProductinfList(string connStr, string languageid, string categoryid, int size, int page)
        {
            try
            {
                ArrayList containerlist = new ArrayList();
                string containstr = "";
                string commandstr = "select ID from category where state=1 and parentid=" + Convert.ToInt32(categoryid);
                // The active-children result decides the branch: an empty result lists products,
                // otherwise child categories.
                string ids = common.GetIds(connStr, commandstr);
                if (ids == "")
                {
                    commandstr = "select ID from product where isshow=1 and categoryid=" + Convert.ToInt32(categoryid);
                    // GetPagedIds narrows the visible products of this category to the ids for the
                    // given size and page, which then form the in clause below.
                    string pageids = common.GetPagedIds(connStr, commandstr, "ID", size, page);
                    commandstr = "select productid,name,summary from product_desc where productid in (" + pageids + ") and languageid=" + Convert.ToInt32(languageid) + " order by ordernumber desc";
                    DataSet productset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                    if (productset != null)
                    {
                        for (int i = 0; i < productset.Tables[0].Rows.Count; i++)
                        {
                            containstr = "";
                            // Each product item is "id^name^image^summary"; a null id or name
                            // becomes "0".
                            string productid = (productset.Tables[0].Rows[i]["productid"] == null) ? "0" : productset.Tables[0].Rows[i]["productid"].ToString();
                            string proname = (productset.Tables[0].Rows[i]["name"] == null) ? "0" : productset.Tables[0].Rows[i]["name"].ToString();
                            containstr += productid + "^" + proname + "^";
                            // One extra query per product fetches its small image. Only the first
                            // row is used, and an empty or missing image falls back to
                            // upload/photo/nopic.gif.
                            commandstr = "select smallimage from product_image where productid=" + productid;
                            DataSet imgset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                            string simg = "";
                            if (imgset != null && imgset.Tables[0].Rows.Count > 0)
                            {
                                simg = (imgset.Tables[0].Rows[0]["smallimage"] == null) ? "" : imgset.Tables[0].Rows[0]["smallimage"].ToString();
                            }
                            containstr += string.IsNullOrEmpty(simg) ? "upload/photo/nopic.gif" : simg;
                            containstr += "^";
                            containstr += (productset.Tables[0].Rows[i]["summary"] == null) ? "" : productset.Tables[0].Rows[i]["summary"].ToString();
                            containerlist.Add(containstr);
                        }
                    }
                }
                else
                {
                    commandstr = "select name,categoryid from category_desc where categoryid in (" + ids + ") and languageid=" + Convert.ToInt32(languageid) + " order by ordernumber desc";
                    DataSet catset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                    if (catset != null)
                    {
                        for (int i = 0; i < catset.Tables[0].Rows.Count; i++)
                        {
                            containstr = "";
                            // Category items have three fields, "id^name^image", with no summary,
                            // unlike product items, which have four.
                            string categoryid2 = (catset.Tables[0].Rows[i]["categoryid"] == null) ? "0" : catset.Tables[0].Rows[i]["categoryid"].ToString();
                            string proname = (catset.Tables[0].Rows[i]["name"] == null) ? "0" : catset.Tables[0].Rows[i]["name"].ToString();
                            containstr += categoryid2 + "^" + proname + "^";
                            commandstr = "select picture from category where ID=" + categoryid2;
                            DataSet imgset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                            string simg = "";
                            if (imgset != null && imgset.Tables[0].Rows.Count > 0)
                            {
                                simg = (imgset.Tables[0].Rows[0]["picture"] == null) ? "" : imgset.Tables[0].Rows[0]["picture"].ToString();
                            }
                            containstr += string.IsNullOrEmpty(simg) ? "upload/photo/nopic.gif" : simg;
                            containerlist.Add(containstr);
                        }
                    }
                }
                return containerlist;
            }
            catch (Exception e)
            {

                // null, unlike the empty list returned when there are no rows, signals a failure.
                return null;
            }
        }

        /// <summary>
        /// 检查是否还有子类
        /// </summary>
        public static bool CheckCategoryid(string connStr, string categoryid)
        {
            try
            {
                string commandstr = "select ID from category where state=1 and parentid=" + Convert.ToInt32(categoryid);
                string ids = common.GetIds(connStr, commandstr);
                // True when the category has at least one active child category.
                return (ids == "") ? false : true;
            }
            catch (Exception e)
            {

                return false;
            }
        }

        /// <summary>
        /// 产品总数
        /// </summary>
        public static string Productcount(string connStr, string category)
        {
            try
            {
                string commandstr = "select ID from category where state=1 and parentid=" + Convert.ToInt32(category);
                string ids = common.GetIds(connStr, commandstr);
                if (ids == "")
                {
                    // Counts visible products in the category itself plus its direct children, one
                    // level deep. For example, category 5 whose children give ids 7,9 is counted
                    // over "5,7,9"; grandchild categories are not included.
                    ids = Convert.ToInt32(category).ToString();
                }
                else
                {
                    ids = Convert.ToInt32(category) + "," + ids;
                }
                commandstr = "select count(*) from product where isshow=1 and categoryid in (" + ids + ")";
                object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                return (obj == null) ? "0" : obj.ToString();
            }
            catch (Exception e)
            {

                return "0";
            }
        }

        /// <summary>
        /// 导航信息
        /// </summary>
        public static string Navigation(string connStr, string languageid, string categoryid)
        {
            try
            {
                string navigation = "";
                string commandstr = "select name from category_desc where categoryid=" + Convert.ToInt32(categoryid) + " and languageid=" + Convert.ToInt32(languageid);
                object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                // Walks up the parent chain, prepending a link for each category so the topmost
                // one ends up first. The loop stops only when the parentid lookup yields null.
                while (true)
                {
                    commandstr = "select parentid from category where ID=" + Convert.ToInt32(categoryid);
                    object idobj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                    if (idobj != null)
                    {
                        commandstr = "select name from category_desc where categoryid=" + Convert.ToInt32(categoryid) + " and languageid=" + Convert.ToInt32(languageid);
                        object nameobj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                        if (nameobj != null)
                        {
                            // Each link points to page 1 of the category, Category-<id>-1.html,
                            // preceded by an encoded ">" separator. A category with no name in
                            // this language gets no link, but the walk still continues.
                            navigation = "&gt; <a href='Category-" + categoryid + "-1.html' title='" + nameobj.ToString() + "'>" + nameobj.ToString() + "</a>" + navigation;

                        }
                        // Example: category 12 has parent 3, and the parentid lookup for 3 yields
                        // null. The first pass adds the link for 12 and moves to 3; the second
                        // adds the link for 3 in front and stops, giving "&gt; link 3 &gt; link
                        // 12".
                        categoryid = (idobj == null) ? "-1" : idobj.ToString();
                    }
                    else
                    {
                        // Reached when the parentid lookup for the current id yields null; it
                        // still adds that category's own link before leaving.
                        commandstr = "select name from category_desc where categoryid=" + Convert.ToInt32(categoryid) + " and languageid=" + Convert.ToInt32(languageid);
                        object nameobj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                        if (nameobj != null)
                        {
                            navigation = "&gt; <a href='Category-" + categoryid + "-1.html' title='" + nameobj.ToString() + "'>" + nameobj.ToString() + "</a>" + navigation;

                        }
                        break;
                    }
                }
                return navigation;
            }
            catch (Exception e)
            {

                // A non-numeric id, including a parent id that does not parse as an integer, ends
                // here with an empty trail.
                return "";
            }
        }
    }
}
