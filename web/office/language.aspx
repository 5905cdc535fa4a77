<%@ Page Language="C#" Inherits="office_language" %>
<html>
<head><meta charset="utf-8" /><title>语言管理</title></head>
<body>
<h3>语言管理</h3>
<p><a href="language_edit.aspx?action=add">添加语言</a></p>
<form method="post" action="language.aspx?action=order">
<table border="1">
<tr><th>排序</th><th>语言</th><th>目录</th><th>状态</th><th>默认</th><th>操作</th></tr>
<%= language_list %>
</table>
<input type="submit" value="保存排序" />
</form>
<form method="get" action="language.aspx">
<input type="hidden" name="action" value="del" />
删除语言: <select name="language_id"><%= language_option %></select>
<input type="submit" value="删除" onclick="return confirm('确定删除该语言?')" />
</form>
</body>
</html>
