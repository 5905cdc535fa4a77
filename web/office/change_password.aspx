<%@ Page Language="C#" Inherits="office_change_password" %>
<html>
<head><meta charset="utf-8" /><title>修改我的密码</title></head>
<body>
<h3>修改我的密码</h3>
<form method="post" action="change_password.aspx?action=update_password">
<p>原密码: <input type="password" name="oldpassword" /></p>
<p>新密码: <input type="password" name="newpassword" /></p>
<p><input type="submit" value="修改" /></p>
</form>
</body>
</html>
