using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    /// <summary>
    /// 栏目优化设置 (标识符和 title/keywords/description 标记)
    /// </summary>
    public class seo_mark
    {
        /// <summary>
        /// 取栏目类型
        /// </summary>
        public static string Getcate_type(string connStr, string columnid)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select cate_type from columncategory where [ID]=" + Convert.ToInt32(columnid));
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取栏目标识符 (静态页文件名)
        /// </summary>
        public static string Getflag(string connStr, string columnid)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select flag from columncategory where [ID]=" + Convert.ToInt32(columnid));
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取栏目某语言的优化标记
        /// </summary>
        public static DataTable Getmark(string connStr, string columnid, string languageid)
        {
            return columndes_edit.Columninfromation(connStr, columnid, languageid);
        }

        /// <summary>
        /// 修改栏目某语言的优化标记: title,keywords,description
        /// </summary>
        public static bool Updatemark(string connStr, string columnid, string languageid, string[] items)
        {
            try
            {
                string sql = "update columncategory_desc set titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,updatatime=@updatatime where columncategoryid=" + Convert.ToInt32(columnid) + " and languageid=" + Convert.ToInt32(languageid);
                SqlParameter[] param = new SqlParameter[4];
                param[0] = new SqlParameter("@titlemark", SqlDbType.NVarChar);
                param[0].Value = items[0];
                param[1] = new SqlParameter("@keywordsmark", SqlDbType.NVarChar);
                param[1].Value = items[1];
                param[2] = new SqlParameter("@descriptionmark", SqlDbType.NVarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[3].Value = DateTime.Now;
                return sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 修改栏目标识符
        /// </summary>
        public static bool Updateflag(string connStr, string columnid, string flag)
        {
            try
            {
                SqlParameter[] param = { new SqlParameter("@flag", SqlDbType.VarChar) };
                param[0].Value = flag;
                return sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), "update columncategory set flag=@flag where [ID]=" + Convert.ToInt32(columnid), param) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
