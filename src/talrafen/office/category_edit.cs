/*
 * Loads and saves categories, each stored as a category row holding the parent id and picture plus
 * a category_desc row per language holding the texts and marks. Categoryinformation reads both
 * rows for one category and language. Adding a category takes two calls: Insertcategory adds the
 * category row, then Insertcategory_desc attaches the texts to whatever id common.GetMaxId yields
 * for the category table at that moment. Updatecategory and Updatecategory_desc rewrite the two
 * rows using the same positional arrays. Every method turns any exception into null or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    public class category_edit
    {
        /// <summary>
        /// Returns a two-element array: element 0 is the category result and element 1 the
        /// description for the given language. Either element stays null when its query gives no
        /// DataSet. Unparsable ids or an exception return null for the whole array.
        /// </summary>
        public static DataTable[] Categoryinformation(string connStr, string languageid, string categoryid)
        {
            try
            {
                int cid;
                int lid;
                // Both ids must parse as int before they are joined into the SQL text. If either
                // fails, the method returns null without running any query.
                if (!int.TryParse(categoryid, out cid) || !int.TryParse(languageid, out lid))
                {
                    return null;
                }
                string sql = "select * from category where [ID]=" + cid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                sql = "select * from category_desc where categoryid=" + cid + " and languageid=" + lid;
                DataSet ds2 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);

                DataTable[] dt = new DataTable[2];
                if (ds != null)
                {
                    dt[0] = ds.Tables[0];
                }
                if(ds2 != null)
                {
                    dt[1] = ds2.Tables[0];
                }
                return dt;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// items: 0 picture path, 1 parent id. A blank parent id is stored as -1.
        /// </summary>
        public static bool Insertcategory(string connStr, string[] items)
        {
            try
            {
                string sql = "insert into category (parentid,picture,updatatime) values (@parentid,@picture,@updatatime)";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@parentid", SqlDbType.Int),
                new SqlParameter("@picture", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime)};
                param[0].Value = items[1] == "" ? -1 : Convert.ToInt32(items[1]);
                param[1].Value = items[0];
                param[2].Value = System.DateTime.Now;

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// items: 0 name, 1 summary, 2 order number, 3 description, 4 title mark, 5 keywords mark,
        /// 6 description mark. Description sits at index 3 even though it follows summary in the
        /// SQL. The category id is not passed in.
        /// </summary>
        public static bool Insertcategory_desc(string connStr, string languageid, string[] items)
        {
            try
            {
                string sql = "insert into category_desc (categoryid,languageid,name,summary,description,ordernumber,titlemark,keywordsmark,descriptionmark,updatatime) values (@categoryid,@languageid,@name,@summary,@description,@ordernumber,@titlemark,@keywordsmark,@descriptionmark,@updatatime)";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@categoryid", SqlDbType.Int),
                new SqlParameter("@languageid", SqlDbType.Int),
			    new SqlParameter("@name", SqlDbType.VarChar),
			    new SqlParameter("@summary", SqlDbType.Text),
			    new SqlParameter("@description", SqlDbType.Text),
			    new SqlParameter("@ordernumber", SqlDbType.Int),
			    new SqlParameter("@titlemark", SqlDbType.VarChar),
			    new SqlParameter("@keywordsmark", SqlDbType.VarChar),
			    new SqlParameter("@descriptionmark", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime)};
                string cid = common.GetMaxId(connStr, "category");
                // An empty string from GetMaxId becomes -1. A non-numeric result makes
                // Convert.ToInt32 throw, and the method returns false.
                param[0].Value = cid == "" ? -1 : Convert.ToInt32(cid);
                param[1].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                param[2].Value = items[0];
                param[3].Value = items[1];
                param[4].Value = items[3];
                // A blank order number defaults to 99, the same default the advert methods use.
                param[5].Value = items[2] == "" ? 99 : Convert.ToInt32(items[2]);
                param[6].Value = items[4];
                param[7].Value = items[5];
                param[8].Value = items[6];
                param[9].Value = System.DateTime.Now;

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same item layout as Insertcategory. Only the row whose ID equals categoryid
        /// changes, and a blank id becomes -1.
        /// </summary>
        public static bool Updatecategory(string connStr, string[] items, string categoryid)
        {
            try
            {
                string sql = "update category set parentid=@parentid,picture=@picture,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@parentid", SqlDbType.Int),
                new SqlParameter("@picture", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime),
                new SqlParameter("@ID", SqlDbType.Int)};
                param[0].Value = items[1] == "" ? -1 : Convert.ToInt32(items[1]);
                param[1].Value = items[0];
                param[2].Value = System.DateTime.Now;
                param[3].Value = categoryid == "" ? -1 : Convert.ToInt32(categoryid);

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only updates an existing description row for this category and language and never
        /// inserts one. A language with no row yet affects zero rows and returns false.
        /// </summary>
        public static bool Updatecategory_desc(string connStr, string languageid, string[] items, string categoryid)
        {
            try
            {
                string sql = "update category_desc set name=@name,summary=@summary,description=@description,ordernumber=@ordernumber,titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,updatatime=@updatatime where categoryid=@categoryid and languageid=@languageid";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@name", SqlDbType.VarChar),
			    new SqlParameter("@summary", SqlDbType.Text),
			    new SqlParameter("@description", SqlDbType.Text),
			    new SqlParameter("@ordernumber", SqlDbType.Int),
			    new SqlParameter("@titlemark", SqlDbType.VarChar),
			    new SqlParameter("@keywordsmark", SqlDbType.VarChar),
			    new SqlParameter("@descriptionmark", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime),
			    new SqlParameter("@categoryid", SqlDbType.Int),
                new SqlParameter("@languageid", SqlDbType.Int)};
                param[0].Value = items[0];
                param[1].Value = items[1];
                param[2].Value = items[3];
                // items share the Insertcategory_desc layout, so index 2 is the order number and
                // index 3 the description.
                param[3].Value = items[2] == "" ? 99 : Convert.ToInt32(items[2]);
                param[4].Value = items[4];
                param[5].Value = items[5];
                param[6].Value = items[6];
                param[7].Value = System.DateTime.Now;
                param[8].Value = categoryid == "" ? -1 : Convert.ToInt32(categoryid);
                param[9].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
