<%@ Page Language="C#" Inherits="office_category" %>
<html>
<head><meta charset="utf-8" /><title>产品分类</title></head>
<body>
<h3>产品分类</h3>
<p><a href="category_edit.aspx?action=add">添加分类</a> | <a href="category.aspx?action=list">根类</a></p>
<form method="post" action="category.aspx?action=order">
<table border="1">
<tr><th>排序</th><th>图片</th><th>分类名称</th><th>状态</th><th>操作</th></tr>
<% string[] lang = (string[])language_tab[0];
   System.Collections.ArrayList list = Category(lang[0]);
   string ids = "";
   if (list != null) foreach (string[] c in list) {
     ids += c[0] + ",";
     bool show = c[4] == "True" || c[4] == "1"; %>
<tr><td><input name="sortOrder[<%= c[0] %>]" value="<%= c[1] %>" size="4" /></td>
<td><%= c[2] == "" ? "" : "<img src='../" + c[2] + "' width='40' />" %></td>
<td><%= HttpUtility.HtmlEncode(c[3]) %></td>
<td><a href="category.aspx?action=state&category_id=<%= c[0] %>&state=<%= show ? 0 : 1 %>"><%= show ? "显示" : "隐藏" %></a></td>
<td><a href="category.aspx?category_id=<%= c[0] %>">子类</a> <a href="category_edit.aspx?category_id=<%= c[0] %>">编辑</a>
 <a href="category.aspx?action=del&category_id=<%= c[0] %>" onclick="return confirm('删除分类及其子类?')">删除</a></td></tr>
<% } %>
</table>
<input type="hidden" name="categoryids" value="<%= ids.TrimEnd(',') %>" />
<input type="submit" value="保存排序" />
</form>
</body>
</html>
