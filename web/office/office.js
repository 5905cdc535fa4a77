// 后台菜单用到的函数 (left.aspx / head.aspx 生成的 HTML 调用)
// 左侧菜单: 展开或收起一组链接
function ToggleNode(id) { var e = document.getElementById(id); if (e) e.style.display = e.style.display == 'none' ? '' : 'none'; }
// 顶部菜单: 显示该栏目的二级菜单, 收起其他的
function showMenu(nav, sub) {
    var d = document.getElementsByClassName('subnav');
    for (var i = 0; i < d.length; i++) d[i].className = d[i].id == sub ? 'subnav' : 'subnav disable';
}
// 点击顶部菜单项: 收起二级菜单
function clickmenu(id) { showMenu('', ''); }
function home_clickmenu(id) { showMenu('', ''); }
function lm_clickmenu(id) { showMenu('', ''); }
// 列表行的鼠标悬停底色
function overbgcolor(id) { var e = document.getElementById(id); if (e) e.style.background = '#eef'; }
function outbgcolor(id) { var e = document.getElementById(id); if (e) e.style.background = ''; }
