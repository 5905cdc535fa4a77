<%@ Control Language="C#" Inherits="ASP.model_defult_header" %>
<script runat="server">
    // 语言文件中的文字
    string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }
    // 栏目链接: 静态页用相对地址, 动态页 (inquiry.aspx) 用网站地址并带语言
    string Href(string flag) { return flag.EndsWith(".aspx") ? GetUrl() + "/" + flag + "?languageid=" + language_ID : flag; }
</script>
<% string[] lg = logo.Split(','); %>
<div id="header">
<a href="index.html"><% if (lg[0] != "") { %><img src="<%= GetUrl() %>/<%= lg[0] %>" alt="<%= lg[1] %>" /><% } %><%= lg[1] %></a>
<%= L("phone") %>: <%= phone %> <%= L("email") %>: <a href="mailto:<%= email %>"><%= email %></a>
<% if (languageinf != null) foreach (string[] l in languageinf) { %> <a href="<%= l[0] %>"><%= l[1] %></a><% } %>
<ul id="nav"><% if (columnlist != null) foreach (string c in columnlist) { string[] a = c.Split('^'); if (a.Length < 3) continue; %>
<li<%= a[2] == columnid ? " class=\"current\"" : "" %>><a href="<%= Href(a[0]) %>"><%= a[1] %></a></li><% } %>
</ul>
</div>
<% columnid = null; //栏目只对本次请求有效, 没有设置栏目的页面不沿用上一页的栏目 %>
