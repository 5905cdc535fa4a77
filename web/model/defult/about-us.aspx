<%@ Page Language="C#" Inherits="model_defult_about_us" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<html>
<head><meta charset="utf-8" /><title><%= L("about-us") %></title>
<meta name="keywords" content="<%= key_mark %>" /><meta name="description" content="<%= des_mark %>" /></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("about-us") %></p>
<div><%= company_introduce %></div>
<table><% string[] v = company_infromation.Split('^'), t = { "companyname", "address", "mainproducts", "registrationtime", "companytype", "exportscale", "millsize", "milladdress", "peoples", "annualsales", "brand", "marketplace", "certificate", "website" };
   for (int i = 0; i < t.Length && i < v.Length; i++) { %>
<tr><th><%= L(t[i]) %></th><td><%= v[i] %></td></tr><% } %>
</table>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
