<%@ Page Language="C#" Inherits="office_news" %>
<html>
<head><meta charset="utf-8" /><title>新闻管理</title>
<script type="text/javascript">function overbgcolor(id) { } function outbgcolor(id) { }</script></head>
<body>
<h2>新闻管理</h2>
<p><a href="news_edit.aspx?action=add">添加新闻</a></p>
<form method="get" action="news.aspx">
<input type="hidden" name="action" value="search" />
<select name="languageid"><%= languagelist %></select>
<input type="text" name="searchtxt" value="<%= Server.HtmlEncode(Request.QueryString["searchtxt"] ?? "") %>" /> <input type="submit" value="搜索" />
</form>
<form method="post" action="news.aspx?action=del_list">
<table border="1">
<tr><th>选择</th><th>标题</th><th>更新时间</th><th>操作</th></tr>
<%= news_list %>
</table>
<p><input type="submit" value="删除选中" onclick="return confirm('确定删除选中的新闻?');" /></p>
</form>
<p><%= pageinf %>
<% if (pageindex > 1) { %><a href="<%= Pageurl(pageindex - 1) %>">上一页</a><% } %>
<% if (pageindex < pagecount) { %><a href="<%= Pageurl(pageindex + 1) %>">下一页</a><% } %></p>
</body>
</html>
