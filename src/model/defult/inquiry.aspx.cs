/*
 * Handles the product inquiry form. It keeps a comma-separated list of chosen product ids in the
 * session, saves a submitted inquiry with per-product quantities, and mails a notice to the site
 * contact. On first load it resolves the language and merges ids from the query string or the
 * posted product[] field into the session list. It then loads language.xml before any action runs,
 * since every result message is read from it. Action insert reads the full form and action inf
 * reads a short set from the query string. Both need the one-time security code, then store the
 * inquiry, record the products and send the email.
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
using System.Net.Mail;
using System.Text;
public partial class model_defult_inquiry : System.Web.UI.Page
{
    protected string product;
    private string productid;
    protected string msg;
    protected string countrylist;
    protected string language_ID;
    protected string language_dir;
    protected XmlDocument language_xml;
    /// <summary>
    /// Eight localized messages indexed by position, from errtheme at 0 to codeerr at 7, so
    /// anything reading them depends on this order.
    /// </summary>
    protected string[] errmsg;
    /// <summary>
    /// Product details for the ids still in the session list, set by ProductList after any
    /// submission has removed saved ids.
    /// </summary>
    protected ArrayList prolist;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            msg = "";
            if (!string.IsNullOrEmpty(Request.QueryString["languageid"]))
            {
                language_ID = Request.QueryString["languageid"];
                Language();
                head.language = language_ID;
                left.language = language_ID;
                foot.language = language_ID;
            }
            // An id in the query string takes priority; the posted product[] field is read only
            // when no id is given.
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                msg = "";
                productid = Request.QueryString["id"];
                CheckaddSession(Request.QueryString["id"]);
            }
            else if (Request.Form.Get("product[]") != null)
            {
                // product[] values arrive as one comma-joined string, so "12,15" adds 12 then 15,
                // each skipped if already listed.
                string[] prolist = Request.Form.Get("product[]").Split(',');
                for (int i = 0; i < prolist.Length; i++)
                {
                    CheckaddSession(prolist[i]);
                }
            }
            else
            {
                // Splitting an empty string yields one empty element, and CheckaddSession ignores
                // empty ids, so this branch leaves the session unchanged.
                string[] prolist = "".Split(',');
                for (int i = 0; i < prolist.Length; i++)
                {
                    CheckaddSession(prolist[i]);
                }
            }
            ReadXml(); //提交前先读语言文件,先把 id 产品加入询盘再提交
            // Only one action runs per request; any other value just shows the form.
            if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
            else if (Request.QueryString["action"] == "inf")
            {
                Informaiton();
            }
            // ProductList runs after the actions so the list reflects ids that Insertproduct has
            // already removed from the session.
            ProductList();
            Country();
            ErrMsg();

        }
    }
    private void ProductList()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        string idlist =Session["inquiry_product"]==null?"":Session["inquiry_product"].ToString();
        prolist = talrafen.inquiry.Getproductinf(cs, language_ID, idlist);
        string v_column = common.Getcolumnidbyflag(cs, "inquiry.aspx");
        head.column = v_column;
    }
    /// <summary>
    /// Appends id to the session's comma-separated list unless it is empty or already present. With
    /// "3,7" stored, id 7 returns early, id 9 gives "3,7,9", and id "" changes nothing. Matching is
    /// exact per element, so " 9" and "9" count as different ids.
    /// </summary>
    private void CheckaddSession(string id)
    {
        string productid = Session["inquiry_product"] == null ? "" : Session["inquiry_product"].ToString();
        string[] products=productid.Split(',');
        for (int i = 0; i < products.Length; i++)
        {
            if (id == products[i])
            {
                return;
            }
           
        }
        if (id != "")
        {
            // The first id is stored without a leading comma so the list never starts with an
            // empty element.
            if (Session["inquiry_product"] == null || Session["inquiry_product"].ToString()=="")
            {
                Session["inquiry_product"] = id;
            }
            else
            {
                Session["inquiry_product"] = Session["inquiry_product"].ToString() + "," + id;
            }
        }
    }
    protected string SkinDir()
    {
        // Unlike the other pages, the skin config is found through the template name read from the
        // database, giving ~/model/<template>/config.xml rather than the current folder.
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string template = talrafen.office.createstatic.Gettemplate(cs);
        return common.GetSkinDir(Server.MapPath("~") + "/model/" + template + "/config.xml");
    }
    private void ErrMsg()
    {
        errmsg = new string[8];
        // Each entry takes the first attribute of the first element with that tag in the language
        // file.
        errmsg[0] = language_xml.GetElementsByTagName("errtheme") == null ? "" : language_xml.GetElementsByTagName("errtheme")[0].Attributes[0].Value;
        errmsg[1] = language_xml.GetElementsByTagName("errmsg") == null ? "" : language_xml.GetElementsByTagName("errmsg")[0].Attributes[0].Value;
        errmsg[2] = language_xml.GetElementsByTagName("errcompany") == null ? "" : language_xml.GetElementsByTagName("errcompany")[0].Attributes[0].Value;
        errmsg[3] = language_xml.GetElementsByTagName("errname") == null ? "" : language_xml.GetElementsByTagName("errname")[0].Attributes[0].Value;
        errmsg[4] = language_xml.GetElementsByTagName("errphone") == null ? "" : language_xml.GetElementsByTagName("errphone")[0].Attributes[0].Value;
        errmsg[5] = language_xml.GetElementsByTagName("erremail") == null ? "" : language_xml.GetElementsByTagName("erremail")[0].Attributes[0].Value;
        errmsg[6] = language_xml.GetElementsByTagName("emailerr") == null ? "" : language_xml.GetElementsByTagName("emailerr")[0].Attributes[0].Value;
        errmsg[7] = language_xml.GetElementsByTagName("codeerr") == null ? "" : language_xml.GetElementsByTagName("codeerr")[0].Attributes[0].Value;
    }
    protected string GetUrl()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Geturl(cs).TrimEnd('/');
    }
    private void ReadXml()
    {
        language_xml = new XmlDocument();
        language_xml.Load(Server.MapPath("~") + "/language/" + language_dir + "/language.xml");
    }
    /// <summary>
    /// Short inquiry sent through the query string. Only subject, content, email, tel and the
    /// client address are filled; the other slots of the 12-item array stay empty so positions line
    /// up with those built by Insert.
    /// </summary>
    private void Informaiton()
    {
        string subject = Request.QueryString["subject"] == null ? "" : Request.QueryString["subject"];
        string content = Request.QueryString["content"] == null ? "" : Request.QueryString["content"];
        string tel = Request.QueryString["tel"] == null ? "" : Request.QueryString["tel"];
        string email = Request.QueryString["email"] == null ? "" : Request.QueryString["email"];
        string confirm = Request.QueryString["confirm"] == null ? "" : Request.QueryString["confirm"];
        // On a failed code check, CheckSecurityCode has already set msg to the error text and
        // nothing is stored.
        if(CheckSecurityCode(confirm))
        {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string[] inf = { subject, content, "", "", "", email, tel, "", "", "", "",Request.UserHostAddress };
        if (inquiry.Insertinquiry(cs, inf))
        {
            // Insertproduct must come after Insertinquiry, because it links products to the
            // highest consult id at that moment.
            Insertproduct();
            msg = "<div class='successA'>" + (language_xml.GetElementsByTagName("success") == null ? "" : language_xml.GetElementsByTagName("success")[0].Attributes[0].Value) + "</div>";
            SendEmail();
        }
        else
        {
            msg = "<div class='errorA'>" + (language_xml.GetElementsByTagName("fail") == null ? "" : language_xml.GetElementsByTagName("fail")[0].Attributes[0].Value) + "</div>";
        }
        }
    }
    private void Country()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        countrylist = common.GetCountryList(cs);
    }
    /// <summary>
    /// Full form submission with the code read from confirmText. On success the 12 values go to
    /// Insertinquiry in a fixed order: subject, content, company, name, sex, email, tel, fax,
    /// country, address, website and client address. Missing fields are sent as empty strings.
    /// </summary>
    private void Insert()
    {
        string confirm = Request.Form.Get("confirmText") == null ? "" : Request.Form.Get("confirmText");
        if (CheckSecurityCode(confirm))
        {
            string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            string[] inf = {Request.Form.Get("subject") == null ? "" : Request.Form.Get("subject"),
                            Request.Form.Get("content") == null ? "" : Request.Form.Get("content"),
                            Request.Form.Get("companyName") == null ? "" : Request.Form.Get("companyName"),
                            Request.Form.Get("name") == null ? "" : Request.Form.Get("name"),
                            Request.Form.Get("sex") == null ? "" : Request.Form.Get("sex"),
                            Request.Form.Get("email") == null ? "" : Request.Form.Get("email"),
                            Request.Form.Get("tel") == null ? "" : Request.Form.Get("tel"),
                            Request.Form.Get("fax") == null ? "" : Request.Form.Get("fax"),
                            Request.Form.Get("country") == null ? "" : Request.Form.Get("country"),
                            Request.Form.Get("address") == null ? "" : Request.Form.Get("address"),
                            Request.Form.Get("website") == null ? "" : Request.Form.Get("website"),
                            Request.UserHostAddress
            };
            if (inquiry.Insertinquiry(cs, inf))
            {
                Insertproduct();
                msg = "<div class='successA'>" + (language_xml.GetElementsByTagName("success") == null ? "" : language_xml.GetElementsByTagName("success")[0].Attributes[0].Value) + "</div>";
                // The email content is built from the highest consult id, so it is sent only after
                // the inquiry and its products are recorded.
                SendEmail();
            }
            else
            {
                msg = "<div class='errorA'>" + (language_xml.GetElementsByTagName("fail") == null ? "" : language_xml.GetElementsByTagName("fail")[0].Attributes[0].Value) + "</div>";
            }
        }
    }
    /// <summary>
    /// Links each session product to the newest consult id, using the quantity posted in
    /// quantity_&lt;id&gt; or 0 if absent. Each id that is linked successfully is removed from the
    /// session list; ids whose insert failed stay for a later submission.
    /// </summary>
    private void Insertproduct()
    {
        string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string productlist = 
        Session["inquiry_product"] == null ? "" : Session["inquiry_product"].ToString();
        // Read once before the loop, so every product attaches to the same consult row.
        string maxid = common.GetMaxId(cs, "consult");
        if (!string.IsNullOrEmpty(productlist))
        {
            string[] products = productlist.Split(',');
            string productid = Session["inquiry_product"]==null?"":Session["inquiry_product"].ToString();
            // Wrapping the list in commas lets a whole id be matched. With "3,7,9" and 7 saved,
            // ",7," in ",3,7,9," becomes ",", giving ",3,9,", which trimming turns into "3,9".
            productid = ","+productid + ",";
            for (int i = 0; i < products.Length; i++)
            {
                string quantity = Request.Form.Get("quantity_" + products[i])==null?"0":Request.Form.Get("quantity_" + products[i]);
                if (inquiry.Insertinquiryproduct(cs, products[i], maxid, quantity))
                {
                    if (productid.IndexOf("," + products[i] + ",")>=0)
                    productid = productid.Replace("," + products[i] + ",",",");
                }
            }
            productid = productid.TrimStart(',');
            productid = productid.TrimEnd(',');
            productid = productid == "," ? "" : productid;
            Session["inquiry_product"] = productid;
      
        }
       
        
    }
    /// <summary>
    /// Sends a notice about the newest inquiry. Server settings arrive as one comma-separated
    /// string read by position: sender address at 0, SMTP host at 1 and password at 2. The sender
    /// address also serves as the login name. Nothing is sent if either the server settings or the
    /// contact address is empty.
    /// </summary>
    private void SendEmail()
    {
        string cs=System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string serverinf = talrafen.office.login.GetServerEmail(cs);
        string linkinf = talrafen.inquiry.Getlinkmanmail(cs, language_ID);
        if (!string.IsNullOrEmpty(linkinf))
        {
            // Only the first stored contact address is used, so "a,b" sends to a.
            linkinf = linkinf.Split(',')[0];
        }
        if (serverinf != "" && linkinf !="")
        {
        string[] server = serverinf.Split(',');
        
        
        string maxid = common.GetMaxId(cs, "consult");
        string mailinf = talrafen.office.inquiry_transpond.Getmailcontent(cs, maxid);
        MailMessage mm = new MailMessage();
        mm.From = new MailAddress(server[0]);
        mm.To.Add(linkinf);
        // Subject and body are both encoded as gb2312.
        mm.BodyEncoding = Encoding.GetEncoding("gb2312");
        mm.Subject = "您好,请查收新的咨询信息";
        mm.SubjectEncoding = Encoding.GetEncoding("gb2312");
        mm.Body = mailinf;
        SmtpClient sc = new SmtpClient(server[1]);
        sc.DeliveryMethod = SmtpDeliveryMethod.Network;
        sc.Credentials = new System.Net.NetworkCredential(server[0], server[2]);
        // A send failure throws out of the request after the inquiry and products have already
        // been saved.
        sc.Send(mm);
        }
    }

    /// <summary>
    /// Compares input with the session code under CheckCode, ignoring case, and clears msg on a
    /// match. When no code is in the session or the input differs, msg gets the localized errcode
    /// text. Callers pass "" for a missing field, so input is never null here.
    /// </summary>
    private bool CheckSecurityCode(string input)
    {
        string sessionCode = Session["CheckCode"] as string;
        if (sessionCode != null && input.ToLower() == sessionCode.ToLower())
        {
            Session.Remove("CheckCode"); //验证码只能用一次
            msg = "";
            return true;
        }
        else
        {
            msg = "<div class='errorA'>" + (language_xml.GetElementsByTagName("errcode") == null ? "" : language_xml.GetElementsByTagName("errcode")[0].Attributes[0].Value) + "</div>";
            return false;
        }
    }
    private void Language()
    {
        if (!string.IsNullOrEmpty(language_ID))
        {
            string cs = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
            language_dir = common.GetLnaguageDir(cs, language_ID);
        }
    }
}
