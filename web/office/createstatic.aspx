<%@ Page Language="C#" Inherits="office_createstatic" %>
<html>
<head><meta charset="utf-8" /><title>生成静态页面</title></head>
<body>
<h3>生成静态页面</h3>
<p><%= string.IsNullOrEmpty(pagesinf) ? "没有生成任何页面: 请检查网站设置中的网站地址、模板和语言" : pagesinf %></p>
</body>
</html>
