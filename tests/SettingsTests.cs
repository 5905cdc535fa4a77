using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>后台: 网站设置, 语言, 管理员与权限, 主题, 邮件模版, 数据库备份/优化, XML地图</summary>
public class SettingsTests
{
    static string G() { return Guid.NewGuid().ToString("N").Substring(0, 8); }
    static string Q(string sql) { object o = Site.Scalar(sql); return o == null ? null : o.ToString(); }

    /// <summary>保存整张设置表单; 结束时网站地址为 http://127.0.0.1:8080/, SMTP 为 127.0.0.1</summary>
    static void SaveSettings(Site s, string company)
    {
        string png = Path.Combine(Path.GetTempPath(), "w.png");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
        s.Upload("/office/setting.aspx?action=update", "weburl", "http://127.0.0.1:8080/", "company_name", company,
            "featured_product_cnt", "5", "new_product_cnt", "5", "other_product_cnt", "8", "view_style", "1",
            "small_img_thumb_width", "100", "small_img_thumb_height", "100", "middle_img_thumb_width", "300", "middle_img_thumb_height", "300",
            "watermark_pic", "", "watermark_value", "@" + png, "watermark_location", "0", "watermark_transparency", "50",
            "flow_code", "", "beian", "b" + company, "version", "1.0", "cache_time", "5000",
            "smtp_host", "127.0.0.1", "smtp_user_name", "", "smtp_email", "webmaster@localhost", "smtp_password", "");
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
    }

    static string NewAdmin(Site s, string g)
    {
        s.Post("/office/user_edit.aspx?action=insert", "user_name", "u" + g, "name", "测试" + g, "password", "pw" + g, "tel", "1", "email", "u" + g + "@localhost");
        return Q("select [ID] from [user] where loginname='u" + g + "'");
    }

    [Fact]
    public void Settings_are_saved_and_shown_again()
    {
        var s = Site.Office();
        string g = G();
        SaveSettings(s, "公司" + g);
        Assert.Contains("公司" + g, s.Get("/office/setting.aspx"));
        Assert.Equal("http://127.0.0.1:8080/", Q("select website from config"));
        Assert.Equal("127.0.0.1", Q("select smtp_host from config"));
        Assert.Equal("300", Q("select bigimg_width from config"));
        string pic = Q("select watermark_pic from config");
        Assert.True(File.Exists(Path.Combine(Site.Root, pic)), pic);
    }

    [Fact]
    public void Language_is_added_hidden_shown_ordered_and_deleted()
    {
        var s = Site.Office();
        string g = G();
        s.Post("/office/language_edit.aspx?action=insert", "name", "语言" + g, "directory", "t" + g, "country", "country.png", "sort_order", "5", "state", "1");
        s.Post("/office/language_edit.aspx?action=insert", "name", "另一" + g, "directory", "u" + g, "country", "country.png", "sort_order", "5", "state", "1");
        string id = Q("select [ID] from language where directory='t" + g + "'"), id2 = Q("select [ID] from language where directory='u" + g + "'");
        try
        {
            Assert.Contains("t" + g, s.Get("/office/language.aspx?action=list"));
            string page = s.Get("/office/language_edit.aspx?language_id=" + id);
            s.Get("/office/language_edit.aspx?language_id=" + id2);   // 另一种语言的编辑页
            s.Post(ContentTests.FormAction(page), "name", "改名" + g, "directory", "t" + g, "country", "country.png", "sort_order", "5", "state", "1");
            Assert.Equal("改名" + g, Q("select language_name from language where [ID]=" + id));
            Assert.Equal("另一" + g, Q("select language_name from language where [ID]=" + id2));
            s.Get("/office/language.aspx?action=state&language_id=" + id + "&value=0");
            Assert.Equal("False", Q("select state from language where [ID]=" + id));
            s.Get("/office/language.aspx?action=state&language_id=" + id + "&value=1");
            Assert.Equal("True", Q("select state from language where [ID]=" + id));
            s.Post("/office/language.aspx?action=order", "languageid", id, "sort_order[" + id + "]", "7");
            Assert.Equal("7", Q("select ordernumber from language where [ID]=" + id));
        }
        finally
        {
            s.Get("/office/language.aspx?action=del&language_id=" + id);
            s.Get("/office/language.aspx?action=del&language_id=" + id2);
        }
        Assert.Equal("0", Q("select count(*) from language where [ID]=" + id));
    }

    [Fact]
    public void Second_admin_gets_rights_and_is_refused_a_page_without_one()
    {
        var s = Site.Office();
        string g = G(), id = NewAdmin(s, g), g2 = G(), id2 = NewAdmin(s, g2);
        try
        {
            Assert.Contains("u" + g, s.Get("/office/user.aspx?action=list"));
            string page = s.Get("/office/user_power.aspx?action=permission&user_id=" + id);
            Assert.Equal(32, Regex.Matches(page, "name=\"power_list\"").Count);
            s.Get("/office/user_power.aspx?action=permission&user_id=" + id2);   // 另一个管理员的权限页
            s.Post(ContentTests.FormAction(page), "power_list", "product_manage", "power_list", "site_manage");
            Assert.Equal("2", Q("select count(*) from user_power where userid=" + id));
            Assert.Equal("0", Q("select count(*) from user_power where userid=" + id2));
            page = s.Get("/office/user_edit.aspx?user_id=" + id);
            s.Get("/office/user_edit.aspx?user_id=" + id2);   // 另一个管理员的编辑页
            s.Post(ContentTests.FormAction(page), "user_name", "u" + g, "name", "改名" + g, "password", "", "password_txt", Q("select password from [user] where [ID]=" + id), "tel", "1", "email", "u" + g + "@localhost");
            Assert.Equal("改名" + g, Q("select realname from [user] where [ID]=" + id));
            Assert.Equal("测试" + g2, Q("select realname from [user] where [ID]=" + id2));

            var u = Site.Office("u" + g, "pw" + g);
            Assert.Contains("weburl", u.Get("/office/setting.aspx"));
            u.Get("/office/user.aspx?action=list");
            Assert.EndsWith("errmsg.aspx", u.Last.AbsolutePath);
        }
        finally
        {
            s.Get("/office/user.aspx?action=del&user_id=" + id);
            s.Get("/office/user.aspx?action=del&user_id=" + id2);
            Site.Scalar("delete from user_power where userid in (" + id + "," + id2 + ")");   // 安装测试数的是全部权限行
        }
        Assert.Equal("0", Q("select count(*) from [user] where [ID]=" + id));
    }

    [Fact]
    public void Edited_password_mail_template_is_what_the_recovery_mail_carries()
    {
        var s = Site.Office();
        string g = G(), id = NewAdmin(s, g);
        string subject = Q("select subject from mail_model where typeid=1"), content = Q("select content from mail_model where typeid=1");
        try
        {
            SaveSettings(s, "公司" + g);
            Assert.Contains(System.Web.HttpUtility.HtmlEncode(content), s.Get("/office/mail_template.aspx?template_id=1"));
            s.Post("/office/mail_template.aspx?action=update", "subject", subject, "mail_type", "1", "content", "T" + g + " {$user_name} {$send_date}", "selTemplate", "1");
            int before = Site.Mails().Length;
            new Site().Post("/office/login.aspx?action=findpwd", "username", "u" + g, "email", "u" + g + "@localhost");
            string mail = Site.Mails().Skip(before).LastOrDefault() ?? "";   // 模板与标记都是 ASCII, 邮件里原样出现
            Assert.Contains("T" + g + " u" + g + " pw" + g, mail);
        }
        finally
        {
            s.Post("/office/mail_template.aspx?action=update", "subject", subject, "mail_type", "1", "content", content, "selTemplate", "1");
            s.Get("/office/user.aspx?action=del&user_id=" + id);
        }
        Assert.Equal(content, Q("select content from mail_model where typeid=1"));
    }

    [Fact]
    public void Backup_writes_an_sqlite_file_with_the_site_tables()
    {
        var s = Site.Office();
        Assert.Contains("'mail_model'", s.Get("/office/database_optimize.aspx"));
        string name = "t" + G() + ".bak", file = Path.Combine(Site.Root, "backup", name);
        s.Post("/office/database_backup.aspx?action=dobackup", "path", name);
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        string text = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(file));
        foreach (string p in new[] { "/backup/" + name, "/Web.config", "/bin/site.dll" })   // 与 IIS 一样不对外提供
            Assert.Equal(HttpStatusCode.NotFound, new HttpClient().GetAsync(Site.Url + p).Result.StatusCode);
        File.Delete(file);
        Assert.StartsWith("SQLite format 3\0", text);
        Assert.Contains("CREATE TABLE", text, StringComparison.OrdinalIgnoreCase);
        foreach (string t in new[] { "config", "language", "user_power", "mail_model", "columncategory" }) Assert.Contains(t, text);
    }

    [Fact]
    public void Template_list_shows_defult_enabled_and_xml_sitemap_lists_home_pages()
    {
        var s = Site.Office();
        string page = s.Get("/office/template.aspx");
        Assert.Contains("默认模板", page);
        Assert.Contains("已启用", page);
        s.Get("/office/template.aspx?action=model&dir=defult");
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);

        s.Post("/office/xml_sitemap.aspx?action=create", "weburl", "http://127.0.0.1:8080/", "home_priority", "1.0", "home_changefreq", "daily",
            "product_priority", "0.8", "product_changefreq", "weekly", "category_priority", "0.6", "category_changefreq", "weekly");
        Assert.EndsWith("successful.aspx", s.Last.AbsolutePath);
        string xml = File.ReadAllText(Path.Combine(Site.Root, "sitemap.xml"));
        Assert.Contains("<urlset xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\">", xml);
        Assert.Contains("<loc>http://127.0.0.1:8080/</loc>", xml);
        Assert.DoesNotContain("xmlns=\"\"", xml);
        Assert.Contains("<loc>http://127.0.0.1:8080/en/</loc>", File.ReadAllText(Path.Combine(Site.Root, "en", "sitemap.xml")));
    }

    [Fact]
    public void Admin_without_site_rights_cannot_add_languages_back_up_or_edit_mail_templates()
    {
        var s = Site.Office();
        string g = G(), id = NewAdmin(s, g), content = Q("select content from mail_model where typeid=2");
        try
        {
            var u = Site.Office("u" + g, "pw" + g);   // 没有任何权限
            u.Post("/office/language_edit.aspx?action=insert", "name", "语言" + g, "directory", "t" + g, "country", "country.png", "sort_order", "5", "state", "1");
            Assert.EndsWith("errmsg.aspx", u.Last.AbsolutePath);
            Assert.Equal("0", Q("select count(*) from language where directory='t" + g + "'"));
            u.Post("/office/database_backup.aspx?action=dobackup", "path", "t" + g + ".bak");
            Assert.EndsWith("errmsg.aspx", u.Last.AbsolutePath);
            Assert.False(File.Exists(Path.Combine(Site.Root, "backup", "t" + g + ".bak")));
            u.Post("/office/mail_template.aspx?action=update", "subject", "s", "mail_type", "1", "content", "T" + g, "selTemplate", "2");
            Assert.EndsWith("errmsg.aspx", u.Last.AbsolutePath);
            Assert.Equal(content, Q("select content from mail_model where typeid=2"));
        }
        finally
        {
            s.Get("/office/user.aspx?action=del&user_id=" + id);
        }
    }

    [Fact]
    public void Rules_default_language_duplicate_login_failed_backup_and_no_session()
    {
        var s = Site.Office();
        string def = Q("select [ID] from language where [default]=1");
        s.Get("/office/language.aspx?action=state&language_id=" + def + "&value=0");
        Assert.Equal("True", Q("select state from language where [ID]=" + def));
        s.Post("/office/user_edit.aspx?action=insert", "user_name", Site.Admin, "name", "重名" + G(), "password", "x", "tel", "", "email", "");
        Assert.EndsWith("errmsg.aspx", s.Last.AbsolutePath);   // 同名登录名被拒绝
        Assert.Equal("1", Q("select count(*) from [user] where loginname='" + Site.Admin + "'"));
        s.Post("/office/database_backup.aspx?action=dobackup", "path", "");
        Assert.EndsWith("errmsg.aspx", s.Last.AbsolutePath);   // 备份失败不再报成功
        var anon = new Site();
        anon.Get("/office/setting.aspx");
        Assert.EndsWith("index.aspx", anon.Last.AbsolutePath);
    }

    [Fact]
    public void Language_saved_as_not_default_leaves_the_default_language_alone()
    {
        var s = Site.Office();
        string g = G(), def = Q("select [ID] from language where [default]=1");
        s.Post("/office/language_edit.aspx?action=insert", "name", "语言" + g, "directory", "d" + g, "country", "country.png", "sort_order", "0", "state", "1", "default_value", "0");
        string id = Q("select [ID] from language where directory='d" + g + "'");
        try
        {
            s.Get("/office/language_edit.aspx?language_id=" + id);
            s.Post("/office/language_edit.aspx?action=update&language_id=" + id, "name", "改" + g, "directory", "d" + g, "country", "country.png", "sort_order", "0", "state", "1", "default_value", "0");
            Assert.Equal("改" + g, Q("select language_name from language where [ID]=" + id));
            Assert.Equal(def, Q("select [ID] from language where [default]=1"));
            Assert.Equal("1", Q("select count(*) from language where [default]=1"));
        }
        finally
        {
            Site.Scalar("update language set [default]=0 where [ID]<>" + def);
            s.Get("/office/language.aspx?action=del&language_id=" + id);
        }
    }
}
