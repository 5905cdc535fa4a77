<%@ Page Language="C#" Inherits="office_columncategory_edit" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    //取表第一行某列的值(HTML编码),没有时为 def
    string V(DataTable t, string col, string def) { return t == null || t.Rows.Count == 0 ? def : Server.HtmlEncode(t.Rows[0][col].ToString()); }
</script>
<% string first = ((string[])language_tab[0])[0]; DataTable[] c = ColumnInf(first, columnid); DataTable col = c == null ? null : c[0]; DataTable desc = c == null ? null : c[1]; %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h2><%= title %></h2>
<form method="post" action="columncategory_edit.aspx?action=<%= action %>&columnid=<%= columnid %>">
<% foreach (string[] lang in language_tab) { DataTable[] d = ColumnInf(lang[0], columnid); %>
<p><%= lang[2] %> 栏目名称: <input type="text" name="categoryName_<%= lang[0] %>" value="<%= V(d == null ? null : d[1], "name", "") %>" /></p>
<% } %>
<p>上级栏目: <select name="category_<%= first %>"><%= ColumnList2(first, V(col, "parentid", "0"), columnid) %></select></p>
<% if (cate_type == "0") { %>
<p>系统栏目, 内容管理: <%= V(col, "manage_link", "") %>
<input type="hidden" name="showtype" value="<%= V(col, "type", "0") %>" /><input type="hidden" name="manage_link" value="<%= V(col, "manage_link", "") %>" /></p>
<% } else { string t = V(col, "type", "0"); %>
<p>栏目类型: <label><input type="radio" name="showtype" value="0" <%= t == "0" ? "checked" : "" %> />信息列表</label>
<label><input type="radio" name="showtype" value="1" <%= t != "0" ? "checked" : "" %> />单页内容</label></p>
<% } %>
<p>排序: <input type="text" name="sort_order" value="<%= V(desc, "ordernumber", MaxOrdernumber()) %>" size="5" /></p>
<p><input type="submit" value="<%= but %>" /> <a href="channel_category.aspx?action=list">返回栏目管理</a></p>
</form>
</body>
</html>
