/*
 * Shows a stored customer inquiry from the consult table in the back office. One method renders it
 * as HTML table rows, one marks it handled by setting its state, and one lists the products
 * attached to it. Text read from the database goes through WebUtility.HtmlEncode before it enters
 * the markup, while the labels are fixed strings. Product and country names are looked up by ID in
 * extra queries.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Net;
using zenvinor;

namespace talrafen.office
{
    public class inquiry_inf
    {
        public inquiry_inf()
        {
        }
        /// <summary>
        /// Returns a series of two-column rows (label, value) in alternating firstalt/secondalt
        /// classes, with no enclosing table tag. An unknown ID leaves Rows[0] with nothing to
        /// index, which throws and yields "".
        /// </summary>
        public static string Getinquiry(string connStr, string inquiryid)
        {
            try
            {
                string backstr = "";
                string sqlq = "select * from consult where [ID]=" + int.Parse(inquiryid);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                if (ds != null)
                {
                    // Each piece closes the current row and opens the next tr, so the following
                    // piece only has to add its cells. The string stays balanced only if the
                    // pieces are appended in this order.
                    backstr += "<tr class='firstalt'><td width='20%' height='25'><span style='padding-left:10px;'>主题</span></td><td>" + (ds.Tables[0].Rows[0]["theme"] == null ? "&nbsp;" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["theme"].ToString())) +
                        "</td></tr><tr class='secondalt'>";
                    backstr += "<td height='25'><span style='padding-left:10px;'>内容</span></td><td>" + (ds.Tables[0].Rows[0]["content"] == null ? "&nbsp;" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["content"].ToString())) + "</td></tr><tr class='firstalt'>";
                    backstr += "<td width='20%' height='25'><span style='padding-left:10px;'>日期</span></td><td>" + (ds.Tables[0].Rows[0]["updatatime"] == null ? "&nbsp;" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["updatatime"].ToString())) + "</td></tr><tr class='secondalt'>";
                    backstr += "<td height='25'><span style='padding-left:10px;'>产品名</span></td><td>";
                    string productid = ds.Tables[0].Rows[0]["productid"] == null ? "0" : ds.Tables[0].Rows[0]["productid"].ToString();
                    // The product name query has no language filter, and "&nbsp;" is shown when it
                    // returns nothing.
                    sqlq = "select name from product_desc where productid=" + productid;
                    object productname = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                    backstr += productname == null ? "&nbsp;" : WebUtility.HtmlEncode(productname.ToString());
                    backstr += "</td></tr><tr class='firstalt'><td width='20%' height='25'><span style='padding-left:10px;'>公司名</span></td><td>" + (ds.Tables[0].Rows[0]["company"] == null ? "&nbsp;" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["company"].ToString())) +
                    "</td></tr><tr class='secondalt'><td height='25'><span style='padding-left:10px;'>联系人</span></td><td>";
                    string temp1 = ds.Tables[0].Rows[0]["sex"] == null ? "" : ds.Tables[0].Rows[0]["sex"].ToString();
                    // Any sex value other than "1", including an empty one, gives "Mrs.", which is
                    // placed directly before the name with no space.
                    backstr += temp1 == "1" ? "Mr." : "Mrs.";
                    backstr += ds.Tables[0].Rows[0]["name"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["name"].ToString());
                    // The encoded address serves as both the mailto target and the link text.
                    string mail = ds.Tables[0].Rows[0]["email"] == null ? "&nbsp;" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["email"].ToString());
                    backstr += "</td></tr><tr class='firstalt'><td height='25' width='20%'><span style='padding-left:10px;'>Email</span></td><td>" + "<a href='mailto:" + mail + "'>" + mail + "</a>&nbsp;" ;
                    backstr += "</td></tr><tr class='secondalt'><td height='25'><span style='padding-left:10px;'>电话</span></td><td>" + (ds.Tables[0].Rows[0]["phone"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["phone"].ToString())) + "</td></tr><tr class='firstalt'><td height='25' width='20%'><span style='padding-left:10px;'>传真</span></td><td>" +
                      (ds.Tables[0].Rows[0]["fox"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["fox"].ToString())) + "</td></tr><tr class='secondalt'><td height='25'><span style='padding-left:10px;'>地址</span></td><td>" + (ds.Tables[0].Rows[0]["address"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["address"].ToString())) +
                  "</td></tr><tr class='firstalt'><td width='20%' height='25'><span style='padding-left:10px;'>网址</span></td><td>" + (ds.Tables[0].Rows[0]["website"] == null ? "" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["website"].ToString())) + "</td></tr><tr class='secondalt'><td height='25'><span style='padding-left:10px;'>国家</span></td><td>";
                    // The country is stored as an ID and turned into its name by a further query;
                    // "&nbsp;" is shown when no country matches.
                    string countryid = ds.Tables[0].Rows[0]["countryid"] == null ? "-1" : ds.Tables[0].Rows[0]["countryid"].ToString();
                    sqlq = "select [name] from country where [ID]=" + countryid;
                    object temp2 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlq);
                    backstr += temp2 == null ? "&nbsp;" : WebUtility.HtmlEncode(temp2.ToString());
                    backstr += "</td></tr><tr class='firstalt'><td width='20%' height='25'><span style='padding-left:10px;'>IP地址</span></td><td>" + (ds.Tables[0].Rows[0]["ipaddress"] == null ? "&nbsp;" : WebUtility.HtmlEncode(ds.Tables[0].Rows[0]["ipaddress"].ToString())) + "</td></tr>";
                }
                return backstr;
            }
            catch (Exception)
            {
                return "";
            }
        }
        /// <summary>
        /// Returns true when a row was set to state 1, and false for an unknown or non-numeric ID.
        /// </summary>
        public static bool Updatastate(string connStr, string inquiryid)
        {
            try
            {
                string sqlq = "update consult set state=1 where [ID]=" + int.Parse(inquiryid);
                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq);
                return temp > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns one "productid^name^type^number" string per consult_product row of the inquiry.
        /// Name and type come from product_desc with the fixed languageid 2.
        /// </summary>
        public static ArrayList Getproductinf(string connStr,string inquiryid)
        {
            try
            {
                ArrayList backal = new ArrayList();
                string backstr = "";
                string sqlq = "select * from consult_product where inquiryid=" + int.Parse(inquiryid);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        backstr = "";
                        string productid = ds.Tables[0].Rows[i]["productid"] == null ? "-1" : ds.Tables[0].Rows[i]["productid"].ToString();
                        backstr += productid + "^";
                        sqlq = "select * from product as a join product_desc as b on a.[ID]=b.productid where a.[ID]=" + productid + " and b.languageid=2";
                        DataSet ds1 = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);

                        // When the product or its description is missing, name, type and their
                        // separators are left out, giving "productid^number". A caller splitting
                        // on "^" then sees two fields instead of four.
                        if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
                        {
                            backstr += ds1.Tables[0].Rows[0]["name"] == null ? "" : ds1.Tables[0].Rows[0]["name"].ToString(); 
                            backstr += "^";
                            backstr += ds1.Tables[0].Rows[0]["type"] == null ? "" : ds1.Tables[0].Rows[0]["type"].ToString();
                            backstr += "^";
                        }
                        backstr += ds.Tables[0].Rows[i]["number"] == null ? "0" : ds.Tables[0].Rows[i]["number"].ToString();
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
