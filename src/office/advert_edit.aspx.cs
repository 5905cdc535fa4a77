/*
 * Drives the admin page that adds or edits one advert. On a first request it requires a logged-in
 * session and the ad_manage permission, then fills advert_inf and the title, button and action
 * strings. With an ad_id it loads that advert; without one it starts from blanks and the next sort
 * number. An action query value then saves the posted form through Insert or Update, which both
 * end in a redirect. Update relies on Advert having already put the stored file path into
 * advert_inf.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using talrafen;
using talrafen.office;

public partial class office_advert_edit : System.Web.UI.Page
{
    #region 定义变量

    protected string languageinf;
    /// <summary>
    /// Taken from the ad_id query value and used as the key for both loading and Update.
    /// </summary>
    protected string advertid;
    protected string title;
    protected string but;
    protected string action;
    /// <summary>
    /// Six slots, read by index: language id, name, type, file path, link and sort number. This is
    /// the same order as the array passed to Insertadvert and Updateadvert.
    /// </summary>
    protected ArrayList advert_inf = new ArrayList();

    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                Response.Redirect("index.aspx");
                return;
            }
            // Checkpower redirects on denial, and Response.Redirect ends the request, so nothing
            // below runs for a user without the right.
            Checkpower("ad_manage");
            if (!string.IsNullOrEmpty(Request.QueryString["ad_id"]))
            {
                advert_inf.Clear();
                advertid = Request.QueryString["ad_id"];
                title = "修改广告";
                but = "提交";
                action = "update";
                Advert();
            }
            else
            {
                advert_inf.Clear();
                title = "添加广告";
                but = "添加";
                action = "insert";
                // Blank slots keep the indexes below valid, so later reads such as advert_inf[5]
                // and advert_inf[3] do not go out of range.
                for (int i = 0; i < 6; i++)
                {
                    advert_inf.Add("");
                }
                advert_inf[5] = MaxOrdernumber();
                languageinf = Language("0");
            }
            // This runs after the setup above, so Update can read the stored path from
            // advert_inf[3] and the key from advertid.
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

    #endregion

    #region 最大排序
    /// <summary>
    /// 最大排序数
    /// </summary>
    /// <returns>最大排序数</returns>
    protected string MaxOrdernumber()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string ordernumber = common.Getordernumber(strConn, "advert");
        if (ordernumber != "")
        {
            // Returns the stored maximum plus one: "7" becomes "8". An empty result, as with no
            // rows, gives "1".
            return (Convert.ToInt32(ordernumber) + 1).ToString();
        }
        else
        {
            return "1";
        }
    }
    #endregion

    #region 检查该操作的权限
    /// <summary>
    /// 检查该操作的权限
    /// </summary>
    /// <param name="power">权限代码</param>
    private void Checkpower(string power)
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string useid = Session["use_id"] == null ? "" : Session["use_id"].ToString();
        if (!common.CheckPower(strConn, power, useid))
        {
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }
    #endregion

    #region 查询单个广告信息
    /// <summary>
    /// 查询单个广告信息
    /// </summary>
    private void Advert()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        DataTable dt = advert_edit.Getadvert(strConn, advertid);
        if (dt != null)
        {
           
            // Values are added in the fixed slot order that advert_inf documents; the other code
            // depends on that order.
            advert_inf.Add(dt.Rows[0]["languageid"] == null ? "" : dt.Rows[0]["languageid"].ToString());
            advert_inf.Add(dt.Rows[0]["name"] == null ? "" : dt.Rows[0]["name"].ToString());
            advert_inf.Add(dt.Rows[0]["type"] == null ? "" : dt.Rows[0]["type"].ToString());
            advert_inf.Add(dt.Rows[0]["filepath"] == null ? "" : dt.Rows[0]["filepath"].ToString());
            advert_inf.Add(dt.Rows[0]["link"] == null ? "" : dt.Rows[0]["link"].ToString());
            advert_inf.Add(dt.Rows[0]["ordernumber"] == null ? "" : dt.Rows[0]["ordernumber"].ToString());
        }
        // The stored language id preselects that language in the list.
        languageinf = Language(advert_inf[0].ToString());
    }
    #endregion

    #region 添加广告
    /// <summary>
    /// 添加广告
    /// </summary>
    private void Insert()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string[] advert=new string[6];
        advert[0] = Request.Form.Get("language");
        advert[1] = Request.Form.Get("name");
        advert[2] = Request.Form.Get("type");
        string urlpath = "";
        // Type "0" goes through common.ImageUpload with this page's folder. Any other type goes
        // through UploadFile, which saves under the parent folder.
        if (advert[2] == "0")
        {

            HttpPostedFile file = Request.Files.Get("file");
            if (file.FileName != "")
            {
                urlpath = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
            }
        }
        else
        {
            // UploadFile returns "" when no file is sent or its type is refused, so the stored
            // path can be empty.
            urlpath = UploadFile();
        }
        advert[3] = urlpath;
        advert[4] = Request.Form.Get("url");
        advert[5] = Request.Form.Get("sort_order");
        if (advert_edit.Insertadvert(strConn, advert))
        {
            Response.Redirect("successful.aspx?success=广告信息添加成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=add&title=广告");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=广告信息添加失败!");
        }
    }
    #endregion

    #region  修改广告信息
    /// <summary>
    /// 修改广告信息
    /// </summary>
    private void Update()
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string[] advert=new string[6];
        advert[0] = Request.Form.Get("language");
        advert[1] = Request.Form.Get("name");
        advert[2] = Request.Form.Get("type");
        // Starts from the saved path, so an edit without a new file keeps the current one.
        string urlpath = advert_inf[3].ToString();
        string deleteimg = Request.Form.Get("deleteimg");
        // The delete flag is checked before any upload. If deleteimg is "1" and a new file is also
        // sent, the new path wins.
        if (deleteimg == "1")
        {
            urlpath = "";
        }
        if (advert[2] == "0")
        {
            HttpPostedFile file = Request.Files.Get("file");


            if (file.FileName != "")
            {
                urlpath = common.ImageUpload(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("."));
            }
        }
        else
        {
            HttpPostedFile file = Request.Files.Get("file");
            if (file.FileName != "")
            {
                // UploadFile repeats its own file checks and can still return "", which would
                // clear the old path.
                urlpath=UploadFile();
            }
        }
        advert[3] = urlpath;
        advert[4] = Request.Form.Get("url");
        advert[5] = Request.Form.Get("sort_order");
        if (advert_edit.Updateadvert(strConn, advert, advertid))
        {
           Response.Redirect("successful.aspx?success=广告信息修改成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=update&title=广告");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=广告信息修改失败!");
        }
    }
    #endregion

    #region 查询语言
    /// <summary>
    /// 查询语言
    /// </summary>
    /// <returns>语言的Select的Option字符</returns>
    private string Language(string checkid)
    {
        string strConn = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Returns whatever common.LanguageList builds for checkid, which selects that id. Insert
        // mode passes "0".
        return common.LanguageList(strConn, checkid);
    }
    #endregion

    #region 文件上传

    private string UploadFile()
    {
        string url = "";
        HttpPostedFile file = Request.Files.Get("file");
        if (file != null && file.FileName != "" && common.CheckUploadType(file.FileName))
        {
            string filename = file.FileName;
            string[] arr = filename.Split('.');


            // The name is a timestamp (yyyyMMddhhmmss, 12-hour clock) plus the text after the last
            // dot. For example, "a.b.swf" gives extension "swf". Two uploads within the same
            // second map to the same path.
            url = "upload/file/" + DateTime.Now.ToString("yyyyMMddhhmmss") + "." + arr[arr.Length - 1];

            // The file is saved under the parent of this page's folder, so the returned relative
            // url is rooted there.
            file.SaveAs(Server.MapPath("..") + "/" + url);

        }
        return url;
    }
    #endregion



   
}
