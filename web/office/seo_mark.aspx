<%@ Page Language="C#" Inherits="office_seo_mark" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    //取表第一行某列的值(HTML编码),没有时为空
    string V(DataTable t, string col) { return t == null || t.Rows.Count == 0 ? "" : Server.HtmlEncode(t.Rows[0][col].ToString()); }
</script>
<html>
<head><meta charset="utf-8" /><title>优化设置</title></head>
<body>
<h2>栏目优化设置</h2>
<form method="post" action="seo_mark.aspx?action=update&id=<%= columnid %>">
<p>静态文件名:
<% if (cate_type == "0") { %><%= Server.HtmlEncode(GetFlag()) %> (系统栏目,不能修改)<input type="hidden" name="flag" value="<%= Server.HtmlEncode(GetFlag()) %>" />
<% } else { %><input type="text" name="flag" value="<%= Server.HtmlEncode(GetFlag()) %>" /><% } %></p>
<% foreach (string[] lang in language_tab) { DataTable m = GetMark(lang[0]); %>
<fieldset><legend><%= lang[2] %></legend>
<p>标题(title): <input type="text" name="metaTitle_<%= lang[0] %>" value="<%= V(m, "titlemark") %>" size="60" /></p>
<p>关键字(keywords): <input type="text" name="metaKeywords_<%= lang[0] %>" value="<%= V(m, "keywordsmark") %>" size="60" /></p>
<p>描述(description): <textarea name="metaDescription_<%= lang[0] %>" rows="3" cols="60"><%= V(m, "descriptionmark") %></textarea></p>
</fieldset>
<% } %>
<p><input type="submit" value="保存" /> <a href="channel_category.aspx?action=list">返回栏目管理</a></p>
</form>
</body>
</html>
