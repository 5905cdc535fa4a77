/*
 * Adds or edits a site language. Page_Load requires a session user and the site_manage power. It
 * loads the language named by language_id into languageinf, or fills six empty slots for a new
 * one. It then runs Update or Insert when the action query value asks for it. Both build a
 * six-slot array from the posted form in the same order as languageinf, save it, and redirect to a
 * success or error page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_language_edit : System.Web.UI.Page
{
    /// <summary>
    /// Slots by index: 0 name, 1 directory, 2 image, 3 sort order, 4 state, 5 default flag.
    /// </summary>
    protected  ArrayList languageinf = new ArrayList();
    protected string  but;
    protected string  title;
    protected string  action;
    protected string languageid;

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
            if (!String.IsNullOrEmpty(Request.QueryString["language_id"]))
            {
                languageinf.Clear();
                languageid = Request.QueryString["language_id"];
                but = "编辑";
                title = "语言管理";
                action = "update";
                Language();
            }
            
           else
           {
               languageinf.Clear();
               but = "提交";
               title = "添加语言";
               action = "insert";
               // Six empty slots match the six values Language loads, so the same indexes work in
               // both modes.
               for (int i = 0; i < 6; i++)
               {
                   languageinf.Add("");
               }
           }
            if (Request.QueryString["action"] == "update")
            {
                Update();
            }
            else if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
        }

	}
	private void Checkpower(string power)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string userid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(connectionStr, power, userid))
		{
			Response.Redirect("errmsg.aspx?err=" + "您没有该操作的权限!");
		}
	}
	//用于编辑时根据ID取出数据
	private void Language()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable dt = talrafen.office.language_edit.Getlanguage(connectionStr, languageid);
		// Only a null table is checked here; the first row is then read directly.
		if(dt != null)
            {
            languageinf.Add(dt.Rows[0]["language_name"] == null ? "" : dt.Rows[0]["language_name"].ToString());
            languageinf.Add(dt.Rows[0]["directory"] == null ? "" : dt.Rows[0]["directory"].ToString());
            languageinf.Add(dt.Rows[0]["image"] == null ? "" : dt.Rows[0]["image"].ToString());
            languageinf.Add(dt.Rows[0]["ordernumber"] == null ? "" : dt.Rows[0]["ordernumber"].ToString());
            languageinf.Add(dt.Rows[0]["state"] == null ? "" : dt.Rows[0]["state"].ToString());
            languageinf.Add(dt.Rows[0]["default"] == null ? "" : dt.Rows[0]["default"].ToString());
            }

	}
	//插入语言
	private void Insert()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string[] structinf = new string[6];
		structinf[0] = Request.Form.Get("name");
		structinf[1] = Request.Form.Get("directory");
		// The posted country field fills slot 2, the slot that holds the image in languageinf.
		structinf[2] = Request.Form.Get("country");
		structinf[3] = Request.Form.Get("sort_order");
		structinf[4] = Request.Form.Get("state");
        structinf[5] = Request.Form.Get("default_value");
		if (talrafen.office.language_edit.Insertlanguage(connectionStr,structinf))
		{    
			//显示成功操信息并返回键入页面
			Response.Redirect("successful.aspx?success=" + "语言信息添加成功!" + "&backurl=" + "language.aspx?action=list" + "&otherurl=" + "language_edit.aspx?action=add" + "&action=add" + "&title=" + "语言");
		}
		else
		{
			Response.Redirect("errmsg.aspx?err=" + "语言信息添加失败!");
		}
	}
	//修改语言内容
	private void Update()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string[] structinf = new string[6];
		structinf[0] = Request.Form.Get("name");
		structinf[1] = Request.Form.Get("directory");
		structinf[2] = Request.Form.Get("country");
		structinf[3] = Request.Form.Get("sort_order");
		structinf[4] = Request.Form.Get("state");
		structinf[5] = Request.Form.Get("default_value");
        // A language saved as default is forced to state "1". For example, default "1" posted with
        // state "0" is stored as state "1". Insert does not apply this rule.
        if (structinf[5] == "1")
        {
            structinf[4] = "1";
        }
        if (talrafen.office.language_edit.Updatelanguage(connectionStr,structinf,languageid))
		{
			//显示成功操信息并返回键入页面
			Response.Redirect("successful.aspx?success=" + "语言信息修改成功!" + "&backurl=" + "language.aspx?action=list" + "&otherurl=" + "language_edit.aspx?action=add" + "&action=update" + "&title=" + "语言");
		}
		else
		{
			Response.Redirect("errmsg.aspx?err=" + "语言信息修改失败!");
		}
	}
}
