using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Xml;
using talrafen;

public partial class model_defult_article : System.Web.UI.Page
{
    protected string news_article;
    protected string navigation;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml = null;
    protected string columnid;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["languageid"]))
            {
                language_ID = Request.QueryString["languageid"];
                Language();
                head.language = language_ID;
                left.language = language_ID;
                foot.language = language_ID;
            }
            string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            columnid = common.Getcolumnidbyflag(connstr, "news1.html");
            head.column = columnid;
            left.column = columnid;
            navigation = talrafen.article.Navigation(connstr, language_ID, columnid);
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                news_article = talrafen.article.Newsarticle(connstr, language_ID, Request.QueryString["id"], "5");
            }
            ReadXml();
        }
    }
    /// <summary>
    /// 获取网址
    /// </summary>
    protected string GetUrl()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Geturl(connstr).TrimEnd('/');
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
