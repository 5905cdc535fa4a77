/*
 * Builds the HTML table rows for the administrator list from the user table, and deletes a user or
 * reads their type by numeric ID. Userlist makes one row per shown user, with HTML-encoded fields
 * and links to the permission, edit and delete pages. Getusertype reads the same user_type column
 * that Userlist uses to choose between a delete link and a plain image. Each of the three methods
 * catches any exception and returns an empty string or false instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;//加载这个是为了使用sql连接的方法和配置参数信息
using zenvinor;

namespace talrafen.office
{
    /// <summary>
    /// 管理员类
    /// </summary>
    public class user
    {
        /// <summary>
        /// 管理员列表
        /// </summary>
        /// <returns>列表集合</returns>
        public static string Userlist(string connStr,string type)
        {
            try
            {
                string strlist = "";
                string strSql = "select * from [user] order by updatatime desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strSql);
                if (ds != null)
                {
                    // Rows are emitted in query order, so the most recently updated user comes
                    // first.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string user_type = ds.Tables[0].Rows[i]["user_type"] == null ? "0" : ds.Tables[0].Rows[i]["user_type"].ToString();
                        // When the caller passes type "0", rows with user_type "1" are left out.
                        // Any other type shows every row, so type "1" also lists the user_type "1"
                        // accounts.
                        if (!(type == "0" && user_type == "1"))
                        {
                            string user_id = ds.Tables[0].Rows[i]["ID"] == null ? "0" : ds.Tables[0].Rows[i]["ID"].ToString();
                            strlist += "<tr onmouseover=\"this.bgColor ='#FFFDD7'\" onmouseout=\"this.bgColor ='#FFFFFF'\">";
                            strlist += "<td align='center' width='15%'>";
                            // Text values are HTML-encoded before they are appended, so markup
                            // stored in a name, time or IP shows as text instead of being parsed
                            // by the browser.
                            strlist += ds.Tables[0].Rows[i]["loginname"] == null ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["loginname"].ToString());
                            strlist += "</td><td align='center' width='10%'>";
                            strlist += ds.Tables[0].Rows[i]["realname"] == null ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["realname"].ToString());
                            strlist += "</td><td align='center' width='15%'>";
                            // Phone goes through a variable so that an empty phone string also
                            // becomes &nbsp;. The other columns encode an empty value to an empty
                            // cell.
                            string telephone = ds.Tables[0].Rows[i]["phone"] == null ? "" : ds.Tables[0].Rows[i]["phone"].ToString();
                            strlist += telephone == "" ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(telephone);
                            strlist += "</td><td align='center' width='20%'>";
                            strlist += ds.Tables[0].Rows[i]["lastlogintime"] == null ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["lastlogintime"].ToString());
                            strlist += "</td><td align='center' width='10%'>";
                            strlist += ds.Tables[0].Rows[i]["ip"] == null ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["ip"].ToString());
                            strlist += "</td><td align='center' width='20%'>";
                            strlist += ds.Tables[0].Rows[i]["updatatime"] == null ? "&nbsp;" : System.Net.WebUtility.HtmlEncode(ds.Tables[0].Rows[i]["updatatime"].ToString());
                            strlist += "</td><td align='center' nowrap width='10%'>";
                            // Every listed user gets the permission and edit links, each carrying
                            // the row's ID as user_id.
                            strlist += "<a href='user_power.aspx?action=permission&user_id=" + user_id + "' title='权限'><img src='images/blue/rights.gif' border='0' /></a> ";
                            strlist += "<a href='user_edit.aspx?action=edit&user_id=" + user_id + "' title='编辑'><img src='images/blue/edit.gif' border='0' /></a> ";
                            // Only user_type "0" rows get a working delete link, with a browser
                            // confirm before it is followed. Other types get only the delete2
                            // image, so they cannot be deleted from this list.
                            if (user_type == "0")
                                strlist += "<a href='user.aspx?action=del&user_id=" + user_id + "' onClick=\"return window.confirm('确定删除该管理员?');\" title='删除'><img src='images/blue/delete.gif' border='0' /></a>";
                            else
                                strlist += "<img src='images/blue/delete2.gif' border='0' />";
                            strlist += "&nbsp;</td></tr>";
                        }
                    }
                }
                return strlist;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 删除管理员
        /// </summary>
        /// <returns>bool</returns>
        public static bool Deleteuser(string connStr, string userid)
        {
            try
            {
                int id;
                // The ID must parse as an int before it is put into the SQL text, so input such as
                // "abc" returns false without a query, while "12" builds where [ID]=12.
                if (!int.TryParse(userid, out id))
                    return false;
                string strSql = "delete from [user] where [ID]=" + userid;
                // True only when at least one row was affected, so a numeric ID that matches no
                // user gives false.
                return sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strSql) > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取管理员类型
        /// </summary>
        /// <param name="userid">用户Id</param>
        public static string Getusertype(string connStr, string userid)
        {
            try
            {
                int id;
                // Uses the same numeric check as Deleteuser, but invalid input gives an empty
                // string here.
                if (!int.TryParse(userid, out id))
                    return "";
                string strSql = "select user_type from [user] where [ID]=" + userid;
                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strSql);
                // The user_type comes back as text, for example "1", or as an empty string when
                // the helper returns null.
                return obj == null ? "" : obj.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
