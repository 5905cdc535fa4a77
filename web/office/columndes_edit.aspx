<%@ Page Language="C#" Inherits="office_columndes_edit" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    //取表第一行某列的值(HTML编码),没有时为空
    string V(DataTable t, string col) { return t == null || t.Rows.Count == 0 ? "" : Server.HtmlEncode(t.Rows[0][col].ToString()); }
</script>
<html>
<head><meta charset="utf-8" /><title>栏目内容</title></head>
<body>
<h2>编辑栏目内容</h2>
<form method="post" action="columndes_edit.aspx?action=update&columnid=<%= columnid %>">
<% foreach (string[] lang in language_tab) { DataTable c = ColumnInf(lang[0], columnid); %>
<fieldset><legend><%= lang[2] %></legend>
<p>栏目名称: <input type="text" name="categoryName_<%= lang[0] %>" value="<%= V(c, "name") %>" /></p>
<p>栏目内容:<br /><textarea name="categoryDesc_<%= lang[0] %>" rows="12" cols="80"><%= V(c, "description") %></textarea></p>
</fieldset>
<% } %>
<p><input type="submit" value="保存" /> <a href="channel_category.aspx?action=list">返回栏目管理</a></p>
</form>
</body>
</html>
