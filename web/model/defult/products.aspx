<%@ Page Language="C#" Inherits="model_defult_products" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<html>
<head><meta charset="utf-8" /><title><%= L("products") %></title></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("products") %></p>
<form method="post" action="<%= GetUrl() %>/inquiry.aspx?languageid=<%= language_ID %>">
<ul class="products view<%= show_type %>"><% if (product_list != null) foreach (string s in product_list) { string[] p = s.Split('^'); %>
<li><a href="Product-<%= p[0] %>.html"><img src="<%= GetUrl() %>/<%= p[2] %>" alt="<%= p[1] %>" /><br /><%= p[1] %></a><br /><%= p[3] %><br /><label><input type="checkbox" name="product[]" value="<%= p[0] %>" /><%= L("addinquiry") %></label></li><% } %>
</ul>
<input type="submit" value="<%= L("addinquiry") %>" />
</form>
<p><% pagefirst.Text = L("firstpage"); pageback.Text = L("prevpage"); pagenext.Text = L("nextpage"); pagelast.Text = L("lastpage"); %>
<asp:HyperLink ID="pagefirst" runat="server" NavigateUrl="products-1.html" /> <asp:HyperLink ID="pageback" runat="server" /> <asp:HyperLink ID="pagenext" runat="server" /> <asp:HyperLink ID="pagelast" runat="server" /> <%= L("page") %>: <%= pageindex %>/<%= pagecount %></p>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
