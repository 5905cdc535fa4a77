/*
 * Shows and saves the site-wide settings. Page_Load clears config, requires a session user and the
 * site_manage power, and runs Update when the action query value is update. It then loads the
 * current settings row into config through Setting. Update reads the posted form into a fixed-slot
 * array, fills defaults for missing fields, uses an uploaded watermark image when one is sent,
 * saves the array, and redirects. The redirect ends the request, so Setting runs only when no
 * update was requested.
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
using System.Drawing.Drawing2D;

public partial class office_setting : System.Web.UI.Page
{
    /// <summary>
    /// Holds the settings by position, in the order Setting adds them; positions 12 and 13 are
    /// empty placeholders.
    /// </summary>
    protected ArrayList config = new ArrayList();

    protected void Page_Load(object sender, EventArgs e)
    {
        config.Clear();
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            Checkpower("site_manage");
            if (Request.QueryString["action"] == "update")
            {
                Update();
            }
            Setting();
        }
    }

    private void Checkpower(string power)
    {
        string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string userid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!talrafen.common.CheckPower(connectionStr, power, userid))
        {
            Response.Redirect("errmsg.aspx?err=" + "您没有该操作的权限!");
        }
    }

    private void Setting()
    {
        string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable dt = talrafen.office.setting.Getsetting(connectionStr);
        // Only a null table is checked; the first row is read directly.
        if (dt != null)
        {
            config.Add(dt.Rows[0]["website"] == null ? "" : dt.Rows[0]["website"].ToString());
            config.Add(dt.Rows[0]["fea_productnum"] == null ? "" : dt.Rows[0]["fea_productnum"].ToString());
            config.Add(dt.Rows[0]["new_productnum"] == null ? "" : dt.Rows[0]["new_productnum"].ToString());
            config.Add(dt.Rows[0]["other_productnum"] == null ? "" : dt.Rows[0]["other_productnum"].ToString());
            config.Add(dt.Rows[0]["viewstyle"] == null ? "" : dt.Rows[0]["viewstyle"].ToString());
            config.Add(dt.Rows[0]["watermark_location"] == null ? "" : dt.Rows[0]["watermark_location"].ToString());
            config.Add(dt.Rows[0]["watermark_pic"] == null ? "" : dt.Rows[0]["watermark_pic"].ToString());
            config.Add(dt.Rows[0]["transparency"] == null ? "" : dt.Rows[0]["transparency"].ToString());
            config.Add(dt.Rows[0]["flow_code"] == null ? "" : dt.Rows[0]["flow_code"].ToString());
            config.Add(dt.Rows[0]["serialnumber"] == null ? "" : dt.Rows[0]["serialnumber"].ToString());
            config.Add(dt.Rows[0]["companyname"] == null ? "" : dt.Rows[0]["companyname"].ToString());
            config.Add(dt.Rows[0]["version"] == null ? "" : dt.Rows[0]["version"].ToString());
            // These two empty entries keep template and the later settings at fixed positions from
            // 14 onward.
            config.Add("");
            config.Add("");
            config.Add(dt.Rows[0]["template"] == null ? "" : dt.Rows[0]["template"].ToString());
            config.Add(dt.Rows[0]["enable_gzip"] == null ? "" : dt.Rows[0]["enable_gzip"].ToString());
            config.Add(dt.Rows[0]["cache_time"] == null ? "" : dt.Rows[0]["cache_time"].ToString());
            config.Add(dt.Rows[0]["email_type"] == null ? "" : dt.Rows[0]["email_type"].ToString());
            config.Add(dt.Rows[0]["smtp_host"] == null ? "" : dt.Rows[0]["smtp_host"].ToString());
            config.Add(dt.Rows[0]["smtp_user_name"] == null ? "" : dt.Rows[0]["smtp_user_name"].ToString());
            config.Add(dt.Rows[0]["smtp_email"] == null ? "" : dt.Rows[0]["smtp_email"].ToString());
            config.Add(dt.Rows[0]["smtp_password"] == null ? "" : dt.Rows[0]["smtp_password"].ToString());
            config.Add(dt.Rows[0]["bigimg_height"] == null ? "" : dt.Rows[0]["bigimg_height"].ToString());
            config.Add(dt.Rows[0]["bigimg_width"] == null ? "" : dt.Rows[0]["bigimg_width"].ToString());
            config.Add(dt.Rows[0]["smallimg_height"] == null ? "" : dt.Rows[0]["smallimg_height"].ToString());
            config.Add(dt.Rows[0]["smallimg_width"] == null ? "" : dt.Rows[0]["smallimg_width"].ToString());
        }
    }

    private void Update()
    {
        string connectionStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Slots 0 to 21 are filled, and their order differs from config. Slot 5 is the watermark
        // picture and slot 6 its location, while config holds the location at 5 and the picture at
        // 6. The thumbnail sizes here also come width first.
        string[] structinf = new string[23];
        structinf[0] = Request.Form.Get("weburl");
        // A missing field (null) falls back to a default: 5 featured, 5 new and 8 other products,
        // and view style "1". A posted empty string is kept as it is.
        structinf[1] = Request.Form.Get("featured_product_cnt") == null ? "5" : Request.Form.Get("featured_product_cnt");
        structinf[2] = Request.Form.Get("new_product_cnt") == null ? "5" : Request.Form.Get("new_product_cnt");
        structinf[3] = Request.Form.Get("other_product_cnt") == null ? "8" : Request.Form.Get("other_product_cnt");
        structinf[4] = Request.Form.Get("view_style") == null ? "1" : Request.Form.Get("view_style");
        structinf[5] = Request.Form.Get("watermark_pic") ?? "";
        // A chosen file overrides the typed watermark_pic value, and the path ImageUpload returns
        // goes into slot 5.
        HttpPostedFile image = Request.Files.Get("watermark_value");
        if (image.FileName != "")
        {
            structinf[5] = talrafen.common.ImageUpload(image.ContentLength, image.InputStream, image.FileName, Server.MapPath("."));
        }
        structinf[6] = Request.Form.Get("watermark_location") == null ? "0" : Request.Form.Get("watermark_location");
        // Transparency and the next four text fields have no default, so they stay null when
        // absent.
        structinf[7] = Request.Form.Get("watermark_transparency");
        structinf[8] = Request.Form.Get("flow_code");
        structinf[9] = Request.Form.Get("beian");
        structinf[10] = Request.Form.Get("company_name");
        structinf[11] = Request.Form.Get("version");
        // When absent, gzip is set to "0" and the cache time to 5000.
        structinf[12] = Request.Form.Get("enable_gzip") == null ? "0" : Request.Form.Get("enable_gzip");
        structinf[13] = Request.Form.Get("cache_time") == null ? "5000" : Request.Form.Get("cache_time");
        structinf[14] = Request.Form.Get("smtp_host") == null ? "" : Request.Form.Get("smtp_host");
        structinf[15] = Request.Form.Get("smtp_user_name") == null ? "" : Request.Form.Get("smtp_user_name");
        structinf[16] = Request.Form.Get("smtp_email") == null ? "" : Request.Form.Get("smtp_email");
        structinf[17] = Request.Form.Get("smtp_password") == null ? "" : Request.Form.Get("smtp_password");
        structinf[18] = Request.Form.Get("small_img_thumb_width") == null ? "" : Request.Form.Get("small_img_thumb_width");
        structinf[19] = Request.Form.Get("small_img_thumb_height") == null ? "" : Request.Form.Get("small_img_thumb_height");
        structinf[20] = Request.Form.Get("middle_img_thumb_width") == null ? "" : Request.Form.Get("middle_img_thumb_width");
        structinf[21] = Request.Form.Get("middle_img_thumb_height") == null ? "" : Request.Form.Get("middle_img_thumb_height");
        if (talrafen.office.setting.Updatesetting(connectionStr, structinf))
        {
            Response.Redirect("successful.aspx?success=" + "网站设置修改成功!" + "&backurl=" + "setting.aspx" + "&action=return");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=" + "网站设置修改失败!");
        }
    }
}
