/*
 * Shows one customer inquiry with its products to a signed-in admin, marks it as handled, and can
 * delete it. On the first GET, the session is checked and then the "inquiry_show" permission. If
 * inquiry_id is given, the inquiry and its products are loaded and its state is updated. If
 * action=del is also given, the stricter "inquiry_del" permission is checked and the same id is
 * deleted. The delete depends on inquuiry_id having been set by the load branch.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using talrafen.office;

public partial class office_inquiry_edit : System.Web.UI.Page
{
    protected string inquiry_content;//咨询信息
    protected string inquuiry_id;//咨询id
    protected ArrayList pro_list;//产品信息

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region //验证权限
          
                // A missing or empty session id sends the user to the login page, and the redirect
                // ends the request.
                if (Session["use_id"] == null || Session["use_id"].ToString() == "")
                {
                    Response.Redirect("index.aspx");
                    return;
                }
                Checkpower("inquiry_show");
            
            #endregion
            if (!string.IsNullOrEmpty(Request.QueryString["inquiry_id"]))
            {
                inquuiry_id = Request.QueryString["inquiry_id"];
                Inquiry(inquuiry_id);
                // The state is updated every time the inquiry is opened, including the request
                // that then deletes it.
                Updatestate(inquuiry_id);
            }
            if (Request.QueryString["action"] == "del")
            {
                #region //验证权限
                Checkpower("inquiry_del");
                #endregion
                // The id comes from the load branch above, so a delete link must also carry
                // inquiry_id.
                Delete(inquuiry_id);
            }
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

    //显示咨询信息
    private void Inquiry(string id)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        inquiry_content = inquiry_inf.Getinquiry(connectionstr, id);
        pro_list = inquiry_inf.Getproductinf(connectionstr, id);

    }

    //修改状态
    private void Updatestate(string id)
    {
        //修改状态
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        inquiry_inf.Updatastate(connectionstr, id);
    }

    //删除咨询
    private void Delete(string id)
    {
        string connectionstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // An empty id goes straight to the error page without calling the delete.
        if (id != "" && inquiry.Deleteinquiry(connectionstr, id))
        {
            Response.Redirect("successful.aspx?success=咨询信息删除成功!&backurl=inquiry.aspx?action=list&action=return");
          
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=咨询信息删除失败!");
        }
    }//Delete end
}
