<%@ Page Language="C#" Inherits="office_database_backup" %>
<html>
<head><meta charset="utf-8" /><title>数据库备份</title></head>
<body>
<h3>数据库备份</h3>
<form method="post" action="database_backup.aspx?action=dobackup">
<p>数据表:<br /><select multiple="multiple" size="10"><%= database_list %></select></p>
<p>备份文件名 (保存在网站的 backup 目录): <input name="path" value="<%= backname %>" /></p>
<input type="submit" value="备份" />
</form>
</body>
</html>
