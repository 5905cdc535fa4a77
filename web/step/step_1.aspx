<%@ Page Language="C#" Inherits="step_step_1" %>
<html>
<head><meta charset="utf-8" /><title>安装向导 - 第一步</title></head>
<body>
<h2>安装向导: 检查目录权限</h2>
<table border="1">
<tr><th>目录</th><th>状态</th></tr>
<tr><td>/</td><td><%= Getwritestate(Server.MapPath("~")) %></td></tr>
<tr><td>/upload</td><td><%= Getwritestate(Server.MapPath("~/upload")) %></td></tr>
<tr><td>/backup</td><td><%= Getwritestate(Server.MapPath("~/backup")) %></td></tr>
<tr><td>/office/Data</td><td><%= Getwritestate(Server.MapPath("~/office/Data")) %></td></tr>
</table>
<p><a href="step_create.aspx">下一步</a></p>
</body>
</html>
