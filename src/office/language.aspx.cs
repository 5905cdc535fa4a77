using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_language : System.Web.UI.Page
{
    protected string language_list;   //语言列表
    protected string language_option; //删除用的语言下拉列表

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("site_manage");
            if (Request.QueryString["action"] == "del")
            {
                Delete();
            }
            else if (Request.QueryString["action"] == "order")
            {
                Order();
            }
            else if (Request.QueryString["action"] == "state")
            {
                State();
            }
            Language();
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

    private void Language()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_list = talrafen.office.language.Languagelist(constr);
        language_option = common.LanguageList(constr, "");
    }

    //删除语言(默认语言不能删除)
    private void Delete()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string languageid = Request.QueryString["language_id"];
        if (talrafen.office.language.Deletelanguage(constr, languageid))
        {
            Response.Redirect("successful.aspx?success=语言删除成功!&backurl=language.aspx?action=list&otherurl=language_edit.aspx?action=add&action=delete&title=语言");
            return;
        }
        Response.Redirect("errmsg.aspx?err=语言删除失败!默认语言不能删除");
    }

    //排序
    private void Order()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ids = Request.Form.Get("languageid");
        if (!string.IsNullOrEmpty(ids))
        {
            string[] languageids = ids.Split(',');
            for (int i = 0; i < languageids.Length; i++)
            {
                talrafen.office.language.Languageorder(constr, languageids[i], Request.Form.Get("sort_order[" + languageids[i] + "]") ?? "");
            }
        }
        Response.Redirect("successful.aspx?success=排序成功!&backurl=language.aspx?action=list&action=return");
    }

    //显示/隐藏(默认语言不能隐藏)
    private void State()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        if (talrafen.office.language.Languagestate(constr, Request.QueryString["language_id"], Request.QueryString["value"]))
        {
            Response.Redirect("language.aspx?action=list");
            return;
        }
        Response.Redirect("errmsg.aspx?err=语言状态修改失败!");
    }
}
