/*
 * Reads contact details from the database and flattens them into strings joined by '^' for display
 * code to split. Getlinkmaninf returns one such string per linkman row for a language.
 * Getcompanyinf combines one row of company with one language-specific row of company_desc into a
 * single string. Each method catches every exception and returns a fallback value instead of
 * throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen
{
    /// <summary>
    /// contact_us 的摘要说明
    /// </summary>
    public class contact_us
    {
        //获取联系人列表
        public static System.Collections.ArrayList Getlinkmaninf(string connStr, string languageid)
        {
            // Any failure, including a languageid that is not an integer, falls through to the
            // catch and returns null. An empty result set returns an empty list instead.
            try
            {
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string get_item = "";
                // The languageid text is parsed to an int before it is concatenated into the SQL.
                // "2" becomes "languageid=2", and "abc" throws a FormatException. Rows come back
                // with the highest ordernumber first.
                string sqlstr = "select * from linkman where languageid=" + int.Parse(languageid).ToString() + " order by ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // If the query returns no rows, the loop is skipped and the caller gets an empty,
                // non-null list.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        get_item = "";
                        // A database NULL is returned as DBNull rather than null, and
                        // DBNull.ToString() is "", so a NULL column still becomes an empty field.
                        // The '^' separators are never skipped.
                        get_item += ds.Tables[0].Rows[i]["company"] == null ? "" : ds.Tables[0].Rows[i]["company"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["address"] == null ? "" : ds.Tables[0].Rows[i]["address"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["postcode"] == null ? "" : ds.Tables[0].Rows[i]["postcode"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["phone"] == null ? "" : ds.Tables[0].Rows[i]["phone"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["fox"] == null ? "" : ds.Tables[0].Rows[i]["fox"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["email"] == null ? "" : ds.Tables[0].Rows[i]["email"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["msn"] == null ? "" : ds.Tables[0].Rows[i]["msn"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["skype"] == null ? "" : ds.Tables[0].Rows[i]["skype"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["yahoo"] == null ? "" : ds.Tables[0].Rows[i]["yahoo"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["QQ"] == null ? "" : ds.Tables[0].Rows[i]["QQ"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["wangwang"] == null ? "" : ds.Tables[0].Rows[i]["wangwang"].ToString();
                        get_item += "^";
                        get_item += ds.Tables[0].Rows[i]["department"] == null ? "" : ds.Tables[0].Rows[i]["department"].ToString();
                        // Each entry always has 13 fields and 12 carets, in this order: company,
                        // address, postcode, name, phone, fox, email, msn, skype, yahoo, QQ,
                        // wangwang, department. A row with only company "A" yields
                        // "A^^^^^^^^^^^^". A '^' inside a value shifts every later field when the
                        // string is split.
                        list.Add(get_item);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        //获取联系人信息
        public static string Getcompanyinf(string connStr, string languageid)
        {
            try
            {
                // "^^^" is the result when either query finds no row. It splits into four empty
                // fields with the same shape as a filled result.
                string get_item = "^^^";
                // Only postcode and website are read from company, with no language filter; the
                // first returned row is used.
                string sqlstr = "select postcode,website from company";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // The name and address columns vary by language, so they come from company_desc.
                // As in the first query, the id is parsed to an int before it is concatenated.
                sqlstr = "select name,address from company_desc where languageid=" + int.Parse(languageid).ToString();
                DataSet ds_desc = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // Both queries must return at least one row. If either is empty, the method
                // returns the "^^^" placeholder and does not mix real and missing data.
                if (ds != null && ds_desc != null && ds.Tables[0].Rows.Count > 0 && ds_desc.Tables[0].Rows.Count > 0)
                {
                    get_item = "";
                    get_item += ds_desc.Tables[0].Rows[0]["name"] == null ? "" : ds_desc.Tables[0].Rows[0]["name"].ToString();
                    get_item += "^";
                    get_item += ds.Tables[0].Rows[0]["website"] == null ? "" : ds.Tables[0].Rows[0]["website"].ToString();
                    get_item += "^";
                    get_item += ds_desc.Tables[0].Rows[0]["address"] == null ? "" : ds_desc.Tables[0].Rows[0]["address"].ToString();
                    get_item += "^";
                    get_item += ds.Tables[0].Rows[0]["postcode"] == null ? "" : ds.Tables[0].Rows[0]["postcode"].ToString();
                }
                return get_item;
            }
            catch (Exception ex)
            {
                // This catch covers a non-numeric languageid too. Callers always receive a
                // four-field string, never null.
                return "^^^";
            }
        }
    }
}
