/*
 * Back-office page for adding and editing a product that has one shared product record plus one
 * description per configured language. On the first, non-postback load it requires a session user
 * id and the "product_manage" permission. It then sets the page labels from the query string and
 * loads the language table, the language list and the category list. Last, it sends an action
 * value of insert, update or dorpimg to the matching handler. Insert and Update read the posted
 * form, write the product and its per-language descriptions, attach any uploaded images, and
 * redirect to a success or error page. The protected members are in reach of the page's markup.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Collections;

public partial class office_product_edit : System.Web.UI.Page
{
    /// <summary>
    /// 产品图片，插入时不可为空，修改时若图片可不被视为不修改图片
    /// </summary>
    protected string images;
    /// <summary>
    /// 页头标题
    /// </summary>
    protected string title;
    /// <summary>
    /// 添加/修改
    /// </summary>
    protected string but;
    /// <summary>
    /// 操作提交类型
    /// </summary>
    protected string action;
    /// <summary>
    /// 产品ID
    /// </summary>
    protected string product_id;
    /// <summary>
    /// 当前语言栏目分类列表
    /// </summary>
    protected string categorylist;
    /// <summary>
    /// language语言集合
    /// </summary>
    protected ArrayList language_tab;
    /// <summary>
    /// 语言列表
    /// </summary>
    protected string languagelist;

    /// <summary>
    /// 页面载入事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断是否登陆
        if (!IsPostBack)
        {
            // A missing or empty session user id means no login, so the request goes to the login
            // page before any permission check or database work.
            if (Session["use_id"] == null || Session["use_id"].ToString() == "")
            {
                // Response.Redirect with only a URL ends the response, so the return below is only
                // a guard.
                Response.Redirect("index.aspx");
                return;
            }

            // Cleared on every first load; nothing else in this code assigns images.
            images = "";
            //查看权限
            Checkpower("product_manage");

            //判断类型是添加还是编辑
            if (Request.QueryString["product_id"] != "" && Request.QueryString["product_id"] != null)
            {
                // A non-empty product_id query value takes precedence over action=add, putting the
                // page in edit mode for that id.
                product_id = Request.QueryString["product_id"];
                title = "编辑产品";
                but = "编辑";
                action = "update";
            }
            else if (Request.QueryString["action"] == "add")
            {
                // "0" marks a product that does not exist yet.
                product_id = "0";
                title = "添加产品";
                but = "添加";
                action = "insert";
            }
            //获取默认语言
            Languageinf();
            //获取语言列表
            Languagelist();
            //获取分类列表
            Searchlist();

            //操作处理
            if (Request.QueryString["action"] == "insert")
            {
                // Dispatch runs after Languageinf because Insert, Update and Searchlist all index
                // language_tab.
                Insert();
            }
            else if(Request.QueryString["action"]=="update")
            {
                Update();
            }
            else if (Request.QueryString["action"] == "dorpimg")
            {
                // Image deletion uses product_id, which is set only when the product_id query
                // value was present.
                DorpImg();
            }
        }
    }

    /// <summary>
    /// 获取当前分类最大排序号
    /// </summary>
    /// <returns></returns>
    protected string MaxOrdernumber()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //获取当前最大排序号
        string Max = talrafen.common.Getordernumber(connStr, "product_desc");
        string sortOrder="";
        // An empty result means no ordering value was found, so numbering starts at 1; otherwise
        // it is incremented, e.g. "7" gives "8". A non-numeric value makes Convert.ToInt32 throw.
        if(Max!="")
        {
            sortOrder = ((Convert.ToInt32(Max) + 1).ToString());
        }
        else
        {
            sortOrder = "1";
        }
        return sortOrder;
    }

    /// <summary>
    /// 返回语言对应的PNG地址
    /// </summary>
    /// <param name="languageid"></param>
    /// <returns></returns>
    protected string Lanuagepng(string languageid)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Wraps the data layer's lookup of the image path for one language id.
        return talrafen.common.GetLanguagePng(connStr, languageid);
    }

    /// <summary>
    /// 检查操作权限，用于非首页调用的页面 
    /// </summary>
    /// <param name="power"></param>
    private void Checkpower(string power)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string userid;
        // A missing session is passed on as an empty user id rather than skipping the check.
        if (Session["use_id"] == null)
        {
            userid = "";
        }
        else
        {
            //获取当前用户ID
            userid = Session["use_id"].ToString();
        }
        //检查权限
        if (talrafen.common.CheckPower(connStr, power, userid) == false)
        {
            // Any false result leaves the page, with the message carried in the err query value.
            Response.Redirect("errmsg.aspx?err=您没有该操作的权限!");
        }
    }

    /// <summary>
    /// 绑定语言列表
    /// </summary>
    private void Languagelist()
    {
        //取得语言列表
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The "0" argument is passed through unchanged to build the language list markup.
        languagelist = talrafen.common.LanguageList(connStr, "0");
    }

    /// <summary>
    /// 截取各语言信息
    /// </summary>
    private void Languageinf()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Each ArrayList element is a string[] whose element 0 is used as the language id
        // throughout this class.
        language_tab = talrafen.common.GetLanguage(connStr);
    }
    
    /// <summary>
    /// 绑定分类列表
    /// 取得独立语言的栏目列表,该栏目用于业务栏目
    /// </summary>
    private void Searchlist()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The first entry is treated as the default language; an empty list makes this index throw
        // ArgumentOutOfRangeException.
        string[] Language = (string[])language_tab[0];
        categorylist = talrafen.common.CategoryList(connStr, Language[0], "0", "0", 1, "-1");
    }

    /// <summary>
    /// 当点击编辑时,绑定产品信息
    /// </summary>
    /// <param name="id">产品ID</param>
    /// <param name="languageid">语言ID</param>
    protected DataTable[] Product(string id, string languageid)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // Returns the data layer's DataTable array for one product in one language.
        return talrafen.office.product_edit.Getproduct(connStr, languageid, id);
        
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="id"></param>
    protected string GetImage(string id)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        return talrafen.office.product_edit.Getimages(connStr, id);
    }
    

    /// <summary>
    /// 绑定产品分类下拉框
    /// </summary>
    /// <param name="checkid"></param>
    /// <param name="languageid"></param>
    protected string Category(string checkid, string languageid)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        string option="";
        // A checkid of "0" means no category is chosen, so the placeholder option is marked
        // selected; otherwise it is left unselected and checkid goes to CategoryList.
        if (checkid != "0")
        {
            option += "<option value='0'>---选择产品分类---</option>";
        }
        else
        {
            option += "<option value='0' selected='selected'>---选择产品分类---</option>";
        }
        option += talrafen.common.CategoryList(connStr, languageid, checkid, "0", 1, "-1");
        return option;
    }

    /// <summary>
    /// 添加产品
    /// </summary>
    private void Insert()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString; 
        //获取第一个语言
        string[] Language = (string[])language_tab[0];
        //插入产品分类
        string[] infarry=new string[5];
        // The category is read only from the field suffixed with the first language's id, so every
        // language shares one category.
        infarry[0]=Request.Form.Get("category_"+Language[0]);
        infarry[1]=Request.Form.Get("product_type");
        infarry[2]=Request.Form.Get("product_state");
        // Multi-value fields arrive comma-joined; TrimEnd strips trailing commas, e.g. "1,2,"
        // becomes "1,2". A null value is left as null.
        if(infarry[2]!=null)
        {
            infarry[2]=infarry[2].TrimEnd(',');
        }
        infarry[3] = Request.Form.Get("minorder");
        infarry[4] = Request.Form.Get("price");
        
        //插入产品
        bool isproduct = talrafen.office.product_edit.Insertproduct(connStr, infarry);
        // Starts true and is combined with each language's result, so one failed description fails
        // the whole insert. The call sits left of &&, so every language is still written.
        bool isproduct_desc=true;
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] Languageid = (string[])language_tab[i];
            string[] infdescarry = new string[7];
            // Missing form fields become empty strings so the data layer never receives null for
            // descriptions.
            infdescarry[0] = Request.Form.Get("productName_" + Languageid[0])==null?"":Request.Form.Get("productName_" + Languageid[0]);
            infdescarry[1] = Request.Form.Get("abstract_" + Languageid[0])==null?"":Request.Form.Get("abstract_" + Languageid[0]);
            // sortOrder has no language suffix, so all descriptions get the same value.
            infdescarry[2] = Request.Form.Get("sortOrder")==null?"":Request.Form.Get("sortOrder");
            infdescarry[3] = Request.Form.Get("productDesc_" + Languageid[0])==null?"":Request.Form.Get("productDesc_" + Languageid[0]);
            infdescarry[4] = Request.Form.Get("metaTitle_" + Languageid[0])==null?"":Request.Form.Get("metaTitle_" + Languageid[0]);
            infdescarry[5] = Request.Form.Get("metaKeywords_" + Languageid[0])==null?"":Request.Form.Get("metaKeywords_" + Languageid[0]);
            infdescarry[6] = Request.Form.Get("metaDescription_" + Languageid[0])==null?"":Request.Form.Get("metaDescription_" + Languageid[0]);
            isproduct_desc = talrafen.office.product_edit.Insertproduct_desc(connStr, Languageid[0], infdescarry) && isproduct_desc;
        }
        if (isproduct == true)
        {
            if (isproduct_desc == true)
            {
                // Images go to the id GetMaxId returns for the product table, read after the
                // inserts.
                AddImg(talrafen.common.GetMaxId(connStr, "product"));
                Response.Redirect("successful.aspx?success=产品信息添加成功!&backurl=product.aspx?action=list&otherurl=product_edit.aspx?action=add&action=add&title=产品");
            }
            else
            {
                // Both failure branches show the same message, so the two kinds of failure cannot
                // be told apart on the error page.
                Response.Redirect("errmsg.aspx?err=产品信息添加失败!");
            }     
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=产品信息添加失败!");
        }

    }

    /// <summary>
    /// 修改产品
    /// </summary>
    private void Update()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString; 
        //获取第一个语言
        string[] Language = (string[])language_tab[0];
        //插入产品分类
        string[] infarry = new string[5];
        infarry[0] = Request.Form.Get("category_" + Language[0]);
        infarry[1] = Request.Form.Get("product_type");
        infarry[2] = Request.Form.Get("product_state");
        if (infarry[2] != null)
        {
            infarry[2] = infarry[2].TrimEnd(',');
        }
        infarry[3] = Request.Form.Get("minorder");
        infarry[4] = Request.Form.Get("price");

        //修改产品
        bool isproduct=talrafen.office.product_edit.Updateproduct(connStr, infarry,product_id);
        // Overwritten on each pass rather than combined, so only the last language's update result
        // decides success.
        bool isproduct_desc=false;
        for (int i = 0; i < language_tab.Count; i++)
        {
            string[] Languageid = (string[])language_tab[i];
            string[] infdescarry = new string[7];
            infdescarry[0] = Request.Form.Get("productName_" + Languageid[0])==null?"":Request.Form.Get("productName_" + Languageid[0]);
            infdescarry[1] = Request.Form.Get("abstract_" + Languageid[0])==null?"":Request.Form.Get("abstract_" + Languageid[0]);
            infdescarry[2] = Request.Form.Get("sortOrder")==null?"":Request.Form.Get("sortOrder");
            infdescarry[3] = Request.Form.Get("productDesc_" + Languageid[0])==null?"":Request.Form.Get("productDesc_" + Languageid[0]);
            infdescarry[4] = Request.Form.Get("metaTitle_" + Languageid[0])==null?"":Request.Form.Get("metaTitle_" + Languageid[0]);
            infdescarry[5] = Request.Form.Get("metaKeywords_" + Languageid[0])==null?"":Request.Form.Get("metaKeywords_" + Languageid[0]);
            infdescarry[6] = Request.Form.Get("metaDescription_" + Languageid[0])==null?"":Request.Form.Get("metaDescription_" + Languageid[0]);
            isproduct_desc = talrafen.office.product_edit.Updateproduct_desc(connStr, Languageid[0], infdescarry, product_id);
        }
        
        if (isproduct == true)
        {
            if (isproduct_desc == true)
            {
                // Images are attached to the existing id taken from the query string.
                AddImg(product_id);
                Response.Redirect("successful.aspx?success=产品信息修改成功!&backurl=product.aspx?action=list&otherurl=product_edit.aspx?action=add&action=update&title=产品");
            }
            else
            {
                Response.Redirect("errmsg.aspx?err=产品信息修改失败!");
            }
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=产品信息修改失败!");
        }
    }

    /// <summary>
    /// Stores every non-empty uploaded file as a product image for the given id. Each file is
    /// resized to the four sizes in the site's watermark settings, and is watermarked first when a
    /// watermark position is set.
    /// </summary>
    private void AddImg(string id)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString; 
        //做图片上传
        int fileno = Request.Files.Count;
        // Copies the posted files into an array so both loops below index the same files.
        HttpPostedFile[] file = new HttpPostedFile[fileno];
        for (int i = 0; i < fileno; i++)
        {
            file[i] = Request.Files.Get(i);
        }
        // The setting is one comma-separated string: parts 0–3 are sizes, 4 is position, 5 is
        // transparency and 6 is the watermark image path. A non-empty value needs at least seven
        // parts, or the indexing below throws.
        string watermark = talrafen.common.Getwatermarkinf(connStr);
        string[] watermarkinf = watermark.Split(',');
        int[] size=new int[4];
        float transparency;
        string position;
        string waterpic;
        // With no setting stored, every size defaults to 100, transparency to 50, and position to
        // "0", which disables watermarking.
        if (watermark == "")
        {
            //图片上传的默认大小
            size[0] = 100;
            size[1] = 100;
            size[2] = 100;
            size[3] = 100;

            //水印透明度
            transparency =50;

            //水印位置
            position = "0";

            //水印图片
            waterpic = "";
        }
        else
        {
            // Each empty size part falls back to 100 on its own; a non-numeric part makes
            // Convert.ToInt32 throw.
            size[0] = watermarkinf[0] == "" ? 100 : Convert.ToInt32(watermarkinf[0]);
            size[1] = watermarkinf[1] == "" ? 100 : Convert.ToInt32(watermarkinf[1]);
            size[2] = watermarkinf[2] == "" ? 100 : Convert.ToInt32(watermarkinf[2]);
            size[3] = watermarkinf[3] == "" ? 100 : Convert.ToInt32(watermarkinf[3]);

            //水印透明度
            transparency = watermarkinf[5] == "" ? 50 : Convert.ToSingle(watermarkinf[5]);

            //水印位置
            position = watermarkinf[4];

            //水印图片
            waterpic = watermarkinf[6];
        }
        for (int i = 0; i < fileno; i++)
        {
            string[] images_inf = null;
            // File inputs left empty post a blank FileName and are skipped, so no image row is
            // added for them.
            if (file[i].FileName != "")
            {
                //如果设置了水印位置，加水印后生成小图，中图和大图
                if (position != "" && position != "0")
                {
                    //压缩图片，并加上图片水印
                    string picname = talrafen.common.ImageUpload(file[i].ContentLength, file[i].InputStream, file[i].FileName, Server.MapPath("."));

                    // The watermarked copy is written beside the upload with "photo" replaced by
                    // "watermark_photo" in its relative path. Replace changes every occurrence in
                    // that path.
                    if (talrafen.common.CreateCopyRightImage(Server.MapPath("~") + "/" + picname, Server.MapPath("~") + "/" + picname.Replace("photo", "watermark_photo"), Server.MapPath("~") + "/" + waterpic, transparency, position, false) == true)
                    {
                        picname = picname.Replace("photo", "watermark_photo");
                        picname = Server.MapPath("~") + "/" + picname;
                        // Thumbnails are made from the watermarked file on disk, so no stream is
                        // passed. The result is a comma-separated list of generated names.
                        string temppicname = talrafen.common.ImageUpload_thumbnail(file[i].ContentLength, null, picname, Server.MapPath("."), size[0], size[1], size[2], size[3]);
                        // If watermarking returned false, images_inf stays null and that null is
                        // still passed to the data layer below.
                        images_inf = temppicname.Split(',');
                    }
                }
                else
                {
                    //图片不加水印
                    //压缩图片保存
                    string temppicname = talrafen.common.ImageUpload_thumbnail(file[i].ContentLength, file[i].InputStream, file[i].FileName, Server.MapPath("."), size[0], size[1], size[2], size[3]);
                    images_inf = temppicname.Split(',');

                }
                // One data-layer call per uploaded file.
                talrafen.office.product_edit.AddImg(connStr, id, images_inf);
            }
        }
    }
    /// <summary>
    /// 删除图片
    /// </summary>
    private void DorpImg()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString; 
        // A missing imageid query value is null, which is not equal to "", so it still reaches
        // DeleteImg.
        string imgid = Request.QueryString["imageid"];
        if (imgid != "")
        {
            // Deletion is scoped by both the product id and the image id.
            talrafen.office.product_edit.DeleteImg(connStr, product_id, imgid);
        }
    }
}
