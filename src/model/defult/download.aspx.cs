/*
 * Lists download entries twenty to a page. Unlike the column page, it takes no column id from the
 * query string. downloadlist looks up the column flagged "download1.html", binds it to the left
 * and head controls and fetches the requested page of entries. Datapage then counts that column's
 * entries into pagecount, and Pagebutton switches the pager links and points them at
 * downloadN.html. ReadXml finally loads the language file named by Language.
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

public partial class model_defult_download : System.Web.UI.Page
{
    protected int pageindex=1;
    protected int pagecount = 0;
    protected string language_ID;
    protected string language_dir;
    protected System.Collections.ArrayList list = null;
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
            if (!string.IsNullOrEmpty(Request.QueryString["page"]))
            {
                // Set before downloadlist runs, because that method passes pageindex - 1 as the
                // zero-based page offset.
                pageindex = Convert.ToInt32(Request.QueryString["page"]);
            }
           
            // downloadlist must run first. It sets columnid, which Datapage needs for the count.
            downloadlist();
            Datapage();
            Pagebutton();
            ReadXml();
        }
    }
    /// <summary>
    /// 获取模板路径
    /// </summary>
    /// <returns>当模板路径为空时返回空</returns>
    protected string SkinDir()
    {

        return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    /// <summary>
    /// 获取网址
    /// </summary>
    protected string GetUrl()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string url = common.Geturl(connstr);
        // Every trailing slash is removed from the stored address, not just one.
        return url.TrimEnd('/');
    }

    /// <summary>
    /// 获取download列表
    /// </summary>
    private void downloadlist()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The column is found by its flag rather than by an id, so the list follows whichever
        // column carries that flag.
        columnid = talrafen.common.Getcolumnidbyflag(connstr, "download1.html");
            //在模板中的左边绑定分类id
            left.column = columnid;
            head.column = columnid;
        list =  talrafen.column.Information(connstr, language_ID, columnid, 20, pageindex - 1);

    }
    
    /// <summary>
    /// 读XML
    /// </summary>
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
    /// <summary>
    /// 分页
    /// </summary>
    private void Datapage()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string datacount = talrafen.column.Getcolumninfcount(connstr, columnid);
        // Ceiling division by 20. With 21 entries, 21 % 20 = 1, so 21 / 20 + 1 = 2 pages. 20
        // entries give 1 page.
        if (Convert.ToInt32(datacount) % 20 > 0)
        {
            pagecount = Convert.ToInt32(datacount) / 20 + 1;
        }
        else
        {
            pagecount = Convert.ToInt32(datacount) / 20;
        }
    }


    /// <summary>
    /// 设置翻页按钮状态
    /// </summary>
    private void Pagebutton()
    {
        // single-page is tested before first-page and last-page, so it wins when both apply. An
        // index the earlier tests don't match, including one past pagecount, enables all four.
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

        // Links are numbered by page, with no column in the name. On page 3 of 5, back is
        // download2.html, next is download4.html and last is download5.html. On page 1, back
        // points to download0.html even though it is disabled.
        pageback.NavigateUrl = "download" + (pageindex - 1).ToString() + ".html";
        pagenext.NavigateUrl = "download" + (pageindex + 1).ToString() + ".html";
        pagelast.NavigateUrl = "download" + pagecount.ToString() + ".html";
    }
    /// <summary>
    /// 获取多语言配置
    /// </summary>
    private void Language()
    {
        if (!String.IsNullOrEmpty(language_ID))
        {
            string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            // Only runs with a non-empty languageid. Otherwise language_dir stays null when
            // ReadXml builds its path.
            language_dir = common.GetLnaguageDir(connstr, language_ID);
        }
    }
}
