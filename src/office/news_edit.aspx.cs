using System;
using System.Configuration;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using talrafen;
using talrafen.office;

public partial class office_news_edit : System.Web.UI.Page
{
    protected string title, but, action;   //标题,按钮文字,提交动作
    protected string newsid, picture;      //新闻ID,图片
    protected ArrayList language_tab;      //语言集合

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("news_manage");
            Languageinf();
            if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
            else if (Request.QueryString["action"] == "update")
            {
                Update();
            }
            string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            if (Request.QueryString["action"] == "edit" && !string.IsNullOrEmpty(Request.QueryString["content_id"]))
            {
                newsid = Request.QueryString["content_id"];
                picture = news_edit.Getnewsimage(constr, newsid);
                title = "编辑新闻";
                but = "编辑";
                action = "update";
            }
            else
            {
                newsid = "0";
                picture = "";
                title = "添加新闻";
                but = "添加";
                action = "insert";
            }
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

    //某语言(目录)的新闻内容
    protected DataTable News(string language, string id)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return news_edit.Getnews(constr, language, id);
    }

    //上传的图片,没有上传时为 image
    private string Upload(string image)
    {
        HttpPostedFile file = Request.Files.Get("file");
        if (file != null && file.FileName != "")
        {
            string up = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
            if (up != "") image = up;
        }
        return image;
    }

    //某语言的新闻内容: 标题,是否图片新闻,摘要,内容,title,keywords,description
    private string[] Desc(string languageid, string image)
    {
        string[] items = new string[7];
        items[0] = Request.Form.Get("newsTitle_" + languageid) ?? "";
        items[1] = image == "" ? "0" : "1";
        items[2] = Request.Form.Get("summary_" + languageid) ?? "";
        items[3] = Request.Form.Get("description_" + languageid) ?? "";
        items[4] = Request.Form.Get("metaTitle_" + languageid) ?? "";
        items[5] = Request.Form.Get("metaKeywords_" + languageid) ?? "";
        items[6] = Request.Form.Get("metaDescription_" + languageid) ?? "";
        return items;
    }

    private void Insert()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string image = Upload("");
        bool result = news_edit.Insertnews(constr, new string[] { image });
        for (int i = 0; result && i < language_tab.Count; i++)
        {
            string[] lang = (string[])language_tab[i];
            result = news_edit.Insertnews_desc(constr, lang[1], Desc(lang[0], image));
        }
        if (result)
        {
            Response.Redirect("successful.aspx?success=添加新闻成功!&backurl=news.aspx?action=list&otherurl=news_edit.aspx?action=add&action=add&title=新闻");
            return;
        }
        Response.Redirect("errmsg.aspx?err=添加新闻失败!");
    }

    //修改新闻: ID 取自提交地址的 content_id
    private void Update()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string id = Request.QueryString["content_id"] ?? "";
        string image = Request.Form.Get("deleteimg") == "1" ? "" : news_edit.Getnewsimage(constr, id);
        image = Upload(image);
        bool result = news_edit.Updatenews(constr, new string[] { image }, id);
        for (int i = 0; result && i < language_tab.Count; i++)
        {
            string[] lang = (string[])language_tab[i];
            result = news_edit.Updatenews_desc(constr, lang[1], Desc(lang[0], image), id);
        }
        if (result)
        {
            Response.Redirect("successful.aspx?success=修改新闻成功!&backurl=news.aspx?action=list&otherurl=news_edit.aspx?action=add&action=update&title=新闻");
            return;
        }
        Response.Redirect("errmsg.aspx?err=修改新闻失败!");
    }
}
