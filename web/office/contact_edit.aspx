<%@ Page Language="C#" Inherits="office_contact_edit" %>
<% string[] names = { "company_name", "address", "department", "contact_person", "email", "tel", "fax", "zip", "qq", "aliwangwang", "msn", "skype", "yahoo" };
   string[] labels = { "公司名称", "地址", "部门", "联系人", "邮箱", "电话", "传真", "邮编", "QQ", "阿里旺旺", "MSN", "Skype", "Yahoo" }; %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h3><%= title %></h3>
<form method="post" action="contact_edit.aspx?action=<%= action %>&contact_id=<%= HttpUtility.UrlEncode(linkmanid) %>">
<table border="1">
<tr><td>语言</td><td><select name="language"><%= languagelist %></select></td></tr>
<% for (int i = 0; i < names.Length; i++) { %>
<tr><td><%= labels[i] %></td><td><input name="<%= names[i] %>" value="<%= HttpUtility.HtmlEncode(linkman_inf[i + 1].ToString()) %>" /></td></tr>
<% } %>
<tr><td>自动转发咨询信息</td><td><label><input type="checkbox" name="state" value="1"<%= linkman_inf[14].ToString() == "True" ? " checked=\"checked\"" : "" %> />是</label></td></tr>
<tr><td>排序</td><td><input name="sort_order" value="<%= linkman_inf[15] %>" /></td></tr>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
