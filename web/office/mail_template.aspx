<%@ Page Language="C#" Inherits="office_mail_template" %>
<html>
<head><meta charset="utf-8" /><title>邮件模版</title></head>
<body>
<h3>邮件模版</h3>
<p><a href="mail_template.aspx?template_id=1">找回密码</a> | <a href="mail_template.aspx?template_id=2">咨询信息转发</a></p>
<% string[] m = (mailmodel ?? "^^^").Split('^'); %>
<form method="post" action="mail_template.aspx?action=update">
<input type="hidden" name="selTemplate" value="<%= Server.HtmlEncode(m[3]) %>" />
<table border="1">
<tr><td>主题</td><td><input name="subject" value="<%= Server.HtmlEncode(m[0]) %>" size="50" /></td></tr>
<tr><td>格式</td><td><select name="mail_type"><option value="1">文本</option><option value="2"<%= m[1] == "2" ? " selected" : "" %>>HTML</option></select></td></tr>
<tr><td>内容</td><td><textarea name="content" rows="10" cols="60"><%= Server.HtmlEncode(m[2]) %></textarea></td></tr>
</table>
<input type="submit" value="保存" />
</form>
</body>
</html>
