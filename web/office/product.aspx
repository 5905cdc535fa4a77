<%@ Page Language="C#" Inherits="office_product" %>
<html>
<head><meta charset="utf-8" /><title>产品管理</title></head>
<body>
<h3>产品管理</h3>
<p><a href="product_edit.aspx?action=add">添加产品</a> | <a href="product_import.aspx">产品批量上传</a></p>
<form method="get" action="product.aspx"><input type="hidden" name="action" value="list" /><input type="hidden" name="page" value="1" />
分类 <select name="category_id"><%= categorylist2 %></select> <input type="submit" value="列出" /></form>
<form method="get" action="product.aspx"><input type="hidden" name="action" value="search" /><input type="hidden" name="page" value="1" />
产品名称 <input name="searchtext" /> <input type="submit" value="搜索" /></form>
<form method="get" action="product.aspx"><input type="hidden" name="action" value="supersearch" /><input type="hidden" name="page" value="1" />
语言 <select name="languageid"><%= languagelist %></select>
分类 <select name="categoryid"><%= categorylist %></select>
名称 <input name="searchtext" />
推荐 <select name="tj"><option value="-1">不限</option><option value="1">是</option><option value="0">否</option></select>
新产品 <select name="new"><option value="-1">不限</option><option value="1">是</option><option value="0">否</option></select>
显示 <select name="show"><option value="-1">不限</option><option value="1">是</option><option value="0">否</option></select>
<input type="submit" value="高级搜索" /></form>
<p><asp:HyperLink ID="pagefirst" runat="server" NavigateUrl="product.aspx?page=1">首页</asp:HyperLink>
<asp:HyperLink ID="pageback" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="pagenext" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="pagelast" runat="server">尾页</asp:HyperLink> <%= pageinf %></p>
<form method="post" action="product.aspx?action=del_list">
<input type="hidden" name="productids" value="" />
<table border="1">
<tr><th>选择</th><th><a href="product.aspx?ordertype=sort_order&order_style=<%= order_style %>&page=<%= pageindex %><%= HttpUtility.HtmlAttributeEncode(listquery) %>">排序</a><%= orderimg_1 %></th><th>图片</th>
<th><a href="product.aspx?ordertype=name&order_style=<%= order_style %>&page=<%= pageindex %><%= HttpUtility.HtmlAttributeEncode(listquery) %>">产品名称</a><%= orderimg_2 %></th><th>分类</th>
<th><a href="product.aspx?ordertype=model&order_style=<%= order_style %>&page=<%= pageindex %><%= HttpUtility.HtmlAttributeEncode(listquery) %>">型号</a><%= orderimg_3 %></th><th>属性</th><th><a href="product.aspx?ordertype=viewed&order_style=<%= order_style %>&page=<%= pageindex %><%= HttpUtility.HtmlAttributeEncode(listquery) %>">操作(按点击排序)</a><%= orderimg_4 %></th></tr>
<% string[] lang = (string[])language_tab[0];
   string ordertype = Request.QueryString["ordertype"]; /* 不排序时不传 up/down, 否则 SQL 末尾多出 asc */
   System.Collections.ArrayList list = Product(productids, ordertype == null ? "" : order_style, ordertype, 20, pageindex - 1, lang[0]);
   if (list != null) foreach (string[] p in list) { %>
<tr><td><input type="checkbox" name="productids" value="<%= p[0] %>" /></td>
<td><input name="sortOrder[<%= p[0] %>]" value="<%= p[1] %>" size="4" /></td>
<td><%= p[2] == "" ? "" : "<img src='../" + p[2] + "' width='40' />" %></td>
<td><%= HttpUtility.HtmlEncode(p[3]) %></td><td><%= p[5] %></td><td><%= HttpUtility.HtmlEncode(p[6]) %></td>
<td><%= (p[7].Contains("1") ? "推荐 " : "") + (p[7].Contains("2") ? "新品" : "") %></td>
<td><a href="product_edit.aspx?product_id=<%= p[0] %>">编辑</a>
 <a href="product.aspx?action=del&product_id=<%= p[0] %>" onclick="return confirm('确定删除?')">删除</a></td></tr>
<% } %>
</table>
选中的产品:
<button formaction="product.aspx?action=featured">推荐</button> <button formaction="product.aspx?action=unfeatured">取消推荐</button>
<button formaction="product.aspx?action=new">设为新品</button> <button formaction="product.aspx?action=unnew">取消新品</button>
<button formaction="product.aspx?action=show">显示</button> <button formaction="product.aspx?action=hidden">隐藏</button>
<button formaction="product.aspx?action=order">保存排序</button> <button onclick="return confirm('确定删除选中的产品?')">删除</button>
</form>
<p><asp:HyperLink ID="pagefirst_2" runat="server" NavigateUrl="product.aspx?page=1">首页</asp:HyperLink>
<asp:HyperLink ID="pageback_2" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="pagenext_2" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="pagelast_2" runat="server">尾页</asp:HyperLink></p>
<form method="get" action="product.aspx"><% foreach (string k in Request.QueryString.AllKeys) if (k != null && k != "page" && k != "ordertype" && k != "order_style") { %><input type="hidden" name="<%= HttpUtility.HtmlAttributeEncode(k) %>" value="<%= HttpUtility.HtmlAttributeEncode(Request.QueryString[k]) %>" /><% } %>转到第 <select name="page"><%= pagelist %></select> 页 <input type="submit" value="转到" /></form>
</body>
</html>
