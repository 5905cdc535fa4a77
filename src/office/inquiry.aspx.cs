/*
 * Lists inquiry records twenty per page for a logged-in user, with delete and search actions
 * chosen by the action query value. On a first request Page_Load checks the session and handles an
 * optional delete after a power check. It then fills the protected fields inquiry, pageinf and
 * pagelist and sets up the paging links for the markup to render. Datapage must run before
 * Pagebutton and Pagelist because both read the pagecount it sets. A search request afterwards
 * reloads inquiry with the first page of matches.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_inquiry : System.Web.UI.Page
{
    protected string inquiry;
    protected string pageinf;
    /// <summary>
    /// One-based page number taken from the page query value; it stays 1 when that value is absent
    /// or empty.
    /// </summary>
    protected int pageindex = 1;
    protected int pagecount;
    protected string pagelist;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without a session user id the visitor is sent to index.aspx before any data is
            // loaded or deleted.
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            if (Request.QueryString["action"] == "del")
            {
                // Response.Redirect ends the request when the power check fails, so Delete only
                // runs for a user who holds inquiry_del.
                Checkpower("inquiry_del");
                Delete();
            }
            if (!(string.IsNullOrEmpty(Request.QueryString["page"])))
            {
                pageindex = Convert.ToInt32(Request.QueryString["page"]);
            }
            // Getinquiry takes a zero-based page index, hence pageindex - 1; page=3 asks for index
            // 2.
            Inquiry(20, pageindex - 1);
            Datapage();
            Pagebutton();
            Pagelist();
            // This runs after the paging fields are set and replaces the list with the first page
            // of matches; the record count in Datapage already used searchtext.
            if (Request.QueryString["action"]=="search")
            {
                Search(20, 0);
            }

        }
    }

    private void Search(int size,int page)
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string searchText = Request.QueryString["searchtext"]==null?"":Request.QueryString["searchtext"];
        inquiry = talrafen.office.inquiry.Getinquiry(DataConnStr, searchText, size, page);
    }

    private void Pagelist()
    {
        pagelist = talrafen.common.PageSelectList(pagecount.ToString(), pageindex.ToString());
    }

    /// <summary>
    /// 检查权限
    /// </summary>
    private void Checkpower(string power)
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string use_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(DataConnStr, power, use_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    private void Inquiry(int size, int page)
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Passes the literal string "null" as the search text, rather than the searchtext query
        // value that Search uses.
        inquiry = talrafen.office.inquiry.Getinquiry(DataConnStr, "null", size, page);
    }

    private void Delete()
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string inquiry_id = Request.QueryString["inquiry_id"];
        // An empty id skips Deleteinquiry and goes straight to the error page; either branch ends
        // the request with a redirect.
        if (inquiry_id != "" && talrafen.office.inquiry.Deleteinquiry(DataConnStr, inquiry_id))
        {
            Response.Redirect("successful.aspx?success=咨询信息删除成功!&backurl=inquiry.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=咨询信息删除失败!");
        }
    }

    private void Datapage()
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string searchText = Request.QueryString["searchtext"]==null?"":Request.QueryString["searchtext"];
        string count = talrafen.office.inquiry.Inquirycount(DataConnStr,searchText);
        // Rounds the page count up: 45 records give 45 % 20 = 5, so 45 / 20 + 1 = 3 pages; 40
        // records give exactly 2; 0 records give 0.
        if (Convert.ToInt32(count) % 20 > 0)
        {
            pagecount = Convert.ToInt32(count) / 20 + 1;
        }
        else
        {
            pagecount = Convert.ToInt32(count) / 20;
        }
        pageinf = "总计<strong>" + count + "</strong>条记录分为<strong>" + pagecount.ToString() + "</strong>页,每页<strong>20</strong>条";
    }

    private void Pagebutton()
    {
        // Each link and its _2 twin always get the same enabled state; with no pages every link is
        // disabled.
        if (pagecount == 0)
        {
            pagefirst.Enabled = false; pageback.Enabled = false; pagenext.Enabled = false; pagelast.Enabled = false;
            pagefirst_2.Enabled = false; pageback_2.Enabled = false; pagenext_2.Enabled = false; pagelast_2.Enabled = false;
        }
        else if (pagecount == 1)
        {
            pagefirst.Enabled = true; pageback.Enabled = false; pagenext.Enabled = false; pagelast.Enabled = true;
            pagefirst_2.Enabled = true; pageback_2.Enabled = false; pagenext_2.Enabled = false; pagelast_2.Enabled = true;
        }
        else if (pagecount > 1 && pageindex == 1)
        {
            // On the first of several pages only the back links are off; the next branch turns off
            // only the next links on the last page.
            pagefirst.Enabled = true; pageback.Enabled = false; pagenext.Enabled = true; pagelast.Enabled = true;
            pagefirst_2.Enabled = true; pageback_2.Enabled = false; pagenext_2.Enabled = true; pagelast_2.Enabled = true;
        }
        else if (pagecount > 1 && pageindex == pagecount)
        {
            pagefirst.Enabled = true; pageback.Enabled = true; pagenext.Enabled = false; pagelast.Enabled = true;
            pagefirst_2.Enabled = true; pageback_2.Enabled = true; pagenext_2.Enabled = false; pagelast_2.Enabled = true;
        }
        else
        {
            pagefirst.Enabled = true; pageback.Enabled = true; pagenext.Enabled = true; pagelast.Enabled = true;
            pagefirst_2.Enabled = true; pageback_2.Enabled = true; pagenext_2.Enabled = true; pagelast_2.Enabled = true;
        }

        // Targets come from pageindex and pagecount; on page 2 of 3 the back, next and last links
        // point to page=1, page=3 and page=3.
        pageback.NavigateUrl = "inquiry.aspx?page=" + (pageindex - 1).ToString();
        pagenext.NavigateUrl = "inquiry.aspx?page=" + (pageindex + 1).ToString();
        pagelast.NavigateUrl = "inquiry.aspx?page=" + (pagecount.ToString());
        pageback_2.NavigateUrl = "inquiry.aspx?page=" + (pageindex - 1).ToString();
        pagenext_2.NavigateUrl = "inquiry.aspx?page=" + (pageindex + 1).ToString();
        pagelast_2.NavigateUrl = "inquiry.aspx?page=" + (pagecount.ToString());
    }

}
