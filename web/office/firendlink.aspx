<%@ Page Language="C#" Inherits="office_firendlink" %>
<html>
<head><meta charset="utf-8" /><title>友情链接</title><script src="office.js"></script></head>
<body>
<h3>友情链接</h3>
<p><a href="firendlink_edit.aspx?action=add">添加链接</a></p>
<form method="post" action="firendlink.aspx?action=order">
<table border="1">
<tr><th>选择</th><th>排序</th><th>名称</th><th>Logo</th><th>网址</th><th>更新时间</th><th>操作 (编辑/删除)</th></tr>
<%= friendlink_inf %>
</table>
<input type="submit" value="保存排序" />
<button formaction="firendlink.aspx?action=del" onclick="return confirm('确定删除选中的链接?')">删除选中</button>
</form>
</body>
</html>
