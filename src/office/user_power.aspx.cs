/*
 * Shows and updates one user's permissions. Page_Load requires a session user holding
 * user_permission and loads the power list for the user_id query value through Power. When the
 * action query value is power it runs Update, which trims trailing commas from the posted
 * power_list and saves it for that user.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_user_power : System.Web.UI.Page
{
    protected string powerlist;
    protected string userid;

	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            powerlist = "";
            Checkpower("user_permission");
            if (!String.IsNullOrEmpty(Request.QueryString["user_id"]))
            {
                userid = Request.QueryString["user_id"];
                Power();
            }
            if (Request.QueryString["action"] == "power")
            {
                Update();
            }
        }

	}
	private void Checkpower(string power)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string use_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(connectionStr, power, use_id))
		{
			Response.Redirect("errmsg.aspx?err=" + "您没有该操作的权限!");
		}
	}

	//根据用户ID取出权限
	private void Power()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        powerlist = talrafen.office.user_power.Getuserpower(connectionStr, userid);
	}

	//修改权限内容
	private void Update()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string powers = Request.Form.Get("power_list");
		// The user id comes from the user_id query value read in Page_Load. An empty or missing
		// list goes straight to the error page.
		if (!string.IsNullOrEmpty(powers))
		{
			// Example: "a,b,," is saved as "a,b".
			powers = powers.TrimEnd(',');
            if (talrafen.office.user_power.Updatepower(connectionStr, userid, powers))
			{
				Response.Redirect("successful.aspx?success=" + "权限修改成功!" + "&backurl=" + "user.aspx?action=list" + "&action=return");
			}
			else
			{
				Response.Redirect("errmsg.aspx?err=" + "权限修改失败!");
			}
		}
		else
		{
			Response.Redirect("errmsg.aspx?err=" + "权限修改失败!");
		}

	}
}
