/*
 * Holds an error message for the page to show, read from the err query string value on the first
 * request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_privilege : System.Web.UI.Page
{
    protected string err="Error!";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing err parameter returns null, which replaces the default text.
            err = Request.QueryString["err"];
        }
    }
}
