<%@ Page Language="C#" Inherits="step_step_err" %>
<html>
<head><meta charset="utf-8" /><title>安装失败</title></head>
<body>
<h2>安装失败</h2>
<p>请检查数据库连接和目录权限. <a href="step_1.aspx">重新安装</a></p>
</body>
</html>
