using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>后台: 联系方式, 公司介绍, 首页Mark, 广告, 友情链接</summary>
public class ContentTests
{
    public static string G() { return Guid.NewGuid().ToString("N").Substring(0, 8); }
    public static string Q(string sql) { object o = Site.Scalar(sql); return o == null ? null : o.ToString(); }
    static string[] Langs() { return talrafen.common.GetLanguage(Site.ConnStr).Cast<string[]>().Select(l => l[0]).ToArray(); }
    static string Temp(string name)   // 一个普通文本文件
    {
        string file = Path.Combine(Path.GetTempPath(), name);
        File.WriteAllText(file, "x");
        return file;
    }
    static string Png()   // 1x1 的 png, 作为上传的文件
    {
        string png = Path.Combine(Path.GetTempPath(), "c.png");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
        return "@" + png;
    }
    static bool Saved(string path) { return File.Exists(Path.Combine(Site.Root, path)); }
    /// <summary>页面里表单提交到的地址 (/office/...)</summary>
    public static string FormAction(string page) { return "/office/" + WebUtility.HtmlDecode(Regex.Match(page, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value); }

    // 联系人表单的全部字段 (浏览器不发送未勾选的 "自动转发")
    static string[] ContactForm(string g, bool forward)
    {
        var f = new List<string> { "language", Langs()[0], "sort_order", "3" };
        if (forward) f.AddRange(new[] { "state", "1" });
        foreach (string n in "company_name address department contact_person email tel fax zip qq aliwangwang msn skype yahoo".Split(' ')) f.AddRange(new[] { n, n + g });
        return f.ToArray();
    }

    [Fact]
    public void Contact_is_added_with_auto_forward_edited_ordered_and_deleted()
    {
        var s = Site.Office();
        string g = G(), g2 = G();
        s.Get("/office/contact_edit.aspx?action=add");
        s.Post("/office/contact_edit.aspx?action=insert", ContactForm(g, true));
        s.Post("/office/contact_edit.aspx?action=insert", ContactForm(g2, true));
        string id = Q("select [ID] from linkman where name='contact_person" + g + "'"), sql = " from linkman where [ID]=" + id;
        string id2 = Q("select [ID] from linkman where name='contact_person" + g2 + "'");
        Assert.Contains("contact_person" + g, s.Get("/office/contact.aspx?action=list"));
        string page = s.Get("/office/contact_edit.aspx?action=edit&contact_id=" + id);
        Assert.Contains("value=\"company_name" + g + "\"", page);
        Assert.Contains("checked=\"checked\"", page);
        s.Get("/office/contact_edit.aspx?action=edit&contact_id=" + id2);   // 另一个联系人的编辑页
        s.Post(FormAction(page), ContactForm(g, false));
        Assert.Equal("False", Q("select autotranspond" + sql));
        Assert.Equal("True", Q("select autotranspond from linkman where [ID]=" + id2));
        s.Get("/office/contact.aspx?action=del&contact_id=" + id2);
        s.Post("/office/contact.aspx?action=order", "contact_id", id, "sort_order[" + id + "]", "9");
        Assert.Equal("9", Q("select ordernumber" + sql));
        s.Get("/office/contact.aspx?action=del&contact_id=" + id);
        Assert.Equal("0", Q("select count(*)" + sql));
    }

    [Fact]
    public void Company_logo_and_texts_per_language_are_saved_and_shown()
    {
        var s = Site.Office();
        string g = G();
        var f = new List<string> { "logo", Png(), "website", "http://w" + g };
        foreach (string l in Langs()) f.AddRange(new[] { "name_" + l, "名" + l + g, "introduce_" + l, "介绍" + l + g });
        s.Upload("/office/company.aspx?action=update", f.ToArray());
        string page = s.Get("/office/company.aspx");
        foreach (string l in Langs())
        {
            Assert.Equal("介绍" + l + g, Q("select introduce from company_desc where languageid=" + l));
            Assert.Contains("value=\"名" + l + g + "\"", page);
        }
        Assert.True(Saved(Q("select logo from company")));
    }

    [Fact]
    public void Home_meta_is_saved_per_language_and_shown()
    {
        var s = Site.Office();
        string g = G();
        var f = new List<string>();
        foreach (string l in Langs()) f.AddRange(new[] { "metaTitle_" + l, "T" + l + g, "metaKeywords_" + l, "K", "metaDescription_" + l, "D" });
        s.Post("/office/home_meta.aspx?action=update", f.ToArray());
        string page = s.Get("/office/home_meta.aspx");
        foreach (string l in Langs())
        {
            Assert.Equal("T" + l + g, Q("select titlemark from homemark where languageid=" + l));
            Assert.Contains("value=\"T" + l + g + "\"", page);
        }
    }

    [Fact]
    public void Advert_with_an_image_is_added_hidden_and_deleted()
    {
        var s = Site.Office();
        string g = G();
        s.Get("/office/advert_edit.aspx?action=add");
        s.Upload("/office/advert_edit.aspx?action=insert", "language", Langs()[0], "name", "广告" + g, "type", "0", "file", Png(), "url", "http://a" + g, "sort_order", "2");
        s.Upload("/office/advert_edit.aspx?action=insert", "language", Langs()[0], "name", "文件" + g, "type", "1", "file", "@" + Temp("x.aspx"), "url", "http://f" + g, "sort_order", "2");
        string id = Q("select [ID] from advert where name='广告" + g + "'"), sql = " from advert where [ID]=" + id;
        string id2 = Q("select [ID] from advert where name='文件" + g + "'"), file = Q("select filepath" + sql);
        Assert.Equal("", Q("select filepath from advert where [ID]=" + id2));   // 不保存可在服务器上执行的文件
        Assert.Empty(Directory.GetFiles(Path.Combine(Site.Root, "upload", "file"), "*.aspx"));
        Assert.True(Saved(file));
        string page = s.Get("/office/advert_edit.aspx?ad_id=" + id);
        Assert.Contains("http://a" + g, page);
        s.Get("/office/advert_edit.aspx?ad_id=" + id2);   // 另一个广告的编辑页
        s.Upload(FormAction(page), "language", Langs()[0], "name", "广告" + g, "type", "0", "file", "@", "url", "http://b" + g, "sort_order", "2");
        Assert.Equal("http://b" + g, Q("select link" + sql));
        Assert.Equal(file, Q("select filepath" + sql));   // 没选新文件时保留原图
        Assert.Equal("http://f" + g, Q("select link from advert where [ID]=" + id2));
        s.Get("/office/advert.aspx?action=del&ad_id=" + id2);
        Assert.Contains("ad_id=" + id + "&state=0", s.Get("/office/advert.aspx?action=list"));
        s.Get("/office/advert.aspx?action=state&ad_id=" + id + "&state=0");
        Assert.Equal("False", Q("select state" + sql));
        Assert.DoesNotContain("http://b" + g, s.Get("/model/defult/index.aspx?languageid=" + Langs()[0]));
        Assert.Contains("ad_id=" + id + "&state=1", s.Get("/office/advert.aspx?action=list"));
        s.Get("/office/advert.aspx?action=del&ad_id=" + id);
        Assert.Equal("0", Q("select count(*)" + sql));
    }

    [Fact]
    public void Friend_link_is_added_edited_ordered_and_deleted()
    {
        var s = Site.Office();
        string g = G();
        s.Get("/office/firendlink_edit.aspx?action=add");
        s.Upload("/office/firendlink_edit.aspx?action=insert", "link_name", "链接" + g, "link_url", "http://l" + g, "url_logo", "", "link_img", Png(), "sort_order", "4");
        string id = Q("select [ID] from friendlylink where name='链接" + g + "'"), sql = " from friendlylink where [ID]=" + id;
        Assert.True(Saved(Q("select logo" + sql)));
        Assert.Contains("链接" + g, s.Get("/office/firendlink.aspx?action=list"));
        string page = s.Get("/office/firendlink_edit.aspx?action=edit&link_id=" + id);
        s.Post(FormAction(page), "link_name", "新" + g, "link_url", "http://l" + g, "url_logo", "http://l" + g + "/a.gif", "sort_order", "4");
        Assert.Equal("http://l" + g + "/a.gif", Q("select logo" + sql));
        s.Post("/office/firendlink.aspx?action=order", "sort_order[" + id + "]", "8");
        Assert.Equal("8", Q("select ordernumber" + sql));
        s.Post("/office/firendlink.aspx?action=del", "link[]", id);
        Assert.Equal("0", Q("select count(*)" + sql));
    }

    [Fact]
    public void Friend_link_and_contact_texts_with_markup_characters_are_listed_as_text()
    {
        var s = Site.Office();
        string g = G();
        s.Get("/office/firendlink_edit.aspx?action=add");
        s.Upload("/office/firendlink_edit.aspx?action=insert", "link_name", "R&D <Lab>" + g, "link_url", "http://l" + g + "/?a=1&b=2", "url_logo", "", "link_img", Png(), "sort_order", "4");
        string list = s.Get("/office/firendlink.aspx?action=list");
        Assert.Contains("R&amp;D &lt;Lab&gt;" + g, list);
        Assert.Contains("http://l" + g + "/?a=1&amp;b=2", list);
        Assert.Contains("R&amp;D &lt;Lab&gt;" + g, s.Get("/model/defult/index.aspx?languageid=" + Langs()[0]));
        s.Post("/office/firendlink.aspx?action=del", "link[]", Q("select [ID] from friendlylink where url='http://l" + g + "/?a=1&b=2'"));

        var f = ContactForm(g, false);
        f[Array.IndexOf(f, "contact_person") + 1] = "Ann <Lee>" + g;
        f[Array.IndexOf(f, "department") + 1] = "R&D" + g;
        s.Get("/office/contact_edit.aspx?action=add");
        s.Post("/office/contact_edit.aspx?action=insert", f);
        list = s.Get("/office/contact.aspx?action=list");
        Assert.Contains("Ann &lt;Lee&gt;" + g, list);
        Assert.Contains("R&amp;D" + g, list);
        s.Get("/office/contact.aspx?action=del&contact_id=" + Q("select [ID] from linkman where department='R&D" + g + "'"));
    }
}
