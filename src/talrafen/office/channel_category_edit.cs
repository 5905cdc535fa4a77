/*
 * Reads and writes column categories, which are stored as a base row in columncategory plus one
 * row per language in columncategory_desc, and builds an HTML option list of top-level categories.
 * Every method opens its own connection through sqlconn.Sqlconnect, runs its statements through
 * sqlcomm, and catches any exception, returning null, false or "" instead. Call order matters when
 * creating a category: Insertcolumn must run first, because Insretcolumn_desc and Updateflag take
 * the newest columncategory ID from common.GetMaxId rather than receiving it. Updates find the
 * base row by its ID, and the description row by category ID together with language ID.
 */
namespace talrafen.office
{
    using zenvinor;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class channel_category_edit
    {
        /// <summary>
        /// Returns a two-slot array: [0] holds the base row's table and [1] holds the description
        /// table for the given language. If either query yields a null DataSet, both slots stay
        /// null but the array is still returned. A non-numeric columnid or languageid makes
        /// Convert.ToInt32 throw, and the method then returns null.
        /// </summary>
        public static DataTable[] Columninfromation(string connStr, string columnid, string languageid)
        {
            try
            {
                // Converting to int before concatenating means only an integer reaches the SQL
                // text; input such as "abc" throws and ends in the catch.
                string sql = "select * from columncategory where [ID]=" + Convert.ToInt32(columnid);
                DataSet ds1 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                sql = "select * from columncategory_desc where columncategoryid=" + Convert.ToInt32(columnid) + " and languageid=" + Convert.ToInt32(languageid);
                DataSet ds2 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                DataTable[] dts = new DataTable[2];
                if ((ds1 != null) && (ds2 != null))
                {
                    dts[0] = ds1.Tables[0];
                    dts[1] = ds2.Tables[0];
                }
                return dts;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// items[0] is parentid, items[1] is type and items[2] is manage_link. An empty parentid is
        /// stored as -1 and an empty type as 0. Returns true when at least one row was inserted.
        /// </summary>
        public static bool Insertcolumn(string connStr, string[] items)
        {
            try
            {
                string sql = "insert into columncategory(parentid,[type],manage_link,updatatime) values(@parentid,@type,@manage_link,@updatatime)";
                SqlParameter[] param = new SqlParameter[4];
                param[0] = new SqlParameter("@parentid", SqlDbType.Int);
                param[0].Value = (items[0] == "") ? -1 : Convert.ToInt32(items[0]);
                param[1] = new SqlParameter("@type", SqlDbType.Int);
                param[1].Value = (items[1] == "") ? 0 : Convert.ToInt32(items[1]);
                param[2] = new SqlParameter("@manage_link", SqlDbType.VarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                // The timestamp comes from the web server's clock, not the database's.
                param[3].Value = DateTime.Now;
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// items[0] is the name and items[1] is the order number, which defaults to 99 when empty;
        /// an empty languageid becomes -1. The row is linked to whatever ID common.GetMaxId reports
        /// at call time, so this must run right after Insertcolumn, before any other category is
        /// inserted.
        /// </summary>
        public static bool Insretcolumn_desc(string connStr, string[] items, string languageid)
        {
            try
            {
                string sql = "insert into columncategory_desc(languageid,name,ordernumber,columncategoryid,updatatime) values(@languageid,@name,@ordernumber,@columncategoryid,@updatatime)";
                SqlParameter[] param = new SqlParameter[5];
                param[0] = new SqlParameter("@languageid", SqlDbType.Int);
                param[0].Value = (languageid == "") ? -1 : Convert.ToInt32(languageid);
                param[1] = new SqlParameter("@name", SqlDbType.NVarChar);
                param[1].Value = items[0];
                param[2] = new SqlParameter("@ordernumber", SqlDbType.Int);
                param[2].Value = (items[1] == "") ? 99 : Convert.ToInt32(items[1]);
                param[3] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[3].Value = DateTime.Now;
                param[4] = new SqlParameter("@columncategoryid", SqlDbType.Int);
                param[4].Value = common.GetMaxId(connStr, "columncategory");
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same items layout and defaults as Insertcolumn. An empty columnid becomes -1,
        /// and the method returns false when no row has that ID.
        /// </summary>
        public static bool Updatecolumn(string connStr, string[] items, string columnid)
        {
            try
            {
                string sql = "update columncategory set parentid=@parentid,[type]=@type,manage_link=@manage_link,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[5];
                param[0] = new SqlParameter("@parentid", SqlDbType.Int);
                param[0].Value = (items[0] == "") ? -1 : Convert.ToInt32(items[0]);
                param[1] = new SqlParameter("@type", SqlDbType.Int);
                param[1].Value = (items[1] == "") ? 0 : Convert.ToInt32(items[1]);
                param[2] = new SqlParameter("@manage_link", SqlDbType.VarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[3].Value = DateTime.Now;
                param[4] = new SqlParameter("@ID", SqlDbType.Int);
                param[4].Value = (columnid == "") ? -1 : Convert.ToInt32(columnid);
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Changes only the name, the order number and the timestamp of the row matching both IDs.
        /// If no description exists yet for that language, nothing is inserted and the method
        /// returns false.
        /// </summary>
        public static bool Updatecolumn_desc(string connStr, string[] items, string columnid, string languageid)
        {
            try
            {
                string sql = "update columncategory_desc set name=@name,ordernumber=@ordernumber,updatatime=@updatatime where columncategoryid=@columncategoryid and languageid=@languageid";
                SqlParameter[] param = new SqlParameter[5];
                param[0] = new SqlParameter("@name", SqlDbType.NVarChar);
                param[0].Value = items[0];
                param[1] = new SqlParameter("@ordernumber", SqlDbType.Int);
                param[1].Value = (items[1] == "") ? 99 : Convert.ToInt32(items[1]);
                param[2] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[2].Value = DateTime.Now;
                param[3] = new SqlParameter("@columncategoryid", SqlDbType.Int);
                param[3].Value = (columnid == "") ? -1 : Convert.ToInt32(columnid);
                param[4] = new SqlParameter("@languageid", SqlDbType.Int);
                param[4].Value = (languageid == "") ? -1 : Convert.ToInt32(languageid);
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds &lt;option&gt; HTML: first a fixed entry with value 0, then one entry per
        /// category with state=1, parentid=0 and a flag outside the three listed pages, provided it
        /// has a name in the requested language. checkid marks the selected entry and exid is left
        /// out; for example, checkid "5" and exid "7" mark row 5 selected and skip row 7.
        /// </summary>
        public static string Getcolumnlist(string connStr, string languageid, string checkid, string exid)
        {
            try
            {
                string resultStr = "";
                string sql = "select [ID] from columncategory where state=1 and parentid=0 and flag not in('index.html','products-1.html','inquiry.aspx')";
                // The result is pasted inside IN (...) as is, so it has to be a comma-separated ID
                // list.
                string ids = common.GetIds(connStr, sql);
                sql = "select name,columncategoryid from columncategory_desc where languageid=" + Convert.ToInt32(languageid) + " and columncategoryid in (" + ids + ")";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    resultStr = resultStr + "<option value='0'";
                    if (checkid == "0")
                    {
                        resultStr = resultStr + " selected='selected'";
                    }
                    resultStr = resultStr + ">----根类----</option>";
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // A database NULL comes back as DBNull rather than null, and its
                        // ToString() is "", so NULL names end up empty and the check below skips
                        // them.
                        string columnname = (ds.Tables[0].Rows[i]["name"] == null) ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        string columnid = (ds.Tables[0].Rows[i]["columncategoryid"] == null) ? "" : ds.Tables[0].Rows[i]["columncategoryid"].ToString();
                        if ((columnname != "") && (columnid != exid))
                        {
                            resultStr = resultStr + "<option value='" + columnid + "'";
                            if (checkid == columnid)
                            {
                                resultStr = resultStr + " selected='selected'";
                            }
                            // Only the name is HTML-encoded; the value comes from the integer
                            // category ID column.
                            resultStr = resultStr + ">" + System.Web.HttpUtility.HtmlEncode(columnname) + "</option>";
                        }
                    }
                }
                return resultStr;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Sets the newest category's flag to its page name; for example, a maximum ID of 42 gives
        /// flag 'column-42.html'. It relies on GetMaxId, so it belongs right after Insertcolumn.
        /// </summary>
        public static bool Updateflag(string connStr)
        {
            try
            {
                string columnid = common.GetMaxId(connStr, "columncategory");
                string sql = "update columncategory set flag='column-" + columnid + ".html' where [ID]=" + columnid;
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when some description row, in any language, has exactly this name and
        /// belongs to a category other than exid (an empty exid becomes 0). Any error returns
        /// false, which callers will read as "no duplicate".
        /// </summary>
        public static bool Checkrename(string connStr, string name, string exid)
        {
            try
            {
                string sql = "select * from columncategory_desc where name=@name and columncategoryid!=@columncategoryid";
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@name", SqlDbType.NVarChar);
                param[0].Value = name;
                param[1] = new SqlParameter("@columncategoryid", SqlDbType.Int);
                param[1].Value = (exid == "") ? 0 : Convert.ToInt32(exid);
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql, param);
                // A non-null scalar means at least one matching row exists.
                return (obj != null);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
