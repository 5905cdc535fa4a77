using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_channel_category : System.Web.UI.Page
{
    protected ArrayList language_tab;   //语言集合

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("channel_manage");
            Languageinf();
        }
    }

    private void Checkpower(string power)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string user_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(constr, power, user_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    private void Languageinf()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = common.GetLanguage(constr);
    }

    //某语言下父栏目的栏目行(含子栏目): 名称、编辑、优化设置、内容管理
    protected string Channel(string languageid, string parentid, int level)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        ArrayList list = talrafen.office.head.Getchannel(constr, languageid, parentid);
        string rows = "";
        for (int i = 0; list != null && i < list.Count; i++)
        {
            string[] c = (string[])list[i];   //名称,管理链接,ID
            rows += "<tr><td>" + c[2] + "</td><td>" + new String('　', level) + (level > 0 ? "├ " : "") + c[0] + "</td><td>"
                + "<a href='columncategory_edit.aspx?columnid=" + c[2] + "'>编辑</a> "
                + "<a href='seo_mark.aspx?id=" + c[2] + "'>优化设置</a> "
                + "<a href='" + c[1] + "'>内容管理</a></td></tr>";
            rows += Channel(languageid, c[2], level + 1);
        }
        return rows;
    }
}
