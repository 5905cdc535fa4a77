/*
 * Builds the inquiry statistics page: a four-year option list and two chart data files for a
 * chosen year and month, which two FusionCharts renderers then display. On the first request only,
 * after the use_id session check, Page_Load fills the year list and rewrites Data/Data.xml and
 * Data/Data2.xml under the page's folder. The chart methods point at those same files by relative
 * URL, so the paths in CreateXml and in the render calls must stay in step.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen.office;
using System.Web.SessionState;

public class office_inquiry_statistics : System.Web.UI.Page, IRequiresSessionState
{
    protected string yearlist;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {           
            if ((Session["use_id"] == null || Session["use_id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
                return;
            }
            YearList();
            CreateXml();
        }
    }
    private void YearList()
    {
        yearlist = "";
        int thisyear=DateTime.Now.Year;
        for (int i = 0;i<4;i++ )
        {
            // Starting from the current year Y, the loop gives the options Y, Y+1, Y+2 and Y+3,
            // and no earlier year.
            yearlist = yearlist + "<option value='" + (thisyear + i) + "'>" + (thisyear + i) + "</option>";
        }
    }
    private void CreateXml()
    {
      string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string year = Request.QueryString["year"] == null ? DateTime.Now.Year.ToString() : Request.QueryString["year"];
        // When the query string has no year or month, the current year and "0" are passed instead.
        string month = Request.QueryString["month"] == null ? "0" : Request.QueryString["month"];
        inquiry_statistics.Createdataxml(connStr, Server.MapPath(".") + "/Data/Data.xml", year, month);
        inquiry_statistics.Createdata2xml(connStr, Server.MapPath(".") + "/Data/Data2.xml", year, month);
    }
    public String GetInquiry3DChartHtml()
    {
        return InfoSoftGlobal.FusionCharts.RenderChart("../FusionCharts/Column3D.swf", "Data/Data.xml", "", "chart1", "600", "300", false, false);
    }
    public string GetInquiryLineChartHtml()
    {
        return InfoSoftGlobal.FusionCharts.RenderChart("../FusionCharts/Line.swf", "Data/Data2.xml", "", "chart3", "600", "300", false, false);
    }
}
