<%@ Page Language="C#" Inherits="model_defult_index" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<html>
<head><meta charset="utf-8" /><title><%= tit_mark %></title>
<meta name="keywords" content="<%= key_mark %>" /><meta name="description" content="<%= des_mark %>" /></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> <%= navigation %></p>
<div id="advert"><% if (advert != null) foreach (string s in advert) { string[] a = s.Split(','); if (a.Length < 4) continue; %>
<% if (a[0] == "0") { %><a href="<%= a[2] %>"><img src="<%= GetUrl() %>/<%= a[1] %>" alt="<%= a[3] %>" /></a><% } else { %><embed src="<%= GetUrl() %>/<%= a[1] %>" title="<%= a[3] %>" /><% } %><% } %>
</div>
<h3><%= L("company") %> <a href="about-us.html"><%= L("more") %></a></h3>
<div><%= company_introduce %></div>
<h3><%= L("news") %> <a href="news1.html"><%= L("more") %></a></h3>
<%= newslist %>
<% string[] box = { "recommend", "newproducts" }; System.Collections.ArrayList[] lists = { product_tj, product_zx };
   for (int k = 0; k < 2; k++) { %>
<h3><%= L(box[k]) %> <a href="products-1.html"><%= L("more") %></a></h3>
<ul class="products"><% if (lists[k] != null) foreach (string s in lists[k]) { string[] p = s.Split('^'); %>
<li><a href="Product-<%= p[0] %>.html"><img src="<%= GetUrl() %>/<%= p[1] %>" alt="<%= p[2] %>" /><br /><%= p[2] %></a></li><% } %>
</ul><% } %>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
