/*
 * Backs product administration. It lists one page of products with each one's first small image
 * and category name, counts products, deletes them, and saves sort order and flags. It also
 * gathers comma-separated product id lists from a category tree or a name search. Methods that
 * take a productids list run it through Idlist first, so each entry is parsed as an int before it
 * goes into an SQL in (...) clause. The state column is text holding flag characters, '1' for
 * featured and '2' for new, which are appended with a comma and stripped with replace. Every
 * public method catches all exceptions and returns null, "0", false or "" instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    /// <summary>
    /// product 的摘要说明
    /// </summary>
    public class product
    {
        //获取产品列表
        public static System.Collections.ArrayList Getproducts(string connStr, string languageid, string productids, string ordertype, string orderstr,int size, int page)
        {
            try
            {
                // Each element is a string[8]: product id, ordernumber, small image, name,
                // category id, category name, type and state, in that order.
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string get_item = "";
                // An empty or non-numeric entry makes Idlist throw, so the method returns null
                // rather than an empty list.
                productids = Idlist(productids);
                languageid = int.Parse(languageid).ToString();
                string sqlstr = "select * from product as a join product_desc as b on a.[ID]=b.productid where b.productid in (" + productids + ") and b.languageid=" + languageid;
                // An orderstr outside "model", "viewed", "sort_order" and "name" adds no order by
                // clause.
                if (orderstr == "model")
                {
                    sqlstr += " order by a.type ";
                }
                else if (orderstr == "viewed")
                {
                    sqlstr += " order by a.clicknum ";
                }
                else if (orderstr == "sort_order")
                {
                    sqlstr += " order by b.ordernumber ";
                }
                else if (orderstr == "name")
                {
                    sqlstr += " order by b.name ";
                }

                // "up" appends asc and "down" appends desc. Any other value appends nothing.
                if (ordertype == "up")
                {
                    sqlstr += " asc";
                }
                else if (ordertype == "down")
                {
                    sqlstr += " desc";
                }
                DataSet productsDataSet = sqlcomm.Pageing(sqlconn.Sqlconnect(connStr), sqlstr, size, page);
                if (productsDataSet != null && productsDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < productsDataSet.Tables[0].Rows.Count; i++)
                    {
                        string[] items = new string[8];
                        items[0] = productsDataSet.Tables[0].Rows[i]["productid"] == null ? "-1" : productsDataSet.Tables[0].Rows[i]["productid"].ToString();
                        items[1] = productsDataSet.Tables[0].Rows[i]["ordernumber"] == null ? "" : productsDataSet.Tables[0].Rows[i]["ordernumber"].ToString();
                        items[2] = "";
                        // Images are fetched with one query per listed product, and only the
                        // smallimage of the first returned row is used. With no image rows,
                        // items[2] stays "".
                        sqlstr = "select * from product_image where productid=" + items[0];
                        DataSet productsImageDataSet = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                        if (productsImageDataSet != null && productsImageDataSet.Tables[0].Rows.Count > 0)
                        {
                            items[2] = productsImageDataSet.Tables[0].Rows[0]["smallimage"] == null ? "" : productsImageDataSet.Tables[0].Rows[0]["smallimage"].ToString();
                        }
                        items[3] = productsDataSet.Tables[0].Rows[i]["name"] == null ? "" : productsDataSet.Tables[0].Rows[i]["name"].ToString();
                        items[4] = productsDataSet.Tables[0].Rows[i]["categoryid"] == null ? "-1" : productsDataSet.Tables[0].Rows[i]["categoryid"].ToString();
                        sqlstr = "select name from category_desc where categoryid=" + items[4] + " and languageid=" + languageid;
                        object categoryObject = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                        // A missing category name becomes &nbsp;, a non-breaking space in HTML.
                        items[5] = categoryObject == null ? "&nbsp;" : categoryObject.ToString();
                        items[6] = productsDataSet.Tables[0].Rows[i]["type"] == null ? "" : productsDataSet.Tables[0].Rows[i]["type"].ToString();
                        items[7] = productsDataSet.Tables[0].Rows[i]["state"] == null ? "" : productsDataSet.Tables[0].Rows[i]["state"].ToString();
                        list.Add(items);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        //获取产品总数
        public static string Productscount(string connStr)
        {
            try
            {
                // Counts every product row, regardless of language or the isshow flag.
                string sqlstr = "select count(ID) from product";
                object itemnumObject = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                return itemnumObject == null ? "0" : itemnumObject.ToString();
            }
            catch (Exception ex)
            {
                return "0";
            }
        }
        //删除产品(图片,描述,基本信息)
        public static bool Deleteproduct(string connStr, string productids)
        {
            try
            {
                // An empty id list is rejected here, before Idlist would throw on it.
                if (productids == "") return false;
                productids = Idlist(productids);
                // Dependent rows in product_image and product_desc are deleted first, and the
                // product rows themselves last.
                string sqlstr = "delete from product_image where productid in (" + productids + ")";
                int j = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                sqlstr = "delete from product_desc where productid in (" + productids + ")";
                int k = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                sqlstr = "delete from product where [ID] in (" + productids + ")";
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                // Success needs at least one description row and one product row deleted, while
                // zero image rows is accepted. Example: a product with no images gives j=0, k=1,
                // i=1, so the result is true.
                if (j >= 0 && k > 0 && i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //排序数据保存
        public static bool Orderproduct(string connStr, string productid, string ordernumber)
        {
            try
            {
                string sqlstr = "update product_desc set ordernumber=@ordernumber where productid=@productid";
                SqlParameter[] sqlParameter  = new SqlParameter[2];
                sqlParameter[0] = new SqlParameter("@ordernumber",SqlDbType.Int);
                // An empty ordernumber is stored as 99. A non-numeric one throws in
                // Convert.ToInt32 and the method returns false.
                sqlParameter[0].Value = (ordernumber == "") ? 99 : Convert.ToInt32(ordernumber);
                sqlParameter[1] = new SqlParameter("@productid", SqlDbType.Int);
                sqlParameter[1].Value = (productid == "" ? -1 : Convert.ToInt32(productid));
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, sqlParameter);
                // The update matches on productid alone, so every language's description row of
                // that product gets the same ordernumber. The result is true when at least one row
                // was updated.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //设置关注产品
        public static bool Featuredproduct(string connStr, string productids, string isfeatured)
        {
            try
            {
                string sqlstr;
                productids = Idlist(productids);
                if (isfeatured == "featured")
                {
                    // ",1" is appended only where state contains no '1'. For example, state "2"
                    // becomes "2,1" and an empty state becomes ",1".
                    sqlstr = "update product set state=state + ',1' where [ID] in (" + productids + ") and charindex('1',state)<=0";
                }
                else
                {
                    // Removes every '1' and then every comma: "2,1" becomes "2," and then "2", and
                    // ",1" becomes "". Only rows that contain a '1' are touched.
                    sqlstr = "update product set state=replace(replace(state,'1',''),',','') where [ID] in (" + productids + ") and charindex('1',state)>0";
                }
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                // Rows already in the requested state are excluded by the where clause, so marking
                // products that are all already featured returns false.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //设置最新产品
        public static bool Newproduct(string connStr, string productids, string isnew)
        {
            try
            {
                string sqlstr;
                productids = Idlist(productids);
                if (isnew == "new")
                {
                    // Same scheme as featured, using '2'. For example, state "1" becomes "1,2".
                    sqlstr = "update product set state=(state+',2') where [ID] in (" + productids + ") and charindex('2',state)=0";
                }
                else
                {
                    // Removal strips every '2' and every comma: "1,2" becomes "1," and then "1".
                    sqlstr = "update product set state=replace(replace(state,'2',''),',','') where [ID] in (" + productids + ") and charindex('2',state)>0";
                }
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //设置显示产品
        public static bool Showproduct(string connStr, string productids, string isshow)
        {
            try
            {
                string sqlstr;
                productids = Idlist(productids);
                // Only "show" sets isshow to 1, and any other value sets it to 0.
                if (isshow == "show")
                {
                    sqlstr = "update product set isshow=1 where [ID] in (" + productids + ")";
                }
                else
                {
                    sqlstr = "update product set isshow=0 where [ID] in (" + productids + ")";
                }
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        //基本函数,获取分类下的所有子分类产品
        public static string Getproductids(string connStr, string categoryid, bool includeself)
        {
            try
            {
                string productids = "";
                string sqlstr = "";
                // Parsing the category id as an int normalises it before it is concatenated into
                // SQL, and a non-numeric id makes the method return "".
                categoryid = int.Parse(categoryid).ToString();
                // With includeself set, products filed directly under this category are included.
                // The recursive calls below pass false because their own products were already
                // gathered at this level.
                if (includeself)
                {
                    sqlstr = "select [ID] from product where categoryid=" + categoryid;
                    productids = common.GetIds(connStr, sqlstr);
                }
                // Only direct children are read here. Deeper levels are reached through the
                // recursion further down.
                sqlstr = "select [ID] from category where parentid=" + categoryid;
                string ids = common.GetIds(connStr, sqlstr);
                sqlstr = "select [ID] from product where categoryid in (" + ids + ")";
                // Products of all direct children are fetched in one query.
                string _productids = common.GetIds(connStr, sqlstr);
                if (_productids != "")
                {
                    if (productids != "")
                    {
                        productids = productids + "," + _productids;
                    }
                    else
                    {
                        productids += _productids;
                    }
                }
                if (ids != "")
                {
                    string[] idsItem = ids.Split(',');
                    for (int i = 0; i < idsItem.Length; i++)
                    {
                        // Each child recurses with includeself false, which adds only its
                        // descendants' products. Example: category 1 has children 2 and 3, and 2
                        // has child 4. Then (1, true) collects products of 1, then of 2 and 3, and
                        // the call on 2 adds products of 4.
                        _productids = Getproductids(connStr, idsItem[i], false);
                        if (_productids != "")
                        {
                            productids = productids + "," + _productids;
                        }
                    }
                }
                return productids;
            }
            catch (Exception ex)
            {
                // A recursive call that fails returns "" from this catch, and its caller skips it
                // at the check below.
                return "";
            }
        }
        //基本函数,获取搜索到的产品
        public static string Getsearchids(string connStr,string searchtext)
        {
            try
            {
                // A null search text is treated as "". Single quotes are doubled so the text stays
                // one string literal, while % and _ in it still act as LIKE wildcards.
                string sqlstr = "select productid from product_desc where name like '%" + (searchtext ?? "").Replace("'", "''") + "%'";
                string productids = common.GetPagedIds(connStr, sqlstr, "productid",10000,0);
                // The list starts and grows with surrounding commas, so ",12," is matched as a
                // whole token and "1" is never found inside "12". Example: "5,12,5" becomes
                // ",5,12," and then is trimmed to "5,12".
                string keywordproductids = ",";
                if (productids != "")
                {
                    string[] items = productids.Split(',');
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (keywordproductids.IndexOf("," + items[i] + ",") < 0)
                        {
                            keywordproductids = keywordproductids + items[i] + ",";
                        }
                    }
                }
                keywordproductids = keywordproductids.TrimStart(',');
                keywordproductids = keywordproductids.TrimEnd(',');
                return keywordproductids;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        //基本函数,获取搜索到的产品
        public static string Getsupersearchids(string connStr, string[] items)
        {
            try
            {
                // Expected layout: [0] language id, [1] category id, [2] name text, [3] featured
                // filter, [4] new filter, [5] show filter. A short or null array, or a non-numeric
                // id, makes the method return "".
                string categoryid = int.Parse(items[1]).ToString();
                string languageid = int.Parse(items[0]).ToString();
                string sqlstr = "select [ID] from category where parentid=" + categoryid;
                string categoryids = common.GetIds(connStr, sqlstr);
                // Only the category itself and its direct children are searched, not deeper levels
                // as in Getproductids.
                if (categoryids == "")
                {
                    categoryids = categoryid;
                }
                else
                {
                    categoryids = categoryids + "," + categoryid;
                }
                sqlstr = "select [ID] from product where ";
                sqlstr = sqlstr + "categoryid in (" + categoryids + ") and ";
                //类型查询/特价,最新
                if (items[3] != "-1")
                {
                    if (items[3] == "1")
                    {
                        sqlstr += "charindex('1',state)>0 and ";
                    }
                    else
                    {
                        sqlstr += "charindex('1',state)<=0 and ";
                    }
                }
                if (items[4] != "-1")
                {
                    if (items[4] == "1")
                    {
                        sqlstr += "charindex('2',state)>0 and ";
                    }
                    else
                    {
                        sqlstr += "charindex('2',state)<=0 and ";
                    }
                }
                if (items[5] != "-1")
                {
                    if (items[5] == "1")
                    {
                        sqlstr += "isshow=1 and ";
                    }
                    else
                    {
                        sqlstr += "isshow=0 and ";
                    }
                }
                // Each filter ends with " and ", and "1=1" closes the last one so the where clause
                // stays valid when no filter is added.
                sqlstr += "1=1";
                string productids = common.GetIds(connStr, sqlstr);

                // The name search is limited to description rows in the requested language, with
                // quotes doubled as in Getsearchids.
                sqlstr = "select productid from product_desc where productid in (" + productids + ") and languageid=" + languageid + " and name like '%" + (items[2] ?? "").Replace("'", "''") + "%'";

                productids = common.GetPagedIds(connStr, sqlstr, "productid", 10000, 0);
                return productids;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Normalises a comma-separated id list by parsing each entry as an int, so " 3,07" becomes
        /// "3,7". An empty entry, as in "1,,2", or a non-numeric entry throws, and the calling
        /// method's catch handles it.
        /// </summary>
        private static string Idlist(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = int.Parse(parts[i]).ToString();
            }
            return string.Join(",", parts);
        }
    }
}
