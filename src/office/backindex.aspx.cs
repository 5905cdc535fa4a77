/*
 * Builds the back-office start page for a signed-in user. On the first request, Page_Load sends
 * visitors with no "use_id" in session back to the login page. Otherwise it fills four string
 * fields: a date line, plus three values from the index helper class, each read with the "connStr"
 * connection string. LoadContent then joins the user name from session, the date line and the
 * inquiry and product fragments into one HTML block. LoadContent relies on Page_Load having run
 * first.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_index : System.Web.UI.Page
{
    /// <summary>
    /// Holds the version and update-time text returned by the index helper; it is set on first load
    /// but not read by LoadContent.
    /// </summary>
    protected string verTime;
    /// <summary>
    /// Holds an HTML fragment that LoadContent inserts as-is after the inquiry table's heading row,
    /// so it should hold whole table rows.
    /// </summary>
    protected string inqCount;
    protected string proCount;
    protected string nowTime;

    /// <summary>
    /// All work happens only on the first request. On a postback the fields stay null, and
    /// LoadContent concatenates them as empty text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Treats a missing or empty "use_id" session value as not logged in and sends the
            // visitor to index.aspx.
            if ((Session["use_id"] == null) || (Session["use_id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
                // Stops the rest of the load from running, so no database calls are made for a
                // visitor who is not logged in.
                return;
            }

            //获取当前时间
            DateTime now = System.DateTime.Now;
            // The format string's literal text surrounds the date. DayOfWeek.ToString() adds the
            // English day name, for example "Monday", separated by HTML non-breaking spaces.
            nowTime = now.ToString("今天是yyyy年MM月dd日") + "&nbsp;" + System.DateTime.Now.DayOfWeek.ToString() + "&nbsp;:-)";

            // These three calls are independent of one another, and each opens its own lookup of
            // the connection string. They must all finish before LoadContent builds the page.
            Versionstime();
            Product();
            Inquiry();
        }
    }


    /// <summary>
    /// Returns one concatenated HTML string. The session user name, nowTime, inqCount and proCount
    /// are inserted without encoding, so any markup they contain is rendered as HTML.
    /// </summary>
    protected string LoadContent()
    {
        return "<div class=\"BodyRight\"><div class=\"RightTop\"><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tr><td width=\"100%\" height=\"44\" background=\"images/blue/right_bg_1.jpg\"><table width=\"800\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\"><tr><td style=\"padding-left:15px;\"><table width=\"785\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"RightTop\"><tr><td width=\"116\" ><h1>" + Session["username"] + "</h1></td><td><span id=\"date\" style=\"float:left;margin-top:1px;font-size:14px;\"></span><span style=\"float:left;font-size:14px;\">&nbsp;" + nowTime + "</span></td><td width=\"160\">&nbsp;</td><td width=\"105\">&nbsp</td></tr></table></td></tr></table></td></tr></table></div>"
+ "<div class=\"guide\"><p class=\"slide\"><a href=\"#\" class=\"btn-slide\"></a></p><div id=\"panel\"><span class=\"step\"><a href=\"setting.aspx\" class=\"margin_left\">网站设置</a><a href=\"company.aspx\">公司介绍</a><a href=\"contact.aspx?action=list\">联系方式</a><a href=\"createstatic.aspx\">生成页面</a></span><span class=\"quick\"><a href=\"product_edit.aspx?action=add\" class=\"quick_pro\">添加产品</a><a href=\"channel_category.aspx?action=list\" class=\"quick_nav\">栏目管理</a></span></div></div>"
+ "<div class=\"Clear\"></div>" 
+ "<div class=\"HomeTile\"><table width=\"750\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">"
+ "<tr>"
+ "<td width=\"493\" valign=\"top\">"
+ "<table width=\"493\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">"
+ "<tr><td width=\"242\" height=\"184\" valign=\"top\" class=\"line\">"
+ "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">"
+ "<tr>"
+ "<td height=\"23\" background=\"images/blue/b_g.jpg\"><h1>客户咨询信息</h1></td>"
+ "</tr>"
+ inqCount
+ "</table>"
+ "</td>"
+ "<td width=\"9\">&nbsp;</td>"
+ "<td width=\"242\" height=\"184\" valign=\"top\" class=\"line\">"
+ "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">"
+ "<tr>"
+ "<td height=\"23\" background=\"images/blue/b_g.jpg\"><h1>产品统计信息</h1></td>"
+ "</tr>"
+ proCount
+ "</table>"
+ "</td></tr></table>"

+ "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">"
+ "<tr>"
+ "<td height=\"10\"></td>"
+ "</tr>"
+ "<tr>"
+ "<td height=\"46\" background=\"images/blue/tel_bg.jpg\" class=\"line\">"
+ "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">"
+ "<tr>"
+ "<td width=\"69%\"><img src=\"images/blue/tel.jpg\" width=\"341\" height=\"35\" /></td>"
+ "<td width=\"31%\" align=\"center\"><a href=\"#\"><img src=\"images/blue/email.jpg\" name=\"Image4\" width=\"130\" height=\"43\" border=\"0\" id=\"Image4\" onmousemove=\"MM_swapImage('Image4','','images/blue/email_a.jpg',1)\" onmouseout=\"MM_swapImgRestore()\" /></a></td>"
+ "</tr>"
+ "</table>"
+ "</td>"
+ "</tr>"
+ "<tr>"
+ "<td height=\"12\"></td>"
+ "</tr>"
+ "<tr>"
+ "<td>"
+ "<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">"
+ "<tr>"
+ "<td width=\"87%\" style=\"line-height:20px;\">客服邮箱:<a href=\"mailto:service@vendor.example\">service@vendor.example</a>      &nbsp;&nbsp;投诉热线：<strong>0000-00000000</strong><br />您有任何关于我们服务的<a href=\"mailto:feedback@vendor.example\">意见或建议</a>,请随时联系我们<br /></td>"
+ "<td width=\"13%\" align=\"right\"><img src=\"images/blue/jaldenia.jpg\" width=\"41\" height=\"35\" /></td>"
+ "</tr>"
+ "</table>" 
+ "</td>"
+ "</tr>"
+ "</table>"
+ "</td>"
+ "<td width=\"15\">&nbsp;</td>"
+ "<td width=\"251\" valign=\"top\">"
+ "<iframe src=\"http://www.vendor.example/ad_manage/ad_show.php?action=office_start_image\" width=\"254\" height=\"234\" marginwidth=\"0\" marginheight=\"0\" hspace=\"0\" vspace=\"0\" frameborder=\"0\" name=\"weather\" id=\"weather\" scrolling=\"no\"></iframe>"
+ "<iframe src=\"http://www.vendor.example/ad_manage/ad_show.php?action=office_start_text\" width=\"254\" height=\"80\" marginwidth=\"0\" marginheight=\"0\" hspace=\"0\" vspace=\"0\" frameborder=\"0\" name=\"weather\" id=\"weather\" scrolling=\"no\"></iframe>" 
+ "</td>"
+ "</tr></table></div></div>";
    }

    //取得版本与更新时间
    private void Versionstime()
    {
        // Throws a NullReferenceException if no connection string named "connStr" is configured.
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        verTime = talrafen.office.index.Getversionstime(connStr);
    }

    //取得资料
    private void Inquiry()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The result becomes inqCount, the inquiry rows placed inside LoadContent's inquiry table.
        inqCount = talrafen.office.index.Getinquiry(connStr);
    }

    //取得产品 
    private void Product()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The result becomes proCount, the product rows placed inside LoadContent's product table.
        proCount = talrafen.office.index.Getproduct(connStr);
    }

}
