using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>后台登录, 框架, 找回密码, 修改密码, 退出</summary>
public class LoginTests
{
    static void Exec(string sql)
    {
        zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(Site.ConnStr), sql);
    }

    // Mono 的 Response.Redirect 把中文原样 (UTF-8) 写进 Location; 浏览器按 UTF-8 读, HttpClient 按 Latin1 读.
    // 按浏览器的读法重新请求跳转到的页面
    static string Reload(Site s)
    {
        string u = Uri.UnescapeDataString(s.Last.PathAndQuery);
        if (u.All(c => c < 256)) u = Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(u));
        return s.Get(u);
    }

    [Fact]
    public void LoginReachesFrame()
    {
        Site.Install();
        var s = new Site();
        Assert.Contains("window.location='MasterPage.aspx'", s.Post("/office/login.aspx", "username", Site.Admin, "password", Site.AdminPwd));
        string frame = s.Get("/office/MasterPage.aspx");
        Assert.EndsWith("/MasterPage.aspx", s.Last.AbsolutePath);
        Assert.Contains("name=\"main-frame\" src=\"backindex.aspx\"", frame);
        Assert.Contains("head.aspx?action=loginout", s.Get("/office/head.aspx"));
        Assert.Contains("change_password.aspx", s.Get("/office/left.aspx"));
        Assert.Contains("客户咨询信息", s.Get("/office/backindex.aspx"));
    }

    [Fact]
    public void WrongPasswordGoesToErrmsg()
    {
        Site.Install();
        var s = new Site();
        s.Post("/office/login.aspx", "username", Site.Admin, "password", "wrong" + Guid.NewGuid().ToString("N").Substring(0, 6));
        Assert.EndsWith("/errmsg.aspx", s.Last.AbsolutePath);
        Assert.Contains("用户名或密码错误", Reload(s));
    }

    [Fact]
    public void AnonymousGoesToIndex()
    {
        foreach (string page in new[] { "MasterPage.aspx", "backindex.aspx", "change_password.aspx" })
        {
            var s = new Site();
            Assert.Contains("action=\"login.aspx\"", s.Get("/office/" + page));
            Assert.EndsWith("/office/index.aspx", s.Last.AbsolutePath);
        }
    }

    // 把邮件头里 =?charset?Q|B?...?= 编码的部分解码
    static string Decode(string mail)
    {
        return Regex.Replace(mail, @"=\?([^?]+)\?([BQ])\?([^?]*)\?=", m =>
        {
            string t = m.Groups[3].Value;
            var b = new List<byte>();
            if (m.Groups[2].Value == "B") b.AddRange(Convert.FromBase64String(t));
            else for (int i = 0; i < t.Length; i++)
                if (t[i] == '=') { b.Add(Convert.ToByte(t.Substring(i + 1, 2), 16)); i += 2; }
                else b.Add((byte)(t[i] == '_' ? ' ' : t[i]));
            return Encoding.GetEncoding(m.Groups[1].Value).GetString(b.ToArray());
        });
    }

    [Fact]
    public void FindPasswordMailsPassword()
    {
        Site.Install();
        string email = "pwd-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
        Exec("update [user] set email='" + email + "' where loginname='" + Site.Admin + "'");
        Exec("update config set smtp_host='127.0.0.1', smtp_email='webmaster@localhost', smtp_password=''");

        var s = new Site();
        s.Post("/office/login.aspx?action=findpwd", "username", Site.Admin, "email", "x" + email);
        Assert.Contains("用户名或邮箱错误", Reload(s));
        s.Post("/office/login.aspx?action=findpwd", "username", Site.Admin, "email", email);
        Assert.EndsWith("/successful.aspx", s.Last.AbsolutePath);
        string mail = Site.Mails().LastOrDefault(m => m.Contains(email));
        Assert.NotNull(mail);
        int body = Regex.Match(mail, "\r?\n\r?\n").Index;   // 邮件头与正文 (quoted-printable, 去掉软换行)
        Assert.DoesNotContain(Site.AdminPwd, Decode(mail.Substring(0, body)));   // 密码不在标题里
        Assert.Contains(Site.AdminPwd, Regex.Replace(mail.Substring(body), "=\r?\n", ""));
    }

    [Fact]
    public void ChangePasswordChangesLogin()
    {
        Site.Install();
        object saved = Site.Scalar("select password from [user] where loginname='" + Site.Admin + "'");
        string pwd = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);
        try
        {
            var s = Site.Office();
            s.Post("/office/change_password.aspx?action=update_password", "oldpassword", "bad", "newpassword", pwd);
            Assert.Contains("密码修改失败", Reload(s));
            s.Post("/office/change_password.aspx?action=update_password", "oldpassword", Site.AdminPwd, "newpassword", pwd);
            Assert.EndsWith("/successful.aspx", s.Last.AbsolutePath);

            var old = Site.Office();
            Assert.EndsWith("/errmsg.aspx", old.Last.AbsolutePath);
            var now = Site.Office(Site.Admin, pwd);
            now.Get("/office/MasterPage.aspx");
            Assert.EndsWith("/MasterPage.aspx", now.Last.AbsolutePath);
        }
        finally
        {
            Exec("update [user] set password='" + saved + "' where loginname='" + Site.Admin + "'");
        }
    }

    [Fact]
    public void LogoutEndsSession()
    {
        var s = Site.Office();
        s.Get("/office/backindex.aspx");
        Assert.EndsWith("/backindex.aspx", s.Last.AbsolutePath);
        s.Get("/office/head.aspx?action=loginout");
        Assert.EndsWith("/index.aspx", s.Last.AbsolutePath);
        s.Get("/office/backindex.aspx");
        Assert.EndsWith("/index.aspx", s.Last.AbsolutePath);
    }
}
