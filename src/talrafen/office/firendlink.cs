/*
 * Serves the friendly-link admin page. Friendlinklist renders every link, newest first, as an HTML
 * table row with a selection checkbox, a sort-order box, name, logo, URL, update time and
 * edit/delete links. Deletefriendlink removes links given a comma-separated ID list, and
 * Friendlinkorder saves one link's sort order. Failures come back as an empty string or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using talrafen;
namespace talrafen.office
{
    public class firendlink
    {
        public static string Friendlinklist(string connStr)
        {
            try
            {
                string strs = "";
                string strSql = "select * from friendlylink order by updatatime desc";
                DataSet ds = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), strSql);

                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string friendlink_id = ds.Tables[0].Rows[i]["ID"] == null ? "0" : ds.Tables[0].Rows[i]["ID"].ToString();
                        string logo = "";

                        // The 1-based row number i+1 ties the row's hover handlers to the checkbox
                        // id link_N; for example, the third row uses link_3.
                        strs += "<tr onmouseover=\"overbgcolor('link_"+(i+1)+"')\" onmouseout=\"outbgcolor('link_"+(i+1)+"')\">";
                        strs += "<td align='center' nowrap width='5%'>";
                        strs += "<input type='checkbox' name='link[]' value='" + friendlink_id + "' id='link_" + (i + 1) + "' /></td>";
                        strs += "<td align='center' nowrap width='7%' width='18%'>";
                        // The input is named sort_order[ID] so a posted form carries each link's
                        // order keyed by its database ID.
                        strs += "<input type='text' value='"+(ds.Tables[0].Rows[i]["ordernumber"] == null ? "" :ds.Tables[0].Rows[i]["ordernumber"].ToString())+"' name='sort_order["+friendlink_id+"]' style='width:15px;' maxlength='3' size='5' /></td>";
                        strs += "<td align='left' width='15%'>";
                        // Name, logo and URL pass through HtmlEncode before going into the markup.
                        strs += ds.Tables[0].Rows[i]["name"] == null ? "&nbsp;" : System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["name"].ToString());
                        strs += "</td><td align='center' width='18%'>";
                        logo = ds.Tables[0].Rows[i]["logo"] == null ? "&nbsp;" : System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["logo"].ToString());
                        if (logo != "") 
                        {
                            strs += "<img src='";
                            if (logo.IndexOf("http:") < 0) 
                            {
                                strs += "../";
                            }
                            strs += logo;
                            strs += "' />";
                        }
                        strs += "</td><td align='left' width='30%'>";
                        strs += ds.Tables[0].Rows[i]["url"] == null ? "&nbsp;" : System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["url"].ToString());
                        strs += "</td><td align='center' width='15%'>";
                        strs += ds.Tables[0].Rows[i]["updatatime"] == null ? "&nbsp;" : ds.Tables[0].Rows[i]["updatatime"].ToString();
                        strs += "</td><td align='center' nowrap width='10%'>";
                        // Both action links pass the row ID as link_id. The delete link asks for
                        // confirmation in the browser before navigating.
                        strs += "<a href='firendlink_edit.aspx?action=edit&link_id=" + friendlink_id +"' title='编辑'><img src='images/blue/edit.gif' border='0' /></a> ";
                        strs += "<a href='firendlink.aspx?action=del&link_id=" + friendlink_id + "' onClick=\"return window.confirm('确定删除该链接?')\" title='删除'><img src='images/blue/delete.gif' border='0' /></a>";
                        strs += "</td></tr>";
                    }
                }
                return strs;
            }
            catch (Exception ex) { return ""; }
            finally { }
        }

        public static bool Deletefriendlink(string connStr, string friendlinkids) 
        {
            try
            {
                // Same normalisation as in columninf: "4, 6" becomes "4,6", and any non-integer
                // element makes the method return false.
                friendlinkids = string.Join(",", Array.ConvertAll(friendlinkids.Split(','), id => Convert.ToInt32(id).ToString()));
                string strSql = "delete from friendlylink where [ID] in (" + friendlinkids + ")";
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }

        public static bool Friendlinkorder(string connStr, string friendlinkid,string ordernumber)
        {
            try
            {
                string strSql = "update friendlylink set ordernumber=@ordernumber where [ID]=@ID";
                SqlParameter[] data = new SqlParameter[2];
                // An empty order number is saved as 99 and an empty ID becomes -1. If no link has
                // the resulting ID, nothing is updated and the method returns false.
                data[0] = new SqlParameter("@ordernumber", SqlDbType.Int); data[0].Value = ordernumber == "" ? 99 : Convert.ToInt32(ordernumber);
                data[1] = new SqlParameter("@ID", SqlDbType.Int); data[1].Value = friendlinkid == "" ? -1 : Convert.ToInt32(friendlinkid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), strSql, data);
                return i > 0 ? true : false;
            }
            catch (Exception ex) { return false; }
            finally { }
        }
    }
}
