<%@ Page Language="C#" Inherits="office_inquiry_edit" %>
<html>
<head><meta charset="utf-8" /><title>查看咨询信息</title></head>
<body>
<h3>查看咨询信息</h3>
<p><a href="inquiry.aspx?action=list">返回列表</a> | <a href="inquiry_transpond.aspx?inquiry_id=<%= inquuiry_id %>">转发</a>
 | <a href="inquiry_edit.aspx?action=del&inquiry_id=<%= inquuiry_id %>" onclick="return confirm('确定删除该信息?')">删除</a></p>
<table border="1">
<%= inquiry_content %>
</table>
<h4>咨询产品</h4>
<table border="1">
<tr><th>产品ID</th><th>产品名称</th><th>型号</th><th>数量</th></tr>
<% if (pro_list != null) foreach (string s in pro_list) {
     string[] p = s.Split('^'); //产品ID^名称^型号^数量, 产品不存在时只有 ID^数量 %>
<tr><td><%= p[0] %></td><td><%= p.Length > 2 ? HttpUtility.HtmlEncode(p[1]) : "" %></td><td><%= p.Length > 2 ? HttpUtility.HtmlEncode(p[2]) : "" %></td><td><%= p[p.Length - 1] %></td></tr>
<% } %>
</table>
</body>
</html>
