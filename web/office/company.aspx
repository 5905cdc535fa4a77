<%@ Page Language="C#" Inherits="office_company" %>
<% string[] labels = { "公司名称", "公司类型", "主营产品", "地址", "员工人数", "品牌", "认证", "年销售额", "主要市场", "出口额", "工厂地址", "工厂面积", "公司简介", "公司介绍" };
   System.Data.DataRow c = company_inf != null && company_inf.Rows.Count > 0 ? company_inf.Rows[0] : null;
   string logo = c == null ? "" : c["logo"].ToString(); %>
<html>
<head><meta charset="utf-8" /><title>公司介绍</title></head>
<body>
<h3>公司介绍</h3>
<form method="post" action="company.aspx?action=update" enctype="multipart/form-data">
<table border="1">
<tr><td>公司Logo</td><td><input type="file" name="logo" /> <%= logo == "" ? "" : "<a href='../" + logo + "'>" + logo + "</a>" %></td></tr>
<tr><td>注册时间</td><td><input name="registrationtime" value="<%= c == null ? "" : HttpUtility.HtmlEncode(c["registrationtime"].ToString()) %>" /></td></tr>
<tr><td>网址</td><td><input name="website" value="<%= c == null ? "" : HttpUtility.HtmlEncode(c["website"].ToString()) %>" /></td></tr>
<tr><td>邮编</td><td><input name="postcode" value="<%= c == null ? "" : HttpUtility.HtmlEncode(c["postcode"].ToString()) %>" /></td></tr>
<% foreach (string[] lang in language_tab) {
     System.Data.DataRow d = Companydesc(lang[0]); %>
<tr><th colspan="2"><%= lang[2] %></th></tr>
<% for (int i = 0; i < desc_fields.Length; i++) {
     string name = desc_fields[i] + "_" + lang[0], v = d == null ? "" : HttpUtility.HtmlEncode(d[desc_fields[i]].ToString()); %>
<tr><td><%= labels[i] %></td><td><% if (i < 12) { %><input name="<%= name %>" value="<%= v %>" /><% } else { %><textarea name="<%= name %>" rows="6" cols="60"><%= v %></textarea><% } %></td></tr>
<% } } %>
</table>
<input type="submit" value="保存" />
</form>
</body>
</html>
