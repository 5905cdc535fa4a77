/*
 * Edits one column's search-engine metadata (a title, keywords and description for each configured
 * language) and its path flag. On the first GET, the session is checked, then the "channel_manage"
 * permission, then an id query value is required. After that, the language list and column type
 * are loaded, and Update runs when action=update. GetMark, GetFlag and Lanuagepng read the stored
 * values by columnid for display, so they depend on Page_Load having set it. Update reads the
 * language list, so Languageinf must run before it.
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
using talrafen.office;

public partial class office_seo_mark : System.Web.UI.Page
{
    /// <summary>
    /// Each entry is a string[] whose [0] is the language id, used both in form field names and in
    /// the seo_mark calls.
    /// </summary>
    protected  ArrayList language_tab;
    protected string columnid;//栏目id
    protected string cate_type;//栏目类型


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
            Checkpower("channel_manage");

            #endregion

            #region //获取栏目id
            // A missing or empty id ends the request at the error page, so columnid is never null
            // past this point.
            if (string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                Response.Redirect("errmsg.aspx?err=页面不存在!");
                return;
            }

            columnid = Request.QueryString["id"];
            #endregion

            #region //获取语言列表
            // This must come before Update, which loops over language_tab.
            Languageinf();
            #endregion

            #region //更新优化设置
            if (Request.QueryString["action"] == "update")
            {
                //栏目信息
                Update();
            }
            #endregion

        }
    }

    #region //更新优化设置
    private void Update()
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        #region//如果修改的栏目路径已存在，不允许修改
        // A missing flag field is treated as an empty string.
        string flag = Request.Form.Get("flag") == null ? "" : Request.Form.Get("flag");
        // When Checkrepeat reports the flag as taken for this column id, the redirect ends the
        // request before anything is saved.
        if (talrafen.common.Checkrepeat(connectionstr, "columncategory", "flag", flag, columnid, "[ID]"))
        {
            Response.Redirect("errmsg.aspx?err=栏目名已存在!");
        }
        #endregion
        bool success1 = false;//是否修改成功
        // Form fields are named per language; for example, language id 2 reads metaTitle_2,
        // metaKeywords_2 and metaDescription_2, and missing fields become "".
        for (int a = 0;a < language_tab.Count;a++)//遍历语言
        {

            string[] inf = (string[])language_tab[a];
            string[] mark = new string[3];
            mark[0] = Request.Form.Get("metaTitle_" + inf[0]) == null ? "" : Request.Form.Get("metaTitle_" + inf[0]);
            mark[1] = Request.Form.Get("metaKeywords_" + inf[0]) == null ? "" : Request.Form.Get("metaKeywords_" + inf[0]);
            mark[2] = Request.Form.Get("metaDescription_" + inf[0]) == null ? "" : Request.Form.Get("metaDescription_" + inf[0]);
            // Each pass overwrites success1, so after the loop it holds the result for the last
            // entry only; with no languages it stays false and the error page is shown.
            success1 = seo_mark.Updatemark(connectionstr, columnid, inf[0], mark);
            
        }//for end
        // The flag is saved after all the language rows, whatever their results were.
        bool success2 = seo_mark.Updateflag(connectionstr, columnid, flag);

        // The success page is shown only when both the last metadata update and the flag update
        // returned true.
        if (success1 == true)
        {
                if (success2 == true)
                {
                    Response.Redirect("successful.aspx?success=优化设置成功!&backurl=channel_category.aspx?action=list&otherurl=columncategory_edit.aspx?action=add&action=add&title=优化设置");
        
                }
                else
                {
                    Response.Redirect("errmsg.aspx?err=优化设置失败!");
                }

            
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=优化设置失败!");
        }
    }
    #endregion

    #region //显示优化设置
    //显示优化设置
    protected DataTable GetMark(string languageid)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return seo_mark.Getmark(connectionstr, columnid, languageid);
    }
    //获取标识符
    protected string GetFlag()
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return seo_mark.Getflag(connectionstr, columnid);
    }
    //获取语言图片路径
    protected string Lanuagepng(string languageid)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.common.GetLanguagePng(connectionstr, languageid);
    }

    #endregion

    #region //验证权限
    private void Checkpower(string power)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string user_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(connectionstr,power, user_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }
    #endregion


    #region //获取语言列表
    private void Languageinf()
    {
 
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        //语言列表
        language_tab = talrafen.common.GetLanguage(connectionstr);
        //栏目类型
        cate_type = talrafen.office.seo_mark.Getcate_type(connectionstr, columnid);
    }
    #endregion

}
