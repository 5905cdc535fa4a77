<%@ Page Language="C#" Inherits="office_left" %>
<html>
<head><meta charset="utf-8" /><title>菜单</title><script src="office.js"></script></head>
<body>
<%= LoadContent() %>
</body>
</html>
