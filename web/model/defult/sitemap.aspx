<%@ Page Language="C#" Inherits="model_defult_sitemap" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<html>
<head><meta charset="utf-8" /><title><%= L("sitemap") %></title></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("sitemap") %></p>
<ul><% if (columnlist != null) foreach (string c in columnlist) { string[] a = c.Split('^'); if (a.Length < 3) continue; %>
<li><a href="<%= a[0].EndsWith(".aspx") ? GetUrl() + "/" + a[0] + "?languageid=" + language_ID : a[0] %>"><%= a[1] %></a>
<% System.Collections.ArrayList ch = GetChildcolumn(a[2]); if (ch != null && ch.Count > 0) { %><ul><% foreach (string s in ch) { string[] b = s.Split(','); %><li><a href="<%= b[0] %>"><%= b[1] %></a></li><% } %></ul><% } %></li><% } %>
</ul>
<h3><%= L("category") %></h3>
<%= categorylist %>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
