using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

// 测试按顺序跑: 它们共用一个已安装的站点
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>对运行中的站点 (site.sh test 启动) 像浏览器一样发请求</summary>
public class Site
{
    public const string Url = "http://127.0.0.1:8080";
    public const string ConnStr = "Data Source=127.0.0.1,1433;Initial Catalog=nitc;User ID=sa;Password=nitc;Encrypt=false";
    public const string Admin = "admin", AdminPwd = "admin888";
    public static readonly string Data = Environment.GetEnvironmentVariable("SITE_DATA") ?? "../.data/test";
    public static readonly string Root = Environment.GetEnvironmentVariable("SITE_ROOT") ?? Path.Combine(Data, "web");

    readonly HttpClient http;
    public Uri Last;

    public Site()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
    }

    public string Get(string path)
    {
        return Read(http.GetAsync(Url + path).Result);
    }

    public string Post(string path, params string[] fields)
    {
        var form = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
        return Read(http.PostAsync(Url + path, new FormUrlEncodedContent(form)).Result);
    }

    /// <summary>multipart 表单; 以 "@" 开头的值是要上传的文件路径, 只有 "@" 是没选文件的文件框</summary>
    public string Upload(string path, params string[] fields)
    {
        var form = new MultipartFormDataContent();
        for (int i = 0; i < fields.Length; i += 2)
        {
            if (fields[i + 1] == "@")   // 没选文件的文件框: 浏览器发送 filename="" 的空文件
            {
                var none = new ByteArrayContent(new byte[0]);
                none.Headers.TryAddWithoutValidation("Content-Disposition", "form-data; name=\"" + fields[i] + "\"; filename=\"\"");
                form.Add(none);
            }
            else if (fields[i + 1].StartsWith("@"))
                form.Add(new ByteArrayContent(File.ReadAllBytes(fields[i + 1].Substring(1))), fields[i], Path.GetFileName(fields[i + 1]));
            else
                form.Add(new StringContent(fields[i + 1]), fields[i]);
        }
        return Read(http.PostAsync(Url + path, form).Result);
    }

    public byte[] Bytes(string path)
    {
        return http.GetByteArrayAsync(Url + path).Result;
    }

    string Read(HttpResponseMessage r)
    {
        Last = r.RequestMessage.RequestUri;
        string body = r.Content.ReadAsStringAsync().Result;
        Assert.True(r.StatusCode == HttpStatusCode.OK, r.StatusCode + " " + Last + "\n" + body);
        return body;
    }

    static bool installed;
    /// <summary>第一次调用时通过安装向导安装站点</summary>
    public static void Install()
    {
        if (installed) return;
        installed = Scalar("select count(*) from [user]") != null;
        if (installed) return;
        var s = new Site();
        s.Get("/step/step_1.aspx");
        s.Post("/step/step_create.aspx?action=create", "name", Admin, "pwd", AdminPwd);
        Assert.EndsWith("step_complete.aspx", s.Last.AbsolutePath);
        installed = true;
    }

    /// <summary>已安装站点上以管理员登录的会话</summary>
    public static Site Office(string user = Admin, string pwd = AdminPwd)
    {
        Install();
        var s = new Site();
        s.Post("/office/login.aspx", "username", user, "password", pwd);
        return s;
    }

    public static object Scalar(string sql)
    {
        return zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(ConnStr), sql);
    }

    /// <summary>邮件接收器 (aiosmtpd Mailbox) 收到的全部邮件原文</summary>
    public static string[] Mails()
    {
        string dir = Path.Combine(Data, "mail", "new");
        return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(File.GetLastWriteTimeUtc).Select(File.ReadAllText).ToArray() : new string[0];
    }
}
