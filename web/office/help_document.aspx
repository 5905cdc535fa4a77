<%@ Page Language="C#" Inherits="office_help_document" %>
<html>
<head><meta charset="utf-8" /><title>帮助文档</title></head>
<body>
<h3>帮助文档</h3>
<p><a href="help_document.aspx?action=download">下载系统使用说明 (Instructions.doc)</a></p>
</body>
</html>
