/*
 * Lists the products of one category, eight to a page. On the first request, Page_Load reads
 * languageid, page and categoryid and passes the language to the head, left and foot controls.
 * When a category is given, it loads the category record (products), the page of product entries
 * with the display style, and the breadcrumb. Datapage and Pagebutton then turn the category's
 * product count into pager state and Category-id-N.html links. Mark builds the meta tags, falling
 * back to the category record. ListType is a lookup the markup can call on demand.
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

public partial class model_defult_productlist : System.Web.UI.Page
{
    protected string products;
    protected string navigation;
    /// <summary>
    /// One-based. ProductList passes pageindex - 1 as the zero-based offset, with a page size of 8.
    /// </summary>
    protected int pageindex = 1;
    protected int pagecount = 0;
    protected string categoryid;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml = null;
    protected System.Collections.ArrayList list = null;
    protected string key_mark;
    protected string des_mark;
    protected string show_type;
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack){
            if(!string.IsNullOrEmpty(Request.QueryString["languageid"])){
                language_ID=Request.QueryString["languageid"];
                Language();
                head.language = language_ID;
                left.language = language_ID;
                foot.language = language_ID;
            }
            // Parsed before the category block, because ProductList reads pageindex when it
            // fetches the page of products.
            if(!string.IsNullOrEmpty( Request.QueryString["page"])){
                 pageindex = Convert.ToInt32( Request.QueryString["page"]);
            }
            if(!string.IsNullOrEmpty( Request.QueryString["categoryid"])){
                 categoryid = Request.QueryString["categoryid"];
                 Products(categoryid);
                 ProductList(categoryid);
                 Navigation(categoryid);
            }

            ReadXml();
            Datapage();
            Pagebutton();
            Mark();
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
    /// 获取Meta
    /// </summary>
    private void Mark()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // SqlNumber turns both values into integers, so a missing categoryid yields categoryid=0
        // in the condition text.
        string infmark = common.Getmark(connstr, "category_desc", "languageid=" + SqlNumber(language_ID) + " and categoryid=" + SqlNumber(categoryid));
        // Field 0 of infmark gives the keywords and field 1 the description. Either one, when
        // empty, falls back to field 0 of products, the category record.
        key_mark = infmark.Split('^')[0] != "" ? infmark.Split('^')[0] : products.Split('^')[0];
        des_mark = infmark.Split('^')[1] != "" ? infmark.Split('^')[1] : products.Split('^')[0];
    }
    /// <summary>
    /// 取数字参数
    /// </summary>
    private static string SqlNumber(string value)
    {
        int number;
        // TryParse tolerates whitespace and a sign: "-3" stays "-3", while "x" becomes "0".
        return int.TryParse(value, out number) ? number.ToString() : "0";
    }
    /// <summary>
    /// 获取网址
    /// </summary>
    protected string GetUrl()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string url = common.Geturl(connstr);
        return url.TrimEnd('/');
    }
    /// <summary>
    /// 获取分类信息
    /// </summary>
    /// <param name="id">分类ID</param>
    private void Products(string id)
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // products holds the category record as a caret-separated string. Mark later splits it for
        // its fallback.
        products = productlist.Productlist(connstr, language_ID, id);
    }
    /// <summary>
    /// 获取产品列表
    /// </summary>
    /// <param name="id">分类ID</param>
    private void ProductList(string id)
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The page size of 8 here must match the divisor in Datapage, or the pager count and the
        // listed slice disagree.
        list = productlist.ProductinfList(connstr,language_ID,id,8,pageindex-1);
        // show_type comes from a site-wide setting read with only the connection string, not from
        // the category.
        show_type = talrafen.products.Productshowtype(connstr);
    }
    /// <summary>
    /// 获取导航栏
    /// </summary>
    /// <param name="id">分类ID</param>
    private void Navigation(string id)
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        navigation = productlist.Navigation(connstr, language_ID, id);
    }
    /// <summary>
    /// 判断是否为分类图片显示样式
    /// </summary>
    /// <param name="id">分类ID</param>
    protected bool ListType(string id)
    {
        // Reads the connection string and queries on every call. It uses the id passed in rather
        // than the page's categoryid.
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
       return  productlist.CheckCategoryid(connstr, id);
    }
    /// <summary>
    /// 分页
    /// </summary>
    private void Datapage()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string datacount = productlist.Productcount(connstr, categoryid);
        // Ceiling division by 8. With 17 products, 17 % 8 = 1, so 17 / 8 + 1 = 3 pages. 16
        // products give 2 pages, and 0 give 0.
        if (Convert.ToInt32(datacount) % 8 > 0)
        {
            pagecount = Convert.ToInt32(datacount) / 8 + 1;
        }
        else
        {
            pagecount = Convert.ToInt32(datacount) / 8;
        }
    }
    /// <summary>
    /// 设置翻页按钮状态
    /// </summary>
    private void Pagebutton()
    {
        // The checks run in order: no pages, one page, first page, last page. An index matching
        // none of these, including one beyond pagecount, enables all four links.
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

        // With categoryid 4 on page 1 of 3, back is Category-4-0.html, next is Category-4-2.html
        // and last is Category-4-3.html. The URLs are set whether or not the links are enabled.
        pageback.NavigateUrl = "Category-" + categoryid + "-" + (pageindex - 1).ToString() + ".html";
        pagenext.NavigateUrl = "Category-" + categoryid + "-" + (pageindex + 1).ToString() + ".html";
        pagelast.NavigateUrl = "Category-" + categoryid + "-" + pagecount.ToString() + ".html";
    }
    /// <summary>
    /// 获取多语言配置
    /// </summary>
    private void Language()
    {
        if (!String.IsNullOrEmpty(language_ID))
        {
            string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            // The directory name is looked up in the database by language id and used only by
            // ReadXml's path.
            language_dir = common.GetLnaguageDir(connstr, language_ID);
        }
    }
    /// <summary>
    /// 读XML
    /// </summary>
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        // If language_dir was never set, the path contains an empty directory segment between
        // language and language.xml.
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
}
