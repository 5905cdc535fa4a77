<%@ Page Language="C#" Inherits="model_defult_contact_us" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<html>
<head><meta charset="utf-8" /><title><%= L("contact-us") %></title></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("contact-us") %></p>
<% string[] c = companyinf.Split('^'); %>
<p><%= c[0] %><br /><%= L("website") %>: <a href="<%= c[1] %>"><%= c[1] %></a><br /><%= L("address") %>: <%= c[2] %><br /><%= L("postcode") %>: <%= c[3] %></p>
<% string[] t = { "companyname", "address", "postcode", "linkman", "phone", "fax", "email", "msn", "skype", "yahoo", "qq", "wangwang", "department" };
   if (linkman_list != null) foreach (string s in linkman_list) { string[] v = s.Split('^'); %>
<table><% for (int i = 0; i < t.Length && i < v.Length; i++) if (v[i] != "") { %>
<tr><th><%= L(t[i]) %></th><td><%= i == 6 ? "<a href=\"mailto:" + v[i] + "\">" + v[i] + "</a>" : v[i] %></td></tr><% } %>
</table><% } %>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
