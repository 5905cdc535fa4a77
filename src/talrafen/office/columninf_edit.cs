/*
 * Reads and writes one category article, stored as a base row in columncategoryinf plus one
 * columncategoryinf_desc row per language. Getcolumninf loads both parts for editing. The insert
 * pair must run base first and description second, because the description takes the highest
 * columncategoryinf ID as its parent. The update pair rewrites each part in place. Writes use
 * named SqlParameters and stamp updatatime with DateTime.Now; exceptions become false, or null
 * from Getcolumninf.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using talrafen;
namespace talrafen.office
{
    public class columninf_edit
    {
        /// <summary>
        /// Returns two tables, either of which may be empty: [0] the base row and [1] its
        /// description in the given language. A null DataSet or a non-numeric ID makes the code
        /// throw, and the catch returns null.
        /// </summary>
        public static DataTable[] Getcolumninf(string connStr, string languageid, string columninfid)
        {
            try
            {
                string strSql = "select * from columncategoryinf where [ID]=" + Convert.ToInt32(columninfid);
                DataSet ds1 = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                strSql = "select * from columncategoryinf_desc where columncategoryinfid=" + Convert.ToInt32(columninfid) + " and languageid=" + Convert.ToInt32(languageid);
                DataSet ds2 = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                DataTable[] DT = new DataTable[2];
                DT[0] = ds1.Tables[0];
                DT[1] = ds2.Tables[0];
                return DT;
            }
            catch (Exception ex) { return null; }
            finally { }
        }

        /// <summary>
        /// items[0] is the category id (empty becomes -1) and items[1] is the picture path.
        /// </summary>
        public static bool Insertcolumninf(string connStr, string[] items)
        {
            try
            {
                string strSql = "insert into columncategoryinf"
                + "(columncategoryid,picture,updatatime)"
                + " values"
                + "(@columncategoryid,@picture,@updatatime)";
                SqlParameter[] data = new SqlParameter[3];
                // Convert.ToInt32 throws on non-numeric text, which the catch reports as false.
                data[0] = new SqlParameter("@columncategoryid", SqlDbType.Int); data[0].Value = items[0] == "" ? -1 : Convert.ToInt32(items[0]);
                data[1] = new SqlParameter("@picture", SqlDbType.VarChar); data[1].Value = items[1];
                data[2] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[2].Value = DateTime.Now;
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }

        /// <summary>
        /// items holds, in order, title, summary, description, titlemark, keywordsmark and
        /// descriptionmark. An empty languageid is stored as -1.
        /// </summary>
        public static bool Insertcolumninf_desc(string connStr, string[] items,string languageid)
        {
            try
            {
                string strSql = "insert into columncategoryinf_desc"
                + "(columncategoryinfid,title,languageid,summary,description,titlemark,keywordsmark,descriptionmark,updatatime)"
                + " values"
                + "(@columncategoryinfid,@title,@languageid,@summary,@description,@titlemark,@keywordsmark,@descriptionmark,@updatatime)";
                // The parent link comes from the current highest columncategoryinf ID. This call
                // must therefore follow Insertcolumninf with no other row added to that table in
                // between, or the description attaches to a different article.
                string maxid = common.GetMaxId(connStr, "columncategoryinf");
                SqlParameter[] data = new SqlParameter[9];
                data[0] = new SqlParameter("@columncategoryinfid", SqlDbType.Int); data[0].Value = maxid == "" ? -1 : Convert.ToInt32(maxid);
                data[1] = new SqlParameter("@title", SqlDbType.VarChar); data[1].Value = items[0];
                data[2] = new SqlParameter("@languageid", SqlDbType.Int); data[2].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                data[3] = new SqlParameter("@summary", SqlDbType.Text); data[3].Value = items[1];
                data[4] = new SqlParameter("@description", SqlDbType.Text); data[4].Value = items[2];
                data[5] = new SqlParameter("@titlemark", SqlDbType.VarChar); data[5].Value = items[3];
                data[6] = new SqlParameter("@keywordsmark", SqlDbType.VarChar); data[6].Value = items[4];
                data[7] = new SqlParameter("@descriptionmark", SqlDbType.Text); data[7].Value = items[5];
                data[8] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[8].Value = DateTime.Now;
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }

        /// <summary>
        /// Uses the same items layout as Insertcolumninf. Returns false when no row has the given
        /// ID, including the -1 used for an empty columninfid.
        /// </summary>
        public static bool Updatecolumninf(string connStr, string[] items, string columninfid) 
        {
            try
            {
                string strSql = "update columncategoryinf set columncategoryid=@columncategoryid,picture=@picture,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] data = new SqlParameter[4];
                data[0] = new SqlParameter("@columncategoryid", SqlDbType.Int); data[0].Value = items[0] == "" ? -1 : Convert.ToInt32(items[0]);
                data[1] = new SqlParameter("@picture", SqlDbType.VarChar); data[1].Value = items[1];
                data[2] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[2].Value = DateTime.Now;
                data[3] = new SqlParameter("@ID", SqlDbType.Int); data[3].Value = columninfid == "" ? -1 : Convert.ToInt32(columninfid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }

        /// <summary>
        /// Uses the same items layout as Insertcolumninf_desc. The row is found by article and
        /// language, so the SET clause writes back the language it was matched on and never moves a
        /// description to another language.
        /// </summary>
        public static bool Updatecolumninf_desc(string connStr, string[] items, string languageid, string columninfid) 
        {
            try
            {
                string strSql = "update columncategoryinf_desc set title=@title,languageid=@languageid,summary=@summary,description=@description,titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,updatatime=@updatatime where columncategoryinfid=@columncategoryinfid and languageid=@languageid";
                // SqlClient binds parameters by name, so their order in this array need not follow
                // the SQL text. The single @languageid serves both the SET and WHERE clauses.
                SqlParameter[] data = new SqlParameter[9];
                data[0] = new SqlParameter("@title", SqlDbType.VarChar); data[0].Value = items[0];
                data[1] = new SqlParameter("@summary", SqlDbType.Text); data[1].Value = items[1];
                data[2] = new SqlParameter("@description", SqlDbType.Text); data[2].Value = items[2];
                data[3] = new SqlParameter("@titlemark", SqlDbType.VarChar); data[3].Value = items[3];
                data[4] = new SqlParameter("@keywordsmark", SqlDbType.VarChar); data[4].Value = items[4];
                data[5] = new SqlParameter("@descriptionmark", SqlDbType.Text); data[5].Value = items[5];
                data[6] = new SqlParameter("@updatatime", SqlDbType.DateTime); data[6].Value = DateTime.Now;
                data[7] = new SqlParameter("@columncategoryinfid", SqlDbType.Int); data[7].Value = columninfid == "" ? -1 : Convert.ToInt32(columninfid);
                data[8] = new SqlParameter("@languageid", SqlDbType.Int); data[8].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
    }
} 
