using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;
using static ContentTests;

/// <summary>后台: 咨询信息 列表/查看/转发/删除 与 咨询统计</summary>
public class InquiryTests
{
    // 像前台咨询页那样存一条咨询 (国家1) 和它的一个产品, 返回咨询ID
    static string NewInquiry(string g, string productid)
    {
        Site.Install();
        Assert.True(talrafen.inquiry.Insertinquiry(Site.ConnStr, new[] { "主题" + g, "内容" + g, "公司" + g, "N" + g, "1", g + "@localhost", "1", "2", "1", "地址" + g, "", "127.0.0.1" }));
        string id = Q("select [ID] from consult where theme='主题" + g + "'");
        Assert.True(talrafen.inquiry.Insertinquiryproduct(Site.ConnStr, productid, id, "7"));
        return id;
    }

    [Fact]
    public void Inquiry_is_listed_shown_forwarded_by_mail_and_deleted()
    {
        string g = G(), pid = new Random().Next(800000, 900000).ToString(), id = NewInquiry(g, pid);
        var s = Site.Office();
        Assert.Contains("inquiry_edit.aspx?inquiry_id=" + id, s.Get("/office/inquiry.aspx?action=search&searchtext=" + g));
        s.Get("/office/inquiry.aspx?page=2");
        Assert.Contains("inquiry_edit.aspx?inquiry_id=" + id, s.Get("/office/inquiry.aspx"));   // 不带页码时是第1页
        string page = System.Net.WebUtility.HtmlDecode(s.Get("/office/inquiry_edit.aspx?inquiry_id=" + id));
        Assert.Contains("内容" + g, page);
        Assert.Contains("<td>" + pid + "</td>", page);
        Assert.Equal("True", Q("select state from consult where [ID]=" + id));   // 已读

        Site.Scalar("update config set smtp_host='127.0.0.1',smtp_email='webmaster@localhost'");
        string form = s.Get("/office/inquiry_transpond.aspx?inquiry_id=" + id), id2 = NewInquiry(G(), pid);
        Assert.Contains("咨询主题:主题" + g, form);
        s.Get("/office/inquiry_transpond.aspx?inquiry_id=" + id2);   // 另一条咨询的转发页
        talrafen.office.inquiry.Deleteinquiry(Site.ConnStr, id2);
        int before = Site.Mails().Length;
        s.Post(FormAction(form), "mail_subject", "转发" + g, "contact[]", "sales" + g + "@localhost");
        string mail = Decode(Site.Mails().Skip(before).Single());
        Assert.Contains("To: sales" + g + "@localhost", mail);
        Assert.Contains("转发" + g, mail);
        Assert.Contains("咨询主题:主题" + g + "咨询内容:内容" + g, mail);
        Assert.Contains("地址:地址" + g, mail);

        s.Get("/office/inquiry.aspx?action=del&inquiry_id=" + id);
        Assert.Equal("0", Q("select count(*) from consult where [ID]=" + id));
        Assert.Equal("0", Q("select count(*) from consult_product where inquiryid=" + id));
    }

    [Fact]
    public void Statistics_page_writes_the_new_inquiry_into_the_chart_data()
    {
        var s = Site.Office();
        DateTime now = DateTime.Now;
        Func<string, string, XmlDocument> chart = (query, file) =>
        {
            Assert.Contains("Data/Data.xml", s.Get("/office/inquiry_statistics.aspx" + query));
            var d = new XmlDocument();
            d.Load(Path.Combine(Site.Root, "office", "Data", file));
            return d;
        };
        Func<int> month = () => int.Parse(chart("", "Data.xml").SelectSingleNode("/chart/set[@label='" + now.Month + "']/@value").Value);
        int before = month();
        string id = NewInquiry(G(), "1");
        Assert.Equal(before + 1, month());
        // 按月: 总数和来源国家
        string q = "?year=" + now.Year + "&month=" + now.Month;
        Assert.Contains("总数:" + (before + 1) + ")", chart(q, "Data.xml").DocumentElement.GetAttribute("caption"));
        Assert.NotNull(chart(q, "Data2.xml").SelectSingleNode("/chart/set[@label='" + Q("select [name] from country where [ID]=1") + "']"));
        talrafen.office.inquiry.Deleteinquiry(Site.ConnStr, id);
    }

    [Fact]
    public void Inquiry_pages_need_a_login_and_bad_requests_end_on_the_error_page()
    {
        var anon = new Site();
        foreach (string p in "inquiry inquiry_edit inquiry_transpond inquiry_statistics".Split(' '))
        {
            anon.Get("/office/" + p + ".aspx");
            Assert.EndsWith("/office/index.aspx", anon.Last.AbsolutePath);
        }
        var s = Site.Office();
        s.Post("/office/inquiry_transpond.aspx?action=send", "mail_subject", "x");   // 没选收件人
        Assert.EndsWith("errmsg.aspx", s.Last.AbsolutePath);
        s.Get("/office/inquiry.aspx?action=del&inquiry_id=0");
        Assert.EndsWith("errmsg.aspx", s.Last.AbsolutePath);
    }

    // 解出邮件原文里 quoted-printable 的主题和正文 (gb2312)
    static string Decode(string mail)
    {
        string t = Regex.Replace(mail, "=\r?\n", "");
        var b = new List<byte>();
        for (int i = 0; i < t.Length; i++)
            if (t[i] == '=' && i + 2 < t.Length && Uri.IsHexDigit(t[i + 1]) && Uri.IsHexDigit(t[i + 2])) { b.Add(Convert.ToByte(t.Substring(i + 1, 2), 16)); i += 2; }
            else b.Add((byte)t[i]);
        return Encoding.GetEncoding("gb2312").GetString(b.ToArray());
    }

    [Fact]
    public void Consultations_on_the_last_day_of_a_month_after_midnight_are_counted()
    {
        var s = Site.Office();
        string year = "1999";
        Site.Scalar("insert into consult(theme,countryid,state,updatatime) values('月末" + year + "',1,0,'" + year + "-4-30 15:00:00')");
        try
        {
            Func<string, string, XmlDocument> chart = (query, file) =>
            {
                s.Get("/office/inquiry_statistics.aspx" + query);
                var d = new XmlDocument();
                d.Load(Path.Combine(Site.Root, "office", "Data", file));
                return d;
            };
            XmlDocument y = chart("?year=" + year + "&month=0", "Data.xml");
            Assert.Contains("总数:1)", y.DocumentElement.GetAttribute("caption"));
            Assert.Equal("1", y.SelectSingleNode("/chart/set[@label='4']/@value").Value);
            Assert.Contains("总数:1)", chart("?year=" + year + "&month=4", "Data.xml").DocumentElement.GetAttribute("caption"));
            Assert.Equal("1", chart("?year=" + year + "&month=4", "Data2.xml").SelectSingleNode("/chart/set/@value").Value);
        }
        finally
        {
            Site.Scalar("delete from consult where theme='月末" + year + "'");
        }
    }
}
