/*
 * Lets a user with the product_manage right download a template sheet or import products from an
 * Excel sheet into a chosen category. The language table is loaded first because the category
 * list, the template and the import all use it. product_import.Excel writes the template under
 * upload/help. An uploaded sheet is saved to a fixed path before product_import.Importproduct
 * reads it.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen.office;
using talrafen;

public partial class office_product_import : System.Web.UI.Page
{
    protected string categorylist;
    protected ArrayList language_tab;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }

            Checkpower("product_manage");

            Languageinf();
            Category();

            if (Request.QueryString["action"] == "downloadexcel")
            {
                DownloadExcel();
            }
            else if (Request.QueryString["action"] == "import")
            {
                Import();
            }
        }
    }

    private void DownloadExcel()
    {
        string helpfile =product_import.Excel(Server.MapPath("~") + "/upload/help",language_tab);
        // The page redirects to the fixed product.xls only when Excel returned a non-empty value;
        // otherwise it renders normally.
        if (helpfile != "")
        {
            Response.Redirect("../upload/help/product.xls");
        }
    }

    private void Languageinf()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = common.GetLanguage(constr);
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

    private void Category()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Category options use only the first configured language.
        string[] language = (string[])language_tab[0];
        categorylist = common.CategoryList(constr, language[0], "0", "0", 1, "-1");
    }

    private void Import()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string cate = Request.Form.Get("category");
        HttpPostedFile file = Request.Files.Get("excelfile");
        
        // With no file chosen, nothing is imported and no redirect happens.
        if (file.FileName != "")
        {
            // Every import saves to and then reads from this one products.xls, overwriting the
            // previous upload.
            string path = Server.MapPath("~") + "/upload/file/products.xls";
            file.SaveAs(path);
            bool result = product_import.Importproduct(constr, path, cate, Server.MapPath("~"), Server.MapPath("."),language_tab);
            if (result)
            {
                Response.Redirect("successful.aspx?success=产品导入成功!&backurl=product_import.aspx&action=return");
            }
            else
            {
                Response.Redirect("errmsg.aspx?err=产品导入失败!");
            }
        }
    }
}
