using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

/// <summary>后台: 产品分类, 产品, 产品批量导入</summary>
public class ProductTests
{
    static string Lang(string dir) { return Site.Scalar("select [ID] from language where directory='" + dir + "'").ToString(); }
    static string Uid() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

    static string Png()
    {
        string p = Path.Combine(Path.GetTempPath(), "p" + Uid() + ".png");
        File.WriteAllBytes(p, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGP4z8AARwzEcQCukw/x0F8jngAAAABJRU5ErkJggg=="));
        return p;
    }

    static bool Exists(object path) { return path != null && path.ToString() != "" && File.Exists(Path.Combine(Site.Root, path.ToString())); }

    /// <summary>通过 category_edit 添加带图片的分类, 返回分类ID</summary>
    static string NewCategory(Site s, string name)
    {
        s.Get("/office/category_edit.aspx?action=add");
        s.Upload("/office/category_edit.aspx?action=insert", "image", "@" + Png(), "category_" + Lang("cn"), "0", "sortOrder", "1",
            "categoryName_" + Lang("cn"), name, "categoryName_" + Lang("en"), name + "-en");
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        return Site.Scalar("select categoryid from category_desc where name='" + name + "'").ToString();
    }

    /// <summary>通过 product_edit 添加产品, 返回产品ID</summary>
    static string NewProduct(Site s, string cid, string name)
    {
        s.Get("/office/product_edit.aspx?action=add");
        s.Upload("/office/product_edit.aspx?action=insert", "category_" + Lang("cn"), cid, "product_type", "M1", "product_state", "",
            "minorder", "1", "price", "1", "sortOrder", "1", "productName_" + Lang("cn"), name, "productName_" + Lang("en"), name + "-en");
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        return Site.Scalar("select productid from product_desc where name='" + name + "'").ToString();
    }

    /// <summary>页面上提交表单的地址</summary>
    static string Form(string page) { return "/office/" + WebUtility.HtmlDecode(Regex.Match(page, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value); }

    static string Name(string table, string idcol, string id) { return Site.Scalar("select name from " + table + " where " + idcol + "=" + id + " and languageid=" + Lang("cn")).ToString(); }

    static string Search(Site s, string cid, string text, string tj, string nw, string show)
    {
        return s.Get("/office/product.aspx?action=supersearch&page=1&languageid=" + Lang("cn") + "&categoryid=" + cid + "&searchtext=" + text + "&tj=" + tj + "&new=" + nw + "&show=" + show);
    }

    [Fact]
    public void Category_and_product_with_picture_are_found_by_search_and_recommended()
    {
        var s = Site.Office();
        string cat = "分类" + Uid(), name = "产品" + Uid();
        string cid = NewCategory(s, cat);
        Assert.True(Exists(Site.Scalar("select picture from category where [ID]=" + cid)));
        Assert.Contains(cat, s.Get("/office/category.aspx?action=list"));
        NewCategory(s, "<i>" + cat + "</i>");   // 名称中的标记在下拉列表中编码显示
        Assert.Contains(">&lt;i&gt;" + cat + "&lt;/i&gt;</option>", s.Get("/office/product_edit.aspx?action=add"));

        s.Get("/office/product_edit.aspx?action=add");
        s.Upload("/office/product_edit.aspx?action=insert", "category_" + Lang("cn"), cid, "product_type", "M1", "product_state", "",
            "minorder", "10", "price", "5-9", "sortOrder", "1", "productName_" + Lang("cn"), name, "productName_" + Lang("en"), name + "-en", "image1", "@" + Png());
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        string pid = Site.Scalar("select productid from product_desc where name='" + name + "'").ToString();
        Assert.True(Exists(Site.Scalar("select smallimage from product_image where productid=" + pid)));
        Assert.True(Exists(Site.Scalar("select bigimage from product_image where productid=" + pid)));

        // 非推荐、非新品、显示中
        Assert.Contains("product_id=" + pid + "\"", Search(s, cid, name, "0", "0", "1"));
        s.Post("/office/product.aspx?action=featured", "productids", "", "productids", pid);
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Contains("1", Site.Scalar("select state from product where [ID]=" + pid).ToString());
        Assert.Contains("product_id=" + pid + "\"", Search(s, cid, name, "1", "-1", "-1"));
        Assert.DoesNotContain("product_id=" + pid + "\"", Search(s, cid, name, "0", "-1", "-1"));
        s.Post("/office/product.aspx?action=hidden", "productids", pid);   // 隐藏的产品前台搜索不到
        Assert.DoesNotContain("Product-" + pid + ".html", s.Get("/model/defult/search.aspx?languageid=" + Lang("cn") + "&searchtxt=" + name + "&category=0"));
    }

    [Fact]
    public void Search_without_hits_counts_zero()
    {
        var s = Site.Office();
        Assert.Contains("总计<strong>0</strong>", s.Get("/office/product.aspx?action=search&page=1&searchtext=" + Uid()));
        Assert.Contains("总计<strong>0</strong>", Search(s, "0", Uid(), "-1", "0", "0"));
    }

    [Fact]
    public void Excel_template_filled_in_is_imported_into_the_category()
    {
        var s = Site.Office();
        string name = "导入" + Uid(), cid = NewCategory(s, "导入分类" + Uid());
        string pic = Site.Scalar("select picture from category where [ID]=" + cid).ToString();
        s.Get("/office/product_import.aspx");
        var book = new HSSFWorkbook(new MemoryStream(s.Bytes("/office/product_import.aspx?action=downloadexcel")));
        ISheet sheet = book.GetSheet("Table1");
        Assert.Equal("产品型号", sheet.GetRow(0).GetCell(2).StringCellValue);
        IRow row = sheet.CreateRow(1);
        string[] values = { name, name + "-en", "X-9", "100", "1-2", pic, "1", "", "描述", "desc" };
        for (int i = 0; i < values.Length; i++) row.CreateCell(i).SetCellValue(values[i]);
        string xls = Path.Combine(Path.GetTempPath(), "i" + Uid() + ".xls");
        using (var f = File.Create(xls)) book.Write(f);

        s.Upload("/office/product_import.aspx?action=import", "category", cid, "excelfile", "@" + xls);
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        string pid = Site.Scalar("select productid from product_desc where name='" + name + "'").ToString();
        var r = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(Site.ConnStr), "select categoryid,type,minorder,price,state from product where [ID]=" + pid).Tables[0].Rows[0];
        Assert.Equal(cid + "|X-9|100|1-2|1", string.Join("|", r.ItemArray));
        Assert.True(Exists(Site.Scalar("select smallimage from product_image where productid=" + pid)));
        Assert.Contains(name, s.Get("/office/product.aspx?action=list&page=1&category_id=" + cid));
    }

    [Fact]
    public void Category_delete_needs_the_category_del_power()
    {
        var admin = Site.Office();
        string user = "u" + Uid();
        admin.Get("/office/user_edit.aspx?action=add");
        admin.Post("/office/user_edit.aspx?action=insert", "user_name", user, "name", user, "password", "pw" + user, "tel", "", "email", user + "@example.com");
        string uid = Site.Scalar("select [ID] from [user] where loginname='" + user + "'").ToString();
        admin.Get("/office/user_power.aspx?user_id=" + uid);
        admin.Post("/office/user_power.aspx?action=power&user_id=" + uid, "power_list", "category_manage");
        string cid = NewCategory(admin, "删除" + Uid());

        var u = Site.Office(user, "pw" + user);
        u.Get("/office/category.aspx?action=del&category_id=" + cid);
        Assert.EndsWith("errmsg.aspx", u.Last.AbsolutePath);
        Assert.Equal("1", Site.Scalar("select count(*) from category where [ID]=" + cid).ToString());

        admin.Get("/office/category.aspx?action=del&category_id=" + cid);
        Assert.EndsWith("successful.aspx", admin.Last.AbsolutePath);
        Assert.Equal("0", Site.Scalar("select count(*) from category where [ID]=" + cid).ToString());
    }

    [Fact]
    public void Edit_form_of_a_category_or_product_updates_that_one_after_another_was_opened()
    {
        var s = Site.Office();
        string g = Uid(), ca = NewCategory(s, "甲" + g), cb = NewCategory(s, "乙" + g);
        string form = Form(s.Get("/office/category_edit.aspx?category_id=" + ca));
        s.Get("/office/category_edit.aspx?category_id=" + cb);   // 另一个分类的编辑页
        s.Upload(form, "image", "@" + Png(), "category_" + Lang("cn"), "0", "cate_img", "", "sortOrder", "1",
            "categoryName_" + Lang("cn"), "改甲" + g, "categoryName_" + Lang("en"), "改甲" + g + "-en");
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("改甲" + g, Name("category_desc", "categoryid", ca));
        Assert.Equal("乙" + g, Name("category_desc", "categoryid", cb));

        string pa = NewProduct(s, ca, "品甲" + g), pb = NewProduct(s, ca, "品乙" + g);
        form = Form(s.Get("/office/product_edit.aspx?product_id=" + pa));
        s.Get("/office/product_edit.aspx?product_id=" + pb);
        s.Upload(form, "category_" + Lang("cn"), ca, "product_type", "M2", "product_state", "", "minorder", "2", "price", "2", "sortOrder", "1",
            "productName_" + Lang("cn"), "改品甲" + g, "productName_" + Lang("en"), "改品甲" + g + "-en", "image1", "@" + Png());
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("改品甲" + g, Name("product_desc", "productid", pa));
        Assert.Equal("品乙" + g, Name("product_desc", "productid", pb));
        Assert.Equal("M1", Site.Scalar("select type from product where [ID]=" + pb).ToString());
    }

    [Fact]
    public void Product_list_pages_keep_the_search_and_without_page_show_page_one()
    {
        var s = Site.Office();
        string g = Uid(), cid = NewCategory(s, "页" + g);
        for (int i = 0; i < 21; i++) NewProduct(s, cid, "页" + g + "-" + i);
        Func<string, int> rows = page => Regex.Matches(page, "name=\"productids\" value=\"\\d+\"").Count;
        string url = "/office/product.aspx?action=search&searchtext=" + g, first = s.Get(url + "&page=1");
        Assert.Contains("总计<strong>21</strong>条记录分为<strong>2</strong>页", first);
        Assert.Equal(20, rows(first));
        string next = Regex.Match(first, "id=\"pagenext\" href=\"([^\"]*)\"").Groups[1].Value;
        Assert.Contains("action=search", next);   // 翻页链接带着搜索条件
        Assert.Equal(1, rows(s.Get("/office/" + WebUtility.HtmlDecode(next))));
        Assert.Equal(20, rows(s.Get(url)));
    }

    [Fact]
    public void Template_for_one_language_is_imported_with_its_description()
    {
        var s = Site.Office();
        string name = "单语" + Uid(), cid = NewCategory(s, "单语分类" + Uid()), dir = Path.Combine(Path.GetTempPath(), "x" + Uid());
        Directory.CreateDirectory(dir);
        var langs = new System.Collections.ArrayList { new[] { Lang("cn"), "cn", "简体中文" } };
        string xls = talrafen.office.product_import.Excel(dir, langs);
        HSSFWorkbook book;
        using (var f = File.OpenRead(xls)) book = new HSSFWorkbook(f);
        Assert.Equal("产品描述(简体中文)", book.GetSheet("Table1").GetRow(0).GetCell(7).StringCellValue);
        IRow row = book.GetSheet("Table1").CreateRow(1);
        string[] values = { name, "X-1", "5", "1-2", "", "", "", "单语描述" };
        for (int i = 0; i < values.Length; i++) row.CreateCell(i).SetCellValue(values[i]);
        using (var f = File.Create(xls)) book.Write(f);

        Assert.True(talrafen.office.product_import.Importproduct(Site.ConnStr, xls, cid, Site.Root, Site.Root, langs));
        Assert.Equal("单语描述", Site.Scalar("select description from product_desc where name='" + name + "'"));
    }

    [Fact]
    public void Category_without_subcategories_is_not_marked_as_having_them()
    {
        var s = Site.Office();
        string parent = NewCategory(s, "父类" + Uid());
        var list = talrafen.office.category.Categorylist(Site.ConnStr, Lang("cn"), "0").Cast<string[]>();
        Assert.Equal("0", list.Single(c => c[0] == parent)[5]);
        s.Get("/office/category_edit.aspx?action=add");
        s.Upload("/office/category_edit.aspx?action=insert", "image", "@" + Png(), "category_" + Lang("cn"), parent, "sortOrder", "1",
            "categoryName_" + Lang("cn"), "子类" + Uid(), "categoryName_" + Lang("en"), "child" + Uid());
        list = talrafen.office.category.Categorylist(Site.ConnStr, Lang("cn"), "0").Cast<string[]>();
        Assert.Equal("1", list.Single(c => c[0] == parent)[5]);
    }
}
