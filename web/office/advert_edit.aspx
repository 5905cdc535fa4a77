<%@ Page Language="C#" Inherits="office_advert_edit" %>
<% string file = advert_inf[3].ToString(), type = advert_inf[2].ToString(); %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h3><%= title %></h3>
<form method="post" action="advert_edit.aspx?action=<%= action %>&ad_id=<%= HttpUtility.UrlEncode(advertid) %>" enctype="multipart/form-data">
<table border="1">
<tr><td>语言</td><td><select name="language"><%= languageinf %></select></td></tr>
<tr><td>广告名称</td><td><input name="name" value="<%= HttpUtility.HtmlEncode(advert_inf[1].ToString()) %>" /></td></tr>
<tr><td>类型</td><td><select name="type"><option value="0">图片</option><option value="1"<%= type == "1" ? " selected=\"selected\"" : "" %>>其他文件 (Flash等)</option></select></td></tr>
<tr><td>文件</td><td><input type="file" name="file" />
<% if (file != "") { %><a href="../<%= file %>"><%= file %></a> <label><input type="checkbox" name="deleteimg" value="1" />删除文件</label><% } %></td></tr>
<tr><td>链接地址</td><td><input name="url" value="<%= HttpUtility.HtmlEncode(advert_inf[4].ToString()) %>" /></td></tr>
<tr><td>排序</td><td><input name="sort_order" value="<%= advert_inf[5] %>" /></td></tr>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
