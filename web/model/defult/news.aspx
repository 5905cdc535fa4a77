<%@ Page Language="C#" Inherits="model_defult_new" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<html>
<head><meta charset="utf-8" /><title><%= L("news") %></title></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("news") %></p>
<ul><% if (list != null) foreach (string s in list) { string[] a = s.Split('^'); %>
<li><a href="column_inf-<%= a[0] %>.html"><%= a[1] %></a><br /><%= a[2] %></li><% } %>
</ul>
<p><% pagefirst.Text = L("firstpage"); pageback.Text = L("prevpage"); pagenext.Text = L("nextpage"); pagelast.Text = L("lastpage"); %>
<asp:HyperLink ID="pagefirst" runat="server" NavigateUrl="news1.html" /> <asp:HyperLink ID="pageback" runat="server" /> <asp:HyperLink ID="pagenext" runat="server" /> <asp:HyperLink ID="pagelast" runat="server" /> <%= L("page") %>: <%= pageindex %>/<%= pagecount %></p>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
