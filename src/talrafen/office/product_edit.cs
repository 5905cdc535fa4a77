/*
 * Reads and writes a product, stored as a base row in product, one product_desc row per language
 * and any number of product_image rows. Getproduct and Getimages feed the edit page, the latter as
 * ready-made HTML. Insertproduct must run before Insertproduct_desc, because the description takes
 * the highest product ID as its parent. Image methods key each image by both product and image ID.
 * Every method catches all exceptions and returns null, an empty string or false; inserts and
 * updates stamp updatatime with DateTime.Now.
 */
using System;
using System.Data;

using System.Data.SqlClient;

using talrafen;
namespace talrafen.office
{
    /// <summary>
    /// 产品编辑
    /// </summary>
    public class product_edit
    {
        #region 读取数据
        //************Begin 读取产品信息
        /// <returns>返回数据表数组</returns>
        public static DataTable[] Getproduct(string connStr, string languageid, string productid)
        {
            // Returns [0] the product row and [1] its description in the given language.
            // Non-numeric IDs throw and the method returns null.
            try
            {
                string strSql = "select * from product where [ID]=" + Convert.ToInt32(productid);
                DataSet dr1 = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                strSql = "select * from product_desc where productid=" + Convert.ToInt32(productid) + " and languageid=" + Convert.ToInt32(languageid);
                DataSet dr2 = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                DataTable[] DT = new DataTable[2];
                // Both DataSets are checked together, so a single failed read still returns the
                // array but with both slots null; callers must check the entries as well as the
                // array.
                if (dr1 != null && dr2 != null)
                {
                    DT[0] = dr1.Tables[0];
                    DT[1] = dr2.Tables[0];
                }
                return DT;
            }
            catch (Exception ex) { return null; }
            finally { }
        }
        //************End 读取产品信息

        //************Begin 读取图片信息
        /// <returns>图片列表HTML</returns>
        public static string Getimages(string connStr, string productid)
        {
            // Builds one table row per image: an 80x80 thumbnail linking to the original in a new
            // window, plus a delete link.
            try
            {
                string strs = "";

                // Only the small and original paths are read; the big image path is not used in
                // this listing.
                string strSql = "select ID,smallimage,originalimage from product_image where productid=" + Convert.ToInt32(productid);
                DataSet dr1 = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                if (dr1 != null)
                {
                    for (int i = 0; i < dr1.Tables[0].Rows.Count; i++)
                    {
                        // A null ID is written as -1 so the element id and the delete call stay
                        // well-formed.
                        string strid = dr1.Tables[0].Rows[i]["ID"] == null ? "-1" : dr1.Tables[0].Rows[i]["ID"].ToString();
                        string strsImg = dr1.Tables[0].Rows[i]["smallimage"] == null ? "" : dr1.Tables[0].Rows[i]["smallimage"].ToString();
                        string strbimg = dr1.Tables[0].Rows[i]["originalimage"] == null ? "" : dr1.Tables[0].Rows[i]["originalimage"].ToString();
                        strs += "<tr><td></td><td colspan='3' style='padding-bottom:3px;'>";
                        strs += "<div id='image_" + strid + "' style='float:left; text-align:center; ";
                        strs += "border: 1px solid #DADADA; margin-right: 4px; padding:2px;'>";
                        // Both paths are prefixed with "../", so stored paths are treated as
                        // relative. For example, smallimage "pic/s1.jpg" renders as
                        // src='../pic/s1.jpg'.
                        strs += "<a href='../" + strbimg + "' target='_blank'>";
                        strs += "<img src='../" + strsImg + "' width='80' height='80'  onload='setImgSizeWH(this.src,this,80,80)' border='0' />";
                        // The ID passed to dorpImg is the same one used in the enclosing div id
                        // image_ID.
                        strs += "</a><br /><a href='javascript:void(0);' onclick=\"dorpImg('" + strid + "','image')\">[删除]</a></div></td></tr>";
                    }
                }

                return strs;
            }
            catch (Exception ex) { return ""; }
            finally { }
        }
        //************End 读取图片信息
        #endregion

        #region 修改数据
        //************Begin说明:添加产品信息
        /// <summary>
        /// 添加
        /// </summary>       
        public static bool Insertproduct(string connStr, string[] items)
        {
            // items holds category id, type, state, minimum order and price. An empty category id
            // becomes 0, and minimum order and price are stored as text, not numbers.
            try
            {
                string strSql = "insert into product (categoryid,type,state,updatatime,minorder,price) values (@categoryid,@type,@state,@updatatime,@minorder,@price)";
                SqlParameter[] data = new SqlParameter[6];
                // Convert.ToInt32 throws on text that is not an integer, such as "12a", and the
                // method then returns false instead of inserting.
                data[0] = new SqlParameter("@categoryid", SqlDbType.Int); data[0].Value = items[0] == "" ? 0 : Convert.ToInt32(items[0]);
                data[1] = new SqlParameter("@type", SqlDbType.VarChar); data[1].Value = items[1];
                data[2] = new SqlParameter("@state", SqlDbType.VarChar); data[2].Value = items[2];
                data[3] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[3].Value = DateTime.Now;
                data[4] = new SqlParameter("@minorder", SqlDbType.VarChar); data[4].Value = items[3];
                data[5] = new SqlParameter("@price", SqlDbType.VarChar); data[5].Value = items[4];
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                // A zero row count and an exception both yield false, so callers cannot tell them
                // apart.
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //************End 添加产品信息

        //************Begin说明:添加产品描述
        /// <summary>
        /// 添加
        /// </summary>       
        public static bool Insertproduct_desc(string connStr, string languageid, string[] items)
        {
            // items holds name, summary, order number, description, titlemark, keywordsmark and
            // descriptionmark. So items[2] is the order number and items[3] the description, even
            // though the SQL lists description first.
            try
            {
                string strSql = "insert into product_desc (productid,languageid,name,summary,description,ordernumber,titlemark,keywordsmark,descriptionmark,updatatime) values "
                + "(@productid,@languageid,@name,@summary,@description,@ordernumber,@titlemark,@keywordsmark,@descriptionmark,@updatatime)";
                SqlParameter[] data = new SqlParameter[10];
                data[0] = new SqlParameter("@productid", SqlDbType.Int);
                // The parent productid is the current highest product ID, so call this directly
                // after Insertproduct with no other product added in between. An empty result is
                // stored as -1.
                string maxid = common.GetMaxId(connStr, "product"); 
                data[0].Value = maxid == "" ? -1 : Convert.ToInt32(maxid);
                data[1] = new SqlParameter("@languageid", SqlDbType.Int); data[1].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                data[2] = new SqlParameter("@name", SqlDbType.VarChar); data[2].Value = items[0];
                data[3] = new SqlParameter("@summary", SqlDbType.Text); data[3].Value = items[1];
                data[4] = new SqlParameter("@description", SqlDbType.Text); data[4].Value = items[3];
                // An empty order number becomes 0; any other non-integer text throws and the
                // insert returns false.
                data[5] = new SqlParameter("@ordernumber", SqlDbType.Int); data[5].Value = items[2] == "" ? 0 : Convert.ToInt32(items[2]);
                data[6] = new SqlParameter("@titlemark", SqlDbType.VarChar); data[6].Value = items[4];
                data[7] = new SqlParameter("@keywordsmark", SqlDbType.VarChar); data[7].Value = items[5];
                data[8] = new SqlParameter("@descriptionmark", SqlDbType.VarChar); data[8].Value = items[6];
                data[9] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[9].Value = DateTime.Now;

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;

            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //************End 添加产品描述

        //************Begin说明:更新产品信息
        /// <summary>
        /// 更新
        /// </summary>       
        public static bool Updateproduct(string connStr, string[] items, string productid)
        {
            // Uses the same items layout as Insertproduct. An empty productid becomes 0, and false
            // is returned when no product matches.
            try
            {
                string strSql = "update product set categoryid=@categoryid,type=@type,state=@state,updatatime=@updatatime,minorder=@minorder,price=@price where [ID]=@ID";
                SqlParameter[] data = new SqlParameter[7];
                data[0] = new SqlParameter("@categoryid", SqlDbType.Int); data[0].Value = items[0] == "" ? 0 : Convert.ToInt32(items[0]);
                data[1] = new SqlParameter("@type", SqlDbType.VarChar); data[1].Value = items[1];
                data[2] = new SqlParameter("@state", SqlDbType.VarChar); data[2].Value = items[2];
                data[3] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[3].Value = DateTime.Now;
                // The ID parameter sits in the middle of the array, but binding is by name, so it
                // still fills the WHERE clause.
                data[4] = new SqlParameter("@ID", SqlDbType.Int); data[4].Value = productid == "" ? 0 : Convert.ToInt32(productid);
                data[5] = new SqlParameter("@minorder", SqlDbType.VarChar); data[5].Value = items[3];
                data[6] = new SqlParameter("@price", SqlDbType.VarChar); data[6].Value = items[4];
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //************End 修改产品信息

        //************Begin说明:修改产品描述
        /// <summary>
        /// 更新
        /// </summary>       
        public static bool Updateproduct_desc(string connStr, string languageid, string[] items,string productid)
        {
            // Uses the same items layout as Insertproduct_desc and matches the row by product and
            // language. An empty languageid becomes 0 here, where the insert uses -1.
            try
            {
                string strSql = "update product_desc set name=@name,summary=@summary,description=@description,ordernumber=@ordernumber,titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,updatatime=@updatatime where productid=@productid and languageid=@languageid";
                SqlParameter[] data = new SqlParameter[10];
                data[0] = new SqlParameter("@name", SqlDbType.VarChar); data[0].Value = items[0];
                data[1] = new SqlParameter("@summary", SqlDbType.Text); data[1].Value = items[1];
                data[2] = new SqlParameter("@description", SqlDbType.Text); data[2].Value = items[3];
                data[3] = new SqlParameter("@ordernumber", SqlDbType.Int); data[3].Value = items[2] == "" ? 0 : Convert.ToInt32(items[2]);
                data[4] = new SqlParameter("@titlemark", SqlDbType.VarChar); data[4].Value = items[4];
                data[5] = new SqlParameter("@keywordsmark", SqlDbType.VarChar); data[5].Value = items[5];
                data[6] = new SqlParameter("@descriptionmark", SqlDbType.VarChar); data[6].Value = items[6];
                data[7] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[7].Value = DateTime.Now;
                data[8] = new SqlParameter("@productid", SqlDbType.Int); data[8].Value = productid == "" ? 0 : Convert.ToInt32(productid);
                data[9] = new SqlParameter("@languageid", SqlDbType.Int); data[9].Value = languageid == "" ? 0 : Convert.ToInt32(languageid);

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //************End 修改产品描述

        //************Begin说明:更新图片
        public static bool UpdateImg(string connStr, string productid, string imgid, string[] paths) 
        {
            // paths[0] is written to both smallimage and originalimage, and paths[1] to bigimage.
            // The WHERE requires the image ID to belong to the given product; otherwise no row
            // changes and the result is false.
            try
            {
                string strSql = "update product_image set smallimage=@smallimage,bigimage=@bigimage,originalimage=@originalimage,updatatime=@updatatime where productid=@productid and [ID]=@ID";
                SqlParameter[] data = new SqlParameter[6];
                data[0] = new SqlParameter("@smallimage", SqlDbType.VarChar); data[0].Value = paths[0];
                data[1] = new SqlParameter("@bigimage", SqlDbType.VarChar); data[1].Value = paths[1];
                data[2] = new SqlParameter("@originalimage", SqlDbType.VarChar); data[2].Value = paths[0];
                data[3] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[3].Value = DateTime.Now; 
                data[4] = new SqlParameter("@productid", SqlDbType.Int); data[4].Value = productid == "" ? 0 : Convert.ToInt32(productid);
                data[5] = new SqlParameter("@ID", SqlDbType.Int); data[5].Value = imgid == "" ? 0 : Convert.ToInt32(imgid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //************End 更新图片
        #endregion

        #region 追加图片
        //************Begin 删除产品图片
        public static bool DeleteImg(string connStr, string productid, string imgid)
        {
            // Both IDs go through Convert.ToInt32 before being joined into the SQL. An image is
            // deleted only when it belongs to the given product, and non-numeric input returns
            // false.
            try
            {
                string strSql = "delete from product_image where productid=" + Convert.ToInt32(productid) + " and [ID]=" + Convert.ToInt32(imgid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //*********End 删除产品图片
        //************Begin 添加产品图片
        public static bool AddImg(string connStr, string productid, string[] paths) 
        {
            // Adds one image row using the same path mapping as UpdateImg: paths[0] for small and
            // original, paths[1] for big. An empty productid is stored as 0.
            try
            {
                string strSql = "insert into product_image (productid,smallimage,bigimage,originalimage,updatatime)"
                + " values (@productid,@smallimage,@bigimage,@originalimage,@updatatime)";
                SqlParameter[] data = new SqlParameter[5];
                data[0] = new SqlParameter("@productid", SqlDbType.Int); data[0].Value = productid == "" ? 0 : Convert.ToInt32(productid);
                data[1] = new SqlParameter("@smallimage", SqlDbType.VarChar); data[1].Value = paths[0];
                data[2] = new SqlParameter("@bigimage", SqlDbType.VarChar); data[2].Value = paths[1];
                data[3] = new SqlParameter("@originalimage", SqlDbType.VarChar); data[3].Value = paths[0];
                data[4] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[4].Value = DateTime.Now; 

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
        //************End 添加产品图片
        #endregion
    }
} 
