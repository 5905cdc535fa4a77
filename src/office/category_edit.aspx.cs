/*
 * Serves an admin form for adding or editing a product category, with one set of descriptive
 * fields for each configured language. On the first request it checks the session and the
 * category_manage right. It picks insert or update mode from whether category_id is in the query
 * string, then loads the language table that the category list and both save paths index into.
 * When the query string's action is insert or update, it writes the posted form through
 * category_edit: first the category row, then one description row per language. After that it
 * redirects to a success or error page.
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

public partial class office_category_edit : System.Web.UI.Page
{
    /// <summary>
    /// Set to "insert" or "update" in Page_Load, depending on whether category_id was given.
    /// </summary>
    protected string action;
    /// <summary>
    /// Button label; it is chosen together with action and title in Page_Load.
    /// </summary>
    protected string but;
    protected string title;
    /// <summary>
    /// Id of the category being edited, taken from the query string; it is "0" in insert mode.
    /// </summary>
    protected string categoryid;
    /// <summary>
    /// HTML option list of categories in the first configured language, built by Searchlist.
    /// </summary>
    protected string categorylist;
    protected string languagelist;
    /// <summary>
    /// Languages from common.GetLanguage. Each entry is cast to string[], and its first element is
    /// used as the language id; entry 0 serves as the language for the category list and the parent
    /// field.
    /// </summary>
    protected ArrayList language_tab;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing or empty use_id in the session sends the user to index.aspx before any
            // permission or database work.
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }

            // Checkpower redirects when the right is missing, and Response.Redirect with one
            // argument ends the response, so nothing below runs in that case.
            Checkpower("category_manage");

            if (!string.IsNullOrEmpty(Request.QueryString["category_id"]))
            {
                categoryid = Request.QueryString["category_id"];
                action = "update";
                but = "提交";
                title = "编辑分类";
            }
            else
            {
                categoryid = "0";
                action = "insert";
                but = "添加";
                title = "添加分类";
            }

            // Languageinf must run first, because Searchlist, Insert and Update all read
            // language_tab[0]. That read throws if the table is unset or empty.
            Languageinf();
            Searchlist();
            Languagelist();

            // The save runs after the lookups above and uses categoryid from category_id. An
            // update request therefore needs both action=update and category_id; without
            // category_id, categoryid stays "0".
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

    /// <summary>
    /// Next sort number: the value common.Getordernumber reports for category_desc plus one, so "7"
    /// gives "8" and an empty result gives "1". A non-numeric result makes Convert.ToInt32 throw.
    /// </summary>
    protected string MaxOrdernumber()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ordernumber = common.Getordernumber(constr, "category_desc");
        if (ordernumber != "")
        {
            return (Convert.ToInt32(ordernumber) + 1).ToString();
        }
        else
        {
            return "1";
        }
    }

    protected string Lanuagepng(string languageid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.GetLanguagePng(constr, languageid);
    }

    /// <summary>
    /// Asks common.CheckPower whether the session user holds the named right; a missing session id
    /// is passed as an empty string.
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

    private void Searchlist()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Lists categories only in the first configured language, language_tab[0].
        string[] language = (string[])language_tab[0];
        categorylist = common.CategoryList(constr, language[0], "0", "0", 1, "-1");
    }

    protected DataTable[] Category(string id, string languageid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return category_edit.Categoryinformation(constr, languageid, id);
    }

    /// <summary>
    /// Builds the parent-category options as a root entry with value 0, followed by
    /// common.CategoryList for the given language. When checkid is "0", the root entry is marked
    /// selected; any other id leaves the root unselected and is passed on to CategoryList.
    /// </summary>
    protected string Category_list(string checkid, string languageid)
    {
        string str = "";
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        if (checkid == "0")
        {
            str = "<option value='0' selected='selected'>------根类------</option>";
        }
        else
        {
            str = "<option value='0'>------根类------</option>";
        }
        str += common.CategoryList(constr, languageid, checkid, "0", 1, "-1");
        return str;
    }

    private void Insert()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        string[] language = (string[])language_tab[0];
        string[] categoryinf = new string[2];
        string image = "";
        // An empty FileName means no file was chosen, so image stays "" and no upload is
        // attempted.
        HttpPostedFile file = Request.Files.Get("image");
        if (file.FileName != "")
        {
            image = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
        }

        // A null return from ImageUpload is stored as an empty image.
        categoryinf[0] = (image == null ? "" : image);
        categoryinf[1] = Request.Form.Get("category_" + language[0]);
        bool result1 = category_edit.Insertcategory(constr, categoryinf);
        bool result2 = true;
        // Each language gets its own description row from fields suffixed with its id, so id 2
        // reads categoryName_2, abstract_2 and so on. sortOrder has no suffix, so every language
        // gets the same sort value. Missing fields become empty strings.
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] lang = (string[])language_tab[i];

            string[] categoryinf_desc = new string[7];
            categoryinf_desc[0] = (Request.Form.Get("categoryName_" + lang[0]) == null ? "" : Request.Form.Get("categoryName_" + lang[0]));
            categoryinf_desc[1] = (Request.Form.Get("abstract_" + lang[0]) == null ? "" : Request.Form.Get("abstract_" + lang[0]));
            categoryinf_desc[2] = (Request.Form.Get("sortOrder") == null ? "" : Request.Form.Get("sortOrder"));
            categoryinf_desc[3] = (Request.Form.Get("categoryDesc_" + lang[0]) == null ? "" : Request.Form.Get("categoryDesc_" + lang[0]));
            categoryinf_desc[4] = (Request.Form.Get("metaTitle_" + lang[0]) == null ? "" : Request.Form.Get("metaTitle_" + lang[0]));
            categoryinf_desc[5] = (Request.Form.Get("metaKeywords_" + lang[0]) == null ? "" : Request.Form.Get("metaKeywords_" + lang[0]));
            categoryinf_desc[6] = (Request.Form.Get("metaDescription_" + lang[0]) == null ? "" : Request.Form.Get("metaDescription_" + lang[0]));
            // The insert call is placed before the && so every language is still attempted after
            // one fails, while result2 remembers that a failure happened.
            result2 = category_edit.Insertcategory_desc(constr, lang[0], categoryinf_desc) && result2;
        }

        // Success needs both the category row and the description rows. The description rows are
        // attempted even when the category insert failed.
        if (result1)
        {
            if (result2)
            {
                Response.Redirect("successful.aspx?success=分类信息添加成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=add&title=分类");
                return;
            }
        }
        Response.Redirect("errmsg.aspx?err=分类信息添加失败!");
    }

    private void Update()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        string[] language = (string[])language_tab[0];
        string[] categoryinf = new string[2];

        // Starts from cate_img, the image already stored for this category, so that image is kept
        // when nothing new is uploaded.
        string image = (Request.Form.Get("cate_img") == null ? "" : Request.Form.Get("cate_img"));
        HttpPostedFile file = Request.Files.Get("image");
        if (file.FileName != "")
        {
            image = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
        }
        string delimg = Request.Form.Get("deleteimg");
        // deleteimg=1 clears the image even if a new file was just uploaded above, so deletion
        // wins over replacement.
        if (!string.IsNullOrEmpty(delimg) && delimg == "1")
        {
            image = "";
        }
        categoryinf[0] = image;
        categoryinf[1] = Request.Form.Get("category_" + language[0]);
        // The category row and each description row are addressed by categoryid from the query
        // string.
        bool result1 = category_edit.Updatecategory(constr, categoryinf, categoryid);
        bool result2 = false;
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] lang = (string[])language_tab[i];

            string[] categoryinf_desc = new string[7];
            categoryinf_desc[0] = (Request.Form.Get("categoryName_" + lang[0]) == null ? "" : Request.Form.Get("categoryName_" + lang[0]));
            categoryinf_desc[1] = (Request.Form.Get("abstract_" + lang[0]) == null ? "" : Request.Form.Get("abstract_" + lang[0]));
            categoryinf_desc[2] = (Request.Form.Get("sortOrder") == null ? "" : Request.Form.Get("sortOrder"));
            categoryinf_desc[3] = (Request.Form.Get("categoryDesc_" + lang[0]) == null ? "" : Request.Form.Get("categoryDesc_" + lang[0]));
            categoryinf_desc[4] = (Request.Form.Get("metaTitle_" + lang[0]) == null ? "" : Request.Form.Get("metaTitle_" + lang[0]));
            categoryinf_desc[5] = (Request.Form.Get("metaKeywords_" + lang[0]) == null ? "" : Request.Form.Get("metaKeywords_" + lang[0]));
            categoryinf_desc[6] = (Request.Form.Get("metaDescription_" + lang[0]) == null ? "" : Request.Form.Get("metaDescription_" + lang[0]));
            result2 = category_edit.Updatecategory_desc(constr, lang[0], categoryinf_desc, categoryid);
        }
        if (result1)
        {
            if (result2)
            {
                Response.Redirect("successful.aspx?success=分类信息修改成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=update&title=分类");
                return;
            }
        }
        Response.Redirect("errmsg.aspx?err=分类信息修改失败!");
    }
}
