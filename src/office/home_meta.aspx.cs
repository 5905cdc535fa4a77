/*
 * Edits the home page meta title, keywords and description for every configured language. On a
 * non-postback load it requires a session user, checks the home_meta permission, and fills
 * language_tab and news_categoryid. When the query string has action=update, Update reads three
 * form fields per language, saves them, and redirects to a success or error page. Homemark and
 * Lanuagepng look up stored values and image paths by language id.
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
using talrafen;
public partial class office_home_meta : System.Web.UI.Page
{
    /// <summary>
    /// language语言集合
    /// </summary>
    protected ArrayList language_tab;
    /// <summary>
    /// 新闻分类下分新闻的ID
    /// </summary>
    protected string news_categoryid;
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

            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("home_meta");
            // Must run before Update, which loops over language_tab.
            Languageinf();
            if (Request.QueryString["action"] == "update")
            {
                Update();
            }
        }
    }

    /// <summary>
    /// 截取各语言信息
    /// </summary>
    private void Languageinf()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //获取该语言的栏目
        language_tab = talrafen.common.GetLanguage(connStr);
        // Looks up a column id by the fixed flag "news1.html" and keeps it in a protected field.
        news_categoryid = talrafen.common.Getcolumnidbyflag(connStr, "news1.html");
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
            // A one-argument Response.Redirect ends the response, so Page_Load does not go on to
            // Update.
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    /// <summary>
    /// 修改首页信息
    /// </summary>
    private void Update()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        bool ishomemark = false;

        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] Languageid = (string[])language_tab[i];
            //插入信息
            string[] homemarkarry = new string[3];
            // Missing fields become empty strings. For language id 2 the fields read are
            // metaTitle_2, metaKeywords_2 and metaDescription_2, stored in that order.
            homemarkarry[0] = Request.Form.Get("metaTitle_" + Languageid[0])==null?"":Request.Form.Get("metaTitle_" + Languageid[0]);
            homemarkarry[1] = Request.Form.Get("metaKeywords_" + Languageid[0])==null?"":Request.Form.Get("metaKeywords_" + Languageid[0]);
            homemarkarry[2] = Request.Form.Get("metaDescription_" + Languageid[0])==null?"":Request.Form.Get("metaDescription_" + Languageid[0]);
            ishomemark = talrafen.office.home_meta.Updatehomemark(connStr, Languageid[0], homemarkarry);
        }

        // The flag holds only the last language's save result, since each pass overwrites it. With
        // no languages it stays false.
        if (ishomemark == true)
        {
            // Parsed on '&', this passes success, backurl=home_meta.aspx and action=return;
            // otherurl and title are absent.
            Response.Redirect("successful.aspx?success=首页Mark修改成功!&backurl=home_meta.aspx&action=return");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=首页Mark修改失败!");
        }
    }


    /// <summary>
    /// Returns the stored meta values for one language id, read straight from the data helper.
    /// </summary>
    protected DataTable Homemark(string languageid)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.office.home_meta.Gethomemark(connStr, languageid);
    }
}
