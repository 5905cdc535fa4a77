/*
 * Reads and updates the per-language homepage metadata row in homemark: title, keywords and
 * description. Gethomemark returns the raw table for one language. Updatehomemark writes the three
 * values from items in that order and stamps updatatime. Errors are returned as null or false
 * instead of being thrown.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using zenvinor;

namespace talrafen.office
{

    /// <summary>
    /// home_meta 的摘要说明
    /// </summary>
    public class home_meta
    {
        //获取首页标记
        public static DataTable Gethomemark(string connStr, string languageid)
        {
            try
            {
                // A blank or non-numeric languageid makes int.Parse throw, which returns null.
                // This differs from Updatehomemark, which maps a blank id to -1.
                string sqlstr = "select * from homemark where languageid=" + int.Parse(languageid).ToString();
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        //更改首页标记
        public static bool Updatehomemark(string connStr, string languageid, string[] items)
        {
            try
            {
                // The update changes every homemark row for the language. It returns false if no
                // row exists, because it does not insert a missing row.
                string sqlstr = "update homemark set titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,updatatime=@updatatime where languageid=@languageid";
                SqlParameter[] sqlParameter = new SqlParameter[5];
                sqlParameter[0] = new SqlParameter("@titlemark", SqlDbType.VarChar);
                sqlParameter[0].Value = items[0];
                sqlParameter[1] = new SqlParameter("@keywordsmark", SqlDbType.VarChar);
                sqlParameter[1].Value = items[1];
                sqlParameter[2] = new SqlParameter("@descriptionmark", SqlDbType.VarChar);
                sqlParameter[2].Value = items[2];
                sqlParameter[3] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                sqlParameter[3].Value = System.DateTime.Now;
                sqlParameter[4] = new SqlParameter("@languageid", SqlDbType.Int);
                // A blank languageid becomes -1, so the update matches only rows with that id.
                // Non-numeric text throws and returns false.
                sqlParameter[4].Value = (languageid == "" ? -1 : Convert.ToInt32(languageid));
                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, sqlParameter);
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
