/*
 * Backs the back-office listing of category articles. Columninflist returns one page of rows
 * filtered by language, title text and category, and Columninfcount applies the same filters to
 * give the total for the pager. Deletecolumninf removes articles together with their per-language
 * descriptions. A category filter covers the category and its direct children, resolved to article
 * IDs before the description table is queried. Errors come back as null, false or "0".
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;

using talrafen;
namespace talrafen.office
{
    public class columninf
    {
        /// <summary>
        /// Each item is a string[4]: description id, title, category name in the same language, and
        /// update time. Missing values become "&amp;nbsp;" so they render as table cells.
        /// </summary>
        public static ArrayList Columninflist(string connStr,string languageid, string searchtxt, string columnid, int size, int page, string flag) 
        {
            try
            {
                // Round-tripping through Convert.ToInt32 leaves normalised integer text for the
                // IDs concatenated into the SQL below. A non-numeric value throws and the method
                // returns null.
                if (columnid != "") columnid = Convert.ToInt32(columnid).ToString();
                if (languageid != "") languageid = Convert.ToInt32(languageid).ToString();
                // Doubling single quotes keeps the search text inside the quoted like literal.
                if (searchtxt != null) searchtxt = searchtxt.Replace("'", "''");
                ArrayList lists = new ArrayList();
                string strSql = "";
                strSql = "select [ID] from columncategory where parentid=" + columnid;
                string ids = common.GetIds(connStr, strSql);
                // Example: column 7 whose child query yields 8 and 9 gives "8,9,7", and a column
                // with no children gives just "7". Only one level of children is included.
                if (ids == "") {
                    ids = columnid;
                }
                else {
                    ids = ids + "," + columnid;
                }
                string ciids = "";
                if (ids != "") {
                    strSql = "select [ID] from columncategoryinf where columncategoryid in (" + ids + ")";
                    ciids = common.GetIds(connStr, strSql);
                }

                strSql = "select columncategoryinfid,title,updatatime from columncategoryinf_desc where languageid=" + languageid;
                if (searchtxt != "")
                {
                    strSql = strSql + " and title like '%" + searchtxt + "%'";
                }
                if (columnid != "")
                {
                    // An empty article list is replaced by 0 so the IN clause stays well-formed.
                    // The filter then matches only ID 0 instead of being dropped.
                    strSql = strSql + " and columncategoryinfid in (" + (ciids == "" ? "0" : ciids) + ")";
                }
                DataSet ds = zenvinor.sqlcomm.Pageing(zenvinor.sqlconn.Sqlconnect(connStr), strSql, size, page);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string[] item = new string[4];
                        item[0] = ds.Tables[0].Rows[i]["columncategoryinfid"] == null ? "0" : ds.Tables[0].Rows[i]["columncategoryinfid"].ToString();
                        item[1] = ds.Tables[0].Rows[i]["title"] == null ? "&nbsp;" : ds.Tables[0].Rows[i]["title"].ToString();
                        // Two extra lookups per row fetch the article's category id, then that
                        // category's name in the list language. A null id is written as -1 so the
                        // second statement is still complete.
                        strSql = "select columncategoryid from columncategoryinf where [ID]=" + item[0];
                        object ocid = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                        strSql = "select name from columncategory_desc where languageid=" + languageid + " and columncategoryid=";
                        strSql += ocid == null ? "-1" : ocid.ToString();
                        object oName = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                        item[2] = oName == null ? "&nbsp;" : oName.ToString();
                        item[3] = ds.Tables[0].Rows[i]["updatatime"] == null ? "&nbsp;" : ds.Tables[0].Rows[i]["updatatime"].ToString();
                        lists.Add(item);
                    }
                }
                return lists;
            }
            catch (Exception ex) { return null; }
            finally { }
        }

        /// <summary>
        /// Accepts a comma-separated ID list such as "3, 5", which is normalised to "3,5". An empty
        /// element, like the trailing one in "3,", throws and the method returns false.
        /// </summary>
        public static bool Deletecolumninf(string connStr, string columninfids) 
        {
            try
            {
                columninfids = string.Join(",", Array.ConvertAll(columninfids.Split(','), id => Convert.ToInt32(id).ToString()));
                string strSql = "delete from columncategoryinf where [ID] in (" + columninfids + ")";
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                strSql = "delete from columncategoryinf_desc where columncategoryinfid in (" + columninfids + ")";
                int j = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                // The two deletes run separately, so the article delete stands even when the
                // description delete removes nothing. Both must affect rows for true.
                if(i > 0 && j > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }

        public static string Columninfcount(string connStr, string languageid, string searchtxt, string columnid) 
        {
            try
            {
                if (columnid != "") columnid = Convert.ToInt32(columnid).ToString();
                if (searchtxt != null) searchtxt = searchtxt.Replace("'", "''");
                string strSql = "select [ID] from columncategory where parentid=" + columnid;
                string ids = common.GetIds(connStr, strSql);
                if (ids == "")
                {
                    ids = columnid;
                }
                else {
                    ids = ids + "," + columnid;
                }
                strSql = "select [ID] from columncategoryinf where columncategoryid in (" + ids + ")";
                string ciids = common.GetIds(connStr, strSql);

                // Every optional condition ends in " and ", and the language condition always
                // closes the clause, so the WHERE stays complete whichever filters apply.
                strSql = "select count(ID) from columncategoryinf_desc where ";
                if (searchtxt != "")
                {
                    strSql = strSql + "title like '%" + searchtxt + "%' and ";
                }
                if (columnid != "")//栏目下没有信息时计数为0
                {
                    strSql = strSql + "columncategoryinfid in (" + (ciids == "" ? "0" : ciids) + ") and ";
                }
                strSql = strSql + "languageid=" + Convert.ToInt32(languageid);//与列表同用一种语言
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                return o == null ? "0" : o.ToString();
            }
            catch (Exception ex) { return "0"; }
            finally { }
        }
    }
}
