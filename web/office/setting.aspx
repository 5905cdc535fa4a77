<%@ Page Language="C#" Inherits="office_setting" %>
<html>
<head><meta charset="utf-8" /><title>网站设置</title></head>
<body>
<h3>网站设置</h3>
<% System.Func<int, string> v = i => config.Count > i ? Server.HtmlEncode(config[i].ToString()) : ""; %>
<form method="post" action="setting.aspx?action=update" enctype="multipart/form-data">
<table border="1">
<tr><td>网站地址</td><td><input name="weburl" value="<%= v(0) %>" size="50" /> (静态页面从这个地址生成, 如 http://127.0.0.1:8080/)</td></tr>
<tr><td>公司名称</td><td><input name="company_name" value="<%= v(10) %>" size="50" /></td></tr>
<tr><td>推荐产品数</td><td><input name="featured_product_cnt" value="<%= v(1) %>" /></td></tr>
<tr><td>最新产品数</td><td><input name="new_product_cnt" value="<%= v(2) %>" /></td></tr>
<tr><td>其他产品数</td><td><input name="other_product_cnt" value="<%= v(3) %>" /></td></tr>
<tr><td>产品显示方式</td><td><input name="view_style" value="<%= v(4) %>" /></td></tr>
<tr><td>小图宽/高</td><td><input name="small_img_thumb_width" value="<%= v(25) %>" /> <input name="small_img_thumb_height" value="<%= v(24) %>" /></td></tr>
<tr><td>大图宽/高</td><td><input name="middle_img_thumb_width" value="<%= v(23) %>" /> <input name="middle_img_thumb_height" value="<%= v(22) %>" /></td></tr>
<tr><td>水印图片</td><td><%= v(6) %><input type="hidden" name="watermark_pic" value="<%= v(6) %>" /> <input type="file" name="watermark_value" /></td></tr>
<tr><td>水印位置</td><td><select name="watermark_location">
<% string[] place = { "不加水印", "左上", "右上", "居中", "左下", "右下" };
   for (int i = 0; i < place.Length; i++) { %><option value="<%= i %>"<%= v(5) == i.ToString() ? " selected" : "" %>><%= place[i] %></option><% } %>
</select></td></tr>
<tr><td>水印透明度(0-100)</td><td><input name="watermark_transparency" value="<%= v(7) %>" /></td></tr>
<tr><td>流量统计代码</td><td><textarea name="flow_code" rows="3" cols="50"><%= v(8) %></textarea></td></tr>
<tr><td>备案号</td><td><input name="beian" value="<%= v(9) %>" /></td></tr>
<tr><td>版本</td><td><input name="version" value="<%= v(11) %>" /></td></tr>
<tr><td>启用GZIP</td><td><input type="checkbox" name="enable_gzip" value="1"<%= v(15) == "True" ? " checked" : "" %> /></td></tr>
<tr><td>缓存时间</td><td><input name="cache_time" value="<%= v(16) %>" /></td></tr>
<tr><td>SMTP服务器</td><td><input name="smtp_host" value="<%= v(18) %>" /></td></tr>
<tr><td>SMTP用户名</td><td><input name="smtp_user_name" value="<%= v(19) %>" /></td></tr>
<tr><td>发件邮箱</td><td><input name="smtp_email" value="<%= v(20) %>" /></td></tr>
<tr><td>SMTP密码</td><td><input type="password" name="smtp_password" value="<%= v(21) %>" /></td></tr>
</table>
<input type="submit" value="保存" />
</form>
</body>
</html>
