<%@ Control Language="C#" Inherits="ASP.model_defult_left" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<div id="left">
<% if (columnlist != null && columnlist.Count > 0) { %><h3><%= columnname %></h3>
<ul><% foreach (string c in columnlist) { string[] a = c.Split(','); %><li><a href="<%= a[0] %>"><%= a[1] %></a></li><% } %></ul><% } %>
<h3><%= L("category") %></h3>
<%= category_list %>
<h3><%= L("search") %></h3>
<form method="get" action="<%= GetUrl() %>/search.aspx">
<input type="hidden" name="languageid" value="<%= language_ID %>" />
<select name="category"><option value="0"><%= L("all") %></option><%= search %></select>
<input type="text" name="searchtxt" /> <input type="submit" value="<%= L("search") %>" />
</form>
<h3><%= L("contact") %></h3>
<ul><% string[] m = linkman.Split('^'), t = { "linkman", "phone", "email", "msn", "skype", "yahoo", "qq", "wangwang" };
   for (int i = 0; i < t.Length && i < m.Length; i++) if (m[i] != "") { %>
<li><p><%= L(t[i]) %></p><span><%= i == 1 ? phone : i == 2 ? email : m[i] %></span></li><% } %>
</ul>
</div>
<% columnid = null; //栏目只对本次请求有效, 没有设置栏目的页面不沿用上一页的栏目 %>
