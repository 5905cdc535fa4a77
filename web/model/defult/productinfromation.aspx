<%@ Page Language="C#" Inherits="model_defult_productinfromation" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">
    string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }
    // 表单检查的提示文字, 作为 JavaScript 数组
    string Js(params string[] m) { return "[\x27" + string.Join("\x27,\x27", m) + "\x27]"; }
</script>
<% string[] p = (productinf ?? "^^^^^^").Split('^'); string inq = GetUrl() + "/inquiry.aspx"; %>
<html>
<head><meta charset="utf-8" /><title><%= p[0] %></title>
<meta name="keywords" content="<%= key_mark %>" /><meta name="description" content="<%= des_mark %>" />
<script>function chk(f, n, m) { for (var i = 0; i < n.length; i++) if (f[n[i]].value == "") { alert(m[i]); return false; } if (!/^\S+@\S+\.\S+$/.test(f.email.value)) { alert(m[n.length]); return false; } return true; }</script></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> <%= navigation %></p>
<h2><%= p[0] %></h2>
<div class="images"><% if (imginf != null) foreach (string s in imginf) { string[] i = s.Split('^'); %>
<a href="<%= GetUrl() %>/<%= i[0] != "" ? i[0] : i[1] %>"><img src="<%= GetUrl() %>/<%= i[1] %>" alt="<%= p[0] %>" /></a> <img src="<%= GetUrl() %>/<%= i[2] %>" alt="<%= p[0] %>" /><% } %>
</div>
<table>
<tr><th><%= L("type") %></th><td><%= p[3] %></td></tr>
<tr><th><%= L("price") %></th><td><%= p[6] %></td></tr>
<tr><th><%= L("companyname") %></th><td><a href="<%= p[1] %>"><%= p[2] %></a></td></tr>
<tr><th><%= L("summary") %></th><td><%= p[4] %></td></tr>
</table>
<p><a href="<%= inq %>?id=<%= productid %>&amp;languageid=<%= language_ID %>"><%= L("addinquiry") %></a></p>
<h3><%= L("description") %></h3>
<div><%= p[5] %></div>
<h3><%= L("inquiry") %></h3>
<form method="get" action="<%= inq %>" onsubmit="return chk(this, ['subject', 'content', 'tel', 'confirm'], <%= Js(errmsg[0], errmsg[1], errmsg[2], errmsg[4], errmsg[3]) %>)">
<input type="hidden" name="action" value="inf" /><input type="hidden" name="id" value="<%= productid %>" /><input type="hidden" name="languageid" value="<%= language_ID %>" />
<%= L("subject") %>: <input type="text" name="subject" value="<%= p[0] %>" /><br />
<%= L("content") %>: <textarea name="content"></textarea><br />
<%= L("email") %>: <input type="text" name="email" /><br />
<%= L("phone") %>: <input type="text" name="tel" /><br />
<%= L("code") %>: <input type="text" name="confirm" size="6" /> <img src="<%= GetUrl() %>/<%= SkinDir() %>/securitycode.aspx" alt="<%= L("code") %>" onclick="this.src += '?'" /><br />
<input type="submit" value="<%= L("submit") %>" />
</form>
<h3><%= L("otherproducts") %></h3>
<ul class="products"><% if (otherproduct != null) foreach (string s in otherproduct) { string[] o = s.Split('^'); %>
<li><a href="Product-<%= o[0] %>.html"><img src="<%= GetUrl() %>/<%= o[2] %>" alt="<%= o[1] %>" /><br /><%= o[1] %></a></li><% } %>
</ul>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
