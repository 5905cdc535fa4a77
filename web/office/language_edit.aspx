<%@ Page Language="C#" Inherits="office_language_edit" %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h3><%= title %></h3>
<% System.Func<int, string> v = i => languageinf.Count > i ? Server.HtmlEncode(languageinf[i].ToString()) : ""; %>
<form method="post" action="language_edit.aspx?action=<%= action %>&language_id=<%= HttpUtility.UrlEncode(languageid) %>">
<table border="1">
<tr><td>语言名称</td><td><input name="name" value="<%= v(0) %>" /></td></tr>
<tr><td>目录</td><td><input name="directory" value="<%= v(1) %>" /></td></tr>
<tr><td>国旗图片</td><td><input name="country" value="<%= languageinf.Count > 2 && v(2) != "" ? v(2) : "country.png" %>" /></td></tr>
<tr><td>排序</td><td><input name="sort_order" value="<%= v(3) %>" /></td></tr>
<tr><td>显示</td><td><input type="checkbox" name="state" value="1"<%= v(4) != "False" ? " checked" : "" %> /></td></tr>
<tr><td>默认语言</td><td><input type="checkbox" name="default_value" value="1"<%= v(5) == "True" ? " checked" : "" %> /></td></tr>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
