using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_user : System.Web.UI.Page
{
    protected string user_list;   //管理员列表

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("user_manage");
            if (Request.QueryString["action"] == "del")
            {
                Checkpower("user_del");
                Delete();
            }
            User();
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

    //按当前管理员的类型列出管理员(普通管理员看不到超级管理员)
    private void User()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        user_list = talrafen.office.user.Userlist(constr, talrafen.office.user.Getusertype(constr, Session["use_id"].ToString()));
    }

    //删除管理员
    private void Delete()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string userid = Request.QueryString["user_id"];
        if (talrafen.office.user.Deleteuser(constr, userid))
        {
            Response.Redirect("successful.aspx?success=管理员删除成功!&backurl=user.aspx?action=list&otherurl=user_edit.aspx?action=add&action=delete&title=管理员");
            return;
        }
        Response.Redirect("errmsg.aspx?err=管理员删除失败!");
    }
}
