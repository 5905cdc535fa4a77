/*
 * Reads and writes download records and their per-language descriptions across two tables:
 * download holds a file path and update time keyed by ID, and download_desc holds text fields
 * keyed by downloadid and languageid. Description methods first turn the language name into an id
 * with common.GetLanguageId. Every method catches all exceptions and reports failure as null, an
 * empty string or false instead of throwing. Insertdownload must run before Insertdownload_desc,
 * because the new description row is attached to whatever common.GetMaxId returns for the download
 * table at that moment.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    public class download_edit
    {
        /// <summary>
        /// Returns the download_desc rows for one download in one language, or null when either id
        /// fails to parse, the query yields no data set, or anything throws.
        /// </summary>
        public static DataTable Getdownload(string connStr, string language, string downloadid)
        {
            try
            {
                string languageid = common.GetLanguageId(connStr, language);
                int did;
                int lid;
                // Both ids must parse as integers before any query runs; for example "12abc"
                // returns null without touching the database.
                if (!int.TryParse(downloadid, out did) || !int.TryParse(languageid, out lid))
                {
                    return null;
                }
                // Only the parsed integers are concatenated, so the SQL text carries just digits
                // and an optional minus sign.
                string sql = "select * from download_desc where downloadid=" + did + " and languageid=" + lid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    // Only the first table is returned, and it can have zero rows when no
                    // description exists for that language.
                    return ds.Tables[0];
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the stored file path for one download ID, returning an empty string when the id
        /// does not parse, no value comes back, or anything throws.
        /// </summary>
        public static string Getfile(string connStr, string downloadid)
        {
            try
            {
                int did;
                if (!int.TryParse(downloadid, out did))
                {
                    return "";
                }
                string sql = "select filepath from download where [ID]=" + did;
                object result = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                return result == null ? "" : result.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Adds a download row from items[0] as the file path, stamping the current time; an empty
        /// items array throws inside the try and yields false.
        /// </summary>
        public static bool Insertdownload(string connStr, string[] items)
        {
            try
            {
                string sql = "insert into download (filepath,updatatime) values (@filepath,@updatatime)";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@filepath", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime)};
                param[0].Value = items[0];
                param[1].Value = System.DateTime.Now;

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                // Succeeds when at least one row was affected.
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Insertdownload_desc(string connStr, string language, string[] items)
        {
            try
            {
                string languageid = common.GetLanguageId(connStr, language);
                string sql = "insert into download_desc (downloadid,languageid,title,summary,description,titlemark,keywordsmark,descriptionmark,updatatime) values (@downloadid,@languageid,@title,@summary,@description,@titlemark,@keywordsmark,@descriptionmark,@updatatime)";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@downloadid", SqlDbType.Int),
			    new SqlParameter("languageid", SqlDbType.Int),
                new SqlParameter("@title", SqlDbType.VarChar),
			    new SqlParameter("@summary", SqlDbType.Text),
			    new SqlParameter("@description", SqlDbType.Text),
			    new SqlParameter("@titlemark", SqlDbType.VarChar),
			    new SqlParameter("@keywordsmark", SqlDbType.VarChar),
			    new SqlParameter("@descriptionmark", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime)};
                // The description is linked to the highest download ID; for example, if GetMaxId
                // returns "7", the row gets downloadid 7, and an empty result becomes -1.
                string maxid = common.GetMaxId(connStr, "download");
                param[0].Value = maxid == "" ? -1 : Convert.ToInt32(maxid);
                param[1].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                // items must hold at least six values, in order: title, summary, description,
                // titlemark, keywordsmark, descriptionmark; fewer throws and the method returns
                // false.
                param[2].Value = items[0];
                param[3].Value = items[1];
                param[4].Value = items[2];
                param[5].Value = items[3];
                param[6].Value = items[4];
                param[7].Value = items[5];
                param[8].Value = System.DateTime.Now;

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the file path of an existing download and refreshes its update time.
        /// </summary>
        public static bool Updatedownload(string connStr, string[] items, string downloadid)
        {
            try
            {
                string sql = "update download set filepath=@filepath,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@filepath", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime),
                new SqlParameter("@ID", SqlDbType.Int)};
                param[0].Value = items[0];
                param[1].Value = System.DateTime.Now;
                // An empty id becomes -1, while non-numeric text makes Convert.ToInt32 throw,
                // which is caught and returned as false.
                param[2].Value = downloadid == "" ? -1 : Convert.ToInt32(downloadid);

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Overwrites the text fields of one download's description in one language, using the same
        /// six-value items layout as Insertdownload_desc.
        /// </summary>
        public static bool Updatedownload_desc(string connStr, string language, string[] items, string downloadid)
        {
            try
            {
                string languageid = common.GetLanguageId(connStr, language);
                string sql = "update download_desc set title=@title,summary=@summary,description=@description,titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark,updatatime=@updatatime where languageid=@languageid and downloadid=@downloadid";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@title", SqlDbType.VarChar),
			    new SqlParameter("@summary", SqlDbType.Text),
			    new SqlParameter("@description", SqlDbType.Text),
			    new SqlParameter("@titlemark", SqlDbType.VarChar),
			    new SqlParameter("@keywordsmark", SqlDbType.VarChar),
			    new SqlParameter("@descriptionmark", SqlDbType.VarChar),
                new SqlParameter("@updatatime", SqlDbType.DateTime),
			    new SqlParameter("@downloadid", SqlDbType.Int),
                new SqlParameter("languageid", SqlDbType.Int)};
                param[0].Value = items[0];
                param[1].Value = items[1];
                param[2].Value = items[2];
                param[3].Value = items[3];
                param[4].Value = items[4];
                param[5].Value = items[5];
                param[6].Value = System.DateTime.Now;
                param[7].Value = downloadid == "" ? -1 : Convert.ToInt32(downloadid);
                // An empty language id becomes -1, mirroring the handling of downloadid above.
                param[8].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                // Returns false when no row matches the downloadid and languageid pair, since an
                // update never creates a missing description.
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
