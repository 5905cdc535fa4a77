<%@ Page Language="C#" Inherits="office_news_edit" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    //取表第一行某列的值(HTML编码),没有时为空
    string V(DataTable t, string col) { return t == null || t.Rows.Count == 0 ? "" : Server.HtmlEncode(t.Rows[0][col].ToString()); }
</script>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h2><%= title %></h2>
<form method="post" enctype="multipart/form-data" action="news_edit.aspx?action=<%= action %>&content_id=<%= newsid %>">
<p>图片: <input type="file" name="file" />
<% if (picture != "") { %> 当前: <a href="../<%= Server.HtmlEncode(picture) %>" target="_blank"><%= Server.HtmlEncode(picture) %></a> <label><input type="checkbox" name="deleteimg" value="1" />删除</label><% } %></p>
<% foreach (string[] lang in language_tab) { DataTable n = News(lang[1], newsid); %>
<fieldset><legend><%= lang[2] %></legend>
<p>标题: <input type="text" name="newsTitle_<%= lang[0] %>" value="<%= V(n, "title") %>" size="60" /></p>
<p>摘要:<br /><textarea name="summary_<%= lang[0] %>" rows="3" cols="80"><%= V(n, "summary") %></textarea></p>
<p>内容:<br /><textarea name="description_<%= lang[0] %>" rows="10" cols="80"><%= V(n, "description") %></textarea></p>
<p>标题(title): <input type="text" name="metaTitle_<%= lang[0] %>" value="<%= V(n, "titlemark") %>" size="60" /></p>
<p>关键字(keywords): <input type="text" name="metaKeywords_<%= lang[0] %>" value="<%= V(n, "keywordsmark") %>" size="60" /></p>
<p>描述(description): <textarea name="metaDescription_<%= lang[0] %>" rows="3" cols="60"><%= V(n, "descriptionmark") %></textarea></p>
</fieldset>
<% } %>
<p><input type="submit" value="<%= but %>" /> <a href="news.aspx?action=list">返回新闻管理</a></p>
</form>
</body>
</html>
