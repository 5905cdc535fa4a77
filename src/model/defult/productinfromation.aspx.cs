/*
 * Shows a single product with its images, other products, breadcrumb, meta tags and localized
 * validation messages. On the first request, Page_Load passes the languageid to the head, left and
 * foot controls. When an id is present, Product, Otherproduct and Navigation fill productinf,
 * imginf, otherproduct and navigation. ReadXml must come before ErrMsg, which reads language_xml,
 * and Mark needs productinf for its fallback. All results are left in protected fields for the
 * markup.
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
using System.Xml;
using talrafen;

public partial class model_defult_productinfromation : System.Web.UI.Page
{
    protected string productinf;
    protected string navigation;
    protected string productid;
    protected string language_ID;
    protected string language_dir;
    protected System.Collections.ArrayList imginf = null;
    protected System.Collections.ArrayList otherproduct = null;
    protected XmlDocument language_xml;
    protected string key_mark;
    protected string des_mark;
    protected string[] errmsg = null;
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
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                productid = Request.QueryString["id"];
                Product(productid);
                Otherproduct(productid);
                Navigation(productid);
            }
            // The order matters: ErrMsg reads language_xml, so ReadXml has to load it first.
            ReadXml();
            Mark();
            ErrMsg();
        }
    }

    /// <summary>
    /// 获取模板路径
    /// </summary>
    /// <returns>当模板路径为空时返回空</returns>
    protected string SkinDir()
    {

       return  common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    /// <summary>
    /// Fills errmsg with five strings in fixed positions: errtheme, errmsg, errphone, emailerr and
    /// codeerr. Each is the value of the first attribute on the first element with that tag name,
    /// or an empty string when the tag is absent. A missing tag therefore never shifts the other
    /// positions.
    /// </summary>
    private void ErrMsg()
    { //验证
        errmsg = new string[5];
        errmsg[0] = language_xml.GetElementsByTagName("errtheme").Count == 0 ? "" : language_xml.GetElementsByTagName("errtheme")[0].Attributes[0].Value;
        errmsg[1] = language_xml.GetElementsByTagName("errmsg").Count == 0 ? "" : language_xml.GetElementsByTagName("errmsg")[0].Attributes[0].Value;
        errmsg[2] = language_xml.GetElementsByTagName("errphone").Count == 0 ? "" : language_xml.GetElementsByTagName("errphone")[0].Attributes[0].Value;
        errmsg[3] = language_xml.GetElementsByTagName("emailerr").Count == 0 ? "" : language_xml.GetElementsByTagName("emailerr")[0].Attributes[0].Value;
        errmsg[4] = language_xml.GetElementsByTagName("codeerr").Count == 0 ? "" : language_xml.GetElementsByTagName("codeerr")[0].Attributes[0].Value;
    }

    /// <summary>
    /// 获取Meta
    /// </summary>
    private void Mark()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The language and product id pass through SqlNumber before entering the condition text,
        // so a non-numeric id becomes 0, giving for example languageid=1 and productid=0.
        string infmark = common.Getmark(connstr, "product_desc", "languageid=" + SqlNumber(language_ID) + " and productid=" + SqlNumber(productid));
        // Field 0 of infmark is the keywords and field 1 is the description. Each falls back to
        // field 0 of productinf when empty.
        key_mark = infmark.Split('^')[0]!=""?infmark.Split('^')[0]:productinf.Split('^')[0];
        des_mark = infmark.Split('^')[1]!=""?infmark.Split('^')[1]:productinf.Split('^')[0];
    }
    /// <summary>
    /// 取数字参数
    /// </summary>
    private static string SqlNumber(string value)
    {
        int number;
        // " 8" parses to "8", while "8a", null or an empty value give "0".
        return int.TryParse(value, out number) ? number.ToString() : "0";
    }
    /// <summary>
    /// 获取网址
    /// </summary>
    protected string GetUrl()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string url = common.Geturl(connstr);
        return url.TrimEnd('/');
    }
    /// <summary>
    /// 获取产品信息
    /// </summary>
    /// <param name="id">产品ID</param>
    private void Product(string id)
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        productinf = productinformation.Productinformation(connstr, language_ID, id);
        // imginf is fetched by product id alone, without the language argument that productinf
        // uses.
        imginf = productinformation.Imageinf(connstr, id);
    }
    /// <summary>
    /// 获取其它产品
    /// </summary>
     /// <param name="id">产品ID</param>
    private void Otherproduct(string id) 
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        //获取数量并分类
        string productnum = talrafen.productinformation.Getotherproductnum(connstr);
        // When the stored count comes back empty, "5" is used instead. Any other value is passed
        // through unchanged as text.
        otherproduct = productinformation.Otherproduct(connstr, language_ID, id, productnum==""?"5":productnum);
        
    }
    /// <summary>
    /// 获取导航栏
    /// </summary>
    /// <param name="id">产品ID</param>
    private void Navigation(string id) 
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The breadcrumb is looked up by product id and language, and kept as a string for the
        // markup.
        navigation = productinformation.Navigation(connstr, language_ID, id);
    }
    /// <summary>
    /// 获取多语言配置
    /// </summary>
    private void Language()
    {
        if (!String.IsNullOrEmpty(language_ID))
        {
            string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(connstr, language_ID);
        }
    }
    /// <summary>
    /// 读XML
    /// </summary>
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        // language_dir comes from Language. The same root-relative pattern is used on the other
        // pages.
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
}
