/*
 * Changes the signed-in user's password. Page_Load sends visitors without a session user id to
 * index.aspx. When the action query value is update_password it calls Update, which encrypts the
 * posted old and new passwords with one key and passes both, with the session id, to
 * Updatepassword. It then redirects to a success or error page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_change_password : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            if (Request.QueryString["action"] == "update_password")
            {
                Update();
            }
        }
	}

	//修改密码
	private void Update()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The key is read from the connection-strings section under passwordkey, and both
        // passwords are encrypted with this same key before the call.
        string passwordKey = ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
		string userid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
		string oldpassword = Request.Form.Get("oldpassword");
        oldpassword = talrafen.EncryptAndDecryption.Encrypt(oldpassword, passwordKey);
        string newpassword = Request.Form.Get("newpassword");
        newpassword = talrafen.EncryptAndDecryption.Encrypt(newpassword, passwordKey);
        if(talrafen.office.change_password.Updatepassword(connectionStr,userid,newpassword,oldpassword))
		{
			Response.Redirect("successful.aspx?success=" + "密码修改成功!" + "&backurl=" + "change_password.aspx" + "&action=return");
		}
		else
		{
			Response.Redirect("errmsg.aspx?err=" + "密码修改失败!");
		}
	}
}
