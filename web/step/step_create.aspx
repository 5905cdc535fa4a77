<%@ Page Language="C#" Inherits="step_step_create" %>
<html>
<head><meta charset="utf-8" /><title>安装向导 - 创建管理员</title></head>
<body>
<h2>安装向导: 创建数据库和管理员</h2>
<form method="post" action="step_create.aspx?action=create">
管理员用户名: <input type="text" name="name" /><br />
管理员密码: <input type="password" name="pwd" /><br />
<input type="submit" value="安装" />
</form>
</body>
</html>
