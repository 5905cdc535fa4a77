/*
 * Builds a site map page from the category list and the column tree for the language given in the
 * languageid query value. On the first request Page_Load resolves the language directory and
 * passes the id to the header, left and footer controls. It then loads the language XML and fills
 * categorylist and columnlist. GetColumnidByFlag and GetChildcolumn are separate lookups that go
 * through the connection string on every call. GetChildcolumn uses the language_ID that Page_Load
 * set.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen;
using System.Xml;
using ASP;

public class model_defult_sitemap : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected string categorylist;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml;
    protected ArrayList columnlist;
    protected model_defult_header head;
    protected model_defult_left left;
    protected model_defult_footer foot;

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
            ReadXml();
            Category();
            Column();
        }

    }

    protected string SkinDir()
    {
        // Unlike the search page, which finds its template through the database, this reads
        // config.xml from the directory of the current request.
        return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }

    protected string GetUrl()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string url = common.Geturl(connStr);

        // Removes all trailing slashes from the configured site URL.
        return url.TrimEnd('/');
    }

    private void Category()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The category list arrives from the sitemap helper as a single string, not as a
        // collection.
        categorylist = sitemap.Categorylist(connStr, language_ID);
    }

    /// <summary>
    /// language_dir stays null when no language id was given, and ReadXml builds its file path from
    /// it.
    /// </summary>
    private void Language()
    {
        if (!string.IsNullOrEmpty(language_ID))
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(connStr, language_ID);

        }
    }

    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }

    private void Column()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        columnlist = talrafen.MasterPage.Columncategoryinfmation(connStr, language_ID);
    }

    protected string GetColumnidByFlag(string flag)
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Looks up a column id by its flag through the database on each call, with no caching in
        // this page.
        return common.Getcolumnidbyflag(connStr, flag);
    }

    /// <summary>
    /// Each call makes its own helper call with the connection string, so calling it once per
    /// column costs one lookup per column.
    /// </summary>
    protected ArrayList GetChildcolumn(string columnid)
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.MasterPage.Getchildcolumn(connStr, columnid, language_ID);
    }
}
