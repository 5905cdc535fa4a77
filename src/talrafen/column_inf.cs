/*
 * Reads one column item and its category from the database and turns them into caret-joined
 * strings or an HTML breadcrumb for a given language. Each method is static and opens a connection
 * for every query through sqlconn.Sqlconnect. Most methods first turn an item ID into its category
 * ID via columncategoryinf, then read the per-language text from the _desc tables. IDs, language
 * and count go through int.Parse, so a non-numeric value falls into the catch and returns that
 * method's fallback.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen
{
    public class column_inf
    {
        public column_inf()
        {
        }
        /// <summary>
        /// Returns "title^updatatime^description^picture" for one item in one language. It returns
        /// "^^^", four empty fields, when no description row exists or anything throws, so a caller
        /// splitting on "^" always gets four parts.
        /// </summary>
        public static string Columninformation(string connStr, string languageid, string columninfid)
        {
            try
            {
                string backstr = "^^^";
                string sqlq = "select * from columncategoryinf_desc where columncategoryinfid=" + int.Parse(columninfid) + " and languageid=" + int.Parse(languageid);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                // Only the first matching row is used. The picture is read from the base table in
                // a second query, so it is added only after a description row was found.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    backstr = "";
                    backstr += ds.Tables[0].Rows[0]["title"] == null ? "" : ds.Tables[0].Rows[0]["title"].ToString();
                    backstr += "^";
                    backstr += ds.Tables[0].Rows[0]["updatatime"] == null ? "" : ds.Tables[0].Rows[0]["updatatime"].ToString();
                    backstr += "^";
                    backstr += ds.Tables[0].Rows[0]["description"] == null ? "" : ds.Tables[0].Rows[0]["description"].ToString();
                    backstr += "^";
                    sqlq = "select picture from columncategoryinf where [ID]=" + int.Parse(columninfid);
                    object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                    backstr += temp == null ? "" : temp.ToString();
                }
                return backstr;
            }
            catch (Exception)
            {
                return "^^^";
            }
        }
        /// <summary>
        /// Builds " &amp;gt;&lt;a href='flag'&gt;category name&lt;/a&gt; &amp;gt;item title", using
        /// the category's flag value as the link target. Each lookup falls back to an empty piece,
        /// so a missing category still gives " &amp;gt;&lt;a href=''&gt;&lt;/a&gt; &amp;gt;"
        /// followed by the title.
        /// </summary>
        public static string Navigation(string connStr, string languageid, string id)
        {
            try
            {
                string backstr = "";
                string sqlq = "select columncategoryid from columncategoryinf where [ID]=" + int.Parse(id);
                object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                // When the item has no category, -1 is put into the query instead, so it matches
                // no row.
                sqlq = "select name from columncategory_desc where columncategoryid=" + (temp == null ? "-1" : temp.ToString()) + " and languageid=" + int.Parse(languageid);
                object temp1 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                sqlq = "select flag from columncategory where [ID]=" + (temp == null ? "-1" : temp.ToString());
                object temp2 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                sqlq = "select title from columncategoryinf_desc where languageid=" + int.Parse(languageid) + " and columncategoryinfid=" + int.Parse(id);
                object temp3 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                backstr += " &gt;";
                backstr += "<a href='" + (temp2 == null ? "" : temp2.ToString()) + "'>";
                backstr += temp1 == null ? "" : temp1.ToString();
                backstr += "</a> &gt;";
                backstr += temp3 == null ? "" : temp3.ToString();
                return backstr;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Repeats the first two lookups of Navigation and returns only the category name. It
        /// returns "" if the item, its category or the translation is missing.
        /// </summary>
        public static string Getcolumnname(string connStr, string languageid, string id)
        {
            try
            {
                string sqlq = "select columncategoryid from columncategoryinf where [ID]=" + int.Parse(id);
                object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                sqlq = "select name from columncategory_desc where columncategoryid=" + (temp == null ? "-1" : temp.ToString()) + " and languageid=" + int.Parse(languageid);
                object temp1 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                return temp1 == null ? "" : temp1.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Lists up to count items from the same category as the given item, the item itself
        /// included, each as "id^title^summary". Returns null on any exception, so callers must
        /// check for null as well as for an empty list.
        /// </summary>
        public static ArrayList Getotherinf(string connStr, string languageid, string id, string count)
        {
            try
            {
                ArrayList backal = new ArrayList();
                string backstr = "";
                string sqlq = "select columncategoryid from columncategoryinf where [ID]=" + int.Parse(id);
                object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                // Items are picked oldest first by updatatime. The IN query that follows has no
                // ORDER BY, so the order of the returned rows is left to the database.
                sqlq = "select top " + int.Parse(count) + " [ID] from columncategoryinf where columncategoryid=" + (temp == null ? "-1" : temp.ToString()) + " order by updatatime";
                string ids = common.GetIds(connStr, sqlq);
                sqlq = "select title,columncategoryinfid,summary from columncategoryinf_desc where languageid=" + int.Parse(languageid) + " and columncategoryinfid in (" + ids + ")";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        backstr = "";
                        backstr += ds.Tables[0].Rows[i]["columncategoryinfid"] == null ? "" : ds.Tables[0].Rows[i]["columncategoryinfid"].ToString();
                        backstr += "^";
                        backstr += ds.Tables[0].Rows[i]["title"] == null ? "" : ds.Tables[0].Rows[i]["title"].ToString();
                        backstr += "^";
                        backstr += ds.Tables[0].Rows[i]["summary"] == null ? "" : ds.Tables[0].Rows[i]["summary"].ToString();
                        backal.Add(backstr);
                    }
                }
                return backal;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
