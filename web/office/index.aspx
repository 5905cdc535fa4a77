<%@ Page Language="C#" Inherits="office_index_1" %>
<html>
<head><meta charset="utf-8" /><title>网站管理后台 - 登录</title></head>
<body>
<h2>管理员登录</h2>
<form method="post" action="login.aspx">
<p>用户名: <input type="text" name="username" /></p>
<p>密码: <input type="password" name="password" /></p>
<p><input type="submit" value="登录" /></p>
</form>
<h3>找回密码</h3>
<form method="post" action="login.aspx?action=findpwd">
<p>用户名: <input type="text" name="username" /></p>
<p>邮箱: <input type="text" name="email" /></p>
<p><input type="submit" value="发送密码到邮箱" /></p>
</form>
</body>
</html>
