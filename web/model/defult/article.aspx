<%@ Page Language="C#" Inherits="model_defult_article" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<% string[] a = (news_article ?? "^^^^").Split('^'); %>
<html>
<head><meta charset="utf-8" /><title><%= a[0] %></title></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a><%= navigation %></p>
<h2><%= a[0] %></h2>
<p><%= L("updatatime") %>: <%= a[1] %></p>
<% if (a[2] != "") { %><img src="<%= GetUrl() %>/<%= a[2] %>" alt="<%= a[0] %>" /><% } %>
<div><%= a[3] %></div>
<h3><%= L("news") %></h3>
<ul><%= a[4] %></ul>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
