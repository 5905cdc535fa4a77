<%@ Page Language="C#" Inherits="office_user_power" %>
<html>
<head><meta charset="utf-8" /><title>管理员权限</title></head>
<body>
<h3>管理员权限</h3>
<form method="post" action="user_power.aspx?action=power&user_id=<%= HttpUtility.UrlEncode(userid) %>">
<% string[] powers = { "product_manage", "产品管理", "product_del", "产品删除", "product_setting", "产品设置", "product_import", "产品导入",
     "category_manage", "分类管理", "category_del", "分类删除", "category_move", "分类移动", "category_setting", "分类设置",
     "inquiry_show", "查看询盘", "inquiry_del", "询盘删除", "inquiry_stat", "询盘统计", "company_edit", "公司信息",
     "contact_manage", "联系人管理", "contact_del", "联系人删除", "news_manage", "新闻管理", "news_del", "新闻删除",
     "download_manage", "下载管理", "download_del", "下载删除", "ad_manage", "广告管理", "ad_del", "广告删除",
     "home_meta", "首页Meta", "link_manage", "友情链接管理", "link_del", "友情链接删除", "user_manage", "管理员管理",
     "user_del", "管理员删除", "user_permission", "管理员权限", "site_manage", "网站管理", "channel_manage", "栏目管理",
     "channel_del", "栏目删除", "channel_setting", "栏目设置", "content_manage", "内容管理", "content_del", "内容删除" };
   string have = "," + powerlist + ",";
   for (int i = 0; i < powers.Length; i += 2) { %>
<label><input type="checkbox" name="power_list" value="<%= powers[i] %>"<%= have.Contains("," + powers[i] + ",") ? " checked" : "" %> /><%= powers[i + 1] %></label><br />
<% } %>
<input type="submit" value="保存权限" />
</form>
</body>
</html>
