/*
 * Renders one page of the news column at twenty items per page. It reads the page number from the
 * query string, fetches that page's items and the column's total count, and works out the page
 * count. It then enables the first, back, next and last links and points them at static newsN.html
 * files. newslist must run before Datapage because Datapage counts items within the columnid that
 * newslist sets. language.xml is loaded last.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using talrafen;

public partial class model_defult_new : System.Web.UI.Page
{
    protected int pagecount;
    /// <summary>
    /// 1-based; newslist passes pageindex-1 to the data call, so the first page is index 0 there.
    /// </summary>
    protected int pageindex=1;
    protected string language_ID;
    protected string language_dir;
    protected ArrayList list;
    protected XmlDocument language_xml;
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
            // A non-numeric page value throws FormatException.
            if (!string.IsNullOrEmpty(Request.QueryString["page"])) pageindex = Convert.ToInt32(Request.QueryString["page"]); //生成 news<页>.html 时按页取
            newslist();
            Datapage();
            Pagebutton();
            ReadXml();
        }
    }
    protected string SkinDir()
    {
        return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    protected string GetUrl()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Geturl(cs).TrimEnd('/');
    }
    private void newslist()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        columnid = common.Getcolumnidbyflag(cs,"news1.html");
        left.column = columnid;
        head.column = columnid;
        // Fetches 20 items for the news1.html column at the zero-based page index.
        list = column.Information(cs, language_ID, columnid,20, pageindex-1);
    }
    /// <summary>
    /// Rounds the page count up: 45 items give 45/20 = 2 with remainder 5, so 3 pages; 40 items
    /// give exactly 2; 0 items give 0.
    /// </summary>
    private void Datapage()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string pagemax = column.Getcolumninfcount(cs, columnid);
        if (Convert.ToInt32(pagemax) % 20 > 0)
        {
            pagecount = Convert.ToInt32(pagemax) / 20 + 1;
        }
        else
        {
            pagecount = Convert.ToInt32(pagemax) / 20;
        }
    }
    /// <summary>
    /// With no items every link is disabled, and with one page only first and last stay on.
    /// Otherwise back is off on page 1, next is off on the last page, and all four are on for pages
    /// in between.
    /// </summary>
    private void Pagebutton()
    {
        if (pagecount == 0)
        {
            pagefirst.Enabled = false;
            pageback.Enabled = false;
            pagenext.Enabled = false;
            pagelast.Enabled = false;
        }
        else if (pagecount == 1)
        {
            pagefirst.Enabled = true;
            pageback.Enabled = false;
            pagenext.Enabled = false;
            pagelast.Enabled = true;
        }
        else if (pagecount > 1 && pageindex == 1)
        {
            pagefirst.Enabled = true;
            pageback.Enabled = false;
            pagenext.Enabled = true;
            pagelast.Enabled = true;
        }
        else if (pagecount > 1 && pageindex == pagecount)
        {
            pagefirst.Enabled = true;
            pageback.Enabled = true;
            pagenext.Enabled = false;
            pagelast.Enabled = true;
        }
        else
        {
            pagefirst.Enabled = true;
            pageback.Enabled = true;
            pagenext.Enabled = true;
            pagelast.Enabled = true;
        }
        // The URLs are set in every case, so on page 1 back points at news0.html and on the last
        // page next points past the end; the Enabled flags above decide which links are active.
        pageback.NavigateUrl = "news" + (pageindex - 1).ToString() + ".html";
        pagenext.NavigateUrl = "news" + (pageindex + 1).ToString() + ".html";
        pagelast.NavigateUrl = "news" + pagecount.ToString() + ".html";
    }
    private void Language()
    {
        if (!string.IsNullOrEmpty(language_ID))
        {
            string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(cs, language_ID);
        }
    }
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
}
