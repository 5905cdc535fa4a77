/*
 * Renders the admin contact list from the linkman table as HTML table rows, counts contacts,
 * deletes one contact and changes the sort order of one. Each rendered row carries a hidden
 * contact_id input and a text input named sort_order[ID], which is the kind of pair
 * UpdateLinkmanOrder takes. Each row also has edit and delete links that pass contact_id to
 * contact_edit.aspx and contact.aspx. Errors are caught and turned into "", "0" or false.
 */
namespace talrafen.office
{
    using zenvinor;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class contact
    {
        /// <summary>
        /// Rows are ordered by ordernumber, highest first. Each row triggers one extra query to
        /// look up its language name, so the number of database round trips grows with the number
        /// of contacts.
        /// </summary>
        public static string Contactlist(string connStr)
        {
            string str;
            try
            {
                str = "";
                string sql = "select * from linkman order by ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // A NULL column arrives as DBNull, not null, so this test does not catch
                        // it; DBNull.ToString() then yields "".
                        string linkmanid = (ds.Tables[0].Rows[i]["ID"] == null) ? "0" : ds.Tables[0].Rows[i]["ID"].ToString();
                        str = str + "<tr onmouseover=\"this.bgColor ='#FFFDD7'\" onmouseout=\"this.bgColor ='#FFFFFF'\" >";
                        str = str + "<td align='center' nowra width='5%'p><input type='hidden' name='contact_id' value='" + linkmanid + "' /> <input type='text' value='";
                        str = str + ((ds.Tables[0].Rows[i]["ordernumber"] == null) ? "" : ds.Tables[0].Rows[i]["ordernumber"].ToString());
                        str = str + "' name='sort_order[" + linkmanid + "]' style='width:15px;' maxlength='3' size='2' /></td>";
                        str = str + "<td align='left' width='20%'>";
                        // The name and the department are HTML-encoded before they are written
                        // into the cell.
                        str = str + ((ds.Tables[0].Rows[i]["name"] == null) ? "" : System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["name"].ToString()));
                        str = str + "</td>";
                        str = str + "<td align='center' width='15%'>";
                        str = str + ((ds.Tables[0].Rows[i]["department"] == null) ? "&nbsp;" : System.Web.HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["department"].ToString()));
                        str = str + "</td>";
                        str = str + "<td align='center' width='10%'>";
                        string languageid = (ds.Tables[0].Rows[i]["languageid"] == null) ? "" : ds.Tables[0].Rows[i]["languageid"].ToString();
                        // languageid comes from the row itself and is concatenated directly into
                        // the lookup query.
                        sql = "select language_name from language where [ID]=" + languageid;
                        object language = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                        // When the language lookup returns nothing, the cell shows &nbsp; instead.
                        str = str + ((language == null) ? "&nbsp;" : language.ToString());
                        str = str + "</td>";
                        str = str + "<td align='center' width='20%'>";
                        // Dates are turned into text with DateTime.ToString, so their format
                        // follows the server's current culture.
                        str = str + ((ds.Tables[0].Rows[i]["addtime"] == null) ? "&nbsp;" : ds.Tables[0].Rows[i]["addtime"].ToString());
                        str = str + "</td>";
                        str = str + "<td align='center' width='20%'>";
                        str = str + ((ds.Tables[0].Rows[i]["updatatime"] == null) ? "&nbsp;" : ds.Tables[0].Rows[i]["updatatime"].ToString());
                        str = str + "</td>";
                        str = str + "<td align='center' nowrap width='10%'><a href='contact_edit.aspx?action=edit&contact_id=" + linkmanid + "' title='编辑'><img src='images/blue/edit.gif' border='0' /></a> ";
                        // The confirm dialog runs in the browser; if the user cancels, the link is
                        // not followed.
                        str = str + "<a href='contact.aspx?action=del&contact_id=" + linkmanid + "' onClick=\"return window.confirm('确定删除该联系人?');\" title='删除'><img src='images/blue/delete.gif' border='0' /></a></td></tr>";
                    }
                }
                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the row count as a string, or "0" when the scalar is null or the query fails.
        /// </summary>
        public static string CountLinkman(string connStr)
        {
            try
            {
                string sql = "select count(ID) from linkman";
                object count = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                if (count == null)
                {
                    return "0";
                }
                return count.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// An empty ID becomes -1; the method returns true only when a row was actually deleted.
        /// </summary>
        public static bool DelectLinkman(string connStr, string linkmanid)
        {
            try
            {
                string sql = "delete from linkman where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@ID", SqlDbType.Int);
                param[0].Value = (linkmanid == "") ? -1 : Convert.ToInt32(linkmanid);
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// An empty order number becomes 99, the same default the insert paths use. A non-numeric
        /// value makes Convert.ToInt32 throw, and the method returns false.
        /// </summary>
        public static bool UpdateLinkmanOrder(string connStr, string linkmanid, string ordernumber)
        {
            try
            {
                string sql = "update linkman set ordernumber=@ordernumber where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@ordernumber", SqlDbType.Int);
                param[0].Value = (ordernumber == "") ? 99 : Convert.ToInt32(ordernumber);
                param[1] = new SqlParameter("@ID", SqlDbType.Int);
                param[1].Value = (linkmanid == "") ? -1 : Convert.ToInt32(linkmanid);
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
