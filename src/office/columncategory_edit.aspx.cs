/*
 * Adds or edits a column category across every configured language. Page_Load requires a session
 * user and the channel_manage power, and picks update or insert mode from whether a columnid query
 * value is present. It then loads the category type, the language table, the column list and the
 * language list, and runs Insert or Update when the action query value asks for it. The language
 * table loaded by Languageinf is shared state that ColumnList, Insert and Update all read. Insert
 * and Update each reject duplicate names, write one main record plus one description per language,
 * and redirect.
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

public partial class office_columncategory_edit : System.Web.UI.Page
{
    /// <summary>
    /// action, but and title are set together in Page_Load: update mode when columnid is given,
    /// insert mode otherwise.
    /// </summary>
    protected string action;
    protected string but;
    protected string title;
    protected string languagelist;
    /// <summary>
    /// Each entry is a string array whose first element is a language id; that id is the suffix of
    /// the per-language form fields, such as categoryName_ followed by the id.
    /// </summary>
    protected ArrayList language_tab;
    protected string columnlist;
    protected string columnid;
    protected string cate_type;

	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("channel_manage");
            if (!String.IsNullOrEmpty(Request.QueryString["columnid"]))
            {
                columnid = Request.QueryString["columnid"];
                action = "update";
                but = "提交";
                title = "编辑栏目";
            }
            else
            {
                // Column id "0" marks a new column; Insert likewise passes "0" to Checkrename.
                columnid = "0";
                action = "insert";
                but = "添加";
                title = "添加栏目";
            }
            cate_type = talrafen.office.seo_mark.Getcate_type(ConfigurationManager.ConnectionStrings["connStr"].ConnectionString, columnid);//系统栏目(0)保留原管理链接
            // Languageinf must run before ColumnList, Insert and Update, since they index
            // language_tab and it is null until this call.
            Languageinf();
            ColumnList("栏目分类");
            Languagelist();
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
        string oedernum = talrafen.common.Getordernumber(connectionStr, "columncategory_desc");
		if(oedernum != "")
		{
			// Example: a stored maximum of "7" yields "8". A null result also passes the test
			// above, and Convert.ToInt32 turns null into 0, giving "1".
			return (Convert.ToInt32(oedernum) + 1).ToString();
		}
		else
		{
			return "1";
		}
	}
	//取栏目
	private string ColumnList(string str)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		// Only the first language's id is used to build the column list.
		string[] array = (string[])language_tab[0];
        columnlist = talrafen.common.Getcolumnlist(connectionStr, "0", array[0], str, "0");
		return columnlist;
	}
	protected string ColumnList2(string languageid,string checkid, string exid)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.office.channel_category_edit.Getcolumnlist(connectionStr,languageid,checkid,exid);

	}
	//按语言ID和栏目去栏目名
	protected DataTable[] ColumnInf(string languageid,string id)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.office.channel_category_edit.Columninfromation(connectionStr, id, languageid);
		
	}
	//插入栏目
	private void Insert()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		// Every language's name is checked before anything is written, so a single duplicate stops
		// the whole insert; Response.Redirect ends the request, so nothing after it runs.
		for(int i = 0; i < language_tab.Count; i++)
		{
			string[] array = (string[])language_tab[i];
			string categoryname = Request.Form.Get("categoryName_" + array[0]) == null ? "" : Request.Form.Get("categoryName_" + array[0]);
            if (talrafen.office.channel_category_edit.Checkrename(connectionStr, categoryname, "0"))
			{
				Response.Redirect("errmsg.aspx?err=" + "栏目名已存在!");
				return;
			}
		}
            // Only the first language's category_ field supplies slot 0 of the main record.
            string[] array2 = (string[])language_tab[0];
			string[] structinf = new string[4];
            structinf[0] = Request.Form.Get("category_" + array2[0]) == null ? "" : Request.Form.Get("category_" + array2[0]);
			structinf[1] = Request.Form.Get("showtype") == null ? "" : Request.Form.Get("showtype");
		    // Show type "0" makes the stored link point to the column info list; any other value,
		    // including an empty one, points to the description editor.
		    if(structinf[1] == "0")
		    {
    			structinf[2] = "columninf.aspx?action=list&flag=1&id=";
		    }
		    else
		    {
		    	structinf[2] = "columndes_edit.aspx?columnid=";
		    }
            bool m = talrafen.office.channel_category_edit.Insertcolumn(connectionStr, structinf);
            // n starts true and is ANDed with each per-language insert, so it stays true only if
            // all of them succeed. Both m and n must hold before Updateflag and the success
            // redirect.
            bool n = true;
            for (int i = 0; i < language_tab.Count; i++)
		    {
			    string[] array = (string[])language_tab[i];
			    string[] structinfs = new string[2];
                structinfs[0] = Request.Form.Get("categoryName_" + array[0]) == null ? "" : Request.Form.Get("categoryName_" + array[0]);
                structinfs[1] = Request.Form.Get("sort_order") == null ? "" : Request.Form.Get("sort_order");
                n = talrafen.office.channel_category_edit.Insretcolumn_desc(connectionStr, structinfs, array[0]) && n;
            }

            if (m && n)
			{
                talrafen.office.channel_category_edit.Updateflag(connectionStr);
				//显示成功操信息并返回键入页面
				Response.Redirect("successful.aspx?success=" + "添加栏目分类成功!" + "&backurl=" + "channel_category.aspx?action=list" + "&otherurl=" + "columncategory_edit.aspx?action=add" + "&action=add" + "&title=" + "栏目分类");
			}
			else
			{
				Response.Redirect("errmsg.aspx?err=" + "添加栏目分类失败!");
			}
	}

	//修改栏目分类
	private void Update()
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		for(int i = 0; i < language_tab.Count; i++)
		{
			string[] array = (string[])language_tab[i];
			string categoryname = Request.Form.Get("categoryName_" + array[0]) == null ? "" : Request.Form.Get("categoryName_" + array[0]);
            // Unlike Insert, the current columnid is passed here instead of "0".
            if(talrafen.office.channel_category_edit.Checkrename(connectionStr,categoryname,columnid))
			{
				Response.Redirect("errmsg.aspx?err=" + "栏目名已存在!");
				return;
			}
		}
            string[] array2 = (string[])language_tab[0];
			string[] structinf = new string[3];
			structinf[0] = Request.Form.Get("category_" + array2[0]) == null ? "" : Request.Form.Get("category_" + array2[0]);
			structinf[1] = Request.Form.Get("showtype") == null ? "" : Request.Form.Get("showtype");
			// Only non-system columns (cate_type other than "0") get their link rebuilt from the
			// show type. System columns take the link posted in manage_link.
			if(cate_type != "0")
			{
			    if (structinf[1] == "0")
			    {
				    structinf[2] = "columninf.aspx?action=list&flag=1&id=";
			    }
			    else
			    {
				    structinf[2] = "columndes_edit.aspx?columnid=";
			    }
			}
			else
			{
				structinf[2] = Request.Form.Get("manage_link") == null ? "" : Request.Form.Get("manage_link");
			}
			bool m= talrafen.office.channel_category_edit.Updatecolumn(connectionStr, structinf,columnid);
			 bool n = false;
			 for (int i = 0; i < language_tab.Count; i++)
			{
				string[] array = (string[])language_tab[i];
				string[] structinfs = new string[2];
				structinfs[0] = Request.Form.Get("categoryName_" + array[0]) == null ? "" : Request.Form.Get("categoryName_" + array[0]);
				structinfs[1] = Request.Form.Get("sort_order") == null ? "" : Request.Form.Get("sort_order");
				n = talrafen.office.channel_category_edit.Updatecolumn_desc(connectionStr, structinfs, columnid, array[0]);
			 }
			 if(m && n)
			{
				//显示成功操信息并返回键入页面
				Response.Redirect("successful.aspx?success=" + "修改栏目分类成功!" + "&backurl=" + "channel_category.aspx?action=list" + "&otherurl=" + "columncategory_edit.aspx?action=add" + "&action=update" + "&title=" + "栏目分类");
			}
			 else
			 {
				Response.Redirect("errmsg.aspx?err=" + "修改栏目分类失败!");
			}
	}
	
	protected string Lanuagepng(string languageid)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.common.GetLanguagePng(connectionStr,languageid);

	} 

	private void Checkpower(string power)
	{
		string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
		string userid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        // Response.Redirect ends the request, so Page_Load stops here when the user lacks the
        // power.
        if (!talrafen.common.CheckPower(connectionStr, power, userid))
		{
			Response.Redirect("errmsg.aspx?err=" + "您没有该操作的权限!");
		}
	}

    private void Languageinf()
    {
        string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = talrafen.common.GetLanguage(connectionStr);
    }

    private void Languagelist()
    {
        string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        languagelist = talrafen.common.LanguageList(connectionStr, "0");
    }
}
