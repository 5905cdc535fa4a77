/*
 * Reads a front-end column (category) and the items filed under it, and returns the results as
 * caret-separated strings. Getcolumninf joins one description row with the category's type into a
 * single five-field string. Information collects the column's ID and the IDs of its direct
 * children, asks common.GetPagedIds for one page of item IDs, then builds one entry per item from
 * two lookups. Getcolumninfcount counts the items in one column. Every method catches all
 * exceptions and returns a fixed fallback instead.
 */
using System;
using System.Collections;
using System.Data;

namespace talrafen
{
    public class column
    {
        /// <summary>
        /// Returns "name^keywordsmark^descriptionmark^type^description". When there is no row, and
        /// on any exception, it returns "^^^^" (five empty fields), so a caller that splits on '^'
        /// still gets five parts.
        /// </summary>
        public static string Getcolumninf(string connStr,string languageid, string columnid)
        {
            try
            {
                // Convert.ToInt32 throws on a non-numeric languageid or columnid. That exception
                // reaches the catch, which returns "^^^^".
                string sql = "select * from columncategory_desc where languageid=" + Convert.ToInt32(languageid) + " and columncategoryid=" + Convert.ToInt32(columnid);
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                // The type is read only while the category's state is 1. For an inactive or
                // unknown category o is null, and the fourth field falls back to "1".
                sql = "select [type] from columncategory where state=1 and [ID]="+Convert.ToInt32(columnid);
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                
                // This default is kept when the description query finds no row; the type fetched
                // above is then ignored.
                string str = "^^^^";
                if (dataset != null && dataset.Tables[0].Rows.Count > 0)
                {
                    str = "";
                    // A database NULL comes back as DBNull.Value rather than null.
                    // DBNull.ToString() gives "", so the field is still empty.
                    str += dataset.Tables[0].Rows[0]["name"] == null ? "" : dataset.Tables[0].Rows[0]["name"].ToString();
                    str +="^";

                    str += dataset.Tables[0].Rows[0]["keywordsmark"] == null ? "" : dataset.Tables[0].Rows[0]["keywordsmark"].ToString();
                    str += "^";

                    str += dataset.Tables[0].Rows[0]["descriptionmark"] == null ? "" : dataset.Tables[0].Rows[0]["descriptionmark"].ToString();
                    str += "^";

                    str += o == null ? "1" : o.ToString();
                    str += "^";

                    str += dataset.Tables[0].Rows[0]["description"] == null ? "" : dataset.Tables[0].Rows[0]["description"].ToString();
                }

                return str;
            }
            catch (Exception)
            {
                return "^^^^";
            }
        }
        
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="columnid"></param>
        /// <param name="size"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public static ArrayList Information(string connStr, string languageid, string columnid,int size,int page)
        {
            // Returns one "id^title^summary" entry per item on the requested page. The list is
            // empty when the page has no IDs, and the method returns null on any exception.
            try
            {
                ArrayList arrlist = new ArrayList();
                string str = "";

                #region 处理下一级的分类
                #region 下一级的分类
                // Only direct children are collected, so items in grandchild columns are not
                // listed.
                string sql = "select [ID] from columncategory where parentid=" + Convert.ToInt32(columnid);
                string columnids = common.GetIds(connStr, sql);

                // The GetIds result is used as a comma-separated IN list. For example, if column 5
                // has children giving "7,9", columnids becomes "7,9,5"; with no children it is
                // just "5".
                if (columnids == "")
                {
                    columnids = Convert.ToInt32(columnid).ToString();
                }
                else
                {
                    columnids = columnids + "," + Convert.ToInt32(columnid);
                }
                #endregion
                #endregion

                #region 处理信息的分页ID
                sql = "select ID from columncategoryinf where columncategoryid in (" + columnids + ")";
                // size and page are passed through unchanged, and the paging itself is done by
                // common.GetPagedIds.
                string informationids = common.GetPagedIds(connStr, sql, "ID", size, page);
                #endregion

                if (informationids != "")
                {
                    #region 获取资讯的相关信息
                    foreach (string s in informationids.Split(','))
                    {
                        str = "";
                        str = str + s + "^";

                        // Title and summary come from two separate queries on the same description
                        // row. A missing title leaves an empty field.
                        sql = "select title from columncategoryinf_desc where columncategoryinfid=" + s + " and languageid=" + Convert.ToInt32(languageid);
                        object title = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                        str += title == null ? "" : title.ToString(); 
                        str += "^";

                        sql = "select summary from columncategoryinf_desc where columncategoryinfid=" + s + " and languageid=" + Convert.ToInt32(languageid);
                        object summary = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                        // A null summary appends nothing, because string concatenation treats null
                        // as empty, so the entry still ends with "^".
                        str += summary;

                        arrlist.Add(str);
                    }
                    #endregion
                }
                
                return arrlist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取资讯的个数
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="columnid"></param>
        /// <returns></returns>
        public static string Getcolumninfcount(string connStr,string columnid)
        {
            try
            {
                // Counts only items filed directly in this column, while Information also includes
                // child columns. Returns "0" when the result is null or the query fails.
                string sql = "select count(ID) from columncategoryinf where columncategoryid=" + Convert.ToInt32(columnid);
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return o == null ? "0" : o.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }
    }
}
