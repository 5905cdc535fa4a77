/*
 * Edits a column's name and description in every configured language. On a non-postback load,
 * Page_Load requires a session user and a columnid in the query string, checks the channel_manage
 * permission, and then fills language_tab. ColumnList and Update both read language_tab, so
 * Languageinf must run before them. The page then builds the column list and language list
 * strings. When action=update, it reads the form fields for each language, rejects names reported
 * as duplicates, saves each language, and reports the outcome by redirecting to errmsg.aspx or
 * successful.aspx.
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

public partial class office_columndes_edit : System.Web.UI.Page 
{
    /// <summary>
    /// /语言栏目
    /// </summary>
    protected string languagelist;
    /// <summary>
    /// language语言集合
    /// </summary>
    protected ArrayList language_tab;
    /// <summary>
    /// 当前及父栏目列表
    /// </summary>
    protected string columnlist;
    /// <summary>
    /// 栏目ID
    /// </summary>
    protected string columnid;
    /// <summary>
    /// 页面载入事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否登陆
        if (!IsPostBack)
        {
            // The return ends the load once a visitor without a session user is sent to the login
            // page.
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            //如果没有传值返回
            if (Request.QueryString["columnid"] == "" || Request.QueryString["columnid"] == null)
            {
                Response.Redirect("errmsg.aspx?err=页面不存在!");
                return;
            }

            //查看权限
            Checkpower("channel_manage");
            //获取语言数组
            Languageinf();
            columnid = Request.QueryString["columnid"];
            
            //获得语言栏目
            ColumnList("栏目分类");
            //获取语言列表
            Languagelist();
            //修改内容方法
            if (Request.QueryString["action"] == "update")
            {
                // Update runs only on a non-postback request whose query string has action=update,
                // after language_tab and columnid are set.
                Update();
            }

        }
    }


    /// <summary>
    /// 获取特定语言的栏目
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private string ColumnList(string str)
    {
        
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //获取第一个语言
        string[] Language = (string[])language_tab[0];
        // Only the first language in language_tab is used, and its element 0 is the language id.
        // An empty list makes this index throw.
        columnlist = talrafen.common.Getcolumnlist(connStr, "0", Language[0], str, "0");
        return columnlist;
    }

    /// <summary>
    /// 获取栏目信息
    /// </summary>
    /// <param name="languageid">语言ID</param>
    /// <param name="id">栏目ID</param>
    /// <returns></returns>
    protected DataTable ColumnInf(string languageid,string id)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.office.columndes_edit.Columninfromation(connStr, id, languageid);
    }

    /// <summary>
    /// 修改栏目信息
    /// </summary>
    private void Update()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //判断是否重名
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] Languageid = (string[])language_tab[i];
            string newname = Request.Form.Get("categoryName_" + Languageid[0])==null?"":Request.Form.Get("categoryName_" + Languageid[0]);
            // A field missing from the form is checked as an empty string. The first name reported
            // as taken redirects before any language is saved.
            if (talrafen.office.channel_category_edit.Checkrename(connStr, newname, columnid) == true)
            {
                Response.Redirect("errmsg.aspx?err=栏目名已存在!");
                return;
            }
        }

        // Each pass of the save loop overwrites this flag, so only the last language's result
        // picks the redirect. With no languages it stays false.
        bool iscolumn_desc = false;

        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] Languageid = (string[])language_tab[i];
            string[] infarry = new string[2];
            infarry[0] = Request.Form.Get("categoryName_" + Languageid[0])==null?"":Request.Form.Get("categoryName_" + Languageid[0]);
            infarry[1] = Request.Form.Get("categoryDesc_" + Languageid[0])==null?"":Request.Form.Get("categoryDesc_" + Languageid[0]);
            // Each language gets two values, name then description, read from fields suffixed with
            // the language id. For id 3 these are categoryName_3 and categoryDesc_3.
            iscolumn_desc=talrafen.office.columndes_edit.Updatecolumn_desc(connStr, infarry, columnid,Languageid[0] );
        }
        if (iscolumn_desc == true)
        {
            // Parsed on '&', this gives successful.aspx backurl=channel_category.aspx?action=list,
            // otherurl=columncategory_edit.aspx?action=add, action=update and the title. Each
            // inner '?' stays inside its value.
            Response.Redirect("successful.aspx?success=修改栏目内容成功!&backurl=channel_category.aspx?action=list&otherurl=columncategory_edit.aspx?action=add&action=update&title=栏目分类内容");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=修改栏目内容失败!");
        }
    }



    /// <summary>
    /// 返回语言对应的PNG地址
    /// </summary>
    /// <param name="languageid"></param>
    /// <returns></returns>
    protected string Lanuagepng(string languageid)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.common.GetLanguagePng(connStr, languageid);
    }

    /// <summary>
    /// 检查操作权限，用于非首页调用的页面 
    /// </summary>
    /// <param name="power"></param>
    private void Checkpower(string power)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string userid;
        if (Session["use_id"] == null)
        {
            userid = "";
        }
        else
        {
            //获取当前用户ID
            userid = Session["use_id"].ToString();
        }
        //检查权限
        if (talrafen.common.CheckPower(connStr, power, userid) == false)
        {
            // Response.Redirect with one argument ends the response, so Page_Load stops here even
            // though no return follows.
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    /// <summary>
    /// 截取各语言信息
    /// </summary>
    private void Languageinf()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = talrafen.common.GetLanguage(connStr);
        
    }

    /// <summary>
    /// 绑定语言列表
    /// </summary>
    private void Languagelist()
    {
        //取得语言列表
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        languagelist = talrafen.common.LanguageList(connStr, "0");
    }
}
