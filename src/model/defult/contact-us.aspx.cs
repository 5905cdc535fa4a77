/*
 * Builds the contact page on first load. It turns the query-string language id into a language
 * folder, fetches the company details and the contact list for that language, and loads the
 * folder's language.xml. Language runs first because Contant depends on language_ID and ReadXml
 * depends on language_dir, which Language sets.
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
using System.Xml;
using talrafen;

public partial class model_defult_contact_us : System.Web.UI.Page
{
    protected string contant;
    protected string language_ID;
    protected string language_dir;
    /// <summary>
    /// Holds the contact entries returned for the current language by Getlinkmaninf.
    /// </summary>
    protected ArrayList linkman_list;
    protected XmlDocument language_xml;
    protected string companyinf;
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
            Contant();
            ReadXml();
        }
    }
    protected string SkinDir()
    {
        return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    protected string GetUrl()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Geturl(cs).TrimEnd('/');
    }
    private void Contant()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Same column lookup as the other pages, keyed by the contact-us.html flag, so head and
        // left mark this section.
        string v_column =common.Getcolumnidbyflag(cs,"contact-us.html");
        left.column = v_column;
        head.column = v_column;
        companyinf = contact_us.Getcompanyinf(cs, language_ID);
        linkman_list = contact_us.Getlinkmaninf(cs,language_ID);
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
