<%@ Page Language="C#" Inherits="office_product_edit" %>
<script runat="server">
    // 取产品数据表第一行某列的值 (HTML 编码), 没有时为空
    string V(System.Data.DataTable[] t, int i, string col)
    {
        return t != null && t[i] != null && t[i].Rows.Count > 0 ? HttpUtility.HtmlEncode(t[i].Rows[0][col].ToString()) : "";
    }
</script>
<% string[] first = (string[])language_tab[0];
   System.Data.DataTable[] p0 = Product(product_id, first[0]);
   string state = V(p0, 0, "state"), cate = V(p0, 0, "categoryid"), order = V(p0, 1, "ordernumber"); %>
<html>
<head><meta charset="utf-8" /><title><%= title %></title>
<script>
function dorpImg(id, t) { if (confirm('确定删除该图片?')) location = 'product_edit.aspx?action=dorpimg&imageid=' + id + '&product_id=<%= product_id %>'; }
function setImgSizeWH(src, img, w, h) { }
</script>
</head>
<body>
<h3><%= title %></h3>
<form method="post" action="product_edit.aspx?action=<%= action %>&product_id=<%= product_id %>" enctype="multipart/form-data">
<table border="1">
<tr><td>产品分类</td><td colspan="3"><select name="category_<%= first[0] %>"><%= Category(cate == "" ? "0" : cate, first[0]) %></select></td></tr>
<tr><td>型号</td><td colspan="3"><input name="product_type" value="<%= V(p0, 0, "type") %>" /></td></tr>
<tr><td>属性</td><td colspan="3"><label><input type="checkbox" name="product_state" value="1"<%= state.Contains("1") ? " checked" : "" %> />推荐</label>
<label><input type="checkbox" name="product_state" value="2"<%= state.Contains("2") ? " checked" : "" %> />新产品</label><input type="hidden" name="product_state" value="" /></td></tr>
<tr><td>最小起订量</td><td colspan="3"><input name="minorder" value="<%= V(p0, 0, "minorder") %>" /></td></tr>
<tr><td>价格区间</td><td colspan="3"><input name="price" value="<%= V(p0, 0, "price") %>" /></td></tr>
<tr><td>排序</td><td colspan="3"><input name="sortOrder" value="<%= order == "" ? MaxOrdernumber() : order %>" /></td></tr>
<tr><td>产品图片</td><td colspan="3"><input type="file" name="image1" /> <input type="file" name="image2" /> <input type="file" name="image3" /></td></tr>
<%= GetImage(product_id) %>
<% foreach (string[] lang in language_tab) {
     System.Data.DataTable[] p = Product(product_id, lang[0]); %>
<tr><th colspan="4"><%= lang[2] %></th></tr>
<tr><td>产品名称</td><td colspan="3"><input name="productName_<%= lang[0] %>" value="<%= V(p, 1, "name") %>" /></td></tr>
<tr><td>简介</td><td colspan="3"><textarea name="abstract_<%= lang[0] %>"><%= V(p, 1, "summary") %></textarea></td></tr>
<tr><td>详细描述</td><td colspan="3"><textarea name="productDesc_<%= lang[0] %>"><%= V(p, 1, "description") %></textarea></td></tr>
<tr><td>页面标题</td><td colspan="3"><input name="metaTitle_<%= lang[0] %>" value="<%= V(p, 1, "titlemark") %>" /></td></tr>
<tr><td>页面关键字</td><td colspan="3"><input name="metaKeywords_<%= lang[0] %>" value="<%= V(p, 1, "keywordsmark") %>" /></td></tr>
<tr><td>页面描述</td><td colspan="3"><input name="metaDescription_<%= lang[0] %>" value="<%= V(p, 1, "descriptionmark") %>" /></td></tr>
<% } %>
</table>
<input type="submit" value="<%= but %>" />
</form>
</body>
</html>
