<%@ Page Language="C#" Inherits="office_user_edit" %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h3><%= title %></h3>
<% System.Func<int, string> v = i => userinf.Count > i ? Server.HtmlEncode(userinf[i].ToString()) : ""; %>
<form method="post" action="user_edit.aspx?action=<%= action %>&user_id=<%= HttpUtility.UrlEncode(userid) %>">
<table border="1">
<tr><td>用户名</td><td><input name="user_name" value="<%= v(0) %>" /></td></tr>
<tr><td>姓名</td><td><input name="name" value="<%= v(1) %>" /></td></tr>
<tr><td>密码</td><td><input type="password" name="password" /><%= action == "update" ? " (不修改请留空)" : "" %>
<input type="hidden" name="password_txt" value="<%= v(2) %>" /></td></tr>
<tr><td>电话</td><td><input name="tel" value="<%= v(3) %>" /></td></tr>
<tr><td>邮箱</td><td><input name="email" value="<%= v(4) %>" /></td></tr>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
