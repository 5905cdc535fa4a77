using System;
using System.Data;
using System.Net;
using zenvinor;

namespace talrafen.office
{
    /// <summary>
    /// 后台询盘列表
    /// </summary>
    public class inquiry
    {
        /// <summary>
        /// 询盘列表的表格行 (searchtxt 为 "null" 或空时不筛选)
        /// </summary>
        public static string Getinquiry(string connStr, string searchtxt, int size, int page)
        {
            try
            {
                string html = "";
                DataSet ds = sqlcomm.Pageing(sqlconn.Sqlconnect(connStr), "select * from consult" + Where(searchtxt) + " order by updatatime desc,[ID] desc", size, page);
                for (int i = 0; ds != null && i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];
                    string id = row["ID"].ToString();
                    string state = row["state"].ToString();
                    string theme = WebUtility.HtmlEncode(row["theme"].ToString());
                    html += "<tr onmouseover=\"this.bgColor ='#FFFDD7'\" onmouseout=\"this.bgColor ='#FFFFFF'\">";
                    html += "<td align='center' width='5%'><input type='checkbox' name='inquiry[]' value='" + id + "' /></td>";
                    html += "<td align='left' width='35%'><a href='inquiry_edit.aspx?inquiry_id=" + id + "'>" + (state == "0" || state == "False" ? "<b>" + theme + "</b>" : theme) + "</a></td>";
                    html += "<td align='center' width='15%'>" + WebUtility.HtmlEncode(row["name"].ToString()) + "</td>";
                    html += "<td align='center' width='20%'>" + WebUtility.HtmlEncode(row["email"].ToString()) + "</td>";
                    html += "<td align='center' width='15%'>" + row["updatatime"].ToString() + "</td>";
                    html += "<td align='center' nowrap width='10%'><a href='inquiry_edit.aspx?inquiry_id=" + id + "' title='查看'><img src='images/blue/edit.gif' border='0' /></a> ";
                    html += "<a href='inquiry_transpond.aspx?inquiry_id=" + id + "' title='转发'>转发</a> ";
                    html += "<a href='inquiry.aspx?action=del&inquiry_id=" + id + "' onClick=\"return window.confirm('确定删除该信息?');\" title='删除'><img src='images/blue/delete.gif' border='0' /></a></td></tr>";
                }
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 删除询盘及其产品 (ID以逗号分隔)
        /// </summary>
        public static bool Deleteinquiry(string connStr, string inquiryids)
        {
            try
            {
                foreach (string id in inquiryids.Split(','))
                {
                    int.Parse(id);
                }
                sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), "delete from consult_product where inquiryid in (" + inquiryids + ")");
                return sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), "delete from consult where [ID] in (" + inquiryids + ")") > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 询盘数量
        /// </summary>
        public static string Inquirycount(string connStr, string searchtxt)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select count(*) from consult" + Where(searchtxt));
                return o == null ? "0" : o.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }

        private static string Where(string searchtxt)
        {
            return searchtxt == null || searchtxt == "" || searchtxt == "null" ? "" : " where theme like '%" + searchtxt.Replace("'", "''") + "%'";
        }
    }
}
