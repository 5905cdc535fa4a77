/*
 * Reads and updates the name and description of one column category in one language, stored in the
 * columncategory_desc row keyed by category ID and language ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    public class columndes_edit
    {
        public columndes_edit()
        {
        }
        /// <summary>
        /// Returns the first table of the result, which may hold no rows. Returns null when no
        /// DataSet comes back or an ID is not an integer.
        /// </summary>
        public static DataTable Columninfromation(string connStr, string columnid, string languageid)
        {
            try
            {
                string sqlq = "select * from columncategory_desc where columncategoryid=" + int.Parse(columnid) + " and languageid=" + int.Parse(languageid);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                return ds==null ? null: ds.Tables[0];
            }
            catch (Exception) {
                return null;
            }

        }
        /// <summary>
        /// items[0] becomes the name and items[1] the description, and the update time is the clock
        /// at call time. Returns true only when at least one row changed, so a missing
        /// category/language pair gives false and no row is inserted.
        /// </summary>
        public static bool Updatecolumn_desc(string connStr, string[] items, string columnid, string languageid)
        {
            try
            {
                string sqlq = "update columncategory_desc set name=@name,description=@description,updatatime=@updatatime where columncategoryid=@columncategoryid and languageid=@languageid";
                SqlParameter[] itemsp = { 
                                        new SqlParameter("@name",SqlDbType.NVarChar),
                                        new SqlParameter("@description",SqlDbType.NVarChar),
                                        new SqlParameter("@updatatime",SqlDbType.DateTime),
                                        new SqlParameter("@columncategoryid",SqlDbType.Int),
                                        new SqlParameter("@languageid",SqlDbType.Int)
                                    };
                itemsp[0].Value = items[0];
                itemsp[1].Value = items[1];
                itemsp[2].Value = DateTime.Now;
                // An empty ID becomes -1, which matches no row. A non-numeric ID throws in
                // Convert.ToInt32, and the method returns false.
                itemsp[3].Value = columnid==""?-1:Convert.ToInt32(columnid);
                itemsp[4].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq, itemsp);
                return temp > 0 ? true : false;
            }
            catch (Exception) {
                return false;
            }
        }
    }
}
