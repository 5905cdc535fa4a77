#pragma warning disable xUnit1031 // 测试按顺序同步地访问站点
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;

/// <summary>前台: 模板页面生成静态网站, 询盘 (验证码, 保存, 转发邮件), 产品搜索</summary>
public class FrontTests
{
    static string Q(string sql) { object o = Site.Scalar(sql); return o == null ? null : o.ToString(); }
    static string Lang(string dir) { return Q("select [ID] from language where directory='" + dir + "'"); }
    static string Temp(string name, string base64)
    {
        string p = Path.Combine(Path.GetTempPath(), name);
        File.WriteAllBytes(p, Convert.FromBase64String(base64));
        return p;
    }

    /// <summary>登录后台并通过设置页设好网站地址与 SMTP</summary>
    static Site Office()
    {
        var o = Site.Office();
        o.Upload("/office/setting.aspx?action=update", "weburl", Site.Url + "/", "company_name", "nitc", "featured_product_cnt", "5",
            "new_product_cnt", "5", "other_product_cnt", "8", "view_style", "1", "small_img_thumb_width", "100", "small_img_thumb_height", "100",
            "middle_img_thumb_width", "300", "middle_img_thumb_height", "300", "watermark_value", "@" + Temp("empty.gif", ""),
            "watermark_location", "0", "watermark_transparency", "0", "flow_code", "", "beian", "", "version", "1.0", "cache_time", "5000",
            "smtp_host", "127.0.0.1", "smtp_user_name", "", "smtp_email", "webmaster@localhost", "smtp_password", "");
        Assert.EndsWith("successful.aspx", o.Last.AbsolutePath);
        return o;
    }

    /// <summary>后台添加的分类和其中的推荐新产品 (带图片): {标记, 产品ID, 分类ID}</summary>
    static readonly Lazy<string[]> Made = new Lazy<string[]>(() =>
    {
        var o = Site.Office();
        string t = Guid.NewGuid().ToString("N").Substring(0, 8), cn = Lang("cn"), en = Lang("en");
        o.Get("/office/category_edit.aspx?action=add");
        o.Upload("/office/category_edit.aspx?action=insert", "image", "@" + Temp("empty.gif", ""), "category_" + cn, "0", "sortOrder", "1",
            "categoryName_" + cn, "Cc" + t, "categoryName_" + en, "Ce" + t);
        string cat = Q("select categoryid from category_desc where name='Cc" + t + "'");
        o.Get("/office/product_edit.aspx?action=add");
        o.Upload("/office/product_edit.aspx?action=insert", "category_" + cn, cat, "product_type", "T" + t, "product_state", "1", "product_state", "2",
            "minorder", "1", "price", "4321", "sortOrder", "1", "productName_" + cn, "Pc" + t, "productName_" + en, "Pe" + t,
            "image1", "@" + Temp("p.png", Png));
        return new[] { t, Q("select productid from product_desc where name='Pc" + t + "'"), cat };
    });

    /// <summary>像人一样读验证码图片: 按 securitycode.aspx 的字体、位置和颜色逐个画出候选字符, 取深蓝色像素最吻合的</summary>
    static string Code(HttpClient h)
    {
        var img = h.GetAsync(Site.Url + "/model/defult/securitycode.aspx").Result;
        Assert.Equal("image/png", img.Content.Headers.ContentType.MediaType);
        using (var shot = new Bitmap(img.Content.ReadAsStreamAsync().Result))
        {
            string code = "";
            for (int i = 0; i < 4; i++)
                code += "0123456789ABCDEFGHIJKLMNOPQRSTUWXYZ".OrderBy(c => Misfit(shot, code + c)).First();
            return code;
        }
    }

    /// <summary>画出 text, 它的每个深蓝像素在图中也是深蓝记 -1, 否则记 1000</summary>
    static int Misfit(Bitmap shot, string text)
    {
        using (var b = new Bitmap(64, 24))
        using (var g = Graphics.FromImage(b))
        using (var font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold, GraphicsUnit.Pixel))
        {
            g.Clear(Color.White);
            g.DrawString(text, font, Brushes.DarkBlue, 6, 4);
            int score = 0, blue = Color.DarkBlue.ToArgb();
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 24; y++)
                    if (b.GetPixel(x, y).ToArgb() == blue) score += shot.GetPixel(x, y).ToArgb() == blue ? -1 : 1000;
            return score;
        }
    }

    const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGP4z8AARwzEcQCukw/x0F8jngAAAABJRU5ErkJggg==";

    static string Read(string file) { return File.ReadAllText(Path.Combine(Site.Root, file)); }

    [Fact]
    public void Generating_the_static_site_writes_the_newest_products_and_news_per_language()
    {
        var o = Office();
        string t = Made.Value[0], pid = Made.Value[1], cn = Lang("cn"), news = Q("select [ID] from columncategory where flag='news1.html'");
        o.Get("/office/columninf_edit.aspx?action=add&flag=1&id=" + news);
        o.Upload("/office/columninf_edit.aspx?action=insert&flag=1", "category_" + cn, news, "file", "@" + Temp("empty.gif", ""),
            "contentName_" + cn, "Nc" + t, "contentName_" + Lang("en"), "Ne" + t);
        o.Upload("/office/news_edit.aspx?action=insert&content_id=0", "file", "@" + Temp("p.png", Png),
            "newsTitle_" + cn, "Wc" + t, "newsTitle_" + Lang("en"), "We" + t, "description_" + cn, "Dc" + t);
        string nid = Q("select newsid from news_desc where title='Wc" + t + "'"), article = "News-" + nid + ".html";
        foreach (string l in new[] { "cn", "en" })   // 各语言排在最前的联系人, 中文的更靠前
            o.Post("/office/contact_edit.aspx?action=insert", "language", Lang(l), "contact_person", "H" + t, "email", l + t + "@localhost", "sort_order", l == "cn" ? "-2" : "-1");
        Assert.Contains("Product-" + pid + ".html", o.Get("/office/createstatic.aspx"));

        string index = Read("index.html"), en = Read("en/index.html"), product = Read("Product-" + pid + ".html");
        Assert.Contains("<a href=\"Product-" + pid + ".html\">", index);
        Assert.Contains("Pc" + t, index);
        Assert.Contains("Nc" + t, index);
        Assert.Contains("Pe" + t, en);
        Assert.Contains("Ne" + t, en);
        Assert.Contains("mailto:en" + t + "@localhost", en);
        Assert.DoesNotContain("Pe" + t, Read("feed.xml"));
        Assert.Contains("<h2>Pc" + t + "</h2>", product);
        Assert.Contains(Q("select bigimage from product_image where productid=" + pid), product);
        Assert.Contains("<td>4321</td>", product);
        Assert.Contains("<h2>Pe" + t + "</h2>", Read("en/Product-" + pid + ".html"));
        Assert.Contains("Pe" + t, Read("en/Category-" + Made.Value[2] + "-1.html"));
        // 新闻详情页: 后台新闻列表 (各语言) 链接到的 News-<id>.html
        Assert.Contains("'../" + article + "'", o.Get("/office/news.aspx?action=search&searchtxt=" + t + "&languageid=" + cn));
        Assert.Contains("'../en/" + article + "'", o.Get("/office/news.aspx?action=search&searchtxt=" + t + "&languageid=" + Lang("en")));
        Assert.Contains("<h2>Wc" + t + "</h2>", Read(article));
        Assert.Contains("Dc" + t, Read(article));
        Assert.Contains(Q("select picture from news where [ID]=" + nid) + "\"", Read(article));
        Assert.Contains("<h2>We" + t + "</h2>", Read("en/" + article));
        Assert.True(File.Exists(Path.Combine(Site.Root, "inquiry.aspx")) && File.Exists(Path.Combine(Site.Root, "search.aspx")));
    }

    [Fact]
    public void Generating_goes_on_past_pages_that_fail()
    {
        var o = Office();
        string g = Guid.NewGuid().ToString("N").Substring(0, 8);
        // 新加的语言还没有语言文件 (language/<目录>/language.xml), 它的页面出错
        o.Post("/office/language_edit.aspx?action=insert", "name", "语言" + g, "directory", "t" + g, "country", "country.png", "sort_order", "5", "state", "1");
        string id = Q("select [ID] from language where directory='t" + g + "'");
        try
        {
            string page = o.Get("/office/createstatic.aspx");
            Assert.Matches("生成(成功|失败) /t" + g + "/index.html", page);   // 出错的页面记为失败, 生成继续
            Assert.Contains("生成成功 /index.html", page);
            Assert.Contains("生成成功 /en/index.html", page);
        }
        finally
        {
            o.Get("/office/language.aspx?action=del&language_id=" + id);
        }
    }

    [Fact]
    public void Inquiry_with_the_right_code_is_stored_with_its_product_and_mailed_to_the_forwarding_contact()
    {
        var o = Office();
        string t = Made.Value[0], pid = Made.Value[1], cn = Lang("cn");
        o.Get("/office/contact_edit.aspx?action=add");
        o.Post("/office/contact_edit.aspx?action=insert", "language", cn, "contact_person", "L" + t, "email", "s" + t + "@localhost", "state", "1",
            "sort_order", ((int)(DateTime.UtcNow - new DateTime(2020, 1, 1)).TotalSeconds).ToString());   // 排在最前的自动转发联系人

        var jar = new CookieContainer();
        var h = new HttpClient(new HttpClientHandler { CookieContainer = jar });
        string page = Site.Url + "/model/defult/inquiry.aspx?languageid=" + cn;
        Assert.Contains("name=\"quantity_" + pid + "\"", h.GetStringAsync(page + "&id=" + pid).Result);
        var form = new Dictionary<string, string> { { "subject", "S" + t }, { "content", "M" + t }, { "email", "b" + t + "@localhost" },
            { "quantity_" + pid, "3" }, { "confirmText", Code(h) } };
        int before = Site.Mails().Length;
        Assert.Contains("successA", h.PostAsync(page + "&action=insert", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);

        string id = Q("select [ID] from consult where theme='S" + t + "'");
        Assert.Equal("3", Q("select number from consult_product where inquiryid=" + id + " and productid=" + pid));
        string mail = Regex.Replace(Site.Mails().Skip(before).Single(), "=\r?\n", "");   // 邮件模板 2, quoted-printable
        Assert.Contains("To: s" + t + "@localhost", mail);
        Assert.Contains("S" + t, mail);
        Assert.Contains("b" + t + "@localhost", mail);
    }

    [Fact]
    public void Quick_inquiry_from_the_product_page_stores_that_product()
    {
        string t = Guid.NewGuid().ToString("N").Substring(0, 8), pid = Made.Value[1];
        var jar = new CookieContainer();
        var h = new HttpClient(new HttpClientHandler { CookieContainer = jar });
        string code = Code(h);
        Assert.Contains("successA", h.GetStringAsync(Site.Url + "/model/defult/inquiry.aspx?action=inf&languageid=" + Lang("en") + "&id=" + pid
            + "&subject=F" + t + "&content=x&email=f@localhost&tel=1&confirm=" + code).Result);
        Assert.Equal(pid, Q("select productid from consult_product where inquiryid=(select [ID] from consult where theme='F" + t + "')"));
    }

    [Fact]
    public void Inquiry_with_a_wrong_code_is_refused_with_the_language_file_message()
    {
        string t = Guid.NewGuid().ToString("N").Substring(0, 8), url = "/model/defult/inquiry.aspx?action=insert&languageid=" + Lang("en");
        var xml = new XmlDocument();
        xml.Load(Path.Combine(Site.Root, "language/en/language.xml"));
        string err = xml.GetElementsByTagName("errcode")[0].Attributes[0].Value;
        var s = new Site();
        s.Bytes("/model/defult/securitycode.aspx");
        Assert.Contains(err, s.Post(url, "subject", "W" + t, "content", "x", "confirmText", "-"));
        Assert.Equal("0", Q("select count(*) from consult where theme='W" + t + "'"));
    }

    [Fact]
    public void Inquiry_without_a_code_or_with_a_used_code_is_refused()
    {
        Site.Install();
        string t = Guid.NewGuid().ToString("N").Substring(0, 8), page = Site.Url + "/model/defult/inquiry.aspx?action=insert&languageid=" + Lang("en");
        var xml = new XmlDocument();
        xml.Load(Path.Combine(Site.Root, "language/en/language.xml"));
        string err = xml.GetElementsByTagName("errcode")[0].Attributes[0].Value;
        var h = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        Func<string, string, string> post = (subject, code) => h.PostAsync(page, new FormUrlEncodedContent(new Dictionary<string, string> {
            { "subject", subject }, { "content", "x" }, { "email", "u@localhost" }, { "confirmText", code } })).Result.Content.ReadAsStringAsync().Result;
        Assert.Contains(err, post("N" + t, ""));   // 没有取过验证码图片, 也没有填
        string right = Code(h);
        Assert.Contains(err, post("N" + t, ""));
        Assert.Contains("successA", post("U" + t, right));
        Assert.Contains(err, post("R" + t, right));   // 用过的验证码
        Assert.Equal("0", Q("select count(*) from consult where theme in ('N" + t + "','R" + t + "')"));
        Assert.Equal("1", Q("select count(*) from consult where theme='U" + t + "'"));
    }

    [Fact]
    public void List_pages_without_page_show_page_one_and_without_language_not_the_previous_one()
    {
        string cat = Made.Value[2], cn = Lang("cn"), news = Q("select [ID] from columncategory where flag='news1.html'");
        var s = new Site();
        foreach (string list in new[] { "products.aspx?languageid=" + cn, "news.aspx?languageid=" + cn, "download.aspx?languageid=" + cn,
            "productlist.aspx?languageid=" + cn + "&categoryid=" + cat, "column.aspx?languageid=" + cn + "&columnid=" + news })
        {
            Assert.Matches(": 3/\\d+</p>", s.Get("/model/defult/" + list + "&page=3"));
            Assert.Matches(": 1/\\d+</p>", s.Get("/model/defult/" + list));
        }
        Assert.Contains("<title>Contact us</title>", s.Get("/model/defult/contact-us.aspx?languageid=" + Lang("en")));
        Assert.DoesNotContain("Contact us", new HttpClient().GetAsync(Site.Url + "/model/defult/contact-us.aspx").Result.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void Search_finds_the_product_by_name_in_its_category_or_all_but_not_in_another()
    {
        string t = Made.Value[0], link = "Product-" + Made.Value[1] + ".html";
        var s = new Site();
        string url = "/model/defult/search.aspx?languageid=" + Lang("en") + "&searchtxt=Pe" + t + "&category=";
        Assert.Contains(link, s.Get(url + Made.Value[2]));
        Assert.Contains(link, s.Get(url + "0"));
        Assert.DoesNotContain(link, s.Get(url + "999999"));
    }
}
