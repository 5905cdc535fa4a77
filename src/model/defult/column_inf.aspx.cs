/*
 * Shows one column entry with its breadcrumb, related entries and meta tags. On the first request,
 * Page_Load hands the languageid to the head, left and foot controls. When an id is present,
 * Navigation and ColumnInfromation fill navigation, columnname, column_inf and othercolumninf.
 * ReadXml then loads the language file. Mark runs last because it falls back to column_inf for the
 * keywords and description.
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

public partial class model_defult_column_inf : System.Web.UI.Page
{
    protected string column_inf;
    protected string navigation;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml = null;
    protected string key_mark;
    protected string des_mark;
    protected string columnname;
    protected System.Collections.ArrayList othercolumninf = null;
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
            if(!string.IsNullOrEmpty( Request.QueryString["id"])){
                Navigation(Request.QueryString["id"]);
                ColumnInfromation(Request.QueryString["id"]);
            }
            ReadXml();
            Mark();
        }
    }


    /// <summary>
    /// 获取模板路径
    /// </summary>
    /// <returns>当模板路径为空时返回空</returns>
    protected string SkinDir()
    {

       return common.GetSkinDir(Server.MapPath(".") + "/config.xml");
    }
    /// <summary>
    /// 获取Meta
    /// </summary>
    private void Mark()
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Both query values pass through SqlNumber, so the condition text only ever holds
        // integers, for example languageid=2 and columncategoryinfid=15.
        string infmark = common.Getmark(connstr, "columncategoryinf_desc", "languageid=" + SqlNumber(language_ID) + " and columncategoryinfid=" + SqlNumber(Request.QueryString["id"]));
         // infmark holds the keywords in field 0 and the description in field 1, split on '^'.
         // Either one, when empty, is replaced by field 0 of column_inf, so that field is the
         // fallback for both.
         key_mark = infmark.Split('^')[0]!=""?infmark.Split('^')[0]:column_inf.Split('^')[0];
        des_mark =  infmark.Split('^')[1]!=""?infmark.Split('^')[1]:column_inf.Split('^')[0];
    }
    /// <summary>
    /// 取数字参数
    /// </summary>
    private static string SqlNumber(string value)
    {
        int number;
        // int.TryParse accepts surrounding whitespace and a sign, so " 12" becomes "12", while
        // null, empty or "abc" all become "0".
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
    /// 获取分类信息
    /// </summary>
    /// <param name="id">信息分类ID</param>
    private void ColumnInfromation(string id) 
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        columnname = talrafen.column_inf.Getcolumnname(connstr,language_ID,id);
        // column_inf must be filled here before Mark runs, since Mark splits it whenever a meta
        // field is empty.
        column_inf = talrafen.column_inf.Columninformation(connstr, language_ID, id);
        othercolumninf = talrafen.column_inf.Getotherinf(connstr,language_ID,id,"4");
    }

    /// <summary>
    /// 获取导航栏
    /// </summary>
    /// <param name="id">信息分类ID</param>
    private void Navigation(string id)
    {
        string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        navigation = talrafen.column_inf.Navigation(connstr, language_ID, id);
    }
    /// <summary>
    /// 获取多语言配置
    /// </summary>
    private void Language()
    {
        if (!String.IsNullOrEmpty(language_ID))
        {
            string connstr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            // language_dir stays null when no languageid was given, because Language is only
            // called inside that branch and repeats the check here.
            language_dir = common.GetLnaguageDir(connstr, language_ID);
        }
    }
    /// <summary>
    /// 读XML
    /// </summary>
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        // Loads the language file from the application root, as the other pages do. Its contents
        // are exposed to the markup through language_xml.
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
}
