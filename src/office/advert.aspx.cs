/*
 * Admin page that lists adverts, deletes them, switches their display state and saves their sort
 * order, picked by the "action" query value on the first request only. A request with no "use_id"
 * in session is sent to index.aspx. Each action first passes a power code to common.CheckPower,
 * then calls one advert method and redirects to a success or error page. With no action, the list
 * is loaded into advert_inf for the page markup.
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

public partial class office_advent : System.Web.UI.Page
{
    #region 定义变量
    /// <summary>
    /// Filled only on a plain list request; it stays null when an action runs, because the action
    /// redirects instead.
    /// </summary>
    protected ArrayList advert_inf;
    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip every branch, so actions come only from query-string links.
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            // Only one action runs per request, and its return skips loading the list.
            if (Request.QueryString["action"] == "del")
            {
                Checkpower("ad_del");
                Delete();
                return;
            }
            else if (Request.QueryString["action"] == "state")
            {
                Checkpower("ad_manage");
                State();
                return;
            }
            else if (Request.QueryString["action"] == "order")
            {
                Checkpower("ad_manage");
                Order();
                return;
            }
            Advert();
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
        // Response.Redirect with one argument ends the response, so the action after a failed
        // check does not run.
        if (!common.CheckPower(strConn, power, useid))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }
    #endregion

    #region 查询广告
    /// <summary>
    /// 查询广告
    /// </summary>
    private void Advert()
    {

        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        advert_inf = advert.Advertlist(strConn);

    }
    #endregion
    #region 删除广告
    /// <summary>
    /// 删除广告
    /// </summary>
    private void Delete()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string id = Request.QueryString["ad_id"];
        if (advert.Deleteadvert(strConn, id))
        {
            Response.Redirect("successful.aspx?success=广告信息删除成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=delete&title=广告");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=广告信息删除失败!");
        }
    }

    #endregion

    #region 更新显示状态
    private void State()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string id = Request.QueryString["ad_id"];
        // A missing "state" value becomes "1"; any given value is passed on as the raw string.
        string state = Request.QueryString["state"] == null ? "1" : Request.QueryString["state"];
        if (advert.Updataadvertstate(strConn, id, state))
        {
            Response.Redirect("successful.aspx?success=更新显示状态成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=update&title=广告");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=更新显示状态失败!");
        }
    }
    #endregion

    #region 修改排序
    private void Order()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The field holds comma-separated ids: for example, "3,7" reads "sort_order[3]" and
        // "sort_order[7]" and updates those two adverts.
        string ids = Request.Form.Get("ad_id");
        if (!string.IsNullOrEmpty(ids))
        {
            string[] id = ids.Split(',');
            for (int i = 0; i < id.Length; i++)
            {
                string order = Request.Form.Get("sort_order[" + id[i] + "]");
                advert.Updateadvertorder(strConn, id[i], order);
            }
        }
        // Also reached when no ids were posted, so an empty form still reports success.
        Response.Redirect("successful.aspx?success=排序成功!&backurl=advert.aspx?action=list&action=return");
    }
    #endregion
}
