/*
 * Shows the admin contact list and handles two actions on it, each after its own permission check.
 * One deletes the contact given by contact_id in the query string; the other saves sort numbers
 * posted from the list. Both actions end in a redirect, so the list is built only when neither
 * action is requested.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen;
using talrafen.office;

public partial class office_contact : System.Web.UI.Page
{
    protected string contact_inf;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            // Deleting needs contact_del and reordering needs contact_manage; viewing the list
            // needs only a login.
            if (Request.QueryString["action"] == "del")
            {
                Checkpower("contact_del");
                Delete();
            }
            else if (Request.QueryString["action"] == "order")
            {
                Checkpower("contact_manage");
                Order();
            }
            Contact();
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

    private void Contact()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        contact_inf = contact.Contactlist(constr);
    }

    private void Delete()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string linkmanid = Request.QueryString["contact_id"];
        if (linkmanid != "" && contact.DelectLinkman(constr, linkmanid))
        {
            Response.Redirect("successful.aspx?success=联系人删除成功!&backurl=contact.aspx?action=list&otherurl=contact_edit.aspx?action=add&action=delete&title=联系人");
            return;
        }
        Response.Redirect("errmsg.aspx?err=联系人删除失败!");
    }

    private void Order()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // contact_id holds comma-separated ids, and each id selects its own field. For "3,5", the
        // values of sort_order[3] and sort_order[5] are saved for contacts 3 and 5.
        string contactid = Request.Form.Get("contact_id");
        if (contactid != "")
        {
            string[] linkmanid = contactid.Split(',');
            for (int i = 0; i < linkmanid.Length; i++)
            {
                string sortorder = Request.Form.Get("sort_order[" + linkmanid[i] + "]");
                contact.UpdateLinkmanOrder(constr, linkmanid[i], sortorder);
            }
        }
        // The page redirects to the success page after the loop in every case, including when
        // contact_id is empty.
        Response.Redirect("successful.aspx?success=排序成功!&backurl=contact.aspx?action=list&action=return");
    }
}
