<%@ Page Language="C#" Inherits="office_database_optimize" %>
<html>
<head><meta charset="utf-8" /><title>数据库优化</title></head>
<body>
<h3>数据库优化</h3>
<form method="post" action="database_optimize.aspx?action=dooptimize">
<p>数据表:<br /><select multiple="multiple" size="10"><%= database_list %></select></p>
<input type="submit" value="优化" />
</form>
</body>
</html>
