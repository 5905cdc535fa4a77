/*
 * Serves the admin category list page and handles three commands named by the action query value:
 * delete, toggle the display state, and reorder. Each command first checks its own permission,
 * then writes through the category helpers and redirects to a result page. Because a redirect ends
 * the request, the list data is only built when no command ran. That data is the category list for
 * the first language and the language option string. Category is exposed for per-language lists
 * keyed by the category_id query value.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using talrafen;
using talrafen.office;


public partial class office_category : System.Web.UI.Page
{
    #region 定义变量
    protected string category_cn;
    protected string category_en;
    protected string categorylist;
    protected string languagelist;
    /// <summary>
    /// Holds the rows from common.GetLanguage. Each row is a string array whose element 0 is the
    /// language id.
    /// </summary>
    protected ArrayList language_tab;
   
    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            // Each command ends in a redirect, so Languageinf and Languagelist only run on a plain
            // visit.
            if (Request.QueryString["action"] == "del")
            {
                Checkpower("category_del");
                Delect();
            }
            else if (Request.QueryString["action"] == "state")
            {
                Checkpower("category_manage");
                State();
            }
            else if (Request.QueryString["action"] == "order")
            {
                Checkpower("category_manage");
                Order();
            }
            Languageinf();
            Languagelist();

        }
    }
    #endregion

    #region 检查该操作的权限
    /// <summary>
    /// 检查该操作的权限
    /// </summary>
    /// <param name="power">权限代码</param>
    private void Checkpower(string power)
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string useid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(strConn, power, useid))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }
    #endregion 

    #region 取得语言
    /// <summary>
    /// 取得语言
    /// </summary>
    private void Languageinf()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = common.GetLanguage(strConn);
        // Only the first language's categories are listed. This assumes GetLanguage returns at
        // least one row.
        string[] language = (string[])language_tab[0];
        categorylist =common.CategoryList(strConn,language[0],"0","0",1,"-1");
    }
    #endregion

    #region 取得语言列表
    private void Languagelist()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        languagelist = common.LanguageList(strConn, "0");
    }
    #endregion

    #region 取得该语言的分类列表
    /// <summary>
    /// 取得该语言的分类列表
    /// </summary>
    /// <param name="languageid">语言Id</param>
    /// <returns>分类列表</returns>
    protected ArrayList Category(string languageid)
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // With no category_id it passes "0". The same default appears in Delect and State below.
        string categoryid = string.IsNullOrEmpty(Request.QueryString["category_id"]) ? "0": Request.QueryString["category_id"];
        return category.Categorylist(strConn, languageid, categoryid);
    }
    #endregion

    #region 删除分类信息
    /// <summary>
    /// 删除分类信息
    /// </summary>
    private void Delect()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string categoryid = string.IsNullOrEmpty(Request.QueryString["category_id"]) ? "0" : Request.QueryString["category_id"];

        if (category.Deletecategory(strConn,categoryid))
        {
            Response.Redirect("successful.aspx?success=分类信息删除成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=delete&title=分类");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=分类信息删除失败!");
        }
    }
    #endregion

    #region 修改分类的显示状态
    /// <summary>
    /// 修改分类的显示状态
    /// </summary>
    private void State()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string categoryid = string.IsNullOrEmpty(Request.QueryString["category_id"]) ? "0" : Request.QueryString["category_id"];
        // A missing state value falls back to "1".
        string state = string.IsNullOrEmpty(Request.QueryString["state"]) ? "1" : Request.QueryString["state"];
        if (category.Updatecategorystate(strConn,categoryid,state))
        {
            Response.Redirect("successful.aspx?success=显示状态修改成功!&backurl=category.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=显示状态修改失败!");
        }
    }
    #endregion

    #region 修改分类排序
    /// <summary>
    /// 修改分类排序
    /// </summary>
    private void Order()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // A comma-separated list of the ids whose new order is posted in fields named
        // sortOrder[id].
        string idlist = Request.Form.Get("categoryids");
        string doneids = "";
        if (!string.IsNullOrEmpty(idlist))
        {
            string[] categoryids = idlist.Split(',');
            for (int i = 0; i < categoryids.Length; i++)
            {
                // doneids is a comma-led list used to skip repeats. For ids "3,5,3": the first
                // pass gives ",3", the second gives ",3,5", and on the third, ",3,5," already
                // contains ",3,", so 3 is skipped.
                if ((doneids + ",").IndexOf("," + categoryids[i] + ",") < 0)
                {
                    string orderForm = Request.Form.Get("sortOrder[" + categoryids[i] + "]");
                    if (!string.IsNullOrEmpty(orderForm))
                    {
                        // If the same field name is posted more than once, the form joins the
                        // values with commas, and only the first is used.
                        string[] neworder = orderForm.Split(',');
                        category.Updatecategoryorder(strConn,categoryids[i],neworder[0]);
                    }
                    doneids = doneids + "," + categoryids[i];
                }
            }
        }
         // The success page is shown whatever each Updatecategoryorder call returned.
         Response.Redirect("successful.aspx?success=排序成功!&backurl=category.aspx?action=list&action=return");
    }
    #endregion

   

   
    
    
}
