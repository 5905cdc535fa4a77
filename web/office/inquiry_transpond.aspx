<%@ Page Language="C#" Inherits="office_inquiry_transpond" %>
<html>
<head><meta charset="utf-8" /><title>转发咨询信息</title></head>
<body>
<h3>转发咨询信息</h3>
<form method="post" action="inquiry_transpond.aspx?action=send&inquiry_id=<%= HttpUtility.UrlEncode(Request.QueryString["inquiry_id"]) %>">
<p>邮件主题: <input name="mail_subject" value="咨询信息转发" /></p>
<p>收件人 (可多选):<br /><select name="contact[]" multiple="multiple" size="6"><%= maillist %></select></p>
<p>邮件内容:</p>
<pre><%= HttpUtility.HtmlEncode(mailcontent) %></pre>
<p><input type="submit" value="转发" /></p>
</form>
</body>
</html>
