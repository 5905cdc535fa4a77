<%@ Page Language="C#" Inherits="step_step_complete" %>
<html>
<head><meta charset="utf-8" /><title>安装完成</title></head>
<body>
<h2>安装完成</h2>
<p><a href="../office/index.aspx">进入后台管理</a></p>
</body>
</html>
