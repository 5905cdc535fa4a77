/*
 * Builds HTML fragments for the office start page from counts and dates read out of the database.
 * Each method runs its queries in turn, wraps each result in table markup and returns the joined
 * string. Any exception discards the partial markup and returns an empty string. Getinquiry and
 * Getproduct link each count to a list page, and Getversionstime shows the start and end dates
 * from config.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    public class index
    {
        /// <summary>
        /// Reads only the first config row; an empty table makes Rows[0] throw, which gives an
        /// empty string.
        /// </summary>
        public static string Getversionstime(string connStr)
        {
            try
            {
                string html = "";
                string sql = "select datestart,dateend from config";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    html += "<td width='147'>开通时间:<span>";
                    string ss = ds.Tables[0].Rows[0]["datestart"] == null ? "" : ds.Tables[0].Rows[0]["datestart"].ToString();
                    // A database NULL arrives as DBNull, which is not null and whose ToString is
                    // empty. Convert.ToDateTime then throws here, and the whole fragment becomes
                    // empty.
                    DateTime dt = Convert.ToDateTime(ss);
                    html += dt.ToString("yyyy年MM月dd日");
                    html += "<td width='26'>&nbsp;</td><td width='177' class='RedFont'>到期时间:<span>";
                    ss = ds.Tables[0].Rows[0]["dateend"] == null ? "" : ds.Tables[0].Rows[0]["dateend"].ToString();
                    dt = Convert.ToDateTime(ss);
                    html += dt.ToString("yyyy年MM月dd日");
                    html += "</span></td>";
                }
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Runs four counts over consult in a fixed order: all rows, today, state 0, and the
        /// current month.
        /// </summary>
        public static string Getinquiry(string connStr)
        {
            try
            {
                string html = "";
                string sql = "select count(ID) from consult";
                object result = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                // A null scalar shows as an empty cell in this row, while the later counts fall
                // back to 0.
                html += "<tr><td height='33'><p>总咨询信息</p><a href='inquiry.aspx'><span class='M' style='cursor:pointer;'>" + (result == null ? "" : result.ToString()) + "</span></a></td></tr>";
                sql = "select count(ID) from consult where updatatime='" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'";
                object result2 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                html += "<tr><td height='33' background='images/blue/news_bg.jpg'><p>今日咨询信息</p><a href='inquiry.aspx'><span class='G' style='cursor:pointer;'>" + (result2 == null ? "" : result2.ToString()) + "</span></a></td></tr>";
                sql = "select count(ID) from consult where state=0";
                object result3 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                html += "<tr><td height='33' background='images/blue/news_bg.jpg'><p>未查看信息</p><a href='inquiry.aspx'><span class='Y' style='cursor:pointer;'>" + (result3 == null ? "0" : result3.ToString()) + "</span></a></td></tr>";
                string month = System.DateTime.Now.ToString("yyyy-MM");
                // lastday closes the month range. For a 30-day month, the query spans day 1
                // 00:00:00 through day 30 23:59:59 of the current year and month.
                int lastday = DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month);
                sql = "select count(ID) from consult where updatatime between '" + month + "-1 00:00:00' and '" + month + "-" + lastday + " 23:59:59'";
                object result4 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                html += "<tr><td height='33' background='images/blue/news_bg.jpg'><p>本月咨询信息</p><a href='inquiry.aspx'><span class='B' style='cursor:pointer;'>" + (result4 == null ? "0" : result4.ToString()) + "</span></a></td></tr>";
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string Getproduct(string connStr)
        {
            try
            {
                string html = "";
                string sql = "select count(ID) from product";
                object result = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                html += "<tr><td height='33'><p>商品总数量</p><a href='product.aspx'><span class='M' style='cursor:pointer;'>" + (result == null ? "0" : result.ToString()) + "</span></a></td></tr>";
                // charindex matches products whose state text contains the character 1 anywhere. A
                // state such as "1,2" is counted here and again in the next query.
                sql = "select count(ID) from product where charindex('1',state)>=1";
                object result2 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                html += "<tr><td height='33' background='images/blue/news_bg.jpg'><p>推荐产品数量</p><a href='product.aspx'><span class='G' style='cursor:pointer;'>" + (result2 == null ? "0" : result2.ToString()) + "</span></a></td></tr>";
                sql = "select count(ID) from product where charindex('2',state)>=1";
                object result3 = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                html += "<tr><td height='33' background='images/blue/news_bg.jpg'><p>新产品数量</p><a href='product.aspx'><span class='Y' style='cursor:pointer;'>" + (result3 == null ? "0" : result3.ToString()) + "</span></a></td></tr>";
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
