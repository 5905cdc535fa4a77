/*
 * Lets a user with the site_manage right back up the site's database to a file. The page shows the
 * list returned by database_backup.Getdatatable and proposes a file name from today's date. With
 * action=dobackup, it takes the posted file name, finds the database name in the connection
 * string, and asks database_backup.Backupdatabase to write the backup into the backup folder.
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
using talrafen;
using System.Data.SqlClient;

public partial class office_database_backup : System.Web.UI.Page
{
    protected string database_list;
    protected string backname;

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
            Databaselist();
            if (Request.QueryString["action"] == "dobackup")
            {
                Backup();
            }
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

    private void Databaselist()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        database_list = database_backup.Getdatatable(constr);
        // The suggested name is the current date in year-month-day form plus .bak.
        backname = System.DateTime.Now.ToString("yyyy-MM-dd") + ".bak";
    }

    private void Backup()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string backuppath = Server.MapPath("..") + "/backup/";
        // Path.GetFileName keeps only the last segment of the posted path, so "a/b.bak" becomes
        // "b.bak". The file is placed in the backup folder inside the page folder's parent.
        string path = System.IO.Path.GetFileName(Request.Form.Get("path"));
        string[] parts = constr.Split(';');
        string database_name = "";
        // Takes the text after the first = in the part containing "Initial Catalog"
        // (case-sensitive), so "Initial Catalog=shop" gives "shop". If no part matches, the name
        // stays empty.
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].IndexOf("Initial Catalog") >= 0)
            {
                string[] name = parts[i].Split('=');
                if (name.Length > 1)
                {
                    database_name = name[1];
                }
            }
        }
        bool result = database_backup.Backupdatabase(constr, backuppath + path, database_name);
        if (result)
        {
            Response.Redirect("successful.aspx?success=备份成功!&backurl=database_backup.aspx?action=list&action=return");
            return;
        }
        Response.Redirect("errmsg.aspx?err=备份失败!");
    }
}
