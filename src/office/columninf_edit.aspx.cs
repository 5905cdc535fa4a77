/*
 * Serves an admin page that adds or edits one column information record, with its picture or
 * attachment and one translated text block per configured language. Page_Load requires a session
 * user and the news_manage permission. It sets the page caption, button label and next action from
 * the query string, then loads the language table and the language list. When the query string
 * action is insert or update, the posted form is read for each language and written through
 * columninf_edit. The user is then redirected to a success or error page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen;
using talrafen.office;

public partial class office_columninf_desc : System.Web.UI.Page
{
    /// <summary>
    /// Caption text, button label and next action shown by the page; they are set in Page_Load for
    /// the edit and add actions and stay null otherwise.
    /// </summary>
    protected string title;
    protected string but;
    protected string action;
    protected string img;
    protected string languagelist;
    /// <summary>
    /// Rows from common.GetLanguage, each a string array whose first element is the language id
    /// appended to form field names, e.g. contentName_ followed by that id.
    /// </summary>
    protected ArrayList language_tab;
    protected string columnlist;
    /// <summary>
    /// Id of the record being edited, taken from content_id, or 0 when adding.
    /// </summary>
    protected string columninfid;
    protected string flag;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without a logged-in user id in the session, the visitor is sent to the login page
            // and the handler stops.
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            img = "";
            Checkpower("news_manage");
            flag = Request.QueryString["flag"] == null ? "" : Request.QueryString["flag"];
            if (Request.QueryString["action"] == "edit" && !string.IsNullOrEmpty(Request.QueryString["content_id"]))
            {
                columninfid = Request.QueryString["content_id"];
                title = "编辑信息";
                but = "编辑";
                action = "update";
            }
            else if (Request.QueryString["action"] == "add")
            {
                columninfid = "0";
                title = "添加信息";
                but = "添加";
                action = "insert";
            }

            // Loaded before Insert and Update because both index language_tab; an empty table
            // makes the lookup at position 0 throw.
            Languageinf();
            Languagelist();

            if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
            else if (Request.QueryString["action"] == "update")
            {
                Update();
            }
        }
    }

    protected string ColumnList(string checkid, string str, string languageid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Getcolumnlist(constr, checkid, languageid, str, "0");
    }

    protected string ColumnList2(string languageid, string checkid, string columnid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.Getcolumncategory(constr, languageid, checkid, columnid);
    }

    /// <summary>
    /// Returns the tables from columninf_edit.Getcolumninf for one language and record id; Update
    /// reads the picture column from the first row of the first table.
    /// </summary>
    protected DataTable[] Columninf(string languageid, string id)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return columninf_edit.Getcolumninf(constr, languageid, id);
    }

    private void Insert()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        // Category and file belong to the shared record, so only the first language's category
        // field is read.
        string[] language = (string[])language_tab[0];

        string[] columnsinf = new string[2];
        columnsinf[0] = Request.Form.Get("category_" + language[0]) == null ? "" : Request.Form.Get("category_" + language[0]);
        HttpPostedFile file = Request.Files.Get("file");
        string image = "";
        // An empty FileName means no file was chosen, which leaves image empty.
        if (file.FileName != "")
        {
            // IndexOf greater than 0 accepts an image extension anywhere after the first
            // character, e.g. photo.JPG lowercased gives index 5; other files go through
            // CheckUploadType.
            if ((file.FileName.ToLower().IndexOf(".jpg") > 0) || (file.FileName.ToLower().IndexOf(".jpeg") > 0) || (file.FileName.ToLower().IndexOf(".bmp") > 0) || (file.FileName.ToLower().IndexOf(".gif") > 0) || (file.FileName.ToLower().IndexOf(".png") > 0))
            {
                image = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
            }
            else if (common.CheckUploadType(file.FileName))
            {
                string filename = file.FileName;
                string[] parts = filename.Split('.');
                // Other allowed files get a timestamp name plus the text after the last dot, so
                // report.v2.pdf keeps pdf; a name with no dot uses the whole name as its suffix.
                string filepath = "upload/file/" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + "." + parts[parts.Length - 1];
                file.SaveAs(Server.MapPath("~") + "/" + filepath);
                image = filepath;
            }
        }
        columnsinf[1] = image;
        bool result1 = columninf_edit.Insertcolumninf(constr, columnsinf);
        bool result2 = true;
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] lang = (string[])language_tab[i];

            string[] columnsinf_desc = new string[6];
            columnsinf_desc[0] = Request.Form.Get("contentName_" + lang[0]) == null ? "" : Request.Form.Get("contentName_" + lang[0]);
            columnsinf_desc[1] = Request.Form.Get("abstract_" + lang[0]) == null ? "" : Request.Form.Get("abstract_" + lang[0]);
            columnsinf_desc[2] = Request.Form.Get("contentDesc_" + lang[0]) == null ? "" : Request.Form.Get("contentDesc_" + lang[0]);
            columnsinf_desc[3] = Request.Form.Get("metaTitle_" + lang[0]) == null ? "" : Request.Form.Get("metaTitle_" + lang[0]);
            columnsinf_desc[4] = Request.Form.Get("metaKeywords_" + lang[0]) == null ? "" : Request.Form.Get("metaKeywords_" + lang[0]);
            columnsinf_desc[5] = Request.Form.Get("metaDescription_" + lang[0]) == null ? "" : Request.Form.Get("metaDescription_" + lang[0]);
            // The insert call is evaluated before the &&, so every language row is written even
            // after an earlier failure, and result2 stays false once any insert fails.
            result2 = columninf_edit.Insertcolumninf_desc(constr, columnsinf_desc, lang[0]) && result2;
        }

        // The success page is reached only when both the main record and the language rows report
        // success; Redirect ends the response there, so the error redirect runs only otherwise.
        if (result1)
        {
            if (result2)
            {
                Response.Redirect("successful.aspx?success=添加信息成功!&backurl=columninf.aspx?action=list&otherurl=columninf_edit.aspx?action=add&action=add&title=栏目信息");
                return;
            }
        }
        Response.Redirect("errmsg.aspx?err=添加信息失败!");
    }

    private void Update()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        columninfid = Request.QueryString["content_id"];//修改的信息ID取自提交地址

        string[] language = (string[])language_tab[0];

        string[] columnsinf = new string[2];
        columnsinf[0] = Request.Form.Get("category_" + language[0]) == null ? "" : Request.Form.Get("category_" + language[0]);
        HttpPostedFile file = Request.Files.Get("file");
        // Language id 0 is passed here, and a null or empty result leaves image empty.
        DataTable[] old = columninf_edit.Getcolumninf(constr, "0", columninfid);//不上传新文件时保留原图片
        string image = old == null || old[0].Rows.Count == 0 ? "" : old[0].Rows[0]["picture"].ToString();
        // Any chosen file goes through ImageUpload, without the type branches that Insert applies.
        if (file.FileName != "")
        {
            image = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
        }
        string delimg = Request.Form.Get("deleteimg");
        // This is checked after the upload, so deleteimg=1 clears the picture even when a new file
        // was sent.
        if (!string.IsNullOrEmpty(delimg) && delimg == "1")
        {
            image = "";
        }
        columnsinf[1] = image;
        // The main update and each language update use columninfid from the query string.
        bool result1 = columninf_edit.Updatecolumninf(constr, columnsinf, columninfid);
        bool result2 = false;
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] lang = (string[])language_tab[i];

            string[] columnsinf_desc = new string[6];
            columnsinf_desc[0] = Request.Form.Get("contentName_" + lang[0]) == null ? "" : Request.Form.Get("contentName_" + lang[0]);
            columnsinf_desc[1] = Request.Form.Get("abstract_" + lang[0]) == null ? "" : Request.Form.Get("abstract_" + lang[0]);
            columnsinf_desc[2] = Request.Form.Get("contentDesc_" + lang[0]) == null ? "" : Request.Form.Get("contentDesc_" + lang[0]);
            columnsinf_desc[3] = Request.Form.Get("metaTitle_" + lang[0]) == null ? "" : Request.Form.Get("metaTitle_" + lang[0]);
            columnsinf_desc[4] = Request.Form.Get("metaKeywords_" + lang[0]) == null ? "" : Request.Form.Get("metaKeywords_" + lang[0]);
            columnsinf_desc[5] = Request.Form.Get("metaDescription_" + lang[0]) == null ? "" : Request.Form.Get("metaDescription_" + lang[0]);
            result2 = columninf_edit.Updatecolumninf_desc(constr, columnsinf_desc, lang[0], columninfid);
        }

        // Both results must be true for the success page; otherwise the error page is shown.
        if (result1)
        {
            if (result2)
            {
                Response.Redirect("successful.aspx?success=修改信息成功!&backurl=columninf.aspx?action=list&otherurl=columninf_edit.aspx?action=add&action=add&title=栏目信息");
                return;
            }
        }
        Response.Redirect("errmsg.aspx?err=修改信息失败!");
    }

    protected string Lanuagepng(string languageid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.GetLanguagePng(constr, languageid);
    }

    /// <summary>
    /// Redirect ends the response by default, so a user lacking the permission never reaches the
    /// rest of Page_Load.
    /// </summary>
    private void Checkpower(string power)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string user_id = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(constr, power, user_id))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    private void Languageinf()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        language_tab = common.GetLanguage(constr);
    }

    private void Languagelist()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        languagelist = common.LanguageList(constr, "0");
    }
}
