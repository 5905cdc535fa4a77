<%@ Page Language="C#" Inherits="office_category_edit" %>
<script runat="server">
    // 取分类数据表第一行某列的值 (HTML 编码), 没有时为空
    string V(System.Data.DataTable[] t, int i, string col)
    {
        return t != null && t[i] != null && t[i].Rows.Count > 0 ? HttpUtility.HtmlEncode(t[i].Rows[0][col].ToString()) : "";
    }
</script>
<% string[] first = (string[])language_tab[0];
   System.Data.DataTable[] c0 = Category(categoryid, first[0]);
   string pic = V(c0, 0, "picture"), parent = V(c0, 0, "parentid"), order = V(c0, 1, "ordernumber"); %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title></head>
<body>
<h3><%= title %></h3>
<form method="post" action="category_edit.aspx?action=<%= action %>&category_id=<%= categoryid %>" enctype="multipart/form-data">
<table border="1">
<tr><td>上级分类</td><td><select name="category_<%= first[0] %>"><%= Category_list(parent == "" ? "0" : parent, first[0]) %></select></td></tr>
<tr><td>分类图片</td><td><input type="file" name="image" /><input type="hidden" name="cate_img" value="<%= pic %>" />
<% if (pic != "") { %><img src="../<%= pic %>" width="80" /> <label><input type="checkbox" name="deleteimg" value="1" />删除图片</label><% } %></td></tr>
<tr><td>排序</td><td><input name="sortOrder" value="<%= order == "" ? MaxOrdernumber() : order %>" /></td></tr>
<% foreach (string[] lang in language_tab) {
     System.Data.DataTable[] c = Category(categoryid, lang[0]); %>
<tr><th colspan="2"><%= lang[2] %></th></tr>
<tr><td>分类名称</td><td><input name="categoryName_<%= lang[0] %>" value="<%= V(c, 1, "name") %>" /></td></tr>
<tr><td>简介</td><td><textarea name="abstract_<%= lang[0] %>"><%= V(c, 1, "summary") %></textarea></td></tr>
<tr><td>详细描述</td><td><textarea name="categoryDesc_<%= lang[0] %>"><%= V(c, 1, "description") %></textarea></td></tr>
<tr><td>页面标题</td><td><input name="metaTitle_<%= lang[0] %>" value="<%= V(c, 1, "titlemark") %>" /></td></tr>
<tr><td>页面关键字</td><td><input name="metaKeywords_<%= lang[0] %>" value="<%= V(c, 1, "keywordsmark") %>" /></td></tr>
<tr><td>页面描述</td><td><input name="metaDescription_<%= lang[0] %>" value="<%= V(c, 1, "descriptionmark") %>" /></td></tr>
<% } %>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
