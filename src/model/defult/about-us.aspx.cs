/*
 * Builds the about-us page on first load. It takes the language id from the query string and turns
 * it into a language folder. It loads that folder's language.xml, fetches the two company text
 * blocks, and picks keyword and description marks for the page head. The order in Page_Load
 * matters: ReadXml needs language_dir from Language, and Mark needs language_xml from ReadXml. The
 * language and column ids are also passed to the head, left and foot controls so they render for
 * the same language and section.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using talrafen;

public partial class model_defult_about_us : System.Web.UI.Page
{
    protected string company_introduce;
    protected string company_infromation;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml;
    protected string key_mark;
    protected string des_mark;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["languageid"]))
            {
                language_ID = Request.QueryString["languageid"];
                Language();
                head.language = language_ID;
                left.language = language_ID;
                foot.language = language_ID;
            }
            ReadXml();
            companyintroduce();
            companyinfromation();
            Mark();
        }
    }
    protected string SkinDir()
    {
        return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    private void Mark()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Convert.ToInt32 turns a missing language id into 0 and throws FormatException on a
        // non-numeric one, so only digits reach the filter text.
        string alldata = common.Getmark(cs,"company_desc", "languageid=" + Convert.ToInt32(language_ID));
        // The stored marks come back as one string shaped "keywords^description". An empty part
        // falls back to the first attribute of the about-us element in the language file, so both
        // marks share that fallback text.
        key_mark = string.IsNullOrEmpty((alldata.Split('^')[0])) ? language_xml.GetElementsByTagName("about-us") == null ? "" : language_xml.GetElementsByTagName("about-us")[0].Attributes[0].Value : alldata.Split('^')[0];
        des_mark = string.IsNullOrEmpty((alldata.Split('^')[1])) ? language_xml.GetElementsByTagName("about-us") == null ? "" : language_xml.GetElementsByTagName("about-us")[0].Attributes[0].Value : alldata.Split('^')[1];
    }
    protected string GetUrl()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Geturl(cs).TrimEnd('/');
    }
    private void companyintroduce()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The column id found for the about-us.html flag is what marks this section in the left
        // and head controls.
        string v_column = common.Getcolumnidbyflag(cs,"about-us.html");
        left.column = v_column;
        head.column = v_column;
        company_introduce = about_us.Companyintroduce(cs, language_ID);
    }
    private void companyinfromation()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        company_infromation = about_us.Companyinformation(cs, language_ID);
    }
    private void Language()
    {
        if (!string.IsNullOrEmpty(language_ID))
        {
            string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(cs, language_ID);
        }
    }
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
}
