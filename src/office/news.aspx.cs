using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_news : System.Web.UI.Page
{
    protected string news_list;     //新闻列表
    protected string languagelist;  //语言下拉列表
    protected string pageinf;       //分页信息
    protected int pageindex = 1, pagecount;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            if (Request.QueryString["action"] == "del")
            {
                Checkpower("news_del");
                Delete(Request.QueryString["content_id"]);
            }
            else if (Request.QueryString["action"] == "del_list")
            {
                Checkpower("news_del");
                Delete(Request.Form.Get("content[]"));
            }
            pageindex = string.IsNullOrEmpty(Request.QueryString["page"]) ? 1 : Convert.ToInt32(Request.QueryString["page"]);
            News();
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

    //按语言(目录)和搜索词取一页新闻
    private void News()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        ArrayList language_tab = common.GetLanguage(constr);
        string languageid = Request.QueryString["languageid"];
        if (string.IsNullOrEmpty(languageid)) languageid = ((string[])language_tab[0])[0];
        string searchtxt = Request.QueryString["action"] == "search" ? (Request.QueryString["searchtxt"] ?? "") : "null";
        news_list = talrafen.office.news.Getnews(constr, common.GetLnaguageDir(constr, languageid), searchtxt, 20, pageindex - 1);
        languagelist = common.LanguageList(constr, languageid);
        int count = Convert.ToInt32(talrafen.office.news.Newscount(constr, common.GetLnaguageDir(constr, languageid), searchtxt));
        pagecount = (count + 19) / 20;
        pageinf = "总计<strong>" + count + "</strong>条记录分为<strong>" + pagecount + "</strong>页,每页<strong>20</strong>条";
    }

    //翻页链接: 保留语言和搜索条件
    protected string Pageurl(int page)
    {
        return "news.aspx?page=" + page + "&action=" + Request.QueryString["action"] + "&languageid=" + Request.QueryString["languageid"] + "&searchtxt=" + HttpUtility.UrlEncode(Request.QueryString["searchtxt"] ?? "");
    }

    //删除新闻(ids 以逗号分隔)
    private void Delete(string ids)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        if (!string.IsNullOrEmpty(ids) && talrafen.office.news.Deletenews(constr, ids))
        {
            Response.Redirect("successful.aspx?success=新闻删除成功!&backurl=news.aspx?action=list&otherurl=news_edit.aspx?action=add&action=delete&title=新闻");
            return;
        }
        Response.Redirect("errmsg.aspx?err=新闻删除失败!");
    }
}
