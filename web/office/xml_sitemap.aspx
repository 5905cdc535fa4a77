<%@ Page Language="C#" Inherits="office_xml_sitemap" %>
<html>
<head><meta charset="utf-8" /><title>生成XML地图</title></head>
<body>
<h3>生成XML地图</h3>
<p>每种语言目录下生成一个 sitemap.xml (默认语言在网站根目录)。</p>
<form method="post" action="xml_sitemap.aspx?action=create">
<% string[] freq = { "always", "hourly", "daily", "weekly", "monthly", "yearly", "never" };
   string[][] rows = { new[] { "首页", "home", "1.0", "daily" }, new[] { "产品", "product", "0.8", "weekly" }, new[] { "分类", "category", "0.6", "weekly" } }; %>
<table border="1">
<tr><td>网站地址</td><td colspan="2"><input name="weburl" value="<%= Server.HtmlEncode(weburl) %>" size="50" /></td></tr>
<tr><th>页面</th><th>优先级</th><th>更新频率</th></tr>
<% foreach (string[] r in rows) { %>
<tr><td><%= r[0] %></td><td><input name="<%= r[1] %>_priority" value="<%= r[2] %>" /></td>
<td><select name="<%= r[1] %>_changefreq"><% foreach (string f in freq) { %><option<%= f == r[3] ? " selected" : "" %>><%= f %></option><% } %></select></td></tr>
<% } %>
</table>
<input type="submit" value="生成" />
</form>
</body>
</html>
