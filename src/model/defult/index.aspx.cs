/*
 * Builds the data for a front-end home page on its first request. It takes an optional languageid
 * from the query string, resolves that language's directory and passes the id to the head, left
 * and foot controls. It then fills protected fields with a news list, company introduction, two
 * product lists, navigation, adverts, a language XML document and three meta strings, all read
 * through talrafen helpers with the connStr connection string and language_ID. ReadXml builds its
 * path from language_dir, so Language() has to run before it.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using talrafen;

public partial class model_defult_index : System.Web.UI.Page
{
    /// <summary>
    /// These fields are filled only on the first request; on a postback Page_Load skips every
    /// loader and they keep their defaults, null for the references.
    /// </summary>
    protected string newslist;
    protected string company_introduce;
    protected System.Collections.ArrayList  product_tj = null;
    protected System.Collections.ArrayList product_zx = null;
    protected string navigation;
    protected System.Collections.ArrayList advert = null;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml;
    protected string tit_mark;
    protected string key_mark;
    protected string des_mark;
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack){
            // Without languageid, language_ID and language_dir stay null, the child controls keep
            // their own language, and every loader below receives a null language id.
            if(!string.IsNullOrEmpty(Request.QueryString["languageid"])){
                language_ID=Request.QueryString["languageid"];
                Language();
                head.language = language_ID;
                left.language = language_ID;
                foot.language = language_ID;
            }
        News();
        Company();
        Product();
        Navigation();
        Adert();
        ReadXml();
        Mark();
        
        }
    }

    /// <summary>
    /// 获取模板路径
    /// </summary>
    /// <returns>当模板路径为空时返回空</returns>
    protected string SkinDir()
    {

        // config.xml is looked up in the folder of the current page (MapPath(".")), not in the
        // site root.
        return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    /// <summary>
    /// 获取Meta
    /// </summary>
    private void Mark()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string[] mark = talrafen.MasterPage.Titlemark(connstr,language_ID);
        // The three fields are set only when Titlemark returns at least three entries; otherwise
        // they stay null.
        if (mark != null && mark.Length > 2)
        {
            tit_mark = mark[0];
            key_mark = mark[1];
            des_mark = mark[2];
        }
    }
    /// <summary>
    /// 获取网址
    /// </summary>
    protected string GetUrl()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string url = common.Geturl(connstr);
        // TrimEnd removes every trailing slash, so a stored value ending in "/" or "//" comes back
        // without any and callers can append their own "/".
        return url.TrimEnd('/');
    }
    /// <summary>
    /// 获取新闻列表
    /// </summary>
    private void News()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
         // columnId is the column flagged news1.html and selects what Newslist returns, while
         // head.column gets the column flagged index.html instead.
         string columnId = talrafen.common.Getcolumnidbyflag(connstr,"news1.html");
         //在模板中的头部绑定分類id
         head.column = talrafen.common.Getcolumnidbyflag(connstr, "index.html");
         newslist = talrafen.index.Newslist(connstr, language_ID, columnId);
    }


    /// <summary>
    /// 获取广告信息
    /// </summary>
    private void Adert()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        advert = index.Getadinformation(connstr, language_ID);
    }
    /// <summary>
    /// 获取公司简介
    /// </summary>
    private void Company()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        company_introduce = index.Companyintroduce(connstr, language_ID);
    }

    /// <summary>
    /// 获取推荐和最新产品
    /// </summary>
    private void Product()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;


        //获取数量并分类
        string productnum = talrafen.index.Getproductnum(connstr);
        // Both slots stay null unless productnum is split, so an empty productnum makes both
        // counts fall back to "5".
        string[] proArry = new string[2];
        if (productnum != "")
        {
            proArry = productnum.Split(',');
        }

        // Type "1" fills product_tj and type "2" fills product_zx, each with its own count or "5"
        // when that slot is empty. Example: productnum ",8" splits to {"", "8"}, so product_tj
        // asks for 5 items and product_zx for 8.
        product_tj = index.Productlist(connstr, language_ID, "1", !string.IsNullOrEmpty(proArry[0])? proArry[0]:"5");
        product_zx = talrafen.index.Productlist(connstr, language_ID, "2", !string.IsNullOrEmpty(proArry[1]) ? proArry[1] : "5");
    }
    /// <summary>
    /// 获取导航栏
    /// </summary>
    private void Navigation()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        navigation = talrafen.index.Navigation(connstr, language_ID);
    }
    /// <summary>
    /// 获取多语言配置
    /// </summary>
    private void Language()
    {
        if (!String.IsNullOrEmpty(language_ID))
        {
            string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(connstr, language_ID);
        }
    }
    /// <summary>
    /// 读XML
    /// </summary>
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
}
