/*
 * Builds the top frame of the admin back end: a fixed toolbar, the version and company text, and a
 * two-level menu of site columns loaded from the database. On the first GET, Page_Load handles a
 * logout request first, then fills columnlist with the top-level columns and reads the
 * configuration and today's date into fields. LoadContent reads those fields and returns the whole
 * header as one HTML string, fetching the child columns of each top-level column as it goes. On a
 * postback nothing is loaded, so LoadContent then sees a null columnlist and emits only the fixed
 * entries.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using talrafen.office;

public partial class office_head : System.Web.UI.Page
{
    /// <summary>
    /// nt_version and companyname are the first two comma-separated values of the stored
    /// configuration, and both stay null when that configuration is an empty string.
    /// </summary>
    protected string nt_version;    //管理系统版本号
    protected string companyname;    //厂商名称
    protected string time_now;    //获取当前时间
    /// <summary>
    /// Each entry is a string[] in which [0] is the display text, [1] is the link target and [2] is
    /// the id used to fetch that column's children.
    /// </summary>
    protected ArrayList columnlist;    //栏目信息

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region//退出登陆
            // Response.Redirect ends the request, so the column, configuration and time loading
            // below does not run on logout.
            if (Request.QueryString["action"] == "loginout")
            {
                Loginout();      //退出登陆
            }
            #endregion
            // The id "0" requests the top-level columns; LoadContent later asks for each one's
            // children by its own id.
            columnlist = ChannelColumn("0");//获取栏目信息
            Congifinformation();//获取配置信息
            Time();//获取当前时间
        }

    }

    //加载页面内容
    protected string LoadContent()
    {
        string menu = "<div style=\"background:url(http://www.vendor.example/nitcv3/images/top_bg.gif) no-repeat;height:156px;overflow:hidden;\">";
            menu+="<div style=\"width:1003px;height:100px;overflow:hidden;\">";
        menu += "<div class=\"TopList\">";
        menu += "<ul>";
        menu += "<li><a href=\"../\" target=\"_blank\" class=\"topbar1\" title=\"打开网站前台首页\"></a></li>";
        menu += "<li><a href=\"index.aspx\" target=\"main-frame\" class=\"topbar2\" title=\"清空网站临时文件\"></a></li>";
        menu += "<li><a href=\"http://www.vendor.example/About-jaldenia/488.html#_Toc239504382\" target=\"_blank\" class=\"topbar3\" title=\"查看NITC系统使用帮助\"></a></li>";
        menu += "<li><a href=\"head.aspx?action=loginout\" target=\"_top\" class=\"topbar4\" title=\"退出NITC效益型系统后台\"></a></li>";
        menu += "</ul>";
        menu += "</div>";
        menu += "<div class=\"Clear\"></div>";
        menu += "<div class=\"Version\">";
        menu += "<div class=\"Namber\"><h1>V3.0</h1><p class=\"TopName\">示例企业</p></div>";

        menu += "<div class=\"Publish\"><a href=\"createstatic.aspx\" target=\"main-frame\"><img src=\"images/blue/publishbt.gif\" title=\"数据更新后，请点击此处进行发布!\" border=\"0\" /></a></div>";
        menu += "</div>";
        menu += "</div>";
        menu += "</div>";

        menu += "<div class=\"Menu\">";
        menu += "<div class=\"StageDate\"></div>";
        menu += "<div class=\"stagenitc\"><a href=\"http://www.vendor.example\" target=\"_blank\" title=\"官方网站\"></a></div>";
        menu += "<div class=\"stagefresh\"><a href=\"javascript:window.top.frames['main-frame'].document.location.reload()\" target=\"main-frame\" title=\"刷新\"></a></div>";
        menu += "<div class=\"stageindex\" id=\"menu0\" onclick=\"home_clickmenu('menu0');\"><a href=\"backindex.aspx\" target=\"main-frame\" title=\"后台首页\"></a></div>";
        menu += "<div class=\"ScrollMenu\"><div class=\"nav\"><div class=\"navinner\"><ul class=\"navlist\">";


        // A null or empty list skips the loop, leaving only the home, category and refresh entries
        // around an empty navlist.
        if (columnlist != null&&columnlist.Count>0)//栏目是否为空
        {

            for (int a = 0; a < columnlist.Count; a++) //遍历栏目
            {

                // The cast assumes every entry is a string[]; any other type throws
                // InvalidCastException, while a null entry is skipped below.
                string[] column = (string[])columnlist[a];//一级栏目信息

                if (column != null)//栏目是否为空
                {

                    // Numbering starts at 1 because menu0 is taken by the home entry; for example,
                    // a=2 gives li menu3, link nav_3 and submenu subnav3, which showMenu pairs.
                    menu += "<li id=\"menu"+(a+1)+"\" onclick=\"clickmenu('menu"+(a+1)+"');\"><a href=\"" + column[1] + "\" target=\"main-frame\" id=\"nav_" + (a + 1) + "\" onmouseover=\"showMenu('nav_" + (a + 1) + "','subnav" + (a + 1) + "')\"><span>" + column[0] + "</span></a>";

                    menu += "<div class=\"subnav disable\" id=\"subnav" + (a + 1) + "\">";


                    // This is one extra database lookup per top-level column, on top of the one in
                    // Page_Load.
                    ArrayList columnlist2 = ChannelColumn(column[2]);//二级栏目信息

                    if (columnlist2 != null&&columnlist2.Count>0)
                    {
                        for (int j = 0; j < columnlist2.Count; j++)//遍历二级栏目信息
                        {
                            string[] column2 = (string[])columnlist2[j];

                            if (column2 != null)
                            {
                                   menu += "<a href=\"" + column2[1] + "\" target=\"main-frame\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + column2[0] + "</a>";
                            }

                        }//for

                    }
                    // The submenu div is closed even when there are no children, so every menu
                    // item carries a subnav, possibly empty.
                    menu += "</div>";
                    menu += "</li>";
                }
            }
        }
        
        // These tags close navlist, navinner, nav and ScrollMenu, in that order.
        menu += "</ul></div></div></div>";

        menu += "<div class=\"stagecate\" id=\"menu888\" onclick=\"lm_clickmenu('menu888');\"><a href=\"channel_category.aspx?action=list\" target=\"main-frame\" title=\"点击管理更多栏目\"></a></div>";
        menu += "</div>";

        return menu;
    }

    private void Loginout()
    {
        // Clearing use_id is what makes the session checks on the other admin pages send the user
        // back to index.aspx.
        Session["username"] = null;
        Session["use_id"] = null;
        Response.Redirect("index.aspx");

    }
    //获取配置信息
    private void Congifinformation()
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string config = talrafen.office.MasterPage.Getconfig(connectionstr);
        // A non-empty value without a comma would make info[1] throw IndexOutOfRangeException.
        if (config != "")
        {
            string[] info = config.Split(',');
            nt_version = info[0];
            companyname = info[1];
        }
    }//Congifinformation end

    //显示栏目
    protected ArrayList ChannelColumn(string columnid)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The default language is looked up on every call, so each call costs two queries.
        return talrafen.office.head.Getchannel(connectionstr, talrafen.office.head.Getdefultlanguage(connectionstr), columnid);
    }
    //获取时间
    private void Time()
    {
        string week;

        DateTime dt = DateTime.Now;
        // Enum ToString gives the English member name whatever the culture, which is why the
        // comparisons below use fixed English strings.
        week = dt.DayOfWeek.ToString();
        if (week == "Monday")
        {
            week = "星期一";
        }
        else if (week == "Tuesday")
        {
            week = "星期二";
        }
        else if (week == "Wednesday")
        {
            week = "星期三";
        }
        else if (week == "Thursday")
        {
            week = "星期四";
        }
        else if (week == "Friday")
        {
            week = "星期五";
        }
        else if (week == "Saturday")
        {
            week = "星期六";
        }
        else if (week == "Sunday")
        {
            week = "星期日";
        }
        DateTime now = DateTime.Now;
        // The format produces a zero-padded year, month and day joined by Chinese unit characters,
        // with the weekday name appended directly after.
        time_now = now.Date.ToString("yyyy年MM月dd日") + week;
    }//Time end
}
