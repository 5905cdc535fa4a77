<%@ Page Language="C#" Inherits="office_contact" %>
<html>
<head><meta charset="utf-8" /><title>联系方式</title></head>
<body>
<h3>联系方式</h3>
<p><a href="contact_edit.aspx?action=add">添加联系人</a></p>
<form method="post" action="contact.aspx?action=order">
<table border="1">
<tr><th>排序</th><th>联系人</th><th>部门</th><th>语言</th><th>添加时间</th><th>更新时间</th><th>操作 (编辑/删除)</th></tr>
<%= contact_inf %>
</table>
<input type="submit" value="保存排序" />
</form>
</body>
</html>
