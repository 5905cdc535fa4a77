<%@ Page Language="C#" Inherits="office_channel_category" %>
<html>
<head><meta charset="utf-8" /><title>栏目管理</title></head>
<body>
<h2>栏目管理</h2>
<p><a href="columncategory_edit.aspx?action=add">添加栏目</a></p>
<% foreach (string[] lang in language_tab) { %>
<h3><%= lang[2] %></h3>
<table border="1">
<tr><th>ID</th><th>栏目名称</th><th>操作</th></tr>
<%= Channel(lang[0], "0", 0) %>
</table>
<% } %>
</body>
</html>
