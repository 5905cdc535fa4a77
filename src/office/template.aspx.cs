using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_template : System.Web.UI.Page
{
    protected string model_list;   //模板列表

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
            if (Request.QueryString["action"] == "model")
            {
                Model();
            }
            string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            model_list = talrafen.office.template.Getmodellist(constr, Server.MapPath("~/model"));
        }
    }

    private void Checkpower(string power)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string user_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(constr, power, user_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    //启用模板
    private void Model()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        if (talrafen.office.template.Updatemodel(constr, Request.QueryString["dir"]))
        {
            Response.Redirect("successful.aspx?success=模板启用成功!&backurl=template.aspx&action=return");
            return;
        }
        Response.Redirect("errmsg.aspx?err=模板启用失败!");
    }
}
