/*
 * Runs an admin list page of column content entries. On first load it sends visitors without a
 * session user id back to index.aspx, and it can run a single or multi-item delete after a
 * permission check. It then loads the languages, the column dropdown, the record count with page
 * totals, the pager links and the page-select list. Order matters: Languageinf must fill
 * language_tab before ColumnList and Datapage read its first entry, and Datapage must set
 * pagecount before Pagebutton and Pagelist use it. Results are left in protected string fields for
 * the markup to render.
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
using talrafen.office;
using talrafen;
using System.Web.SessionState;

/// <summary>
/// Implementing IRequiresSessionState gives the page read/write session access, which the login
/// check and Checkpower rely on.
/// </summary>
public class office_columninf : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Page number counting from 1, taken from the "page" query value and used by Pagebutton and
    /// Pagelist.
    /// </summary>
    protected int pageindex = 1;
    protected  string pageinf, languagelist, pagelist, columnlist, flag, column_id;
    protected int pagecount;
    protected ArrayList language_tab;
    protected HyperLink pagefirst, pageback, pagenext, pagelast;
    /// <summary>
    /// A second set of pager links that Pagebutton gives the same enabled state and URLs as the
    /// first set.
    /// </summary>
    protected HyperLink pagefirst_2, pageback_2, pagenext_2, pagelast_2;
    protected void Page_Load(object sender, EventArgs e)
    {        
        if (!IsPostBack)
        {             
            // A missing or empty session user id counts as not logged in.
            if ((Session["use_id"] == null || Session["use_id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
                return;
            }
            // An absent flag becomes "0" and is passed on to the list query in Search and
            // Columninf, but not to the count in Datapage.
            flag = Request.QueryString["flag"] == null ? "0" : Request.QueryString["flag"];
            if (Request.QueryString["action"] == "del")
            {
                // Response.Redirect(string) ends the request, so a failed permission check stops
                // Delete from running.
                Checkpower("content_del");
                Delete();
            }      
            //判断是否翻页操作
            if (!string.IsNullOrEmpty(Request.QueryString["page"]))
            {
                // A non-numeric page value makes Convert.ToInt32 throw a FormatException.
                pageindex = Convert.ToInt32(Request.QueryString["page"]);
               
            }
            else
            {
                pageindex = 1;
            }
            // Both delete paths end in a redirect, so the list-building steps below only run when
            // no delete was requested.
            if (Request.QueryString["action"] == "del_list")
            {
                Checkpower("content_del");
                DeleteAll();
            }      
            Languageinf();
            ColumnList();
            Datapage();
            Pagebutton(); 
            Languagelist();            
            Pagelist();  
        }
    }
    private void ColumnList()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Only the first language row is used, and its element 0 is taken as the language id.
        string[] languageAry = (string[])language_tab[0];
        columnlist = common.Getcolumnlist(connStr, "0", languageAry[0], "栏目分类","0");
    }
    /// <summary>
    /// 搜索
    /// </summary>
    protected ArrayList Search(string languageid, int size, int page)
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string searchtxt = Request.QueryString["searchtxt"] == null ? "" : Request.QueryString["searchtxt"];
        string columnid = Request.QueryString["columnid"] == null ? "" : Request.QueryString["columnid"];
        // Paging size and page come from the caller, while search text and column id come from the
        // query string.
        return columninf.Columninflist(connStr, languageid, searchtxt, columnid, size, page, flag);
    }
    /// <summary>
    /// 栏目单元数据
    /// </summary>
    protected ArrayList Columninf(string languageid, int size, int page)
    {
        //返回 信息编号|标题|栏目名称|更新时间
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Stores the query id in column_id as a side effect, so it is available after the list is
        // fetched.
        column_id = Request.QueryString["id"] == null ? "" : Request.QueryString["id"];
        return columninf.Columninflist(connStr, languageid, "", column_id, size, page, flag);
    }
    //删除
    private void Delete()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string id = Request.QueryString["content_id"];
        // The error page is shown when the id is empty or the delete call returns false.
        if (id != "" && columninf.Deletecolumninf(connStr, id))
        {
            Response.Redirect("successful.aspx?success=栏目信息删除成功!&backurl=columninf.aspx?action=list&otherurl=columninf_edit.aspx?action=add&action=delete&title=栏目信息");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=栏目信息删除失败!");
        }
    }
    //删除选中项
    private void DeleteAll()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Posted as a comma-separated list of ids from the "columnids" form field.
        string ids = Request.Form.Get("columnids");
        if (!string.IsNullOrEmpty(ids))
        {
            //删除左边逗号
            ids = ids.TrimStart(',');
            //删除右边逗号
            ids = ids.TrimEnd(',');
            // Trimming turns ",3,5," into "3,5", which goes to the same delete routine as a single
            // id.
            if (columninf.Deletecolumninf(connStr, ids))
            {
                Response.Redirect("successful.aspx?success=栏目信息删除成功!&backurl=columninf.aspx?action=list&otherurl=columninf_edit.aspx?action=add&action=delete&title=栏目信息");
                // Stops the method from reaching the error redirect below after a successful
                // delete.
                return;
            }
        }
        // Used both for an empty selection and for a failed delete.
        Response.Redirect("errmsg.aspx?err=栏目信息删除失败!");
    }
    //分页列表
    private void Pagelist()
    {
        pagelist = common.PageSelectList(pagecount.ToString(),pageindex.ToString());
    }
    //权限检查
    private void Checkpower(string power)
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // A missing session value becomes "", which is passed to the power check as is.
        string use_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(connStr, power, use_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }     
    }
    //取语言类别并赋值循环语言层
    private void Languageinf()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = common.GetLanguage(connStr);
    }
    //写搜索时所需语言下拉列表     
    private void Languagelist()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        languagelist = common.LanguageList(connStr, "0");
    }
    //返回总页数及信息
    private void Datapage()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;       
        string searchtxt = "";
        string columnid = "";
        // Search mode filters by searchtxt and columnid; otherwise only the "id" column filter
        // applies and the search text stays empty.
        if (Request.QueryString["action"] == "search")
        {
            searchtxt = Request.QueryString["searchtxt"] == null ? "" : Request.QueryString["searchtxt"];
            columnid = Request.QueryString["columnid"] == null ? "" : Request.QueryString["columnid"];
        }
        else
        {
            columnid = Request.QueryString["id"] == null ? "" : Request.QueryString["id"];
        }
        // The count is taken for the first language only.
        string datacount = columninf.Columninfcount(connStr, ((string[])language_tab[0])[0], searchtxt, columnid);
        // Rounds up with 20 records per page: 45 gives 45 % 20 = 5, so 2 + 1 = 3 pages; 40 gives
        // 2; 0 gives 0.
        if (Convert.ToInt32(datacount) % 20 > 0)
        {
            pagecount = (Convert.ToInt32(datacount) / 20) + 1;
        }
        else
        {
            pagecount = (Convert.ToInt32(datacount) / 20);
        }
        pageinf = "总计<strong>" + datacount + "</strong>条记录分为<strong>" + pagecount.ToString() + "</strong>页,每页<strong>" + "20" + "</strong>条";
    }
    //按页控制按钮
    private void Pagebutton()
    {
        // With no records every link is disabled; with one page only first and last stay enabled.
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
        else if (pagecount > 1 && pageindex == 1)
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
        else if (pagecount > 1 && pageindex == pagecount)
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
        // Removes the page parameter but keeps the rest of the query: "?page=3&id=7" becomes
        // "&page=3&id=7", then "&id=7", so the first link is "columninf.aspx?page=1&id=7".
        string q = System.Text.RegularExpressions.Regex.Replace("&" + Request.Url.Query.TrimStart('?'), "&page=[^&]*", "");//翻页保留栏目和搜索条件
        pagefirst.NavigateUrl = pagefirst_2.NavigateUrl = "columninf.aspx?page=1" + q;
        // On page 1 this builds page=0, but that link is disabled above.
        pageback.NavigateUrl = "columninf.aspx?page=" + (pageindex - 1) + q;
        pagenext.NavigateUrl = "columninf.aspx?page=" + (pageindex + 1) + q;
        pagelast.NavigateUrl = "columninf.aspx?page=" + pagecount + q;
        pageback_2.NavigateUrl = "columninf.aspx?page=" + (pageindex - 1) + q;
        pagenext_2.NavigateUrl = "columninf.aspx?page=" + (pageindex + 1) + q;
        pagelast_2.NavigateUrl = "columninf.aspx?page=" + pagecount + q;
    }
}
