<%@ Page Language="C#" Inherits="model_defult_inquiry" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<script runat="server">
    string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }
    // 表单检查的提示文字, 作为 JavaScript 数组
    string Js(params string[] m) { return "[\x27" + string.Join("\x27,\x27", m) + "\x27]"; }
</script>
<script runat="server">
    // 本页在网站根目录动态运行: 相对链接指向该语言的静态页目录 (与 createstatic 的目录一致)
    string Base() {
        foreach (string s in talrafen.office.createstatic.Getlanguageinf(System.Configuration.ConfigurationManager.ConnectionStrings["connStr"].ConnectionString))
            if (s.Split(',')[0] == language_ID) return GetUrl() + s.Split(',')[1] + "/";
        return GetUrl() + "/";
    }
</script>
<html>
<head><meta charset="utf-8" /><title><%= L("inquiry") %></title><base href="<%= Base() %>" />
<script>function chk(f, n, m) { for (var i = 0; i < n.length; i++) if (f[n[i]].value == "") { alert(m[i]); return false; } if (!/^\S+@\S+\.\S+$/.test(f.email.value)) { alert(m[n.length]); return false; } return true; }</script></head>
<body>
<uc:header ID="head" runat="server" />
<uc:left ID="left" runat="server" />
<div id="main">
<p><a href="index.html"><%= L("home") %></a> &gt; <%= L("inquiry") %></p>
<%= msg %>
<form method="post" action="<%= Request.Path %>?action=insert&amp;languageid=<%= language_ID %>" onsubmit="return chk(this, ['subject', 'content', 'companyName', 'name', 'tel', 'email', 'confirmText'], <%= Js(errmsg[0], errmsg[1], errmsg[2], errmsg[3], errmsg[4], errmsg[5], errmsg[7], errmsg[6]) %>)">
<table>
<% if (prolist != null) foreach (string s in prolist) { string[] a = s.Split('^'); %>
<tr><td><a href="Product-<%= a[0] %>.html"><img src="<%= GetUrl() %>/<%= a[2] %>" alt="<%= a[1] %>" /></a></td><td><%= a[1] %> <%= a[3] %></td><td><%= L("quantity") %>: <input type="text" name="quantity_<%= a[0] %>" value="1" size="6" /></td></tr><% } %>
</table>
<table>
<tr><th><%= L("subject") %></th><td><input type="text" name="subject" /></td></tr>
<tr><th><%= L("content") %></th><td><textarea name="content" rows="5" cols="40"></textarea></td></tr>
<tr><th><%= L("companyname") %></th><td><input type="text" name="companyName" /></td></tr>
<tr><th><%= L("name") %></th><td><input type="text" name="name" /> <label><input type="radio" name="sex" value="1" checked="checked" /><%= L("mr") %></label> <label><input type="radio" name="sex" value="2" /><%= L("ms") %></label></td></tr>
<tr><th><%= L("email") %></th><td><input type="text" name="email" /></td></tr>
<tr><th><%= L("phone") %></th><td><input type="text" name="tel" /></td></tr>
<tr><th><%= L("fax") %></th><td><input type="text" name="fax" /></td></tr>
<tr><th><%= L("country") %></th><td><select name="country"><option value="">--</option><%= countrylist %></select></td></tr>
<tr><th><%= L("address") %></th><td><input type="text" name="address" /></td></tr>
<tr><th><%= L("website") %></th><td><input type="text" name="website" /></td></tr>
<tr><th><%= L("code") %></th><td><input type="text" name="confirmText" size="6" /> <img src="<%= ResolveUrl("~/" + SkinDir() + "/securitycode.aspx") %>" alt="<%= L("code") %>" onclick="this.src += '?'" /></td></tr>
</table>
<input type="submit" value="<%= L("submit") %>" />
</form>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
