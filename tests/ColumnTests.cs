using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>后台: 栏目、栏目内容、优化设置、新闻</summary>
public class ColumnTests
{
    static string G() { return Guid.NewGuid().ToString("N").Substring(0, 8); }
    static string Q(string sql) { var o = Site.Scalar(sql); return o == null ? null : o.ToString(); }
    static string First { get { return Q("select [ID] from language where [default]=1"); } }

    /// <summary>每种语言一个字段: prefix_语言ID = value+语言ID</summary>
    static string[] PerLang(string[] fields, params string[] prefixValue)
    {
        var langs = talrafen.common.GetIds(Site.ConnStr, "select [ID] from language").Split(',');
        return fields.Concat(langs.SelectMany(l => Enumerable.Range(0, prefixValue.Length / 2)
            .SelectMany(i => new[] { prefixValue[2 * i] + "_" + l, prefixValue[2 * i + 1] + l }))).ToArray();
    }

    static string Gif()
    {
        string p = Path.Combine(Path.GetTempPath(), G() + ".gif");
        File.WriteAllBytes(p, new byte[] { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 1, 0, 1, 0, 0, 0, 0, 0x3B });
        return p;
    }

    /// <summary>通过 columncategory_edit.aspx 添加栏目, 返回栏目ID</summary>
    static string AddColumn(Site s, string name, string showtype)
    {
        s.Get("/office/columncategory_edit.aspx?action=add");
        s.Post("/office/columncategory_edit.aspx?action=insert", PerLang(new[] { "category_" + First, "0", "showtype", showtype, "sort_order", "50" }, "categoryName", name));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        return Q("select columncategoryid from columncategory_desc where name='" + name + First + "'");
    }

    /// <summary>页面上提交表单的地址</summary>
    static string Form(string page) { return "/office/" + WebUtility.HtmlDecode(Regex.Match(page, "<form method=\"post\"[^>]*action=\"([^\"]*)\"").Groups[1].Value); }

    static string Name(string id) { return Q("select name from columncategory_desc where columncategoryid=" + id + " and languageid=" + First); }

    [Fact]
    public void List_column_with_two_items_shows_them_in_columninf_with_count()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "列表" + g, "0");
        Assert.Contains("columninf.aspx?action=list&flag=1&id=" + id + "'", s.Get("/office/channel_category.aspx?action=list"));
        foreach (string t in new[] { "甲", "乙" })
        {
            s.Get("/office/columninf_edit.aspx?action=add&flag=1&id=" + id);
            s.Upload("/office/columninf_edit.aspx?action=insert&flag=1", PerLang(new[] { "category_" + First, id, "file", "@" + Gif() }, "contentName", t + g, "contentDesc", "正文"));
            Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        }
        string page = s.Get("/office/columninf.aspx?action=list&flag=1&id=" + id);
        Assert.Contains("甲" + g + First, page);
        Assert.Contains("乙" + g + First, page);
        Assert.Contains("总计<strong>2</strong>条记录分为<strong>1</strong>页", page);
        Assert.Contains("columninf.aspx?page=1&amp;action=list&amp;flag=1&amp;id=" + id + "\"", page);
        string pic = Q("select max(picture) from columncategoryinf where columncategoryid=" + id);
        Assert.True(File.Exists(Path.Combine(Site.Root, pic)), pic);
    }

    [Fact]
    public void Single_page_column_content_is_saved_and_shown()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "单页" + g, "1");
        Assert.Equal("columndes_edit.aspx?columnid=", Q("select manage_link from columncategory where [ID]=" + id));
        s.Get("/office/columndes_edit.aspx?columnid=" + id);
        s.Post("/office/columndes_edit.aspx?action=update&columnid=" + id, PerLang(new string[0], "categoryName", "单页" + g, "categoryDesc", "内容" + g));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("内容" + g + First, Q("select description from columncategory_desc where columncategoryid=" + id + " and languageid=" + First));
        Assert.Contains("内容" + g + First, s.Get("/office/columndes_edit.aspx?columnid=" + id));
    }

    [Fact]
    public void Seo_marks_and_flag_are_saved_and_shown()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "优化" + g, "1");
        s.Get("/office/seo_mark.aspx?id=" + id);
        s.Post("/office/seo_mark.aspx?action=update&id=" + id, PerLang(new[] { "flag", g + ".html" }, "metaTitle", "标题" + g, "metaKeywords", "关键字", "metaDescription", "描述"));
        Assert.Contains("columncategory_edit.aspx?action=add", s.Last.Query);
        Assert.Equal("标题" + g + First, Q("select titlemark from columncategory_desc where columncategoryid=" + id + " and languageid=" + First));
        Assert.Equal(g + ".html", Q("select flag from columncategory where [ID]=" + id));
        string page = s.Get("/office/seo_mark.aspx?id=" + id);
        Assert.Contains("标题" + g + First, page);
        Assert.Contains("value=\"" + g + ".html\"", page);
    }

    [Fact]
    public void News_is_added_edited_and_deleted()
    {
        var s = Site.Office();
        string g = G();
        s.Get("/office/news_edit.aspx?action=add");
        s.Upload("/office/news_edit.aspx?action=insert", PerLang(new[] { "file", "@" + Gif() }, "newsTitle", "新闻" + g, "description", "正文"));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        string id = Q("select newsid from news_desc where title='新闻" + g + First + "'");
        s.Upload("/office/news_edit.aspx?action=insert", PerLang(new[] { "file", "@" + Gif() }, "newsTitle", "别的" + G()));
        string other = Q("select max(newsid) from news_desc");
        string found = s.Get("/office/news.aspx?action=search&searchtxt=" + g);
        Assert.Contains("news_edit.aspx?action=edit&content_id=" + id + "'", found);
        Assert.Contains("总计<strong>1</strong>条记录分为<strong>1</strong>页", found);   // 只数搜到的新闻
        s.Get("/office/news.aspx?action=del&content_id=" + other);
        Assert.Contains("新闻" + g + First, s.Get("/office/news_edit.aspx?action=edit&content_id=" + id));
        string pic = Q("select picture from news where [ID]=" + id);
        s.Post("/office/news_edit.aspx?action=update&content_id=" + id, PerLang(new string[0], "newsTitle", "改" + g));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("改" + g + First, Q("select title from news_desc where newsid=" + id + " and languageid=" + First));
        Assert.Equal(pic, Q("select picture from news where [ID]=" + id));
        s.Get("/office/news.aspx?action=del&content_id=" + id);
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("0", Q("select count(*) from news_desc where newsid=" + id));
    }

    [Fact]
    public void Rules_system_link_kept_empty_count_duplicates_refused_session_required()
    {
        var s = Site.Office();
        // 编辑系统栏目(联系我们)不改变它的管理链接
        string cid = Q("select [ID] from columncategory where flag='contact-us.html'");
        string link = System.Text.RegularExpressions.Regex.Match(s.Get("/office/columncategory_edit.aspx?columnid=" + cid), "name=\"manage_link\" value=\"([^\"]*)\"").Groups[1].Value;
        var names = talrafen.common.GetIds(Site.ConnStr, "select languageid from columncategory_desc where columncategoryid=" + cid).Split(',')
            .SelectMany(l => new[] { "categoryName_" + l, Q("select name from columncategory_desc where columncategoryid=" + cid + " and languageid=" + l) });
        s.Post("/office/columncategory_edit.aspx?action=update&columnid=" + cid, names.Concat(new[] { "category_" + First, "0", "showtype", "0", "manage_link", link, "sort_order", "7" }).ToArray());
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("contact.aspx", Q("select manage_link from columncategory where [ID]=" + cid));
        // 没有信息的栏目计数为0; 重名的栏目不能添加; 已被占用的静态文件名不能设置
        string g = G(), id = AddColumn(s, "重名" + g, "0");
        Assert.Contains("总计<strong>0</strong>", s.Get("/office/columninf.aspx?action=list&flag=1&id=" + id));
        s.Get("/office/columncategory_edit.aspx?action=add");
        s.Post("/office/columncategory_edit.aspx?action=insert", PerLang(new[] { "showtype", "0" }, "categoryName", "重名" + g));
        Assert.EndsWith("errmsg.aspx", s.Last.AbsolutePath);
        s.Get("/office/seo_mark.aspx?id=" + id);
        s.Post("/office/seo_mark.aspx?action=update&id=" + id, "flag", "contact-us.html");
        Assert.EndsWith("errmsg.aspx", s.Last.AbsolutePath);
        // 未登录时转到登录页
        var anon = new Site();
        anon.Get("/office/channel_category.aspx?action=list");
        Assert.EndsWith("index.aspx", anon.Last.AbsolutePath);
    }

    [Fact]
    public void Edit_forms_of_a_column_update_that_column_after_another_was_opened()
    {
        var s = Site.Office();
        string g = G(), a = AddColumn(s, "甲" + g, "1"), b = AddColumn(s, "乙" + g, "1");
        // 栏目名称
        string form = Form(s.Get("/office/columncategory_edit.aspx?columnid=" + a));
        s.Get("/office/columncategory_edit.aspx?columnid=" + b);
        s.Post(form, PerLang(new[] { "category_" + First, "0", "showtype", "1", "sort_order", "50" }, "categoryName", "改甲" + g));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("改甲" + g + First, Name(a));
        Assert.Equal("乙" + g + First, Name(b));
        // 栏目内容
        form = Form(s.Get("/office/columndes_edit.aspx?columnid=" + a));
        s.Get("/office/columndes_edit.aspx?columnid=" + b);
        s.Post(form, PerLang(new string[0], "categoryName", "改甲" + g, "categoryDesc", "内容" + g));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("内容" + g + First, Q("select description from columncategory_desc where columncategoryid=" + a + " and languageid=" + First));
        Assert.Equal("", Q("select description from columncategory_desc where columncategoryid=" + b + " and languageid=" + First) ?? "");
        // 优化设置
        form = Form(s.Get("/office/seo_mark.aspx?id=" + a));
        s.Get("/office/seo_mark.aspx?id=" + b);
        s.Post(form, PerLang(new[] { "flag", g + ".html" }, "metaTitle", "标题" + g));
        Assert.Equal(g + ".html", Q("select flag from columncategory where [ID]=" + a));
        Assert.NotEqual(g + ".html", Q("select flag from columncategory where [ID]=" + b));
    }

    [Fact]
    public void Edit_form_of_a_column_item_updates_that_item_after_another_was_opened()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "信息" + g, "0");
        foreach (string t in new[] { "甲", "乙" })
        {
            s.Get("/office/columninf_edit.aspx?action=add&flag=1&id=" + id);
            s.Upload("/office/columninf_edit.aspx?action=insert&flag=1", PerLang(new[] { "category_" + First, id, "file", "@" + Gif() }, "contentName", t + g));
        }
        Func<string, string> item = t => Q("select columncategoryinfid from columncategoryinf_desc where title='" + t + g + First + "'");
        string a = item("甲"), b = item("乙");
        string form = Form(s.Get("/office/columninf_edit.aspx?action=edit&content_id=" + a + "&flag=1"));
        s.Get("/office/columninf_edit.aspx?action=edit&content_id=" + b + "&flag=1");
        s.Upload(form, PerLang(new[] { "category_" + First, id, "file", "@" + Gif() }, "contentName", "改甲" + g));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal(a, item("改甲"));
        Assert.Equal(b, item("乙"));
    }

    [Fact]
    public void Column_item_attachment_of_a_script_type_is_not_saved_but_a_document_is()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "附件" + g, "0"), dir = Path.Combine(Path.GetTempPath(), g);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "x.aspx"), "<%@ Page Language=\"C#\" %>");
        File.WriteAllText(Path.Combine(dir, "x.jpg.aspx"), "<%@ Page Language=\"C#\" %>");   // 按图片上传 (ImageUpload)
        File.WriteAllText(Path.Combine(dir, "x.txt"), "text");
        foreach (string f in new[] { "x.aspx", "x.jpg.aspx", "x.txt" })
        {
            s.Get("/office/columninf_edit.aspx?action=add&flag=1&id=" + id);
            s.Upload("/office/columninf_edit.aspx?action=insert&flag=1", PerLang(new[] { "category_" + First, id, "file", "@" + Path.Combine(dir, f) }, "contentName", f + g));
            Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        }
        Func<string, string> pic = f => Q("select picture from columncategoryinf where [ID]=(select columncategoryinfid from columncategoryinf_desc where title='" + f + g + First + "')");
        Assert.Equal("", pic("x.aspx"));
        Assert.Equal("", pic("x.jpg.aspx"));
        Assert.Empty(Directory.GetFiles(Path.Combine(Site.Root, "upload"), "*.aspx", SearchOption.AllDirectories));
        Assert.EndsWith(".txt", pic("x.txt"));
        Assert.Equal("text", File.ReadAllText(Path.Combine(Site.Root, pic("x.txt"))));
    }

    [Fact]
    public void Column_text_is_not_changed_by_a_user_without_the_channel_right()
    {
        var admin = Site.Office();
        string g = G(), user = "c" + g, id = AddColumn(admin, "权限" + g, "1");
        admin.Get("/office/user_edit.aspx?action=add");
        admin.Post("/office/user_edit.aspx?action=insert", "user_name", user, "name", user, "password", "pw" + user, "tel", "", "email", user + "@example.com");
        string uid = Q("select [ID] from [user] where loginname='" + user + "'");
        admin.Get("/office/user_power.aspx?user_id=" + uid);
        admin.Post("/office/user_power.aspx?action=power&user_id=" + uid, "power_list", "news_manage");

        admin.Get("/office/columndes_edit.aspx?columnid=" + id);
        var u = Site.Office(user, "pw" + user);
        u.Post("/office/columndes_edit.aspx?action=update&columnid=" + id, PerLang(new string[0], "categoryName", "权限" + g, "categoryDesc", "改" + g));
        Assert.EndsWith("errmsg.aspx", u.Last.AbsolutePath);
        Assert.Equal("", Q("select description from columncategory_desc where columncategoryid=" + id + " and languageid=" + First) ?? "");
    }

    [Fact]
    public void Lists_loaded_by_several_admins_at_the_same_time_each_show_their_own_count()
    {
        var s = Site.Office();
        string g = G(), a = AddColumn(s, "同时甲" + g, "0"), b = AddColumn(s, "同时乙" + g, "0");
        s.Get("/office/columninf_edit.aspx?action=add&flag=1&id=" + a);
        s.Upload("/office/columninf_edit.aspx?action=insert&flag=1", PerLang(new[] { "category_" + First, a, "file", "@" + Gif() }, "contentName", "同时" + g));
        s.Upload("/office/news_edit.aspx?action=insert", PerLang(new[] { "file", "@" + Gif() }, "newsTitle", "T" + g));
        var admins = Enumerable.Range(0, 8).Select(i => Site.Office()).ToArray();
        var pages = Enumerable.Range(0, 32).AsParallel().WithDegreeOfParallelism(8).Select(i =>
        {
            var o = admins[i % 8];
            bool one = i % 2 == 0;
            string list = o.Get("/office/columninf.aspx?action=list&flag=1&id=" + (one ? a : b));
            string news = o.Get("/office/news.aspx?action=search&searchtxt=" + (one ? g : G()));
            return new { one, list, news };
        }).ToList();
        foreach (var p in pages)
        {
            Assert.Contains("总计<strong>" + (p.one ? 1 : 0) + "</strong>", p.list);
            Assert.Equal(p.one, p.news.Contains(">T" + g + First + "<"));
        }
        s.Get("/office/news.aspx?action=del&content_id=" + Q("select newsid from news_desc where title='T" + g + First + "'"));
    }

    [Fact]
    public void Column_name_with_markup_characters_is_listed_as_text_among_the_parents()
    {
        var s = Site.Office();
        string g = G();
        AddColumn(s, "A&B <C>" + g, "0");
        Assert.Contains(">A&amp;B &lt;C&gt;" + g + First + "</option>", s.Get("/office/columncategory_edit.aspx?action=add"));
    }

    [Fact]
    public void Thai_column_name_description_and_seo_marks_are_stored_as_typed()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "泰" + g, "1"), where = " from columncategory_desc where columncategoryid=" + id + " and languageid=" + First;
        s.Get("/office/columndes_edit.aspx?columnid=" + id);
        s.Post("/office/columndes_edit.aspx?action=update&columnid=" + id, PerLang(new string[0], "categoryName", "ไทย" + g, "categoryDesc", "คำอธิบาย"));
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        Assert.Equal("ไทย" + g + First, Q("select name" + where));
        Assert.Equal("คำอธิบาย" + First, Q("select description" + where));
        s.Get("/office/seo_mark.aspx?id=" + id);
        s.Post("/office/seo_mark.aspx?action=update&id=" + id, PerLang(new[] { "flag", g + ".html" }, "metaTitle", "หัวเรื่อง", "metaKeywords", "คำ", "metaDescription", "รายละเอียด"));
        Assert.Equal("หัวเรื่อง" + First + "|คำ" + First + "|รายละเอียด" + First, Q("select titlemark" + where) + "|" + Q("select keywordsmark" + where) + "|" + Q("select descriptionmark" + where));
    }

    [Fact]
    public void Entry_count_is_of_the_listed_language_when_no_language_is_default()
    {
        var s = Site.Office();
        string g = G(), id = AddColumn(s, "计数" + g, "0"), def = First;
        foreach (string t in new[] { "甲", "乙" })
        {
            s.Get("/office/columninf_edit.aspx?action=add&flag=1&id=" + id);
            s.Upload("/office/columninf_edit.aspx?action=insert&flag=1", PerLang(new[] { "category_" + def, id, "file", "@" + Gif() }, "contentName", t + g, "contentDesc", "正文"));
        }
        Site.Scalar("update language set [default]=0");
        try
        {
            string page = s.Get("/office/columninf.aspx?action=list&flag=1&id=" + id);
            Assert.Contains("甲" + g, page);
            Assert.Contains("总计<strong>2</strong>条记录分为<strong>1</strong>页", page);
        }
        finally
        {
            Site.Scalar("update language set [default]=1 where [ID]=" + def);
        }
    }
}
