/*
 * Re-parents a category and counts the products filed under one, each by running one SQL
 * statement, built from integer-converted ids, on a fresh connection from connStr; any exception
 * becomes a false or empty result.
 */
using System;





namespace talrafen.office
{
    /// <summary>
    /// 产品分类转移
    /// </summary>
    public class category_move
    {
        /// <summary>
        /// 分类转移
        /// </summary>
        public static bool Categorymove(string connStr, string categoryid, string parentid)
        {
            try
            {
                // Convert.ToInt32 throws on a non-numeric id, which ends in false, while a null id
                // becomes 0.
                string commandstr = "update category set parentid=" + Convert.ToInt32(parentid) + " where [ID]=" + Convert.ToInt32(categoryid);
                int ret = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                return (ret > 0) ? true : false;
            }
            catch (Exception e)
            {

                return false;
            }
        }

        /// <summary>
        /// 产品总数
        /// </summary>
        public static string Productcount(string connStr, string categoryid)
        {
            try
            {
                string commandstr = "select count(ID) from product where categoryid=" + Convert.ToInt32(categoryid);
                object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                // A null scalar and any failure both yield an empty string, never a count.
                return (obj == null) ? "" : obj.ToString();
            }
            catch (Exception e)
            {

                return "";
            }
        }
    }
}
