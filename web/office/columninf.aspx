<%@ Page Language="C#" Inherits="office_columninf" %>
<% string lang = ((string[])language_tab[0])[0]; string id = Request.QueryString["id"];
   System.Collections.ArrayList rows = Request.QueryString["action"] == "search" ? Search(lang, 20, pageindex - 1) : Columninf(lang, 20, pageindex - 1); %>
<html>
<head><meta charset="utf-8" /><title>栏目信息</title></head>
<body>
<h2>栏目信息</h2>
<p><a href="columninf_edit.aspx?action=add&flag=<%= flag %>&id=<%= Server.UrlEncode(id) %>">添加信息</a></p>
<form method="get" action="columninf.aspx">
<input type="hidden" name="action" value="search" /><input type="hidden" name="flag" value="<%= Server.HtmlEncode(flag) %>" />
<select name="columnid"><%= columnlist %></select>
<input type="text" name="searchtxt" value="<%= Server.HtmlEncode(Request.QueryString["searchtxt"] ?? "") %>" /> <input type="submit" value="搜索" />
</form>
<p><%= pageinf %></p>
<p><asp:HyperLink ID="pagefirst" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="pageback" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="pagenext" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="pagelast" runat="server">尾页</asp:HyperLink></p>
<form method="post" action="columninf.aspx?action=del_list">
<table border="1">
<tr><th>选择</th><th>标题</th><th>栏目</th><th>更新时间</th><th>操作</th></tr>
<% if (rows != null) foreach (string[] r in rows) { %>
<tr><td><input type="checkbox" name="columnids" value="<%= r[0] %>" /></td><td><%= Server.HtmlEncode(r[1]) %></td><td><%= Server.HtmlEncode(r[2]) %></td><td><%= r[3] %></td>
<td><a href="columninf_edit.aspx?action=edit&content_id=<%= r[0] %>&flag=<%= flag %>">编辑</a>
<a href="columninf.aspx?action=del&content_id=<%= r[0] %>&flag=<%= flag %>" onclick="return confirm('确定删除该信息?');">删除</a></td></tr>
<% } %>
</table>
<p><input type="submit" value="删除选中" onclick="return confirm('确定删除选中的信息?');" /></p>
</form>
<p><asp:HyperLink ID="pagefirst_2" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="pageback_2" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="pagenext_2" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="pagelast_2" runat="server">尾页</asp:HyperLink>
跳转到 <select onchange="location.search=location.search.replace(/&?page=\d*/,'')+'&page='+this.value"><%= pagelist %></select> 页</p>
</body>
</html>
