/*
 * On a first load with action=create, builds the database from a SQL script, seeds reference data,
 * stores the posted user with an encrypted password, and redirects to a completion or error page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using talrafen;
using talrafen.step;

public partial class step_step_create : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["action"] == "create")
            {
                Create();
            }
        }
    }
    private void Create()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string key = ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;


        // Seeding runs only when table creation reports success; if it fails, all seeding and user
        // creation are skipped.
        if (step.CreateTable(connStr, Server.MapPath("~") + "/step/nitc.sql"))
        {
            step.Addcountry(connStr, Server.MapPath("~") + "/step/country.txt");
            // The remaining seed calls depend on Addlanguage succeeding, while country seeding and
            // user creation run either way.
            if (step.Addlanguage(connStr))
            {
                step.Addcolumn(connStr);
                step.Addcompany(connStr);
                step.Addhomemeta(connStr);
                step.Addsitting(connStr, "");
                step.Addmail(connStr);
            }

            // Missing form fields become empty strings, so encryption and user creation never
            // receive null.
            string name = (Request.Form.Get("name") == null ? "" : Request.Form.Get("name"));
            string pwd = (Request.Form.Get("pwd") == null ? "" : Request.Form.Get("pwd"));
            string ip = Request.UserHostAddress;
            pwd = EncryptAndDecryption.Encrypt(pwd,key);
            if (step.CreateUser(connStr, name, pwd, ip))
            {
                Response.Redirect("step_complete.aspx");
            }
            else
            {
                Response.Redirect("step_err.aspx");
            }
        }
        else
        {
            Response.Redirect("step_err.aspx");
        }
    }
}
