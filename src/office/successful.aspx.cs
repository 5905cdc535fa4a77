/*
 * Shows the result of an action. On the first load it copies success, backurl, otherurl, title and
 * action from the query string into protected fields that the page markup can read. A missing
 * parameter leaves its field null, and this includes success, whose "Successful!" default is then
 * replaced.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_successful : System.Web.UI.Page 
{
    protected string success = "Successful!";
    protected string backurl;
    protected string otherurl;
    protected string title;
    protected string aciton;

    /// <summary>
    /// 页面载入事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            success = Request.QueryString["success"];
            backurl = Request.QueryString["backurl"];
            otherurl = Request.QueryString["otherurl"];
            title = Request.QueryString["title"];
            aciton = Request.QueryString["action"];
        }

    }
}
