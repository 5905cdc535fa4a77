/*
 * Adds a new admin account or edits an existing one. On the first GET, the session is checked and
 * then the "user_manage" permission. If user_id is given, the page switches to edit mode and loads
 * five stored fields into userinf. Otherwise it fills five empty strings, so both modes expose the
 * same positions. The action query value then picks Insert or Update, which read the posted form,
 * encrypt any new password with the configured key, and redirect to a result page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using talrafen.office;
using talrafen;


public partial class office_user_edit : System.Web.UI.Page
{
    protected string but;        //提交按钮
    protected string title;      //标题
    protected string action;     //操作
    protected string userid;     //管理员id
    /// <summary>
    /// Positions are fixed: 0 login name, 1 real name, 2 password, 3 phone, 4 email.
    /// </summary>
    protected ArrayList userinf = new ArrayList();  //管理员信息

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            #region //验证权限

            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("user_manage");

            #endregion
            #region //显示管理员
            // Update uses the userid set here, so an update request must also carry user_id, or
            // userid stays null.
            if (!string.IsNullOrEmpty(Request.QueryString["user_id"]))
            {
                userinf.Clear();
                userid = Request.QueryString["user_id"];
                but = "编辑";
                title = "编辑管理员";
                action = "update";
                
                User();
            }
            else
            {
                userinf.Clear();
                but = "提交";
                title = "添加管理员";
                action = "insert";
                // Five blanks make indexes 0 to 4 exist in add mode, just as in edit mode.
                for (int a = 0; a < 5;a++ )
                {
                    userinf.Add("");
                }
            }
            #endregion
            #region //添加管理员
            if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
            #endregion
            #region //更新管理员
            if (Request.QueryString["action"] == "update")
            {
                Update();
            }
            #endregion
        }

    }

    #region //验证权限
    private void Checkpower(string power)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string user_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(connectionstr, power, user_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }

    }
    #endregion

    //用户信息
    private void User()
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable user = user_edit.Getuser(connectionstr,userid);
        
        // Only null is checked; an empty table would make Rows[0] throw. A DBNull value is not
        // null, but its ToString gives "", so missing columns still become empty strings.
        if (user != null)
        {

            userinf.Add(user.Rows[0]["loginname"] == null ? "" : user.Rows[0]["loginname"].ToString());
            userinf.Add(user.Rows[0]["realname"] == null ? "" : user.Rows[0]["realname"].ToString());
            userinf.Add(user.Rows[0]["password"] == null ? "" : user.Rows[0]["password"].ToString());
            userinf.Add(user.Rows[0]["phone"] == null ? "" : user.Rows[0]["phone"].ToString());
            userinf.Add(user.Rows[0]["email"] == null ? "" : user.Rows[0]["email"].ToString());
        }

    }//User end

    #region //添加管理员
    private void Insert()
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string passwordkey = ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
        // Slots are 0 login name, 1 real name, 2 encrypted password, 3 phone, 4 email and 5 client
        // address.
        string[] user = new string[6];
        
            user[0] = Request.Form.Get("user_name");
            user[1] = Request.Form.Get("name");
            // An empty password leaves user[2] null.
            if (!string.IsNullOrEmpty(Request.Form.Get("password")))
            {
                user[2] = EncryptAndDecryption.Encrypt(Request.Form.Get("password"), passwordkey);
            }
            user[3] = Request.Form.Get("tel");
            user[4] = Request.Form.Get("email");

        user[5] = Request.UserHostAddress;
        // A false result from Checkusername means the name is taken, and the redirect ends the
        // request before the insert.
        if (!talrafen.office.user_edit.Checkusername(connectionstr, user[0]))
        {
            Response.Redirect("errmsg.aspx?err=该用户名已存在!");
            return;
        }
        if (talrafen.office.user_edit.Insertuser(connectionstr, user))
        {Response.Redirect("successful.aspx?success=管理员添加成功!&backurl=user.aspx?action=list&otherurl=user_edit.aspx?action=add&action=add&title=管理员");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=管理员添加失败!");
        }
    }//Insert end
    #endregion

    #region //修改管理员
    private void Update()
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string passwordkey = ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
        string[] user = new string[6];
        user[0] = Request.Form.Get("user_name");
        user[1] = Request.Form.Get("name");
        // The password starts as the posted password_txt value and is replaced only when a new
        // password is entered, so a blank password field keeps the submitted one.
        user[2] = Request.Form.Get("password_txt");
        if (!string.IsNullOrEmpty(Request.Form.Get("password")))
        {
            user[2] = EncryptAndDecryption.Encrypt(Request.Form.Get("password"), passwordkey);
        }
        user[3] = Request.Form.Get("tel");
        user[4] = Request.Form.Get("email");

        // The client address is recorded on every update, as it is on insert.
        user[5] = Request.UserHostAddress;
        if (talrafen.office.user_edit.Updateuser(connectionstr, user,userid))
        {
            Response.Redirect("successful.aspx?success=管理员修改成功!&backurl=user.aspx?action=list&otherurl=user_edit.aspx?action=add&action=update&title=管理员");
             
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=管理员修改失败!");
        }
    }//Update end
    #endregion
}
