<%@ Page Language="C#" Inherits="office_columninf_desc" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    //取表第一行某列的值(HTML编码),没有时为 def
    string V(DataTable t, string col, string def) { return t == null || t.Rows.Count == 0 ? def : Server.HtmlEncode(t.Rows[0][col].ToString()); }
</script>
<% string first = ((string[])language_tab[0])[0]; DataTable[] c = Columninf(first, columninfid); DataTable inf = c == null ? null : c[0];
   string picture = V(inf, "picture", ""); %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h2><%= title %></h2>
<form method="post" enctype="multipart/form-data" action="columninf_edit.aspx?action=<%= action %>&content_id=<%= columninfid %>&flag=<%= flag %>">
<p>所属栏目: <select name="category_<%= first %>"><%= ColumnList(V(inf, "columncategoryid", Request.QueryString["id"] ?? "0"), "请选择栏目", first) %></select></p>
<p>图片或附件: <input type="file" name="file" />
<% if (picture != "") { %> 当前: <a href="../<%= picture %>" target="_blank"><%= picture %></a> <label><input type="checkbox" name="deleteimg" value="1" />删除</label><% } %></p>
<% foreach (string[] lang in language_tab) { DataTable[] d = Columninf(lang[0], columninfid); DataTable desc = d == null ? null : d[1]; %>
<fieldset><legend><%= lang[2] %></legend>
<p>标题: <input type="text" name="contentName_<%= lang[0] %>" value="<%= V(desc, "title", "") %>" size="60" /></p>
<p>摘要:<br /><textarea name="abstract_<%= lang[0] %>" rows="3" cols="80"><%= V(desc, "summary", "") %></textarea></p>
<p>内容:<br /><textarea name="contentDesc_<%= lang[0] %>" rows="10" cols="80"><%= V(desc, "description", "") %></textarea></p>
<p>标题(title): <input type="text" name="metaTitle_<%= lang[0] %>" value="<%= V(desc, "titlemark", "") %>" size="60" /></p>
<p>关键字(keywords): <input type="text" name="metaKeywords_<%= lang[0] %>" value="<%= V(desc, "keywordsmark", "") %>" size="60" /></p>
<p>描述(description): <textarea name="metaDescription_<%= lang[0] %>" rows="3" cols="60"><%= V(desc, "descriptionmark", "") %></textarea></p>
</fieldset>
<% } %>
<p><input type="submit" value="<%= but %>" /> <a href="columninf.aspx?action=list&flag=<%= flag %>">返回列表</a></p>
</form>
</body>
</html>
