<%@ Page Language="C#" Inherits="office_head" %>
<html>
<head><meta charset="utf-8" /><title>菜单</title>
<style>.disable{display:none} a:empty:after{content:attr(title)} .Publish a:after{content:"生成页面"} .navlist li{display:inline-block;vertical-align:top}</style>
<script src="office.js"></script>
</head>
<body>
<p>版本: <%= nt_version %> | 公司: <%= companyname %> | <%= time_now %></p>
<%= LoadContent() %>
</body>
</html>
