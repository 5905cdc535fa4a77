/*
 * Regenerates the public site as static HTML. For each language record, it fetches every template
 * page from the site's own model/<template> folder over HTTP and saves the response body under
 * that language's folder. Page_Load checks for a session user, then Createpage reads
 * comma-separated id lists and counts from the data layer, derives page counts, and makes one
 * Create call per output file. Create does the fetch and the write and returns a bool, and
 * Createpage adds a success or failure line per file to pagesinf. A failed fetch only marks that
 * one file failed, while a failed write ends the whole response.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;

public partial class office_createstatic : System.Web.UI.Page
{
    /// <summary>
    /// Accumulated HTML report with one line per output file, each ending in &lt;br /&gt;. It is
    /// reset to empty at the start of each Createpage run and stays empty when there is no language
    /// data or no template name.
    /// </summary>
    protected string pagesinf;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Generation runs only on the first request, not on postbacks. A request without a session
        // user is redirected to index.aspx before anything is copied or written.
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Createpage();
        }
    }

    /// <summary>
    /// Within each language, files are produced in this order: base pages, columns, column entries,
    /// product list pages, news list pages, news articles, download list pages, product details,
    /// category pages, then the feed.
    /// </summary>
    private void Createpage()
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The id lists arrive as comma-separated strings. They are fetched once here and reused
        // unchanged for every language.
        string productids = talrafen.office.createstatic.Getproductids(DataConnStr);
        string categoryids = talrafen.office.createstatic.Getcategoryids(DataConnStr);
        string newsids = talrafen.office.createstatic.Getnewsids(DataConnStr);
        string newsarticleids = talrafen.office.createstatic.Getnewsarticleids(DataConnStr);
        string downloadids = talrafen.office.createstatic.Getdownloadids(DataConnStr);
        string columnids = talrafen.office.createstatic.Getcolumnids(DataConnStr);
        string columninfids = talrafen.office.createstatic.Getcolumninfids(DataConnStr);

        int productsCount, newsCount, downloadCount;
        // Each page count is a ceiling division of the id count, with 8 products or 20 news or
        // download items per list page. For 17 product ids, 17 % 8 = 1, so productsCount = 17 / 8
        // + 1 = 3. Split on an empty string yields one element, so an empty list still gives one
        // list page.
        if (productids.Split(',').Length % 8 > 0)
        {
            productsCount = productids.Split(',').Length / 8 + 1;
        }
        else
        {
            productsCount = productids.Split(',').Length / 8;
        }
        if (newsids.Split(',').Length % 20 > 0)
        {
            newsCount = newsids.Split(',').Length / 20 + 1;
        }
        else
        {
            newsCount = newsids.Split(',').Length / 20;
        }
        if (downloadids.Split(',').Length % 20 > 0)
        {
            downloadCount = downloadids.Split(',').Length / 20 + 1;
        }
        else
        {
            downloadCount = downloadids.Split(',').Length / 20;
        }

        // Each language entry's ToString() is split on commas. Element 0 is the languageid sent in
        // the query string, and element 1 is the folder appended directly to the application root
        // for output.
        ArrayList languageInf = talrafen.office.createstatic.Getlanguageinf(DataConnStr);
        string strtemplate = talrafen.office.createstatic.Gettemplate(DataConnStr);
        pagesinf = "";
        string basepages = "index,about-us,contact-us,sitemap";
        // weburl is joined to "model/" by plain concatenation, so it needs a trailing slash for
        // the fetched URLs to be well formed.
        string weburl = talrafen.common.Geturl(DataConnStr);
        // Without language records or a template name nothing is generated, and pagesinf stays
        // empty.
        if (languageInf != null && languageInf.Count > 0 && strtemplate != "")
        {
            // inquiry.aspx and search.aspx are not rendered to HTML. They are copied from the
            // template folder to the application root, replacing any earlier copy, but only when
            // they exist in the template.
            string sourceInquiryFile = Server.MapPath("~") + "/model/" + strtemplate + "/inquiry.aspx";
            string sourceSearchFile = Server.MapPath("~") + "/model/" + strtemplate + "/search.aspx";

            if (System.IO.File.Exists(sourceInquiryFile))
                System.IO.File.Copy(sourceInquiryFile, Server.MapPath("~") + "/inquiry.aspx", true);
            if (System.IO.File.Exists(sourceSearchFile))
                System.IO.File.Copy(sourceSearchFile, Server.MapPath("~") + "/search.aspx", true);

            for (int k = 0; k < languageInf.Count; k++)
            {

                if (languageInf[k].ToString().Split(',')[1] != "")
                {
                    // The language folder must exist before any file is written into it, because a
                    // write into a missing directory fails inside Create and ends the response.
                    // With an empty folder value, files go straight under the root.
                    if (!Directory.Exists(Server.MapPath("~") + languageInf[k].ToString().Split(',')[1]))
                    {
                        Directory.CreateDirectory(Server.MapPath("~") + languageInf[k].ToString().Split(',')[1]);
                    }
                }

                string[] pages = basepages.Split(',');
                for (int y = 0; y < pages.Length; y++)
                {
                    // Each base page is fetched through the template with the language id and
                    // saved as .html. For example, about-us.aspx?languageid=2 becomes
                    // <folder>/about-us.html.
                    string source = weburl + "model/" + strtemplate + "/" + pages[y] + ".aspx?languageid=" + languageInf[k].ToString().Split(',')[0];
                    string target = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/" + pages[y] + ".html";
                    string createMark = "";
                    // The Create result only picks the report mark, so generation continues after
                    // a failed fetch.
                    if (Create(source, target))
                    {
                        createMark = "生成成功 ";
                    }
                    else
                    {
                        createMark = "生成失败 ";
                    }
                    pagesinf = pagesinf + createMark + languageInf[k].ToString().Split(',')[1] + "/" + pages[y] + ".html<br />";
                }

                if (!string.IsNullOrEmpty(columnids))
                {
                    foreach (string columnstrid in columnids.Split(','))
                    {
                        // flag is used as-is as the output file name, with no .html appended.
                        string flag = talrafen.office.seo_mark.Getflag(DataConnStr, columnstrid);
                        string columninfstate = talrafen.office.createstatic.Getcolumninfstate(DataConnStr, columnstrid);
                        // A column whose state is "1" produces a single page, and any other state
                        // is treated as a paged list.
                        if (columninfstate == "1")
                        {
                            string sourceColumn = weburl + "model/" + strtemplate + "/column.aspx?languageid=" + languageInf[k].ToString().Split(',')[0] + "&columnid=" + columnstrid;
                            string targetColumn = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/" + flag;
                            string createMarkColumn = "";
                            if (Create(sourceColumn, targetColumn))
                            {
                                createMarkColumn = "生成成功 ";
                            }
                            else
                            {
                                createMarkColumn = "生成失败 ";
                            }
                            pagesinf = pagesinf + createMarkColumn + languageInf[k].ToString().Split(',')[1] + "/" + flag + "<br />";
                        }
                        else
                        {
                            string columninf_count = talrafen.column.Getcolumninfcount(DataConnStr, columnstrid);
                            string[] columninfid = new string[Math.Max(1, Convert.ToInt32(columninf_count))]; //按信息条数分页,至少一页
                            int Pagingcount;
                            // The array is used only for its Length. For 45 entries, 45 % 20 = 5,
                            // so Pagingcount = 45 / 20 + 1 = 3. For 0 entries the length is forced
                            // to 1, giving one page.
                            if (columninfid.Length % 20 > 0)
                            {
                                Pagingcount = columninfid.Length / 20 + 1;
                            }
                            else
                            {
                                Pagingcount = columninfid.Length / 20;
                            }
                            // The inclusive upper bound gives Pagingcount + 1 passes.
                            for (int i = 0; i <= Pagingcount; i++)
                            {
                                //第0次生成栏目首页 flag, 其后第 i 页生成 column-<id>-<i>.html (column.aspx 的翻页链接)
                                string pagename = i == 0 ? flag : "column-" + columnstrid + "-" + i + ".html";
                                // Math.Max(i, 1) maps the i = 0 pass to page=1, so the flag file
                                // and column-<id>-1.html hold the same page. With Pagingcount = 3
                                // the loop writes four files.
                                string sourceColumnlist = weburl + "model/" + strtemplate + "/column.aspx?page=" + Math.Max(i, 1) + "&languageid=" + languageInf[k].ToString().Split(',')[0] + "&columnid=" + columnstrid;
                                string targetColumnlist = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/" + pagename;
                                string createMarkColumnlist = "";
                                if (Create(sourceColumnlist, targetColumnlist))
                                {
                                    createMarkColumnlist = "生成成功 ";
                                }
                                else
                                {
                                    createMarkColumnlist = "生成失败 ";
                                }
                                pagesinf = pagesinf + createMarkColumnlist + languageInf[k].ToString().Split(',')[1] + "/" + pagename + "<br />";
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(columninfids))
                {
                    // One detail file, column_inf-<id>.html, is written per id. The same id list
                    // goes into every language folder.
                    foreach (string columninfid in columninfids.Split(','))
                    {
                        string sourceColumnInf = weburl + "model/" + strtemplate + "/column_inf.aspx?languageid=" + languageInf[k].ToString().Split(',')[0] + "&id=" + columninfid;
                        string targertColumnInf = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/column_inf-" + columninfid + ".html";
                        string createMarkColumnInf = "";
                        if (Create(sourceColumnInf, targertColumnInf))
                        {
                            createMarkColumnInf = "生成成功 ";
                        }
                        else
                        {
                            createMarkColumnInf = "生成失败 ";
                        }
                        pagesinf = pagesinf + createMarkColumnInf + languageInf[k].ToString().Split(',')[1] + "/column_inf-" + columninfid + ".html<br />";
                    }
                }

                // List pages are numbered from 1 and named products-<i>.html, news<i>.html and
                // download<i>.html. The news and download names have no hyphen.
                for (int i = 1; i <= productsCount; i++)
                {
                    string sourceProducts = weburl + "model/" + strtemplate + "/products.aspx?page=" + i + "&languageid=" + languageInf[k].ToString().Split(',')[0];
                    string targetProducts = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/products-" + i + ".html";
                    string createMarkProducts = "";
                    if (Create(sourceProducts, targetProducts))
                    {
                        createMarkProducts = "生成成功 ";
                    }
                    else
                    {
                        createMarkProducts = "生成失败 ";
                    }
                    pagesinf = pagesinf + createMarkProducts + languageInf[k].ToString().Split(',')[1] + "/products-" + i + ".html<br />";
                }
                for (int i = 1; i <= newsCount; i++)
                {
                    string sourceNews = weburl + "model/" + strtemplate + "/news.aspx?page=" + i + "&languageid=" + languageInf[k].ToString().Split(',')[0];
                    string targetNews = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/news" + i + ".html";
                    string createMarkNews = "";
                    if (Create(sourceNews, targetNews))
                    {
                        createMarkNews = "生成成功 ";
                    }
                    else
                    {
                        createMarkNews = "生成失败 ";
                    }
                    pagesinf = pagesinf + createMarkNews + languageInf[k].ToString().Split(',')[1] + "/news" + i + ".html<br />";
                }
                //新闻详情页 (后台新闻列表链接到它)
                if (newsarticleids != "")
                {
                    // Detail pages are guarded by an empty check, unlike the list counts. An empty
                    // id list writes no News-<id>.html files, while news1.html is still written.
                    foreach (string newsid in newsarticleids.Split(','))
                    {
                        string sourceArticle = weburl + "model/" + strtemplate + "/article.aspx?id=" + newsid + "&languageid=" + languageInf[k].ToString().Split(',')[0];
                        string targetArticle = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/News-" + newsid + ".html";
                        string createMarkArticle = Create(sourceArticle, targetArticle) ? "生成成功 " : "生成失败 ";
                        pagesinf = pagesinf + createMarkArticle + languageInf[k].ToString().Split(',')[1] + "/News-" + newsid + ".html<br />";
                    }
                }
                for (int i = 1; i <= downloadCount; i++)
                {
                    string sourceDownloads = weburl + "model/" + strtemplate + "/download.aspx?page=" + i + "&languageid=" + languageInf[k].ToString().Split(',')[0];
                    string targetDownloads = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/download" + i + ".html";
                    string createMarkDownloads = "";
                    if (Create(sourceDownloads, targetDownloads))
                    {
                        createMarkDownloads = "生成成功 ";
                    }
                    else
                    {
                        createMarkDownloads = "生成失败 ";
                    }
                    pagesinf = pagesinf + createMarkDownloads + languageInf[k].ToString().Split(',')[1] + "/download" + i + ".html<br />";
                }

                //产品详情页
                if (productids != "")
                {
                    // Every product id gets a Product-<id>.html file in each language folder.
                    foreach (string productid in productids.Split(','))
                    {
                        string sourceProductinfromation = weburl + "model/" + strtemplate + "/productinfromation.aspx?id=" + productid + "&languageid=" + languageInf[k].ToString().Split(',')[0];
                        string targetProductinfromation = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/Product-" + productid + ".html";
                        string createMarkProductsinfromation = "";
                        if (Create(sourceProductinfromation, targetProductinfromation))
                        {
                            createMarkProductsinfromation = "生成成功 ";
                        }
                        else
                        {
                            createMarkProductsinfromation = "生成失败 ";
                        }
                        pagesinf = pagesinf + createMarkProductsinfromation + languageInf[k].ToString().Split(',')[1] + "/Product-" + productid + ".html<br />";
                    }
                }
                //分类页
                if (categoryids != "")
                {
                    foreach (string categoryid in categoryids.Split(','))
                    {
                        // Productcount returns a string, and an empty value counts as zero
                        // products. With 8 products per page, 9 products gives 9 / 8 + 1 = 2
                        // pages: Category-<id>-1.html and Category-<id>-2.html.
                        string Productsnumber = talrafen.productlist.Productcount(DataConnStr, categoryid);
                        int total = Productsnumber == "" ? 0 : Convert.ToInt32(Productsnumber);
                        int pagecount = Math.Max(1, total % 8 > 0 ? total / 8 + 1 : total / 8); //没有产品的分类也生成第一页 (左侧菜单链接到它)
                        for (int y = 1; y <= pagecount; y++)
                        {
                            string sourceproductlist = weburl + "model/" + strtemplate + "/productlist.aspx?categoryid=" + categoryid + "&page=" + y + "&languageid=" + languageInf[k].ToString().Split(',')[0];
                            string targetproductlist = Server.MapPath("~") + languageInf[k].ToString().Split(',')[1] + "/Category-" + categoryid + "-" + y + ".html";
                            string createMarkProductlist = "";
                            if (Create(sourceproductlist, targetproductlist))
                            {
                                createMarkProductlist = "生成成功 ";
                            }
                            else
                            {
                                createMarkProductlist = "生成失败 ";
                            }
                            pagesinf = pagesinf + createMarkProductlist + languageInf[k].ToString().Split(',')[1] + "/Category-" + categoryid + "-" + y + ".html<br />";
                        }
                    }
                }

                // The data layer writes the feed into the language folder. Only success adds a
                // report line, so a failed feed leaves no entry at all.
                if (talrafen.office.createstatic.Createfeed(DataConnStr, Server.MapPath("~"), languageInf[k].ToString().Split(',')[1], languageInf[k].ToString().Split(',')[0]))
                {
                    pagesinf = pagesinf + "生成成功  " + languageInf[k].ToString().Split(',')[1] + "/feed.xml<br />";
                }
            }
        }
    }

    /// <summary>
    /// Fetches url and writes the body to path, returning true when both steps succeed. The request
    /// gets a new, empty cookie container, so no cookies from the admin session are sent.
    /// HttpWebRequest raises WebException for error status codes and timeouts, and the catch turns
    /// that into false, while other exception types propagate to the caller.
    /// </summary>
    private bool Create(string url, string path)
    {
        bool result;
        string recStr;
        StreamReader sr = null;
        StreamWriter sw = null;
        Encoding encode = Encoding.GetEncoding("utf-8");
        HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(url);
        wReq.CookieContainer = new CookieContainer();
        HttpWebResponse wResp;
        try
        {
            wResp = (HttpWebResponse)wReq.GetResponse();
        }
        catch (WebException ex)
        {
            if (ex.Response != null)
                ex.Response.Close(); //释放连接
            return false; //出错或超时的页面记为生成失败
        }
        // The body is decoded as UTF-8 whatever charset the response declares, and the file is
        // written back as UTF-8.
        sr = new StreamReader(wResp.GetResponseStream(), encode);
        recStr = sr.ReadToEnd();
        wResp.Close(); //释放连接, 否则同一主机的连接数用完后后面的请求超时
        try
        {
            // append is false, so an existing file at path is overwritten.
            sw = new StreamWriter(path, false, encode);
            sw.Write(recStr);
            sw.Flush();
            result = true;
        }
        catch (Exception ex)
        {
            // Response.End aborts the request. The finally block still closes the writer, but all
            // remaining files are skipped, unlike a fetch failure, which marks only one file.
            Response.Write("<p>写入文件出错：" + ex.Message);
            Response.End();
            result = false;
        }
        finally
        {
            if (sw != null)
                sw.Close();
        }
        return result;

    }
}
