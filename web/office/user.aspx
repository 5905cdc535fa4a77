<%@ Page Language="C#" Inherits="office_user" %>
<html>
<head><meta charset="utf-8" /><title>管理员列表</title></head>
<body>
<h3>管理员列表</h3>
<p><a href="user_edit.aspx?action=add">添加管理员</a></p>
<table border="1">
<tr><th>用户名</th><th>姓名</th><th>电话</th><th>最后登录</th><th>IP</th><th>更新时间</th><th>操作</th></tr>
<%= user_list %>
</table>
</body>
</html>
