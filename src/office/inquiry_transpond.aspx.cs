/*
 * Forwards one inquiry by email to addresses the user selects. When an inquiry_id query value is
 * present, Mail loads the candidate address list and the inquiry's text into fields that the page
 * renders. When action=send, SendMail reads the site's mail settings and sends one message per
 * selected address. Both run only on the first request, after the use_id session check, and Mail
 * runs first. A send request therefore needs inquiry_id as well, or mailcontent is still null when
 * it becomes the body.
 */
using System;
using System.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using talrafen.office;
using System.Web.SessionState;

public class office_inquiry_transpond : System.Web.UI.Page, IRequiresSessionState
{
    protected string maillist, mailcontent;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {            
            if ((Session["use_id"] == null || Session["use_id"].ToString() == ""))
            {
                Response.Redirect("index.aspx");
                return;
            }
            if (!string.IsNullOrEmpty(Request.QueryString["inquiry_id"]))
            {
                Mail(Request.QueryString["inquiry_id"]);
            }
            //信息转发
            if (Request.QueryString["action"] == "send")
            {
                SendMail();
            }
        }
    }
    //咨询者联系邮箱
    private void Mail(string id)
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        maillist = inquiry_transpond.Getmaillist(connStr);
        mailcontent = inquiry_transpond.Getmailcontent(connStr, id);
    }

    //邮件转发
    private void SendMail()
    {
        string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString;
        // The code expects comma-separated fields: index 0 is both the sender address and the SMTP
        // user name, index 1 is the SMTP host, and index 2 is the password. With fewer than three
        // fields, the indexing below throws.
        string mailSet = login.GetServerEmail(connStr);
        if (mailSet != "")
        {
            // Checkbox values posted under one name arrive as a single comma-joined string, so two
            // ticked boxes become two recipients after the split.
            string mailToList = Request.Form.Get("contact[]");
            if (string.IsNullOrEmpty(mailToList))
            {
                Response.Redirect("errmsg.aspx?err=请选择邮箱地址!");
            }
            else
            {
                //发件人
                string[] mailFromInfs = mailSet.Split(',');
                //收件人
                string[] mailToInfs = mailToList.Split(',');
                // Each recipient gets its own message and SmtpClient. If Send throws for one
                // address, the remaining addresses and the success redirect are skipped.
                for (int i = 0; i < mailToInfs.Length; i++)
                {
                    MailMessage mail_Mess = new MailMessage();
                    mail_Mess.From = new MailAddress(mailFromInfs[0]);
                    mail_Mess.To.Add(mailToInfs[i]);
                    mail_Mess.BodyEncoding = Encoding.GetEncoding("gb2312");//中文编码器
                    // Get returns null only when the field is absent, so a submitted but empty
                    // subject is kept as empty.
                    mail_Mess.Subject = ((Request.Form.Get("mail_subject") == null) ? "咨询信息转发" : Request.Form.Get("mail_subject"));
                    mail_Mess.SubjectEncoding = System.Text.Encoding.GetEncoding("gb2312");
                    mail_Mess.Body = mailcontent;
                    //SMTP 客户端
                    SmtpClient smtp_Client = new SmtpClient(mailFromInfs[1]);
                    //直接发送
                    smtp_Client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    //指定SMTP发送服务器的验证方式及验证
                    smtp_Client.Credentials = new System.Net.NetworkCredential(mailFromInfs[0], mailFromInfs[2]);
                    smtp_Client.Send(mail_Mess);
                }
                // The '&' splits this URL, so successful.aspx receives
                // backurl=inquiry.aspx?action=list and a separate action=return.
                Response.Redirect("successful.aspx?success=邮件发送成功,请查看您的邮箱!&backurl=inquiry.aspx?action=list&action=return");     
            }     
        }
        else
        {
            Response.Redirect("errmsg.aspx?err=网站邮箱设置为空，无法发送邮件!");
        }
    }
}
