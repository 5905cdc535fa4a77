using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_xml_sitemap : System.Web.UI.Page
{
    protected string weburl;   //网站地址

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
            string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            weburl = common.Geturl(constr);
            if (Request.QueryString["action"] == "create")
            {
                Create();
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

    //为每种语言的目录生成 sitemap.xml (默认语言在网站根目录)
    private void Create()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string[] items = new string[7];
        items[0] = (Request.Form.Get("weburl") ?? weburl).TrimEnd('/');
        items[1] = Request.Form.Get("home_priority") ?? "1.0";
        items[2] = Request.Form.Get("home_changefreq") ?? "daily";
        items[3] = Request.Form.Get("product_priority") ?? "0.8";
        items[4] = Request.Form.Get("product_changefreq") ?? "weekly";
        items[5] = Request.Form.Get("category_priority") ?? "0.6";
        items[6] = Request.Form.Get("category_changefreq") ?? "weekly";
        ArrayList dirs = talrafen.office.xml_sitemap.Getlanguagedir(constr);
        bool result = dirs != null && dirs.Count > 0;
        for (int i = 0; result && i < dirs.Count; i++)
        {
            Directory.CreateDirectory(Server.MapPath("~") + "/" + dirs[i]);
            result = talrafen.office.xml_sitemap.CreateXmlsitemap(constr, Server.MapPath("~"), items, dirs[i].ToString());
        }
        if (result)
        {
            Response.Redirect("successful.aspx?success=XML地图生成成功!&backurl=xml_sitemap.aspx&action=return");
            return;
        }
        Response.Redirect("errmsg.aspx?err=XML地图生成失败!");
    }
}
