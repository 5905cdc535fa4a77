<%@ Page Language="C#" %>
<% if (Session["use_id"] == null || Session["use_id"].ToString() == "") { Response.Redirect("index.aspx"); return; } %>
<html>
<head><meta charset="utf-8" /><title>网站管理后台</title></head>
<frameset rows="230,*">
<frame name="head-frame" src="head.aspx" scrolling="auto" />
<frameset cols="180,*">
<frame name="left-frame" src="left.aspx" scrolling="auto" />
<frame name="main-frame" src="backindex.aspx" />
</frameset>
</frameset>
</html>
