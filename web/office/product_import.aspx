<%@ Page Language="C#" Inherits="office_product_import" %>
<html>
<head><meta charset="utf-8" /><title>产品批量上传</title></head>
<body>
<h3>产品批量上传</h3>
<p><a href="product_import.aspx?action=downloadexcel">下载 Excel 模板</a></p>
<form method="post" action="product_import.aspx?action=import" enctype="multipart/form-data">
<table border="1">
<tr><td>导入到分类</td><td><select name="category"><%= categorylist %></select></td></tr>
<tr><td>Excel 文件 (.xls)</td><td><input type="file" name="excelfile" /></td></tr>
</table>
<input type="submit" value="导入" />
</form>
<p>说明: 按模板每行填一个产品; 图片填网站内的图片路径 (如 upload/photo/a.jpg), 多张用 | 分隔; 是否推荐、是否新产品填 1 表示是.</p>
</body>
</html>
