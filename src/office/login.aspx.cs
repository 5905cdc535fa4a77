/*
 * Handles the back-office login form and its password-recovery request. Page_Load sends a findpwd
 * action to Findpwd and, when both username and password form fields are filled, to Check. Check
 * looks up a user id for the encrypted password and on a match stores username and use_id in the
 * session. Findpwd decrypts the stored password with the same passwordkey value and mails it
 * through the SMTP account held in the site settings. Both methods end in a redirect or a
 * script-driven page change.
 */
using System;
using System.Net;
using System.Configuration;
using System.Net.Mail;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //密码找回
            if (Request.QueryString["action"] == "findpwd")
            {
                // Findpwd ends every path with Response.Redirect, which by default ends the
                // response, so the login check below doesn't run on the same request.
                Findpwd();
            }
            //登录判断
            if (!string.IsNullOrEmpty(Request.Form.Get("username")) && !string.IsNullOrEmpty(Request.Form.Get("password")))
            {
                Check(Request.Form.Get("username"), Request.Form.Get("password"));
            }
        }
    }

    //检测登录用户
    private void Check(string name, string pwd)
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //应用程序配置文件中的密钥
        string key = ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;

                    //加密密码
        pwd = talrafen.EncryptAndDecryption.Encrypt(pwd, key);

        //取得用户ID
        string userid = talrafen.office.login.Checkuser(connStr, name, pwd);
        // Checkuser is given the password already encrypted with the passwordkey value, and
        // Findpwd reverses the stored one with Decrypt and the same key, so the two must stay
        // paired. An empty string means no match; any other value is the user id.
        if (userid != "")
        {
            Session.Timeout = 30;  //设置Session过期时间为30分钟
            Session["username"] = name;
            // use_id is the value back-office pages test; product.aspx sends requests without it
            // back to index.aspx.
            Session["use_id"] = userid;
            //改变登录次数与最后登录时间
            talrafen.office.login.ChangeLogintime(connStr, userid);
            // The move to MasterPage.aspx happens in the browser through an inline script, after
            // the session values are set and the login recorded.
            Response.Write("<script>window.location='MasterPage.aspx'</script>");
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=用户名或密码错误!");
            return;
        }
    }


    //密码找回
    private void Findpwd()
    {
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //应用程序配置文件中的密钥
        string key = ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;

        string name = Request.Form.Get("username");
        string email = Request.Form.Get("email");
        // CheckEmail yields the stored password only when name and email match; an empty string
        // means they didn't.
        string pwd = talrafen.office.login.CheckEmail(connStr, name, email);   //取出密码
        if (pwd != "") //判断如果用户名与邮箱正确
        {
            //取得服务器配置的email正确与否
            string serveremail = talrafen.office.login.GetServerEmail(connStr);
            // The setting is a comma-separated triple: sender address and SMTP user name, SMTP
            // host, SMTP password. When unset it is ",,", whose first part is empty.
            if (serveremail.Split(',')[0] != "") //未设置网站邮箱时为 ",,"
            {
                string[] serveremailarr = serveremail.Split(',');
                //解密密码
                pwd = talrafen.EncryptAndDecryption.Decrypt(pwd, key);

                //取得邮件模板
                string pwdsendmodel = talrafen.office.login.Getmailmodel(connStr, "1");

                //以下是发送邮件配置
                MailMessage mail = new MailMessage();

                //设置发件人地址   
                mail.From = new MailAddress(serveremailarr[0]);
                //设置收件人地址  
                mail.To.Add(email);
                //设置邮件编码格式   
                mail.BodyEncoding = System.Text.Encoding.GetEncoding("gb2312");
                //设置邮件标题  
                mail.Subject = name + ",请查收您的密码";
                //设置邮件标题的编码格式
                mail.SubjectEncoding = System.Text.Encoding.GetEncoding("gb2312");
                //设置邮件的发送内容
                pwdsendmodel = pwdsendmodel.Replace("{$user_name}", name);
                // The {$send_date} placeholder receives the decrypted password, not a date.
                pwdsendmodel = pwdsendmodel.Replace("{$send_date}", pwd);
                //邮件的内容
                mail.Body = pwdsendmodel;
                //使SmtpClient实例在构造时便指定SMTP服务器名称  
                SmtpClient client = new SmtpClient(serveremailarr[1]);
                //通过网络投递邮件
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                //设置SMTP验证的用户名和密码   
                client.Credentials = new NetworkCredential(serveremailarr[0], serveremailarr[2]);
                //发送消息邮件       
                client.Send(mail);



                // Reached only when Send returned; an SMTP failure throws out of Send and skips
                // this redirect.
                Response.Redirect("successful.aspx?success=邮件发送成功,请查看您的邮箱!");
                return;
            }
            else
            {
                Response.Redirect("errmsg.aspx?err=网站邮箱设置为空，无法发送邮件!");
                return;
            }
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=用户名或邮箱错误!");
            return;
        }
    }


    //取得网址
    protected string GetUrl()
    {
        //应用程序配置文件中的连接字符串
        string connStr = ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        //获取网址
        string weburl = talrafen.common.Geturl(connStr);
        return weburl.TrimEnd('/');
    }

}
