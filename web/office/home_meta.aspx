<%@ Page Language="C#" Inherits="office_home_meta" %>
<html>
<head><meta charset="utf-8" /><title>首页Mark</title></head>
<body>
<h3>首页Mark</h3>
<form method="post" action="home_meta.aspx?action=update">
<table border="1">
<% foreach (string[] lang in language_tab) {
     System.Data.DataTable t = Homemark(lang[0]);
     System.Data.DataRow r = t != null && t.Rows.Count > 0 ? t.Rows[0] : null; %>
<tr><th colspan="2"><%= lang[2] %></th></tr>
<tr><td>页面标题</td><td><input name="metaTitle_<%= lang[0] %>" value="<%= r == null ? "" : HttpUtility.HtmlEncode(r["titlemark"].ToString()) %>" /></td></tr>
<tr><td>页面关键字</td><td><input name="metaKeywords_<%= lang[0] %>" value="<%= r == null ? "" : HttpUtility.HtmlEncode(r["keywordsmark"].ToString()) %>" /></td></tr>
<tr><td>页面描述</td><td><textarea name="metaDescription_<%= lang[0] %>"><%= r == null ? "" : HttpUtility.HtmlEncode(r["descriptionmark"].ToString()) %></textarea></td></tr>
<% } %>
</table>
<input type="submit" value="保存" />
</form>
</body>
</html>
