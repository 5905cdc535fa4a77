<%@ Page Language="C#" Inherits="office_login" %>
<html>
<head><meta charset="utf-8" /><title>网站管理后台 - 登录</title></head>
<body>
<p><a href="MasterPage.aspx">进入后台</a> | <a href="index.aspx">重新登录</a> | <a href="<%= GetUrl() %>/" target="_blank">网站首页</a></p>
</body>
</html>
