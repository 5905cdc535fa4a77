<%@ Page Language="C#" Inherits="office_inquiry_statistics" %>
<html>
<head><meta charset="utf-8" /><title>咨询统计</title></head>
<body>
<h3>咨询统计</h3>
<form method="get" action="inquiry_statistics.aspx">
年 <select name="year"><%= yearlist %></select>
月 <select name="month"><option value="0">全年</option><% for (int i = 1; i <= 12; i++) { %><option value="<%= i %>"><%= i %></option><% } %></select>
<input type="submit" value="统计" /></form>
<%= GetInquiry3DChartHtml() %>
<%= GetInquiryLineChartHtml() %>
</body>
</html>
