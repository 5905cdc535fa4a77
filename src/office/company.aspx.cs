using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using talrafen;

public partial class office_company : System.Web.UI.Page
{
    protected ArrayList language_tab;   //语言集合
    protected DataTable company_inf;    //公司信息 (logo,registrationtime,website,postcode)
    //各语言的公司介绍字段, 表单名为 字段_语言ID
    protected static readonly string[] desc_fields = { "name", "type", "products", "address", "peoples", "brand", "certificate", "annualsales", "marketplace", "exportscale", "milladdress", "millsize", "summary", "introduce" };

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("company_edit");
            if (Request.QueryString["action"] == "update")
            {
                Update();
            }
            Company();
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

    private void Company()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = common.GetLanguage(constr);
        DataTable[] dt = talrafen.office.company.Getcompanyinformation(constr, "0");
        company_inf = dt == null ? null : dt[0];
    }

    //取该语言的公司介绍 (company_desc 的一行), 没有时为 null
    protected DataRow Companydesc(string languageid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable[] dt = talrafen.office.company.Getcompanyinformation(constr, languageid);
        return dt == null || dt[1] == null || dt[1].Rows.Count == 0 ? null : dt[1].Rows[0];
    }

    private void Update()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //logo: 上传了新图片就用新的, 否则保留原来的
        DataTable[] dt = talrafen.office.company.Getcompanyinformation(constr, "0");
        string logo = dt == null || dt[0] == null || dt[0].Rows.Count == 0 ? "" : dt[0].Rows[0]["logo"].ToString();
        HttpPostedFile file = Request.Files.Get("logo");
        if (file != null && file.FileName != "")
        {
            logo = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
        }
        bool result = talrafen.office.company.Updatecompany(constr, new string[] { logo, Request.Form.Get("registrationtime") ?? "", Request.Form.Get("website") ?? "", Request.Form.Get("postcode") ?? "" });
        foreach (string[] language in common.GetLanguage(constr))
        {
            string[] items = Array.ConvertAll(desc_fields, f => Request.Form.Get(f + "_" + language[0]) ?? "");
            result = talrafen.office.company.Updatecompany_desc(constr, language[0], items) && result;
        }
        if (result)
        {
            Response.Redirect("successful.aspx?success=公司信息修改成功!&backurl=company.aspx&action=return");
            return;
        }
        Response.Redirect("errmsg.aspx?err=公司信息修改失败!");
    }
}
