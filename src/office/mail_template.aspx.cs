/*
 * Admin page that shows and saves a mail template. Page_Load checks the session user and the
 * site_manage permission, saves the posted fields when action=update, and otherwise loads the
 * template chosen by template_id into mailmodel.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_mail_template : System.Web.UI.Page
{
    protected string mailmodel;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("site_manage");
            // Updatemailmodel always redirects, and Response.Redirect ends the request, so
            // Getmailmodel runs only when no update is requested.
            if (Request.QueryString["action"] == "update")
            {
                Updatemailmodel();
            }
            Getmailmodel();
        }
    }

    private void Checkpower(string power)
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string use_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        // A user without the named permission is redirected to errmsg.aspx, which ends the request
        // before any update or load.
        if (!talrafen.common.CheckPower(DataConnStr, power, use_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    private void Getmailmodel()
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Without a template_id query value, template 1 is loaded.
        string template_id = Request.QueryString["template_id"] == null ? "1" : Request.QueryString["template_id"];
        mailmodel = talrafen.office.mail_template.Getmailmodel(DataConnStr, template_id);
    }

    private void Updatemailmodel()
    {
        string DataConnStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The parameters are positional, in the order subject, mail_type, content, selTemplate.
        // Absent form fields become empty strings rather than null.
        string[] para = new string[]
        { 
            Request.Form.Get("subject")==null?"":Request.Form.Get("subject"),
            Request.Form.Get("mail_type")==null?"":Request.Form.Get("mail_type"),
            Request.Form.Get("content")==null?"":Request.Form.Get("content"),
            Request.Form.Get("selTemplate")==null?"":Request.Form.Get("selTemplate")
        };
        if (talrafen.office.mail_template.Updatemailmodel(DataConnStr, para))
        {
            Response.Redirect("successful.aspx?success=更新邮箱模板成功!&backurl=mail_template.aspx&action=return");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=更新邮箱模板失败!");
        }
    }
}
