/*
 * Builds text for forwarding a customer inquiry by mail. Getmaillist turns every row of linkman
 * into an HTML option element that shows the contact's name and the first address from its email
 * field. Getmailcontent fetches a mail template through login.Getmailmodel with the argument "2"
 * and fills its {$...} placeholders. The values come from one consult row, the names of the
 * products linked to it, and its country name. Both methods open a new connection through
 * sqlconn.Sqlconnect for each query and return an empty string when any step throws.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{

    /// <summary>
    /// inquiry_transpond 的摘要说明
    /// </summary>
    public class inquiry_transpond
    {
        //获取邮件用户列表
        public static string Getmaillist(string connStr)
        {
            try
            {
                // The HTML is built by plain string concatenation, one option element per contact
                // row.
                string maillist = "";
                string sqlstr = "select name,email from linkman";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // A database NULL arrives as DBNull rather than null, and DBNull.ToString
                        // also yields an empty string, so both cases end up as "".
                        string linkmen_email = ds.Tables[0].Rows[i]["email"] == null ? "" : ds.Tables[0].Rows[i]["email"].ToString();
                        if (!string.IsNullOrEmpty(linkmen_email))
                        {
                            linkmen_email = linkmen_email.Split(',')[0];
                        }
                        maillist = maillist + "<option value='" + linkmen_email + "'>";
                        maillist += ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        maillist = maillist + "(" + linkmen_email + ")</option>";
                    }
                }
                return maillist;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing table in the DataSet, gives an empty list
                // rather than a partial one.
                return "";
            }
        }
        //获取邮件内容
        public static string Getmailcontent(string connStr, string inquiryid)
        {
            try
            {
                string mailstr = "";
                // Parsing the id as an int normalises it ("007" becomes "7") before it is
                // concatenated into SQL. Non-numeric input throws, and the catch then returns "".
                inquiryid = int.Parse(inquiryid).ToString();
                string sqlstr = "select * from consult where [ID]=" + inquiryid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                // The template is loaded before the consult row is checked, so a null DataSet
                // returns the template with its placeholders still in place.
                mailstr=login.Getmailmodel(connStr,"2");

                if (ds != null)
                {
                    // An id with no matching consult row makes Rows[0] throw, and the catch turns
                    // that into an empty string.
                    mailstr=mailstr.Replace("{$subject}",ds.Tables[0].Rows[0]["theme"] == null ? "" : ds.Tables[0].Rows[0]["theme"].ToString());
                    mailstr = mailstr.Replace("{$content}", ds.Tables[0].Rows[0]["content"] == null ? "" : ds.Tables[0].Rows[0]["content"].ToString());
                    mailstr = mailstr.Replace("{$date_added}", ds.Tables[0].Rows[0]["updatatime"] == null ? "" : ds.Tables[0].Rows[0]["updatatime"].ToString());
                    // Product links come from consult_product, and each product id is resolved to
                    // a name through talrafen.inquiry.Productname for language "2".
                    sqlstr = "select productid from consult_product where inquiryid="+inquiryid;
                    DataSet productDs=sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr),sqlstr);
                    string productnames = "";
                    if (productDs != null)
                    {
                        for (int i = 0; i < productDs.Tables[0].Rows.Count; i++)
                        {
                            string productid = productDs.Tables[0].Rows[i]["productid"] == null ? "-1" : productDs.Tables[0].Rows[i]["productid"].ToString();
                            // Every name is followed by a comma, and the trailing one is trimmed
                            // when the placeholder is replaced: "A,B," becomes "A,B".
                            productnames = productnames + talrafen.inquiry.Productname(connStr, "2", productid) + ",";
                        }
                    }
                    mailstr = mailstr.Replace("{$product_name}", productnames.TrimEnd(','));
                    mailstr = mailstr.Replace("{$company_name}", ds.Tables[0].Rows[0]["company"] == null ? "" : ds.Tables[0].Rows[0]["company"].ToString());
                    string sex = ds.Tables[0].Rows[0]["sex"] == null ? "" : ds.Tables[0].Rows[0]["sex"].ToString();
                    // A sex value of "1" gives "Mr.", and any other value, empty included, gives
                    // "Mrs.".
                    mailstr = mailstr.Replace("{$sex}", sex == "1" ? "Mr." : "Mrs.");
                    mailstr = mailstr.Replace("{$name}", ds.Tables[0].Rows[0]["name"] == null ? "" : ds.Tables[0].Rows[0]["name"].ToString());
                    mailstr = mailstr.Replace("{$email}", ds.Tables[0].Rows[0]["email"] == null ? "" : ds.Tables[0].Rows[0]["email"].ToString());
                    mailstr = mailstr.Replace("{$tel}", ds.Tables[0].Rows[0]["phone"] == null ? "" : ds.Tables[0].Rows[0]["phone"].ToString());
                    // {$fax} is filled from the column named fox.
                    mailstr = mailstr.Replace("{$fax}", ds.Tables[0].Rows[0]["fox"] == null ? "" : ds.Tables[0].Rows[0]["fox"].ToString());
                    mailstr = mailstr.Replace("{$address}", ds.Tables[0].Rows[0]["address"] == null ? "" : ds.Tables[0].Rows[0]["address"].ToString());
                    string countryid = ds.Tables[0].Rows[0]["countryid"] == null ? "-1" : ds.Tables[0].Rows[0]["countryid"].ToString();
                    sqlstr = "select [name] from country where [ID]=" + countryid;
                    // The country name is a separate scalar query on the stored countryid, and a
                    // null result leaves {$country} empty.
                    object countryObject=sqlcomm.ExObject(sqlconn.Sqlconnect(connStr),sqlstr);
                    mailstr = mailstr.Replace("{$country}", countryObject == null ? "" : countryObject.ToString());
                    mailstr = mailstr.Replace("{$ip}", ds.Tables[0].Rows[0]["ipaddress"] == null ? "" : ds.Tables[0].Rows[0]["ipaddress"].ToString());
                    mailstr = mailstr.Replace("{$website}", ds.Tables[0].Rows[0]["website"] == null ? "" : ds.Tables[0].Rows[0]["website"].ToString());
                }
                return mailstr;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
