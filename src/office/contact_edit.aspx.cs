/*
 * Backs the admin form for adding or editing one contact. With contact_id in the query string it
 * loads that contact into linkman_inf; with action=add it fills linkman_inf with blanks and
 * proposes the next sort number. The language list is built in both cases. When action is insert
 * or update, the posted fields are copied into a 16-slot array and saved through contact_edit,
 * followed by a redirect to a success or error page.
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
using System.Data.SqlClient;

public partial class office_contact_edit : System.Web.UI.Page
{
    /// <summary>
    /// Form values in a fixed 16-slot order: 0 languageid, 1 company, 2 address, 3 department, 4
    /// name, 5 email, 6 phone, 7 fox, 8 postcode, 9 QQ, 10 wangwang, 11 msn, 12 skype, 13 yahoo, 14
    /// autotranspond, 15 ordernumber.
    /// </summary>
    protected ArrayList linkman_inf = new ArrayList();
    protected string languagelist;
    protected string title;
    protected string but;
    protected string action;
    protected string filepath;
    /// <summary>
    /// Id of the contact being edited, taken from contact_id. Update passes it to
    /// contact_edit.Updatelinkman, so an update request must carry contact_id as well.
    /// </summary>
    protected string linkmanid;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }

            Checkpower("contact_manage");

            if (!string.IsNullOrEmpty(Request.QueryString["contact_id"]))
            {
                // Cleared first so that the values Linkman appends start at slot 0.
                linkman_inf.Clear();
                linkmanid = Request.QueryString["contact_id"];
                title = "编辑联系人";
                but = "编辑";
                action = "update";
                Linkman(linkmanid);
            }
            else if (Request.QueryString["action"] == "add")
            {
                linkman_inf.Clear();
                title = "添加联系人";
                but = "添加";
                action = "insert";
                // Sixteen blanks give every slot an entry, so slot 15 can be assigned below.
                for (int i = 0; i < 16; i++)
                {
                    linkman_inf.Add("");
                }
                linkman_inf[15] = MaxOrdernumber();
                // The list is built with "0" as the checked id, while edit mode passes the stored
                // language id instead.
                languagelist = Language("0");
            }
            // Saving is checked separately from the branches above. For an update, the contact_id
            // branch has already set linkmanid and loaded the record.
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
    /// Next contact sort number: the value common.Getordernumber reports for linkman plus one, so
    /// "4" gives "5". An empty result gives "1".
    /// </summary>
    protected string MaxOrdernumber()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ordernumber = common.Getordernumber(constr, "linkman");
        if (ordernumber != "")
        {
            return (Convert.ToInt32(ordernumber) + 1).ToString();
        }
        else
        {
            return "1";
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

    /// <summary>
    /// Copies the first returned row into linkman_inf column by column in slot order. It then
    /// builds the language list with slot 0, the stored language id, as the checked entry.
    /// </summary>
    private void Linkman(string id)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable dt = contact_edit.Linkman(constr, id);
        if (dt != null)
        {
            linkman_inf.Add(dt.Rows[0]["languageid"] == null ? "" : dt.Rows[0]["languageid"].ToString());
            linkman_inf.Add(dt.Rows[0]["company"] == null ? "" : dt.Rows[0]["company"].ToString());
            linkman_inf.Add(dt.Rows[0]["address"] == null ? "" : dt.Rows[0]["address"].ToString());
            linkman_inf.Add(dt.Rows[0]["department"] == null ? "" : dt.Rows[0]["department"].ToString());
            linkman_inf.Add(dt.Rows[0]["name"] == null ? "" : dt.Rows[0]["name"].ToString());
            linkman_inf.Add(dt.Rows[0]["email"] == null ? "" : dt.Rows[0]["email"].ToString());
            linkman_inf.Add(dt.Rows[0]["phone"] == null ? "" : dt.Rows[0]["phone"].ToString());
            linkman_inf.Add(dt.Rows[0]["fox"] == null ? "" : dt.Rows[0]["fox"].ToString());
            linkman_inf.Add(dt.Rows[0]["postcode"] == null ? "" : dt.Rows[0]["postcode"].ToString());
            linkman_inf.Add(dt.Rows[0]["QQ"] == null ? "" : dt.Rows[0]["QQ"].ToString());
            linkman_inf.Add(dt.Rows[0]["wangwang"] == null ? "" : dt.Rows[0]["wangwang"].ToString());
            linkman_inf.Add(dt.Rows[0]["msn"] == null ? "" : dt.Rows[0]["msn"].ToString());
            linkman_inf.Add(dt.Rows[0]["skype"] == null ? "" : dt.Rows[0]["skype"].ToString());
            linkman_inf.Add(dt.Rows[0]["yahoo"] == null ? "" : dt.Rows[0]["yahoo"].ToString());
            linkman_inf.Add(dt.Rows[0]["autotranspond"] == null ? "" : dt.Rows[0]["autotranspond"].ToString());
            linkman_inf.Add(dt.Rows[0]["ordernumber"] == null ? "" : dt.Rows[0]["ordernumber"].ToString());
        }

        languagelist = Language(linkman_inf[0].ToString());
    }

    private string Language(string checkid)
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return common.LanguageList(constr, checkid);
    }

    private void Insert()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;

        // Slots follow linkman_inf's order: tel fills slot 6 (phone), fax slot 7 (fox), zip slot 8
        // (postcode), state slot 14 (autotranspond) and sort_order slot 15. Fields missing from
        // the post stay null.
        string[] linkmaninf = new string[16];
        linkmaninf[0] = Request.Form.Get("language");
        linkmaninf[1] = Request.Form.Get("company_name");
        linkmaninf[2] = Request.Form.Get("address");
        linkmaninf[3] = Request.Form.Get("department");
        linkmaninf[4] = Request.Form.Get("contact_person");
        linkmaninf[5] = Request.Form.Get("email");
        linkmaninf[6] = Request.Form.Get("tel");
        linkmaninf[7] = Request.Form.Get("fax");
        linkmaninf[8] = Request.Form.Get("zip");
        linkmaninf[9] = Request.Form.Get("qq");
        linkmaninf[10] = Request.Form.Get("aliwangwang");
        linkmaninf[11] = Request.Form.Get("msn");
        linkmaninf[12] = Request.Form.Get("skype");
        linkmaninf[13] = Request.Form.Get("yahoo");
        linkmaninf[14] = Request.Form.Get("state");
        linkmaninf[15] = Request.Form.Get("sort_order");
        bool result = contact_edit.Insertlinkman(constr, linkmaninf);
        if (result)
        {
            Response.Redirect("successful.aspx?success=联系人信息添加成功!&backurl=contact.aspx?action=list&otherurl=contact_edit.aspx?action=add&action=add&title=联系人");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=联系人信息添加失败!");
        }
    }

    private void Update()
    {
        string constr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Uses the same slot layout as Insert; linkmanid chooses which contact is changed.
        string[] linkmaninf = new string[16];
        linkmaninf[0] = Request.Form.Get("language");
        linkmaninf[1] = Request.Form.Get("company_name");
        linkmaninf[2] = Request.Form.Get("address");
        linkmaninf[3] = Request.Form.Get("department");
        linkmaninf[4] = Request.Form.Get("contact_person");
        linkmaninf[5] = Request.Form.Get("email");
        linkmaninf[6] = Request.Form.Get("tel");
        linkmaninf[7] = Request.Form.Get("fax");
        linkmaninf[8] = Request.Form.Get("zip");
        linkmaninf[9] = Request.Form.Get("qq");
        linkmaninf[10] = Request.Form.Get("aliwangwang");
        linkmaninf[11] = Request.Form.Get("msn");
        linkmaninf[12] = Request.Form.Get("skype");
        linkmaninf[13] = Request.Form.Get("yahoo");
        linkmaninf[14] = Request.Form.Get("state");
        linkmaninf[15] = Request.Form.Get("sort_order");
        bool result = contact_edit.Updatelinkman(constr, linkmaninf, linkmanid);
        if (result)
        {
            Response.Redirect("successful.aspx?success=联系人信息更新成功!&backurl=contact.aspx?action=list&otherurl=contact_edit.aspx?action=add&action=update&title=联系人");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=联系人信息更新失败!");
        }
    }
}
