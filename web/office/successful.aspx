<%@ Page Language="C#" Inherits="office_successful" %>
<html>
<head><meta charset="utf-8" /><title>操作成功</title></head>
<body>
<h3><%= Server.HtmlEncode(success) %></h3>
<p><a href="<%= string.IsNullOrEmpty(backurl) ? "javascript:history.back()" : backurl %>">返回<%= Server.HtmlEncode(title) %></a>
<% if (aciton != "return" && !string.IsNullOrEmpty(otherurl)) { %> | <a href="<%= otherurl %>">继续添加<%= Server.HtmlEncode(title) %></a><% } %></p>
</body>
</html>
