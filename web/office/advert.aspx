<%@ Page Language="C#" Inherits="office_advent" %>
<html>
<head><meta charset="utf-8" /><title>广告管理</title></head>
<body>
<h3>广告管理</h3>
<p><a href="advert_edit.aspx?action=add">添加广告</a></p>
<form method="post" action="advert.aspx?action=order">
<table border="1">
<tr><th>排序</th><th>广告名称</th><th>语言</th><th>状态</th><th>更新时间</th><th>操作</th></tr>
<% if (advert_inf != null) foreach (string[] a in advert_inf) {
     bool show = a[3] == "True" || a[3] == "1"; %>
<tr><td><input type="hidden" name="ad_id" value="<%= a[0] %>" /><input name="sort_order[<%= a[0] %>]" value="<%= a[1] %>" size="4" /></td>
<td><%= HttpUtility.HtmlEncode(a[2]) %></td><td><%= a[4] %></td>
<td><%= show ? "显示" : "隐藏" %> <a href="advert.aspx?action=state&ad_id=<%= a[0] %>&state=<%= show ? 0 : 1 %>"><%= show ? "隐藏" : "显示" %></a></td>
<td><%= a[5] %></td>
<td><a href="advert_edit.aspx?ad_id=<%= a[0] %>">编辑</a>
 <a href="advert.aspx?action=del&ad_id=<%= a[0] %>" onclick="return confirm('确定删除?')">删除</a></td></tr>
<% } %>
</table>
<input type="submit" value="保存排序" />
</form>
</body>
</html>
