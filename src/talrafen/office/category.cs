/*
 * Back-office maintenance of the category table and its per-language category_desc rows.
 * Categorylist reads the children of one parent in one language, sorted by ordernumber descending,
 * and flags whether each child has children of its own. Deletecategory removes a category, its
 * descriptions, and its direct children with their descriptions. Updatecategorystate and
 * Updatecategoryorder change a single column. Each method catches every exception and reports
 * failure as null or false.
 */
using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;

namespace talrafen.office
{
    public class category
    {
        /// <summary>
        /// 后台栏目列表
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="parentid"></param>
        /// <returns></returns>
        public static ArrayList Categorylist(string connStr, string languageid, string parentid)
        {
            // Returns a list of string[6]: categoryid, ordernumber, picture, name, state, and "1"
            // or "0" for whether the category has children. Returns null on any exception.
            try
            {
                ArrayList arrlist = new ArrayList();

                #region 执行get
                // The inner join keeps only categories that have a description in the requested
                // language, so categories without one are not listed.
                string sql = "select * from category as a join category_desc as b on a.[ID]=b.categoryid where a.parentid=" + Convert.ToInt32(parentid) + " and b.languageid=" + Convert.ToInt32(languageid) + " order by b.ordernumber desc";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                #endregion

                // When the query returns no rows, the result is an empty list rather than null.
                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string[] str = new string[6];
                        // str[0] is reused below, through Convert.ToInt32, as the parentid of the
                        // child check.
                        str[0] = dataset.Tables[0].Rows[i]["categoryid"] == null ? "-1" : dataset.Tables[0].Rows[i]["categoryid"].ToString();
                        str[1] = dataset.Tables[0].Rows[i]["ordernumber"] == null ? "" : dataset.Tables[0].Rows[i]["ordernumber"].ToString();
                        str[2] = dataset.Tables[0].Rows[i]["picture"] == null ? "" : dataset.Tables[0].Rows[i]["picture"].ToString();
                        str[3] = dataset.Tables[0].Rows[i]["name"] == null ? "" : dataset.Tables[0].Rows[i]["name"].ToString();
                        str[4] = dataset.Tables[0].Rows[i]["state"] == null ? "" : dataset.Tables[0].Rows[i]["state"].ToString();
                        
                        // This runs one extra query per row. "top 1" is enough because only the
                        // presence of a child matters: any row sets the flag to "1".
                        object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), "select top 1 [ID] from category where parentid=" + Convert.ToInt32(str[0]));
                        str[5] = o != null ? "1" : "0";

                        arrlist.Add(str);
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
        /// Returns true once every statement has run, even if nothing was deleted, because the
        /// affected-row counts are not checked. Returns false on any exception, and rows already
        /// deleted by then stay deleted.
        /// </summary>
        public static bool Deletecategory(string connStr, string categoryid)
        {
            try
            {
                #region 获取它的id
                string sql = "select ID from product where categoryid=" + Convert.ToInt32(categoryid);
                string productids = common.GetIds(connStr, sql);
                #endregion

                #region 删除当前类别信息
                // Descriptions are removed first, then the category row itself.
                sql = "delete from category_desc where categoryid=" + Convert.ToInt32(categoryid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                sql = "delete from category where [ID]=" + Convert.ToInt32(categoryid);
                int j = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                #endregion

                #region 删除二级类的信息
                // Children are found by parentid, so this still works after the parent row is
                // gone. Only direct children are removed; rows whose parent is one of those
                // children are left in place.
                sql = "select ID from category where parentid=" + Convert.ToInt32(categoryid);
                string childcategoryids = common.GetIds(connStr, sql);

                // This branch is skipped when GetIds yields "", so the IN list is never empty.
                if (childcategoryids != "")
                {
                    sql = "delete from category_desc where categoryid in (" + childcategoryids + ")";
                    int k = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                    sql = "delete from category where [ID] in (" + childcategoryids + ")";
                    int p = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                }
                #endregion

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updatecategorystate(string connStr, string categoryid, string state)
        {
            try
            {
                // Both values go through Convert.ToInt32, and a non-numeric input ends in the
                // catch. The result is true only when at least one row changed, so an unknown ID
                // returns false.
                string sql = "update category set state=" + Convert.ToInt32(state) + " where [ID]=" + Convert.ToInt32(categoryid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updatecategoryorder(string connStr, string categoryid, string ordernumber)
        {
            try
            {
                // The update matches on categoryid alone, so the descriptions in every language
                // get the same ordernumber.
                string sql = "update category_desc set ordernumber=@ordernumber where categoryid=@categoryid";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] 
                {
                    new SqlClient.SqlParameter("@ordernumber",SqlDbType.Int),
                    new SqlClient.SqlParameter("@categoryid",SqlDbType.Int)
                };

                // An empty ordernumber becomes 99. An empty categoryid becomes -1, so the update
                // changes nothing unless a row has categoryid -1.
                parameters[0].Value = ordernumber == "" ? 99 : Convert.ToInt32(ordernumber);
                parameters[1].Value = categoryid == "" ? -1 : Convert.ToInt32(categoryid);

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
