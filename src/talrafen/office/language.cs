/*
 * Turns rows of the language table into HTML table rows for an admin page, and runs the changes
 * those rows link to or submit: deleting, reordering and showing or hiding a language. Every
 * method opens its connection through sqlconn.Sqlconnect with the given string and runs SQL
 * through sqlcomm. Each method catches any exception and returns an empty string or false instead
 * of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    public class language
    {
        public language()
        {
        }
        /// <summary>
        /// Rows come out in descending ordernumber, so higher numbers are listed first. The result
        /// is empty when the DataSet is null, when the table has no rows, or on any error.
        /// </summary>
        public static string Languagelist(string connStr)
        {
            try
            {
                string backstr = "";
                string sqlq = "select * from language order by ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The ID is reused in the hidden field, in the sort_order[ID] input name
                        // and in both links, so the row, its order box and its actions all refer
                        // to the same record.
                        string temp = ds.Tables[0].Rows[i]["ID"] == null ? "0" : ds.Tables[0].Rows[i]["ID"].ToString();
                        backstr += "<tr onmouseover=\"this.bgColor ='#FFFDD7'\" onmouseout=\"this.bgColor ='#FFFFFF'\" >";
                        backstr += "<input type='hidden' name='languageid' value='" + temp + "' />";
                        backstr += "<td align='center' nowrap width='5%'> <input type='text' value='" + (ds.Tables[0].Rows[i]["ordernumber"] == null ? "" : ds.Tables[0].Rows[i]["ordernumber"].ToString()) + "' name='sort_order[" + temp + "]' style='width:15px;' maxlength='3' size='2' /></td>";
                        backstr += "<td align='left' width='30%'>" + (ds.Tables[0].Rows[i]["language_name"] == null ? "&nbsp;" : ds.Tables[0].Rows[i]["language_name"].ToString()) + "</td><td align='center' width='20%'>" + (ds.Tables[0].Rows[i]["directory"] == null ? "&nbsp;" : ds.Tables[0].Rows[i]["directory"].ToString()) + "</td>";
                        backstr += "<td align='center' width='10%'>";
                        string temp1 = ds.Tables[0].Rows[i]["state"] == null ? "False" : ds.Tables[0].Rows[i]["state"].ToString();
                        // The link sends the opposite of the current state. A shown row with ID 5
                        // links to language_id=5&value=0, and that request hides it through
                        // Languagestate.
                        if (temp1 == "True")
                        {
                            backstr += "<a href='language.aspx?action=state&language_id=" + temp + "&value=0'><img src='images/blue/display.gif' border='0' />显示</a>";
                        }
                        else
                        {
                            backstr += "<a href='language.aspx?action=state&language_id=" + temp + "&value=1'><img src='images/blue/hide.gif' border='0' />隐藏</a>";
                        }
                        backstr += "</td><td align='center' width='10%'>";
                        string temp2 = ds.Tables[0].Rows[i]["default"] == null ? "False" : ds.Tables[0].Rows[i]["default"].ToString();
                        backstr += temp2 == "True" ? "是" : "否";
                        backstr += "</td>";
                        backstr += "<td align='center' nowrap width='25%'>";
                        backstr += "<a href='language_edit.aspx?action=edit&language_id=" + temp + "' title='编辑'><img src='images/blue/edit.gif' border='0' /></a>";
                        backstr += "</td></tr>";
                    }
                }
                return backstr;
            }
            catch (Exception)
            {
                return "";
            }
        }
        public static bool Deletelanguage(string connStr,string languageid)
        {
            try
            {
                // Parsing the ID first means only a number reaches the SQL text. Non-numeric input
                // throws and ends in the catch, which returns false.
                string sqlq = "delete from language where [ID]=" + int.Parse(languageid);
                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq);
                // Gives true only when at least one row was deleted, so an unknown ID gives false.
                return temp > 0 ? true : false;
            }
            catch (Exception) {
                return false;
            }
        }
        public static bool Languageorder(string connStr,string languageid,string ordernumber)
        {
            try
            {
                string sqlq = "update language set ordernumber=@ordernumber where [ID]=@ID";
                SqlParameter[] itemsp = {
                                        new SqlParameter("@ordernumber",SqlDbType.Int),
                                        new SqlParameter("@ID",SqlDbType.Int)
                                    };
                // An empty order box is stored as 99. Non-numeric text makes Convert throw, which
                // returns false.
                itemsp[0].Value = ordernumber == "" ? 99 : Convert.ToInt32(ordernumber);
                // An empty ID becomes -1. The update then changes a row only if a record with ID
                // -1 exists, and otherwise returns false.
                itemsp[1].Value = languageid == "" ? -1 : Convert.ToInt32(languageid);
                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq, itemsp);
                return temp > 0 ? true : false;
            }
            catch (Exception){
                return false;
            }

        }
        public static bool Languagestate(string connStr, string languageid, string state)
        {
            try
            {
                string sqlq = "";
                // Showing a language is applied unconditionally. Any other value also requires
                // [default]!=1, so the default language cannot be hidden.
                if (state == "1")
                {
                    sqlq = "update language set state=" + int.Parse(state) + " where [ID]=" + int.Parse(languageid);
                }
                else
                {
                    sqlq = "update language set state=" + int.Parse(state) + " where [ID]=" + int.Parse(languageid) + " and [default]!=1";
                }
                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq);
                // Zero affected rows still counts as success. A refused attempt to hide the
                // default language therefore also returns true, and only a parse or database error
                // returns false.
                return temp >= 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
