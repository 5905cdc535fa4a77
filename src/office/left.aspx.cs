/*
 * Supplies the left navigation pane of the administration area as one HTML string built by
 * LoadContent; Page_Load does nothing, so the page's only work is returning that fixed markup. The
 * menu has six groups: columns, products, home page adverts, friendly links, permissions and site
 * management. Each group header calls ToggleNode with its list id, nav_1 through nav_6, and every
 * list starts hidden with display: none. Each link loads its page into the frame named main-frame,
 * and several carry action=add or action=list in the query string.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_left : System.Web.UI.Page 
{
    /// <summary>
    /// 页面载入事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// 加载内容
    /// </summary>
    /// <returns></returns>
    protected string LoadContent()
    {
        // The outer div cancels the context menu, dragging, text selection and copying, and clears
        // any selection on select, copy and mouse-up through document.selection.empty(). Each
        // group pairs a header paragraph with a list of links and then a Clear div. On hover the
        // header's class swaps between OnN and OffN, where N is the group number; group 3, for
        // example, uses On3/Off3 and list nav_3. Nothing in the string depends on the request or
        // user, so every caller gets the same markup, and adding a menu item means editing this
        // literal.
        return "<div class=\"BodyLeft\" oncontextmenu=\"return false\" ondragstart=\"return false\" onselectstart=\"return false\"onselect=\"document.selection.empty()\" oncopy=\"document.selection.empty()\" onbeforecopy=\"return false\"onmouseup=\"document.selection.empty()\">"
            + "<div class=\"LeftList\">"
            + "<img src=\"images/blue/Left_top.jpg\">"
            + "<div class=\"LeftItem\" onclick=\"ToggleNode('nav_1')\">"
            + "<p onmouseover=\"this.className='On1'\" onmouseout=\"this.className='Off1'\" class=\"Off1\">网站栏目</p>"
            + "<ul id=\"nav_1\" style=\"display: none;\"><li><a href=\"columncategory_edit.aspx?action=add\" target=\"main-frame\">添加栏目</a></li><li><a href=\"channel_category.aspx?action=list\" target=\"main-frame\">栏目管理</a></li></ul>"
            + "<div class=\"Clear\"></div></div>"
            + "<div class=\"LeftItem\" onclick=\"ToggleNode('nav_2')\">"
            + "<p onmouseover=\"this.className='On2'\" onmouseout=\"this.className='Off2'\" class=\"Off2\">产品管理</p>"
            + "<ul id=\"nav_2\" style=\"display: none;\"><li><a href=\"product_edit.aspx?action=add\" target=\"main-frame\">添加产品</a></li><li><a href=\"product.aspx?action=list\" target=\"main-frame\">产品列表</a></li><li><a href=\"product_import.aspx\" target=\"main-frame\">产品批量上传</a></li><li><a href=\"category_edit.aspx?action=add\" target=\"main-frame\">添加分类</a></li><li><a href=\"category.aspx?action=list\" target=\"main-frame\">分类列表</a></li></ul>"
            + "<div class=\"Clear\"></div>"
            + "</div>"
            + "<div class=\"LeftItem\" onclick=\"ToggleNode('nav_3')\">"
            + "<p onmouseover=\"this.className='On3'\" onmouseout=\"this.className='Off3'\" class=\"Off3\">首页广告</p>"
            + "<ul id=\"nav_3\" style=\"display: none;\"><li><a href=\"advert_edit.aspx?action=add\" target=\"main-frame\">添加广告</a></li><li><a href=\"advert.aspx?action=list\" target=\"main-frame\">广告管理</a></li></ul>"
            + "<div class=\"Clear\"></div>"
            + "</div>"
            + "<div class=\"LeftItem\" onclick=\"ToggleNode('nav_4')\">"
            + "<p onmouseover=\"this.className='On4'\" onmouseout=\"this.className='Off4'\" class=\"Off4\">友情链接</p>"
            + "<ul id=\"nav_4\" style=\"display: none;\"><li><a href=\"firendlink_edit.aspx?action=add\" target=\"main-frame\">添加链接</a></li><li><a href=\"firendlink.aspx?action=list\" target=\"main-frame\">链接列表</a></li></ul>"
            + "<div class=\"Clear\"></div>"
            + "</div>"
            + "<div class=\"LeftItem\" onclick=\"ToggleNode('nav_5')\">"
            + "<p onmouseover=\"this.className='On5'\" onmouseout=\"this.className='Off5'\" class=\"Off5\">权限管理</p>"
            + "<ul id=\"nav_5\" style=\"display: none;\"><li><a href=\"user_edit.aspx?action=add\" target=\"main-frame\">添加管理员</a></li><li><a href=\"user.aspx?action=list\" target=\"main-frame\">管理员列表</a></li><li><a href=\"change_password.aspx\" target=\"main-frame\">修改我的密码</a></li></ul>"
            + "<div class=\"Clear\"></div>"
            + "</div>"
            + "<div class=\"LeftItem\" onclick=\"ToggleNode('nav_6')\">"
            + "<p onmouseover=\"this.className='On6'\" onmouseout=\"this.className='Off6'\" class=\"Off6\">网站管理</p>"
            + "<ul id=\"nav_6\" style=\"display: none;\"><li><a href=\"setting.aspx\" target=\"main-frame\">网站设置</a></li><li><a href=\"xml_sitemap.aspx\" target=\"main-frame\">生成XML地图</a></li><li><a href=\"language.aspx?action=list\" target=\"main-frame\">语言管理</a></li><li><a href=\"template.aspx\" target=\"main-frame\">主题管理</a></li><li><a href=\"mail_template.aspx\" target=\"main-frame\">邮件模版</a></li><li><a href=\"database_backup.aspx\" target=\"main-frame\">数据库备份</a></li><li><a href=\"database_optimize.aspx\" target=\"main-frame\">数据库优化</a></li></ul>"
            + "<div class=\"Clear\"></div>"
            + "</div>"

            + "</div>"
            + "</div>";
    }
}
