<%@ Page Language="C#" Inherits="office_inquiry" %>
<html>
<head><meta charset="utf-8" /><title>咨询信息</title></head>
<body>
<h3>咨询信息</h3>
<p><a href="inquiry_statistics.aspx">咨询统计</a></p>
<form method="get" action="inquiry.aspx"><input type="hidden" name="action" value="search" />
主题 <input name="searchtext" /> <input type="submit" value="搜索" /></form>
<p><asp:HyperLink ID="pagefirst" runat="server" NavigateUrl="inquiry.aspx?page=1">首页</asp:HyperLink>
<asp:HyperLink ID="pageback" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="pagenext" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="pagelast" runat="server">尾页</asp:HyperLink> <%= pageinf %></p>
<table border="1">
<tr><th>选择</th><th>主题</th><th>联系人</th><th>邮箱</th><th>日期</th><th>操作</th></tr>
<%= inquiry %>
</table>
<p><asp:HyperLink ID="pagefirst_2" runat="server" NavigateUrl="inquiry.aspx?page=1">首页</asp:HyperLink>
<asp:HyperLink ID="pageback_2" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="pagenext_2" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="pagelast_2" runat="server">尾页</asp:HyperLink></p>
<form method="get" action="inquiry.aspx">转到第 <select name="page"><%= pagelist %></select> 页 <input type="submit" value="转到" /></form>
</body>
</html>
