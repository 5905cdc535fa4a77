<%@ Page Language="C#" Inherits="office_firendlink_edit" %>
<% string logo = friendlinkinf[2].ToString(); %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h3><%= title %></h3>
<form method="post" action="firendlink_edit.aspx?action=<%= action %>&link_id=<%= HttpUtility.UrlEncode(friendlinkid) %>" enctype="multipart/form-data">
<table border="1">
<tr><td>网站名称</td><td><input name="link_name" value="<%= HttpUtility.HtmlEncode(friendlinkinf[0].ToString()) %>" /></td></tr>
<tr><td>网址</td><td><input name="link_url" value="<%= HttpUtility.HtmlEncode(friendlinkinf[1].ToString()) %>" /></td></tr>
<tr><td>Logo 地址 (远程)</td><td><input name="url_logo" value="<%= logo.IndexOf("http://") >= 0 ? HttpUtility.HtmlEncode(logo) : "" %>" /></td></tr>
<tr><td>上传 Logo</td><td><input type="file" name="link_img" />
<% if (logo != "") { %><a href="<%= logo.IndexOf("http:") >= 0 ? logo : "../" + logo %>"><%= HttpUtility.HtmlEncode(logo) %></a> <label><input type="checkbox" name="deleteimg" value="1" />删除 Logo</label><% } %></td></tr>
<tr><td>排序</td><td><input name="sort_order" value="<%= friendlinkinf[3] %>" /></td></tr>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
