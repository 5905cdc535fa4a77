/*
 * Supplies data for the admin header: the enabled child categories of a category, each with its
 * manage link, and the ID of the default language. Both methods return a fallback, null or "-1",
 * instead of throwing.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
	public class head
	{
		public head()
		{
		}
        //取得栏目列表
        public static ArrayList Getchannel(string connStr,string languageid,string columnid)
        {
            try
            {
                ArrayList backal = new ArrayList();
                // Only children with state=1 are listed. Their names come from the description
                // table in the given language, sorted by ordernumber.
                string sqlq = "select [ID] from columncategory where state=1 and parentid=" + int.Parse(columnid);
                string ids = common.GetIds(connStr, sqlq);
                if (ids != "")
                {
                    sqlq = "select name,columncategoryid from columncategory_desc where columncategoryid in (" + ids + ") and languageid=" + int.Parse(languageid) + " order by ordernumber asc";
                    DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                    if (ds != null)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Each entry is a string[3] holding the name, the manage link and the
                            // category ID.
                            string[] str = new string[3];
                            str[0] = ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                            string temp = ds.Tables[0].Rows[i]["columncategoryid"] == null ? "-1" : ds.Tables[0].Rows[i]["columncategoryid"].ToString();
                            sqlq = "select * from columncategory where [ID]=" + temp;
                            // If the category row is missing, Rows[0] throws and the whole call
                            // returns null rather than a partial list.
                            DataSet ds1 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                            // A missing cate_type counts as "1". For type "1" or either of the two
                            // flag pages, the category ID is appended to the manage link, so link
                            // L with ID 7 becomes "L7".
                            string type = ds1.Tables[0].Rows[0]["cate_type"] == null ? "1" : ds1.Tables[0].Rows[0]["cate_type"].ToString();
                            string flag = ds1.Tables[0].Rows[0]["flag"] == null ? "" : ds1.Tables[0].Rows[0]["flag"].ToString();
                            str[1] = ds1.Tables[0].Rows[0]["manage_link"] == null ? "" : ds1.Tables[0].Rows[0]["manage_link"].ToString();
                            if (type == "1" || flag == "news1.html" || flag == "download1.html")
                            {
                                str[1] += temp;
                            }
                            str[2] = temp;
                            backal.Add(str);
                        }
                    }
                }
                return backal;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //取得默认语言
        public static string Getdefultlanguage(string connStr)
        {
            try
            {
                // Returns the default language's ID as a string, or "-1" when no language is
                // marked default or the query fails.
                string sqlq = "select [ID] from language where [default]=1";
                object temp = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                return temp == null ? "-1" : temp.ToString();
                
            }
            catch (Exception)
            {
                return "-1";
            }
        }

    }
}
