<%@ Page Language="C#" Inherits="model_defult_search" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">
    string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }
    // 本页在网站根目录动态运行: 相对链接指向该语言的静态页目录 (与 createstatic 的目录一致)
    string Base() {
        foreach (string s in talrafen.office.createstatic.Getlanguageinf(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString))
            if (s.Split(',')[0] == language_ID) return GetUrl() + s.Split(',')[1] + "/";
        return GetUrl() + "/";
    }
</script>
<% bool searched = !string.IsNullOrEmpty(Request.QueryString["searchtxt"]) && !string.IsNullOrEmpty(Request.QueryString["category"]); %>
<html>
<head><meta charset="utf-8" /><title><%= L("search") %></title><base href="<%= Base() %>" /></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("search") %>: <%= searched ? Server.HtmlEncode(searchtxt) : "" %></p>
<% if (!searched || searchinformation == null || searchinformation.Count == 0) { %><p><%= L("noresult") %></p><% } else { %>
<form method="post" action="<%= GetUrl() %>/inquiry.aspx?languageid=<%= language_ID %>">
<ul class="products"><% foreach (string s in searchinformation) { string[] p = s.Split('^'); %>
<li><a href="Product-<%= p[0] %>.html"><img src="<%= GetUrl() %>/<%= p[2] %>" alt="<%= p[1] %>" /><br /><%= p[1] %></a><br /><%= p[3] %><br /><label><input type="checkbox" name="product[]" value="<%= p[0] %>" /><%= L("addinquiry") %></label></li><% } %>
</ul>
<input type="submit" value="<%= L("addinquiry") %>" />
</form>
<p><% pagefirst.Text = L("firstpage"); pageback.Text = L("prevpage"); pagenext.Text = L("nextpage"); pagelast.Text = L("lastpage");
      foreach (HyperLink h in new HyperLink[] { pagefirst, pageback, pagenext, pagelast }) h.NavigateUrl = GetUrl() + "/" + h.NavigateUrl; %>
<asp:HyperLink ID="pagefirst" runat="server" /> <asp:HyperLink ID="pageback" runat="server" /> <asp:HyperLink ID="pagenext" runat="server" /> <asp:HyperLink ID="pagelast" runat="server" /> <%= L("page") %>: <%= pageindex %>/<%= pagecount %></p><% } %>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
