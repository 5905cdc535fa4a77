/*
 * Adds or edits one friendly link, made up of a name, URL, logo and sort order. Page_Load requires
 * a session user and the link_manage power. It then either loads the existing link named by
 * link_id into friendlinkinf, or fills that list with four empty slots and a next sort number.
 * When the action query value is insert or update it runs Insert or Update. These build a
 * four-slot array from the form, settle the logo from a URL field or an uploaded file, save it,
 * and redirect to a success or error page.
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

public partial class office_firendlink_edit : System.Web.UI.Page
{
    /// <summary>
    /// Slots by index: 0 name, 1 URL, 2 logo, 3 sort order. Update reads slot 2 as the current
    /// logo.
    /// </summary>
    protected ArrayList friendlinkinf = new ArrayList();
    protected string but;
    protected string title;
    protected string action;
    protected string friendlinkid;
	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("link_manage");
            if (!String.IsNullOrEmpty(Request.QueryString["link_id"]))
            {
                friendlinkinf.Clear();
                friendlinkid = Request.QueryString["link_id"];
                but = "编辑";
                title = "编辑链接";
                action = "update";
                Friendlink();
            }
           else
           {
               friendlinkinf.Clear();
               but = "提交";
               title = "添加链接";
               action = "insert";
               // Four empty slots keep indexes 0 to 3 valid before slot 3 receives the next sort
               // number.
               for (int i = 0; i < 4; i++)
               {
                   friendlinkinf.Add("");
               }
               friendlinkinf[3] = MaxOrdernumber();
           }

            if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
            else if (Request.QueryString["action"] == "update")
            {
                Update();
            }
        }
	}
	//取排序值
	protected string MaxOrdernumber()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string oedernum = talrafen.common.Getordernumber(connectionStr, "friendlylink");
		if(oedernum != "")
		{
			// Example: a stored maximum of "12" gives "13". A null result passes this test too,
			// and Convert.ToInt32 maps it to 0, giving "1".
			return (Convert.ToInt32(oedernum) + 1).ToString();
		}
		else
		{
			return "1";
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
	private void Friendlink()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable dt = talrafen.office.firendlink_edit.Getfriendlink(connectionStr,friendlinkid);
		// When no row is found the list stays empty. Update reads slot 2, so it relies on this
		// method having filled the list.
		if(dt != null && dt.Rows.Count > 0)
		{
            friendlinkinf.Add(dt.Rows[0]["name"] == null ? "" : dt.Rows[0]["name"].ToString());
            friendlinkinf.Add(dt.Rows[0]["url"] == null ? "" : dt.Rows[0]["url"].ToString());
            friendlinkinf.Add(dt.Rows[0]["logo"] == null ? "" : dt.Rows[0]["logo"].ToString());
            friendlinkinf.Add(dt.Rows[0]["ordernumber"] == null ? "" : dt.Rows[0]["ordernumber"].ToString());
		}
	}

	//插入链接
	private void Insert()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string[] structinf = new string[4];
		structinf[0] = Request.Form.Get("link_name");
		structinf[1] = Request.Form.Get("link_url");
        structinf[2] = Request.Form.Get("url_logo");
        // A typed logo URL wins. Only when that field is empty is the uploaded file saved under
        // the page's folder, and the path ImageUpload returns is stored.
        if (structinf[2] == "")
        {
            HttpPostedFile image = Request.Files.Get("link_img");
            if (image.FileName != "")
            {
                structinf[2] = talrafen.common.ImageUpload(image.ContentLength, image.InputStream, image.FileName, Server.MapPath("."));
            }
        }
		structinf[3] = Request.Form.Get("sort_order");
		if (talrafen.office.firendlink_edit.Insertfriendlink(connectionStr,structinf))
		{
			//显示成功操信息并返回键入页面
			Response.Redirect("successful.aspx?success=" + "友情链接添加成功!" + "&backurl=" + "firendlink.aspx?action=list" + "&otherurl=" + "firendlink_edit.aspx?action=add" + "&action=add" + "&title=" + "友情链接");
		}
		else
		{
			Response.Redirect("errmsg.aspx?err=" + "友情链接添加失败!");
		}
	}
	//修改链接
	private void Update()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string[] structinf = new string[4];
		structinf[0] = Request.Form.Get("link_name");
		structinf[1] = Request.Form.Get("link_url");
        structinf[2] = friendlinkinf[2].ToString();
		string deleteflag = Request.Form.Get("deleteimg");
		if(deleteflag == "1")
		{
			structinf[2] = "";
		}
		if(structinf[2].IndexOf("http://") >= 0 && Request.Form.Get("url_logo") == "")
		{
			structinf[2] = "";
		}
		if(!string.IsNullOrEmpty(Request.Form.Get("url_logo")))
		{
			structinf[2] = Request.Form.Get("url_logo");
		}
		else
		{
			HttpPostedFile image = Request.Files.Get("link_img");
			if (image.FileName != "")
			{
                structinf[2] = talrafen.common.ImageUpload(image.ContentLength, image.InputStream, image.FileName, Server.MapPath("."));
			}
		}
		structinf[3] = Request.Form.Get("sort_order");
        if (talrafen.office.firendlink_edit.Updatefriendlink(connectionStr,structinf,friendlinkid))
		{
			//显示成功操信息并返回键入页面
			Response.Redirect("successful.aspx?success=" + "友情链接修改成功!" + "&backurl=" + "firendlink.aspx?action=list" + "&otherurl=" + "firendlink_edit.aspx?action=add" + "&action=update" + "&title=" + "友情链接");
		}
		else
		{
			Response.Redirect("errmsg.aspx?err=" + "友情链接修改失败!");
		}
	}
}
