<%@ Page Language="C#" Inherits="model_defult_column_inf" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<% string[] ci = (column_inf ?? "^^^").Split('^'); string ext = System.IO.Path.GetExtension(ci[3]).ToLower(); %>
<html>
<head><meta charset="utf-8" /><title><%= ci[0] %></title>
<meta name="keywords" content="<%= key_mark %>" /><meta name="description" content="<%= des_mark %>" /></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> <%= navigation %></p>
<h2><%= ci[0] %></h2>
<p><%= L("updatatime") %>: <%= ci[1] %></p>
<% if (ci[3] != "") { if (".jpg.jpeg.gif.png.bmp".Contains(ext) && ext != "") { %><img src="<%= GetUrl() %>/<%= ci[3] %>" alt="<%= ci[0] %>" /><% } else { %><p><a href="<%= GetUrl() %>/<%= ci[3] %>"><%= L("file") %></a></p><% } } %>
<div><%= ci[2] %></div>
<h3><%= L("related") %>: <%= columnname %></h3>
<ul><% if (othercolumninf != null) foreach (string s in othercolumninf) { string[] a = s.Split('^'); %>
<li><a href="column_inf-<%= a[0] %>.html"><%= a[1] %></a><br /><%= a[2] %></li><% } %>
</ul>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
