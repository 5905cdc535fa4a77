<%@ Control Language="C#" Inherits="ASP.model_defult_footer" %>
<script runat="server">string L(string t) { var n = language_xml.GetElementsByTagName(t); return n.Count > 0 ? n[0].Attributes[0].Value : t; }</script>
<% string[] c = collect.Split(','), f = footinformation.Split(new char[] { ',' }, 2); %>
<div id="footer">
<h3><%= L("friendlink") %></h3>
<%= friendlylink %>
<p><a href="sitemap.html"><%= L("sitemap") %></a> | <a href="feed.xml">RSS</a> | <a href="<%= c[0] %>" title="<%= c[1] %>" rel="sidebar"><%= L("collect") %></a></p>
<p>&copy; <%= f[0] %></p>
<%= f.Length > 1 ? f[1] : "" %>
</div>
