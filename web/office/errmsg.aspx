<%@ Page Language="C#" Inherits="office_privilege" %>
<html>
<head><meta charset="utf-8" /><title>错误</title></head>
<body>
<h3>操作失败</h3>
<p><%= Server.HtmlEncode(err) %></p>
<p><a href="javascript:history.back()">返回</a></p>
</body>
</html>
