/*
 * Shows the friend-link admin list on the first (non-postback) request for a logged-in session
 * user. The "action" query value can first run a permission-checked delete or reorder, and each of
 * those ends in a redirect. Otherwise the list text is loaded into friendlink_inf for the page
 * markup.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_firendlink : System.Web.UI.Page
{
    protected string friendlink_inf;   //友情链接列表

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Users with no session id are sent to the login page before any action runs.
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            if (Request.QueryString["action"] == "del")
            {
                // Checkpower redirects on a failed check, which ends the request, so Delete never
                // runs without the right.
                Checkpower("link_del");
                Delete();
            }
            else if (Request.QueryString["action"] == "order")
            {
                Checkpower("link_manage");
                Order();
            }
            // Only reached on plain list views, because both actions always redirect away.
            Friendlink();
        }
    }

    private void Checkpower(string power)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string user_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(constr, power, user_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    private void Friendlink()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        friendlink_inf = talrafen.office.firendlink.Friendlinklist(constr);
    }

    //删除链接: 单个 (link_id) 或选中的 (link[])
    private void Delete()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // A single link_id in the query wins; otherwise the posted checkbox values are used.
        string ids = Request.QueryString["link_id"] ?? Request.Form.Get("link[]");
        if (!string.IsNullOrEmpty(ids) && talrafen.office.firendlink.Deletefriendlink(constr, ids))
        {
            Response.Redirect("successful.aspx?success=友情链接删除成功!&backurl=firendlink.aspx?action=list&otherurl=firendlink_edit.aspx?action=add&action=delete&title=友情链接");
            return;
        }
        Response.Redirect("errmsg.aspx?err=友情链接删除失败!");
    }

    //排序: 每行的 sort_order[ID]
    private void Order()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        foreach (string key in Request.Form.AllKeys)
        {
            if (key != null && key.StartsWith("sort_order[") && key.EndsWith("]"))
            {
                // Strips the 11-character prefix and the closing bracket: "sort_order[12]" has
                // length 14, so Substring(11, 2) gives the ID "12".
                talrafen.office.firendlink.Friendlinkorder(constr, key.Substring(11, key.Length - 12), Request.Form.Get(key));
            }
        }
        Response.Redirect("successful.aspx?success=排序成功!&backurl=firendlink.aspx?action=list&action=return");
    }
}
