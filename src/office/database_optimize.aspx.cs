/*
 * Lists the database's tables for the page and, for a request with action=dooptimize, sends the
 * user to a success page. Both steps run only on the first (non-postback) request and only when
 * the use_id session value is present. The list is filled before the action check, so it is set
 * whenever the page renders.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen.office;
using System.Web.SessionState;

public class office_database_optimize : System.Web.UI.Page, IRequiresSessionState
{
    protected string database_list;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if ((Session["use_id"] == null || Session["use_id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
                return;
            }
            Databaselist();
            if (Request.QueryString["action"] == "dooptimize")
            {
                Optimize();
            }
        }
    }
    //取得表列表
    private void Databaselist()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The markup reads this protected field as the string that Getdatatable builds from the
        // configured connection.
        database_list = database_backup.Getdatatable(connStr);
        
    }
    private void Optimize()
    {
        // Only redirects: the success page receives the message, plus a backurl that leads back to
        // this page.
        Response.Redirect("successful.aspx?success=优化成功!&backurl=database_optimize.aspx&action=return");
    }
}
