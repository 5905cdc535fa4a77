/*
 * Drives the back-office product list. It turns away requests without use_id in the session, then
 * picks an action from the query string. Changing actions pass Checkpower, call a
 * talrafen.office.product helper and redirect; list, search and supersearch leave matching ids in
 * productids and their number in count. Page_Load then sets sort arrows and builds language lists,
 * category options, paging text, paging buttons and a page selector. Languageinf must run before
 * CtegoryList and Searchlist, which read language_tab[0], and Datapage before Pagebutton and
 * Pagelist, which read pagecount.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_product : System.Web.UI.Page
{
    /// <summary>
    /// 1-based page number; stays 1 when the query has no page value.
    /// </summary>
    protected int pageindex = 1;
    protected string pageinf;
    protected int pagecount;
    /// <summary>
    /// productids holds matching ids joined by commas, and count their number as a string; both
    /// stay null when a changing action ends without redirecting.
    /// </summary>
    protected string productids;
    protected string count;
    protected string categorylist;
    protected string categorylist2;
    /// <summary>
    /// Direction shown for the sorted column: "up" unless the query carries order_style=down, then
    /// flipped once when an ordertype is given.
    /// </summary>
    protected string order_style = "up";
    protected ArrayList language_tab;
    protected string languagelist;
    protected string pagelist;
    /// <summary>
    /// One arrow image tag per sortable column: 1 sort_order, 2 name, 3 model, 4 viewed. At most
    /// one of the four is non-empty.
    /// </summary>
    protected string orderimg_1;
    protected string orderimg_2;
    protected string orderimg_3;
    protected string orderimg_4;
    /// <summary>
    /// The current query minus page, ordertype and order_style, starting with "&amp;"; built in
    /// Pagebutton and appended to each paging link.
    /// </summary>
    protected string listquery;



    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Response.Redirect ends the response here, so nothing below runs for a request
            // without use_id.
            if ((Session["use_id"] == null) || (Session["use_id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
                return;
            }


            if (!string.IsNullOrEmpty(Request.QueryString["page"]))
            {
                // Convert.ToInt32 throws FormatException for a non-numeric page value, which fails
                // the request.
                pageindex = Convert.ToInt32(Request.QueryString["page"]);
            }
            //判断动作指示
            switch (Request.QueryString["action"])
            {
                // Delete and Order redirect on every path; DeleteAll, Featured, New and Show
                // redirect unless the posted id list is empty, in which case the page goes on to
                // render.
                case "del":
                    // Checkpower must come first: on a missing right it redirects, and only the
                    // response ending inside Redirect keeps the action on the next line from
                    // running.
                    Checkpower("product_del");
                    Delete();
                    break;
                case "order":
                    Checkpower("product_setting");
                    Order();
                    break;
                case "del_list":
                    Checkpower("product_del");
                    DeleteAll();
                    break;
                case "featured":
                    Checkpower("product_setting");
                    Featured("featured");
                    break;
                case "unfeatured":
                    Checkpower("product_setting");
                    Featured("unfeatured");
                    break;
                case "new":
                    Checkpower("product_setting");
                    New("new");
                    break;
                case "unnew":
                    Checkpower("product_setting");
                    New("unnew");
                    break;
                case "show":
                    Checkpower("product_setting");
                    Show("show");
                    break;
                case "hidden":
                    Checkpower("product_setting");
                    Show("hidden");
                    break;
                case "search":
                    Search();
                    break;
                case "supersearch":
                    SuperSearch();
                    break;
                // default shares the list branch, so a missing or unknown action shows the
                // category list.
                default:
                case "list":
                    List();
                    break;
            }

            //排序指示
            if (Request.QueryString["order_style"] == "down") order_style = "down"; //排序方向随链接传递
            // A known ordertype flips order_style and marks its column with
            // images/<direction>.gif. Example: ordertype=name with no order_style makes
            // order_style "down" and orderimg_2 show down.gif; the same link with order_style=down
            // yields "up". A missing or unknown ordertype clears all four images and keeps
            // order_style as read.
            switch (Request.QueryString["ordertype"])
            {
                case "sort_order":
                    order_style = (order_style == "up") ? "down" : "up";
                    orderimg_1 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                    orderimg_2 = "";
                    orderimg_3 = "";
                    orderimg_4 = "";
                    break;
                case "name":
                    order_style = (order_style == "up") ? "down" : "up";
                    orderimg_2 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                    orderimg_1 = "";
                    orderimg_3 = "";
                    orderimg_4 = "";
                    break;
                case "model":
                    order_style = (order_style == "up") ? "down" : "up";
                    orderimg_3 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                    orderimg_2 = "";
                    orderimg_1 = "";
                    orderimg_4 = "";
                    break;
                case "viewed":
                    order_style = (order_style == "up") ? "down" : "up";
                    orderimg_4 = "<img src='images/" + order_style + ".gif' BorderStyle='None' />";
                    orderimg_2 = "";
                    orderimg_3 = "";
                    orderimg_1 = "";
                    break;
                default:
                    orderimg_1 = "";
                    orderimg_2 = "";
                    orderimg_3 = "";
                    orderimg_4 = "";
                    break;
            }
            Languageinf();
            CtegoryList();
            // After a changing action with an empty id list, count is still null;
            // Convert.ToInt32(null) returns 0, so Datapage reports zero pages.
            Datapage(count);
            Pagebutton(); //首页尾页/前、后按钮
            Languagelist();
            Pagelist();
            Searchlist();
        }
    }

    //页码列表
    private void Pagelist()
    {
        pagelist = talrafen.common.PageSelectList(pagecount.ToString(), pageindex.ToString());
    }

    //检查权限
    private void Checkpower(string power)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string userid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(connStr, power, userid))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
            return;
        }
    }

    //语言列表
    private void Languagelist()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        languagelist = talrafen.common.LanguageList(connStr, "0");
    }

    //获取语言
    private void Languageinf()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = talrafen.common.GetLanguage(connStr);
    }


    //搜索列表
    private void Searchlist()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //获取搜索类列表
        string[] langArr = (string[])language_tab[0];
        // Same helper as in CtegoryList, but with "0" in place of the requested category_id and
        // without the root option; the result goes to categorylist.
        categorylist = talrafen.common.CategoryList(connStr, langArr[0], "0", "0", 1, "-1");
    }


    //搜索类列表
    private void CtegoryList()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string category_id = (Request.QueryString["category_id"] == null) ? "0" : Request.QueryString["category_id"];

        //获取搜索类列表
        string[] langArr = (string[])language_tab[0];
        // language_tab[0] is cast to string[], so GetLanguage must return at least one entry of
        // that type, or this throws; its first value is the language passed on.
        categorylist2 = "";
        categorylist2 += "<option value='0'";
        // The root option is marked selected when category_id is "0" (also the value for an absent
        // parameter) or empty.
        categorylist2 += (category_id == "0" || category_id == "") ? " selected='selected'" : "";
        categorylist2 += ">---根类---</option>";
        categorylist2 += talrafen.common.CategoryList(connStr, langArr[0], category_id, "0", 1, "-1");
    }

    //高级搜索
    private void SuperSearch()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Criteria by position: language id (-1 when absent), category id (0), search text (""),
        // then the tj, new and show flags (-1 each). The array carries no names, so the order is
        // what Getsupersearchids relies on.
        string[] searchArr = new string[6]; //搜索条件数组
        searchArr[0] = (Request.QueryString["languageid"] == null) ? "-1" : Request.QueryString["languageid"];
        searchArr[1] = (Request.QueryString["categoryid"] == null) ? "0" : Request.QueryString["categoryid"];
        searchArr[2] = (Request.QueryString["searchtext"] == null) ? "" : Request.QueryString["searchtext"];
        searchArr[3] = (Request.QueryString["tj"] == null) ? "-1" : Request.QueryString["tj"];
        searchArr[4] = (Request.QueryString["new"] == null) ? "-1" : Request.QueryString["new"];
        searchArr[5] = (Request.QueryString["show"] == null) ? "-1" : Request.QueryString["show"];
        //搜索执行类
        productids = talrafen.office.product.Getsupersearchids(connStr, searchArr);
        // The empty check matters because "".Split(',') yields one empty element; otherwise count
        // is the number of ids, e.g. "3,7,9" gives "3".
        count = (productids == "") ? "0" : productids.Split(',').Length.ToString();
    }

    //搜索列表
    private void Search()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string searchtext = (Request.QueryString["searchtext"] == null) ? "" : Request.QueryString["searchtext"];
        //搜索执行类
        productids = talrafen.office.product.Getsearchids(connStr, searchtext);
        count = (productids == "") ? "0" : productids.Split(',').Length.ToString();
    }

    //列表
    private void List()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string category_id = (Request.QueryString["category_id"] == null) ? "0" : Request.QueryString["category_id"];
        // TrimStart drops leading commas so Split doesn't count an empty first piece: ",4,5"
        // becomes "4,5" and count "2". A missing category_id lists category 0.
        productids = talrafen.office.product.Getproductids(connStr, category_id, true).TrimStart(',');
        count = (productids == "") ? "0" : productids.Split(',').Length.ToString();
    }

    //列表
    protected ArrayList Product(string productids, string ordertype, string orderstr, int size, int page, string languageid)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.office.product.Getproducts(connStr, languageid, productids, ordertype, orderstr, size, page);
    }

    //删除
    private void Delete()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string product_id = Request.QueryString["product_id"];
        if (product_id != "")
        {
            if (talrafen.office.product.Deleteproduct(connStr, product_id))
            {
                // The nested URLs aren't encoded, so successful.aspx sees
                // backurl=product.aspx?action=list and otherurl=product_edit.aspx?action=add, plus
                // separate action=delete and title parameters.
                Response.Redirect("successful.aspx?success=商品信息删除成功!&backurl=product.aspx?action=list&otherurl=product_edit.aspx?action=add&action=delete&title=产品");
                return;
            }
        }
        // Reached when product_id is empty or Deleteproduct returns false, because a successful
        // redirect already ended the response.
        Response.Redirect("errmsg.aspx?err=商品信息删除失败!");
        return;
    }

    //排序
    private void Order()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string editIds = Request.Form.Get("productids");
        string[] editArr;
        if (editIds != "")
        {
            // Trimming outer commas keeps Split from producing empty ids: ",12,15," gives {"12",
            // "15"}.
            editIds = editIds.TrimEnd(',').TrimStart(',');
            editArr = editIds.Split(',');
            for (int i = 0; i < editArr.Length; i++)
            {
                string sortorder = Request.Form.Get("sortOrder[" + editArr[i] + "]");
                if (sortorder != "")
                {
                    // Form.Get joins repeated fields with commas, so if sortOrder[id] was posted
                    // more than once only the first value is used; "3,5" stores 3.
                    string[] order = sortorder.Split(',');
                    talrafen.office.product.Orderproduct(connStr, editArr[i], order[0]);
                }
            }
            Response.Redirect("successful.aspx?success=排序成功!&backurl=product.aspx?action=list&action=return");
            return;
        }
        Response.Redirect("errmsg.aspx?err=排序失败!");
        return;
    }

    //多选删除
    private void DeleteAll()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ids = Request.Form.Get("productids");
        if (ids != "")
        {
            // Every selected id goes to Deleteproduct in one comma-separated string, the same
            // method Delete calls with a single id.
            ids = ids.TrimEnd(',').TrimStart(',');
            if (talrafen.office.product.Deleteproduct(connStr, ids))
            {
                Response.Redirect("successful.aspx?success=删除成功!&backurl=product.aspx?action=list&otherurl=product_edit.aspx?action=add&action=delete&title=产品");
                return;
            }
            Response.Redirect("errmsg.aspx?err=删除失败!");
        }
    }


    //修改推荐
    private void Featured(string isfaatured)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ids = Request.Form.Get("productids");
        // With an empty productids field nothing changes and no redirect is made, so Page_Load
        // goes on to render the list with productids and count unset.
        if (ids != "")
        {
            ids = ids.TrimEnd(',').TrimStart(',');
            // The action name itself, "featured" or "unfeatured", is forwarded as the flag; New
            // and Show follow the same pattern with their own pairs.
            if (talrafen.office.product.Featuredproduct(connStr, ids, isfaatured))
            {
                Response.Redirect("successful.aspx?success=修改推荐成功!&backurl=product.aspx?action=list&action=return");
                return;
            }
            Response.Redirect("errmsg.aspx?err=修改推荐失败!");
        }
    }

    //修改新产品
    private void New(string isnew)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ids = Request.Form.Get("productids");
        if (ids != "")
        {
            ids = ids.TrimEnd(',').TrimStart(',');
            if (talrafen.office.product.Newproduct(connStr, ids, isnew))
            {
                Response.Redirect("successful.aspx?success=修改新产品成功!&backurl=product.aspx?action=list&action=return");
                return;
            }
            Response.Redirect("errmsg.aspx?err=修改新产品失败!");
        }
    }

    //修改显示状态
    private void Show(string isshow)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ids = Request.Form.Get("productids");
        if (ids != "")
        {
            ids = ids.TrimEnd(',').TrimStart(',');
            if (talrafen.office.product.Showproduct(connStr, ids, isshow))
            {
                Response.Redirect("successful.aspx?success=修改显示状态成功!&backurl=product.aspx?action=list&action=return");
                return;
            }
            Response.Redirect("errmsg.aspx?err=修改显示状态失败!");
        }
    }

    //分页信息
    private void Datapage(string count)
    {
        //分页总数
        if (Convert.ToInt32(count) % 20 > 0)    //这里的20为每页显示项目数
        {
            // Rounds the page count up: 45 records give 45/20 + 1 = 3 pages, 40 give 2, 0 give 0.
            // The page size 20 also appears in the summary text below, so both must change
            // together.
            pagecount = Convert.ToInt32(count) / 20 + 1;
        }
        else
        {
            pagecount = Convert.ToInt32(count) / 20;
        }

        //对象string数组
        string[] pageinfArr = new string[5];
        pageinfArr[0] = "总计<strong>";
        pageinfArr[1] = count;  //总记录数
        pageinfArr[2] = "</strong>条记录分为<strong>";
        pageinfArr[3] = pagecount.ToString();   //总页数
        pageinfArr[4] = "</strong>页,每页<strong>20</strong>条";
        //赋给页面变量 
        pageinf = "";
        foreach (string str in pageinfArr)
        {
            pageinf += str;
        }
    }

    //分页按钮状态设置
    private void Pagebutton()
    {
        // Cases are tested in order: no pages disables all buttons; one page leaves only first and
        // last; the first of several pages disables back; the last disables next. Any other
        // pageindex, including one outside 1..pagecount, enables all eight.
        if (pagecount == 0)
        {
            pagefirst.Enabled = false;
            pageback.Enabled = false;
            pagenext.Enabled = false;
            pagelast.Enabled = false;

            pagefirst_2.Enabled = false;
            pageback_2.Enabled = false;
            pagenext_2.Enabled = false;
            pagelast_2.Enabled = false;
        }
        else if (pagecount == 1)
        {
            pagefirst.Enabled = true;
            pageback.Enabled = false;
            pagenext.Enabled = false;
            pagelast.Enabled = true;

            pagefirst_2.Enabled = true;
            pageback_2.Enabled = false;
            pagenext_2.Enabled = false;
            pagelast_2.Enabled = true;
        }
        else if ((pagecount > 1) && (pageindex == 1))
        {
            pagefirst.Enabled = true;
            pageback.Enabled = false;
            pagenext.Enabled = true;
            pagelast.Enabled = true;

            pagefirst_2.Enabled = true;
            pageback_2.Enabled = false;
            pagenext_2.Enabled = true;
            pagelast_2.Enabled = true;
        }
        else if ((pagecount > 1) && (pageindex == pagecount))
        {
            pagefirst.Enabled = true;
            pageback.Enabled = true;
            pagenext.Enabled = false;
            pagelast.Enabled = true;

            pagefirst_2.Enabled = true;
            pageback_2.Enabled = true;
            pagenext_2.Enabled = false;
            pagelast_2.Enabled = true;
        }
        else
        {
            pagefirst.Enabled = true;
            pageback.Enabled = true;
            pagenext.Enabled = true;
            pagelast.Enabled = true;

            pagefirst_2.Enabled = true;
            pageback_2.Enabled = true;
            pagenext_2.Enabled = true;
            pagelast_2.Enabled = true;
        }
        // Prefixing "&" lets the pattern match the first parameter too. Example:
        // "?action=search&searchtext=abc&page=2&ordertype=name" becomes
        // "&action=search&searchtext=abc", so paging keeps the filter but drops the sort choice.
        listquery = System.Text.RegularExpressions.Regex.Replace("&" + Request.Url.Query.TrimStart('?'), "&(page|ordertype|order_style)=[^&]*", "");//翻页保留列表、搜索条件
        pagefirst.NavigateUrl = pagefirst_2.NavigateUrl = "product.aspx?page=1" + listquery;
        // On page 1 the back link points at page 0, and on the last page next points past it; the
        // Enabled states set above turn those links off.
        pageback.NavigateUrl = "product.aspx?page=" + (pageindex - 1).ToString() + listquery;
        pagenext.NavigateUrl = "product.aspx?page=" + (pageindex + 1).ToString() + listquery;
        pagelast.NavigateUrl = "product.aspx?page=" + (pagecount).ToString() + listquery;
        pageback_2.NavigateUrl = "product.aspx?page=" + (pageindex - 1).ToString() + listquery;
        pagenext_2.NavigateUrl = "product.aspx?page=" + (pageindex + 1).ToString() + listquery;
        pagelast_2.NavigateUrl = "product.aspx?page=" + (pagecount).ToString() + listquery;
    }
}
