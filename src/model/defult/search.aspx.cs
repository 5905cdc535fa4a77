/*
 * Renders one page of product search results, eight items per page, driven by the languageid,
 * searchtxt, category and page query values. On the first request Page_Load resolves the language
 * directory and hands the language id to the header, left and footer controls. It then fetches the
 * requested page of matches, loads that language's XML, counts all matches to get the page total
 * and finally sets the four paging links. Datapage and Pagebutton read searchtxt, category and
 * pageindex, so Page_Load must set those first, and ReadXml needs the language_dir that Language
 * fills. A postback skips all of this work.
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
using talrafen.office;
using System.Xml;
using ASP;

public class model_defult_search : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected model_defult_header head;
    protected HyperLink pagefirst;
    protected HyperLink pageback;
    protected HyperLink pagenext;
    protected HyperLink pagelast;
    protected model_defult_left left;
    protected model_defult_footer foot;
    protected ArrayList searchinformation;
    /// <summary>
    /// One-based current page, read from the query string and used both for the fetch and for the
    /// paging links.
    /// </summary>
    protected int pageindex = 1;
    /// <summary>
    /// Number of eight-item pages, computed by Datapage and read by Pagebutton; it is 0 when
    /// nothing matches.
    /// </summary>
    protected int pagecount;
    protected string language;
    protected string searchtxt;
    protected string category;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml;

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

            if (!string.IsNullOrEmpty(Request.QueryString["searchtxt"]) && !string.IsNullOrEmpty(Request.QueryString["category"]))
            {
                if (!string.IsNullOrEmpty(Request.QueryString["page"]))
                {
                    // Convert.ToInt32 throws on a non-numeric page value, so such a request fails
                    // instead of falling back to page 1.
                    pageindex = Convert.ToInt32(Request.QueryString["page"]);
                }
                else pageindex = 1; //新的搜索从第一页开始
                searchtxt = Request.QueryString["searchtxt"];
                category = Request.QueryString["category"];

                // The page size of 8 has to match the divisor in Datapage, and the index is passed
                // zero-based, so URL page 1 becomes 0 here.
                Searchproduct(searchtxt, category, 8, pageindex-1);
            }
            // These three calls run even when no search terms were given, in which case searchtxt
            // and category are still null when the count and the links are built.
            ReadXml();
            Datapage();
            Pagebutton();
        }
    }

    /// <summary>
    /// Gets the active template name through the database, then reads the skin directory from that
    /// template's config.xml under ~/model.
    /// </summary>
    protected string SkinDir()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string dir = createstatic.Gettemplate(connStr);
        return common.GetSkinDir(Server.MapPath("~") + "/model/" + dir + "/config.xml");
    }

    protected string GetUrl()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string url = common.Geturl(connStr);

        // TrimEnd removes every trailing slash, so a path that starts with '/' can be appended
        // without producing a double slash.
        return url.TrimEnd('/');
    }

    private void Searchproduct(string searchtxt, string category, int size, int page)
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        searchinformation = search.Searchproducts(connStr, language_ID, searchtxt, category, size, page);
    }

    /// <summary>
    /// Ceiling division of the total match count by 8. A count of 17 gives 17/8 = 2, plus 1 for the
    /// remainder, so 3 pages; 16 gives exactly 2; 0 gives 0. Convert.ToInt32 throws if Productcount
    /// returns a non-numeric string.
    /// </summary>
    private void Datapage()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string count = search.Productcount(connStr, language_ID, searchtxt, category);
        if (Convert.ToInt32(count) % 8 > 0)
        {
            pagecount = (Convert.ToInt32(count) / 8) + 1;
        }
        else
        {
            pagecount = (Convert.ToInt32(count) / 8);
        }
    }

    /// <summary>
    /// Enables links by position: with no pages all four are off; with one page only first and last
    /// are on; on page 1 of several, back is off; on the last page, next is off; every other case
    /// turns all four on. The URLs below are set whatever the enabled state, so on page 1 the back
    /// link points at page=0.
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
        // Only the search text is URL-encoded; the language id and the category are appended
        // exactly as they were received.
        pagefirst.NavigateUrl = "search.aspx?languageid=" + language_ID + "&searchtxt=" + HttpUtility.UrlEncode(searchtxt) + "&category=" + category + "&page=1";
        pageback.NavigateUrl = "search.aspx?languageid=" + language_ID + "&searchtxt=" + HttpUtility.UrlEncode(searchtxt) + "&category=" + category + "&page=" + (pageindex - 1);
        pagenext.NavigateUrl = "search.aspx?languageid=" + language_ID + "&searchtxt=" + HttpUtility.UrlEncode(searchtxt) + "&category=" + category + "&page=" + (pageindex + 1);
        pagelast.NavigateUrl = "search.aspx?languageid=" + language_ID + "&searchtxt=" + HttpUtility.UrlEncode(searchtxt) + "&category=" + category + "&page=" + pagecount;
    }

    /// <summary>
    /// language_dir stays null when no language id was supplied.
    /// </summary>
    private void Language()
    {
        if (!string.IsNullOrEmpty(language_ID))
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(connStr, language_ID);

        }
    }

    /// <summary>
    /// Loads language.xml from the folder named by language_dir, so Language must run before this.
    /// </summary>
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
 }
