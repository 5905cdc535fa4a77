<%@ Page Language="C#" Inherits="office_index" %>
<html>
<head><meta charset="utf-8" /><title>后台首页</title><script src="office.js"></script></head>
<body>
<table><tr><%= verTime %></tr></table>
<%= LoadContent() %>
</body>
</html>
