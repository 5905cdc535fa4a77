/*
 * Back-office reads and writes for news items, which live in two tables: news holds one row per
 * item with picture and time, and news_desc holds per-language text keyed by newsid and
 * languageid. Language names are turned into ids through common.GetLanguageId. Creating an item
 * takes two calls in order. Insertnews adds the news row, then Insertnews_desc takes the highest
 * id in news from common.GetMaxId as its newsid, so the text attaches to the newest news row.
 * Every method catches all exceptions and returns null, "0", "" or false in their place.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using zenvinor;


namespace talrafen.office
{
    public class news_edit
    {
        /// <summary>
        /// 根据新闻id获取新闻信息
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static DataTable Getnews(string connStr, string language, string newsid)
        {
            try
            {
                // The language name is turned into its id before querying. The id string returned
                // is placed into the SQL as is.
                string languageid = common.GetLanguageId(connStr, language);
                string sqlstr = "select * from news_desc where newsid=" + Convert.ToInt32(newsid) + " and languageid=" + languageid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    // The whole result table is returned and may have zero rows. null means no
                    // DataSet came back or something threw.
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
        /// 根据新闻获取新闻所属的栏目
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static string Getcolumnid(string connStr, string newsid)
        {
            try
            {
                string sqlstr = "select columncategoryid from news where [ID]=" + Convert.ToInt32(newsid);
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                // "0" is returned both when no news row has that id and when the call fails.
                return obj == null ? "0" : obj.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// 根据新闻id获取新闻图片
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static string Getnewsimage(string connStr,string newsid)
        {
            try
            {
                string sqlstr = "select picture from news where [ID]=" + Convert.ToInt32(newsid);
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                // An empty string stands for no picture, an unknown id or an error alike.
                return obj == null ? "" : obj.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 添加news表中的数据
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool Insertnews(string connStr, string[] items)
        {
            try
            {
                // Only items[0], the picture path, is read from the array. updatatime is always
                // set to the server's current time.
                string sqlstr = "insert into news (picture,updatatime) values (@picture,@updatatime)";
                SqlParameter[] paras = {
                    new SqlParameter("@picture",SqlDbType.VarChar),
                    new SqlParameter("@updatatime",SqlDbType.DateTime)
                };
                paras[0].Value = items[0];
                paras[1].Value = DateTime.Now;
                int count = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, paras);
                // true means at least one row was inserted. Any exception, including a failed
                // connection, gives false.
                return count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加news_desc表中的数据
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public static bool Insertnews_desc(string connStr, string language, string[] items)
        {
            try
            {
                string languageid = common.GetLanguageId(connStr, language);
                string sqlstr = "insert into news_desc (newsid,languageid,ispicturenews,title,summary,description,titlemark,keywordsmark,descriptionmark,updatatime) values (@newsid,@languageid,@ispicturenews,@title,@summary,@description,@titlemark,@keywordsmark,@descriptionmark,@updatatime)";
                SqlParameter[] paras = {
                    new SqlParameter("@newsid",SqlDbType.Int),
                    new SqlParameter("@languageid",SqlDbType.Int),
                    new SqlParameter("@ispicturenews",SqlDbType.Bit),
                    new SqlParameter("@title",SqlDbType.VarChar),
                     new SqlParameter("@summary",SqlDbType.Text),
                    new SqlParameter("@description",SqlDbType.Text),
                    new SqlParameter("@titlemark",SqlDbType.VarChar),
                     new SqlParameter("@keywordsmark",SqlDbType.VarChar),
                    new SqlParameter("@descriptionmark",SqlDbType.VarChar),
                    new SqlParameter("@updatatime",SqlDbType.DateTime)
                };
                // This relies on Insertnews having just run. The highest id in news becomes this
                // text's newsid, so calling this first would attach the text to an older item.
                string newsid = common.GetMaxId(connStr, "news");
                // An empty result from GetMaxId or GetLanguageId becomes -1 instead of throwing in
                // Convert.ToInt32.
                paras[0].Value = newsid == "" ? -1 : Convert.ToInt32(newsid);
                paras[1].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                // Layout of items: [0] title, [1] picture-news flag, [2] summary, [3] description,
                // [4] titlemark, [5] keywordsmark, [6] descriptionmark. The flag is true only for
                // the exact string "1", so "true" or "01" give false. An array with fewer than
                // seven elements throws and the method returns false.
                paras[2].Value = items[1] == "1" ? true : false;
                paras[3].Value = items[0];
                paras[4].Value = items[2];
                paras[5].Value = items[3];
                paras[6].Value = items[4];
                paras[7].Value = items[5];
                paras[8].Value = items[6];
                paras[9].Value = DateTime.Now;
                int count = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, paras);
                return count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 修改news表中的数据
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="items"></param>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static bool Updatenews(string connStr, string[] items,string newsid)
        {
            try
            {
                // Replaces the picture and stamps the current time on the news row whose [ID]
                // equals newsid. The result is false when no row was changed.
                string sqlstr = "update news set picture=@picture,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] paras = {
                    new SqlParameter("@picture",SqlDbType.VarChar),
                    new SqlParameter("@updatatime",SqlDbType.DateTime),
                    new SqlParameter("@ID",SqlDbType.Int)
                };
                paras[0].Value = items[0];
                paras[1].Value = DateTime.Now;
                // An empty newsid becomes -1 here, while a non-numeric one throws and returns
                // false.
                paras[2].Value = newsid == "" ? -1 : Convert.ToInt32(newsid);
                int count = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, paras);
                return count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 修改news_desc表中的数据
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="items"></param>
        /// <param name="newsid"></param>
        /// <returns></returns>
        public static bool Updatenews_desc(string connStr, string language, string[] items,string newsid)
        {
            try
            {
                string languageid = common.GetLanguageId(connStr, language);
                // Only rows matching both languageid and newsid change, so an item without text in
                // that language yields a count of 0 and false. This method never creates a missing
                // language row.
                string sqlstr = "update news_desc set ispicturenews=@ispicturenews,title=@title,summary=@summary,description=@description,titlemark=@titlemark,keywordsmark=@keywordsmark,descriptionmark=@descriptionmark where languageid=@languageid and newsid=@newsid";
                SqlParameter[] paras = {
                    new SqlParameter("@ispicturenews",SqlDbType.Bit),
                    new SqlParameter("@title",SqlDbType.VarChar),
                     new SqlParameter("@summary",SqlDbType.Text),
                    new SqlParameter("@description",SqlDbType.Text),
                    new SqlParameter("@titlemark",SqlDbType.VarChar),
                     new SqlParameter("@keywordsmark",SqlDbType.VarChar),
                    new SqlParameter("@descriptionmark",SqlDbType.VarChar),
                    new SqlParameter("@updatatime",SqlDbType.DateTime),
                     new SqlParameter("@newsid",SqlDbType.Int),
                    new SqlParameter("@languageid",SqlDbType.Int)
                };
                // items uses the same layout as in Insertnews_desc, though this parameter array is
                // ordered differently, so the indexes here are not the ones used there.
                paras[0].Value = items[1] == "1" ? true : false;
                paras[1].Value = items[0];
                paras[2].Value = items[2];
                paras[3].Value = items[3];
                paras[4].Value = items[4];
                paras[5].Value = items[5];
                paras[6].Value = items[6];
                paras[7].Value = DateTime.Now;
                // As in the insert, an empty newsid or languageid becomes -1, and a non-numeric
                // value throws and returns false.
                paras[8].Value = newsid == "" ? -1 : Convert.ToInt32(newsid);
                paras[9].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                int count = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, paras);
                return count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
