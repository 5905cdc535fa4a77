<%@ Page Language="C#" Inherits="office_template" %>
<html>
<head><meta charset="utf-8" /><title>主题管理</title></head>
<body>
<h3>主题管理</h3>
<table border="1">
<tr><th>预览</th><th>主题</th><th>目录</th><th>操作</th></tr>
<%= model_list %>
</table>
</body>
</html>
