/*
 * Reads site settings from the database and turns them into text for the shared page template:
 * contact and header fields joined by '^' or ',', HTML lists of categories, options and links, and
 * lists of language and column entries. Each method takes a connection string, usually a language
 * id, and runs its own queries through sqlcomm and sqlconn. Every method catches any exception and
 * returns a fallback of its usual shape, such as "^^^^^^^", "," or "", or null for Titlemark and
 * the list-returning methods. Categorylist calls itself to build the category tree.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using zenvinor;
namespace talrafen
{
    /// <summary>
    /// 模板公共类
    /// </summary>
    public class MasterPage
    {
        /// <summary>
        /// 获取联系人信息
        /// </summary>
        public static string Linkman(string connStr, string languageid)
        {
            // The result has eight '^'-separated fields in the order name, phone, email, msn,
            // skype, yahoo, QQ, wangwang; the fallback "^^^^^^^" has seven carets, i.e. the same
            // eight fields left empty, so callers can index the split array either way.
            try
            {
                string info = "^^^^^^^";
                // Of all contacts for the language, only the one with the highest ordernumber is
                // used.
                string strsql = "select top 1 * from linkman where languageid=@languageid order by ordernumber desc";
                SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql, param);
                // With no matching row, Rows[0] throws and the catch returns the empty eight-field
                // string.
                if (ds != null)
                {
                    info = "";
                    // A database NULL comes back as DBNull rather than null, and its ToString is
                    // "", so such a field still adds nothing.
                    info += ds.Tables[0].Rows[0]["name"] == null ? "" : ds.Tables[0].Rows[0]["name"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["phone"] == null ? "" : ds.Tables[0].Rows[0]["phone"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["email"] == null ? "" : ds.Tables[0].Rows[0]["email"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["msn"] == null ? "" : ds.Tables[0].Rows[0]["msn"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["skype"] == null ? "" : ds.Tables[0].Rows[0]["skype"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["yahoo"] == null ? "" : ds.Tables[0].Rows[0]["yahoo"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["QQ"] == null ? "" : ds.Tables[0].Rows[0]["QQ"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["wangwang"] == null ? "" : ds.Tables[0].Rows[0]["wangwang"].ToString();
                }
                return info;
            }
            catch (Exception ex)
            {
                return "^^^^^^^";
            }
        }

        /// <summary>
        /// 获取网站全部栏目
        /// </summary>
        /// <returns>HTML类型字符串:ul,li</returns>
        public static string Categorylist(string connStr, string languageid, string parentid, int level)
        {
            // Builds the subtree under parentid as nested lists: active children are found first,
            // then their names in the language in ordernumber order, and after each child's li
            // comes the list of that child's own children at level + 1. For parentid "0" and level
            // 1 with one child 5 whose only child is 9, the result is a level1 ul holding the li
            // for Category-5-1.html followed by a level2 ul holding the li for Category-9-1.html.
            // Each visited category costs a GetIds call and a query.
            try
            {
                string html = "";
                // parentid is written straight into the SQL text, so it has to be a numeric id.
                string strsql = "select ID from category where state=1 and parentid=" + parentid;
                // When the ID list comes back empty, the query yields no DataSet, no rows or an
                // exception, and each of these ends in "", which is what stops the recursion at
                // leaves.
                string ids = common.GetIds(connStr, strsql);
                strsql = "select categoryid,name from category_desc where languageid=@languageid and categoryid in ("+ids+") order by ordernumber asc";
                SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql, param);
                // The row check keeps a category without children from adding an empty <ul>.
                if (ds != null&&ds.Tables[0].Rows.Count>0)
                {
                    html += "<ul class='level" + level.ToString() + "'>";
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // A missing id becomes "-1", which both the link and the recursive call
                        // then use.
                        string categoryid = ds.Tables[0].Rows[i]["categoryid"] == null ? "-1" : ds.Tables[0].Rows[i]["categoryid"].ToString();
                        html += "<li><a href='Category-";
                        html += categoryid;
                        html += "-1.html'>";
                        // Only the name is HTML-encoded; the id goes into the href as it is.
                        html += ds.Tables[0].Rows[i]["name"] == null ? "" : HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["name"].ToString());
                        html += "</a>";
                        html += "</li>";
                        // The child's nested list is placed after its </li>, inside the parent's
                        // <ul>, not inside the <li>.
                        html += Categorylist(connStr,languageid,categoryid, level + 1);
                    }
                    html += "</ul>";
                }
                return html;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取搜索框列表
        /// </summary>
        public static string Searchlist(string connStr, string languageid)
        {
            // Returns only <option> elements, with no enclosing <select>, one per active top-level
            // category (parentid 0), with the category id as value and the encoded name as text.
            // No ORDER BY is given, so the option order is whatever the database returns.
            try
            {
                string html = "";
                string strsql = "select ID from category where parentid=0 and state=1";
                string ids = common.GetIds(connStr, strsql);
                strsql = "select categoryid,name from category_desc where languageid=@languageid and categoryid in (" + ids + ")";
                SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql, param);
                // Zero rows simply leave html empty, so no row-count check is needed here.
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        html += "<option value='";
                        html += ds.Tables[0].Rows[i]["categoryid"] == null ? "" : ds.Tables[0].Rows[i]["categoryid"].ToString();
                        html += "'>";
                        html += ds.Tables[0].Rows[i]["name"] == null ? "" : HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["name"].ToString());
                        html += "</option>";
                    }
                }
                return html;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 获取表头宫格字符串
        /// </summary>
        /// <param name="languageid">语言型号</param>
        /// <returns>string[0]标题,string[1]关键字,string[2]描述</returns>
        public static string[] Titlemark(string connStr,string languageid)
        {
            // Returns the title, keywords and description of the homemark row for the language in
            // slots 0, 1 and 2.
            try
            {
                string[] str = new string[3];
                string sqlstr = "select * from homemark where languageid=@languageid";
                SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                DataSet titleds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr, param);
                // If titleds is null the array still comes back, holding three nulls; a missing
                // row makes Rows[0] throw and the method return null, so callers must handle both
                // cases.
                if (titleds != null)
                {
                    str[0] = titleds.Tables[0].Rows[0]["titlemark"]==null?"":titleds.Tables[0].Rows[0]["titlemark"].ToString();
                    str[1] = titleds.Tables[0].Rows[0]["keywordsmark"] == null ? "" : titleds.Tables[0].Rows[0]["keywordsmark"].ToString();
                    str[2] = titleds.Tables[0].Rows[0]["descriptionmark"] == null ? "" : titleds.Tables[0].Rows[0]["descriptionmark"].ToString();
                }
                return str;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 头部公司信息
        /// </summary>
        /// <returns><网站>^<email>^<联系方式></returns>
        public static string Headinformation(string connStr, string languageid)
        {
            // The result is website^email^phone; the website comes from config, email and phone
            // from one contact of the language.
            try
            {
                string info = "^^";
                // The id is converted to int before it goes into the SQL, so a non-numeric
                // languageid throws here and yields "^^". The sort is ascending, so this picks the
                // contact with the lowest ordernumber, while Linkman picks the highest.
                string strsql = "select top 1 email,phone from linkman where languageid=" + Convert.ToInt32(languageid) + " order by ordernumber";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql);
                strsql = "select top 1 website from config";
                object website = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql);
                // The website is added only when the contact query returned a DataSet; otherwise
                // the result stays "^^" even if a website is configured.
                if (ds != null)
                {
                    info = "";
                    info += website == null ? "" : website.ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["email"] == null ? "" : ds.Tables[0].Rows[0]["email"].ToString();
                    info+="^";
                    info += ds.Tables[0].Rows[0]["phone"] == null ? "" : ds.Tables[0].Rows[0]["phone"].ToString();
                }
                return info;
            }
            catch (Exception ex)
            {
                return "^^";
            }
        }

        /// <summary>
        /// 头部公司标题内容
        /// </summary>
        /// <returns>图片+','+公司名称</returns>
        public static string Headimage(string connStr, string languageid)
        {
            // The result is logo,name: the company logo followed by the company name in the
            // language.
            try
            {
                string info = ",";
                string strsql = "select logo from company";
                object logo = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql);
                strsql = "select name from company_desc where languageid=@languageid";
                SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                object name = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql, param);
                // Both values must be present; if either is missing the result is just ",".
                if (logo != null && name != null)
                {
                    info = "";
                    info += logo.ToString();
                    info += ",";
                    info += name.ToString();
                }
                return info;
            }
            catch (Exception ex)
            {
                return ",";
            }
        }

        /// <summary>
        /// 获取底部链接
        /// </summary>
        /// <returns>超链接地址+','+公司名称</returns>
        public static string Foothref(string connStr, string languageid)
        {
            // The result is website,name; the company name is looked up only once a website is
            // found, and a missing name leaves the website followed by an empty second field.
            try
            {
                string href = ",";
                string strsql = "select website from config";
                object url = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql);
                if (url != null)
                {
                    href = "";
                    href+=url.ToString();
                    href+=",";
                    strsql = "select name from company_desc where languageid=@languageid";
                    SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                    param[0].Value = languageid;
                    object name = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql, param);
                    href += name == null ? "" : name.ToString();
                }
                return href;
            }
            catch (Exception ex)
            {
                return ",";
            }
        }

        /// <summary>
        /// 底部信息
        /// </summary>
        /// <returns>公司名称+','+流量统计代码</returns>
        public static string Footinformation(string connStr, string languageid)
        {
            // The result is name,code, company name first, which is the reverse order of Headimage
            // and Foothref; both must be found, else the result is ",".
            try
            {
                string info = ",";

                // The flow_code value is passed through unchanged as the second field.
                string strsql = "select flow_code from config";
                object code = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql);
                strsql = "select name from company_desc where languageid=@languageid";
                SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                object name = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql, param);
                if (code != null && name != null)
                {
                    info = "";
                    info += name.ToString();
                    info += ",";
                    info += code.ToString();
                }
                return info;
            }
            catch (Exception ex)
            {
                return ",";
            }
        }


        /// <summary>
        /// 获取界面使用语言
        /// </summary>
        /// <returns>语言首页地址与语言名称的列表</returns>
        public static ArrayList Languageinformation(string connStr, string url)
        {
            // Each list item is a string[2] of index page address and language name, with the
            // default language first because of the ORDER BY.
            try
            {
                ArrayList al = new ArrayList();
                string strsql = "select * from language where state=1 order by [default] desc,ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql);
                // Entries are built only when more than one active language exists; with a single
                // language the list comes back empty, not null.
                if (ds != null && ds.Tables[0].Rows.Count > 1)
                {
                    string[] defaultinfo = new string[2];
                    // The first row is the default language and links to the site root, e.g. url
                    // "site" gives "site/index.html".
                    defaultinfo[0] = url + "/"+"index.html";
                    defaultinfo[1] = ds.Tables[0].Rows[0]["language_name"] == null ? "" : ds.Tables[0].Rows[0]["language_name"].ToString();
                    al.Add(defaultinfo);
                    for (int i = 1; i < ds.Tables[0].Rows.Count; i++)
                    {
                        defaultinfo = new string[2];
                        // Every other language links into its own directory, e.g. directory "en"
                        // gives "site/en/index.html".
                        defaultinfo[0] = url + "/" + (ds.Tables[0].Rows[i]["directory"] == null ? "" : ds.Tables[0].Rows[i]["directory"].ToString()) + "/" + "index.html";
                        defaultinfo[1] = ds.Tables[0].Rows[i]["language_name"] == null ? "" : ds.Tables[0].Rows[i]["language_name"].ToString();
                        al.Add(defaultinfo);
                    }
                }
                return al;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 首页友情链接
        /// </summary>
        public static string Firendlylinkinformation(string connStr)
        {
            // Builds a <ul> with one <li><a> per friendly link, highest ordernumber first; a link
            // shows its logo image when one is set and its name as text otherwise.
            try
            {
                string txt = "";
                string strsql = "select * from friendlylink order by ordernumber desc";
                // Trailing slashes are cut so that joining with "/" below gives exactly one slash.
                string url = common.Geturl(connStr).TrimEnd('/');
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql);
                // With no rows the result is "<ul></ul>".
                if (ds != null)
                {
                    txt += "<ul>";
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        txt += "<li>";
                        string logo = ds.Tables[0].Rows[i]["logo"]==null?"":HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["logo"].ToString());
                        string name = ds.Tables[0].Rows[i]["name"]==null?"":HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["name"].ToString());
                        txt += "<a href='";
                        txt += ds.Tables[0].Rows[i]["url"]==null?"":HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["url"].ToString());
                        txt += "'>";
                        if (logo != "")
                        {
                            // A logo containing "http:" is used as a full address; any other is
                            // taken as relative to the site, e.g. url "site" and logo
                            // "upload/a.png" give "site/upload/a.png".
                            if (logo.IndexOf("http:") >= 0)
                            {
                                txt += "<img src='" + logo + "' alt='" + name + "' />";
                            }
                            else
                            {
                                txt += "<img src='" + url + "/" + logo + "' alt='" + name + "' />";
                            }
                        }
                        else
                        {
                            // Without a logo the encoded name itself is the link text.
                            txt += name;
                        }
                        txt += "</a></li>";
                    }
                    txt += "</ul>";
                }
                return txt;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// 栏目列表
        /// </summary>
        /// <returns>
        /// flag^栏目名称^栏目id
        /// </returns>
        public static ArrayList Columncategoryinfmation(string connStr, string languageid)
        {
            // Returns one string per active top-level column in the form flag^name^id, in the
            // order of the ID list; step.Addcolumn seeds flags such as "news1.html", so flag
            // "news1.html", name "News" and id 4 give "news1.html^News^4".
            try
            {
                ArrayList al = new ArrayList();
                string txt = "";
                string strsql = "select ID from columncategory where state=1 and parentid=0";
                string columnids = common.GetIds(connStr,strsql);
                // An empty ID list returns an empty list rather than null.
                if (columnids != "")
                {
                    string[] ids = columnids.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // Two scalar queries run per column: one for the name in the language and
                        // one for the flag.
                        strsql = "select name from columncategory_desc where languageid=@languageid and columncategoryid=" + ids[i];
                        SqlParameter[] param = { new SqlParameter("@languageid", SqlDbType.Int) };
                        param[0].Value = languageid;
                        object objname = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql, param);
                        strsql = "select flag from columncategory where [ID]=" + ids[i];
                        object objflag = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql);
                        txt = "";
                        //添加flag
                        txt += objflag== null ? "" : objflag.ToString()+"^";
                        //添加栏目名称
                        txt += objname == null ? "" : objname.ToString();
                        //添加栏目id
                        txt = txt +"^"+ids[i];
                        al.Add(txt);
                    }
                }
                return al;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取对应栏目的孩子
        /// </summary>
        /// <returns>
        /// flag,栏目名称,栏目id</returns>
        public static ArrayList Getchildcolumn(string connStr, string columnid, string languageid)
        {
            // Returns one "flag,name,id" string per child of columnid, ordered by ordernumber;
            // unlike the top-level list it uses ',' as separator, takes the flag from
            // office.seo_mark.Getflag and does not filter on state.
            try
            {
                string txt = "";
                ArrayList al = new ArrayList();
                string strsql = "select [ID] from columncategory where parentid=@parentid";
                SqlParameter[] param = { new SqlParameter("@parentid", SqlDbType.Int) };
                param[0].Value = columnid;
                DataSet idds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql, param);
                string columnids = "";
                // The child IDs are joined by commas here, e.g. rows 8 and 9 give "8,9", for the
                // IN list below.
                if (idds != null) foreach (DataRow row in idds.Tables[0].Rows) columnids += (columnids == "" ? "" : ",") + row[0].ToString();
                // With no children the IN list is empty; the caller then gets an empty list or, if
                // the query throws, null.
                strsql = "select columncategoryid,name from columncategory_desc where columncategoryid in (" + columnids + ") and languageid=@languageid order by ordernumber asc";
                param = new SqlParameter[] { new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = languageid;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strsql, param);
                if (ds != null)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        txt = "";
                        string id = ds.Tables[0].Rows[i]["columncategoryid"] == null ? "" : ds.Tables[0].Rows[i]["columncategoryid"].ToString();
                        txt += office.seo_mark.Getflag(connStr, id);
                        txt += ",";
                        txt += ds.Tables[0].Rows[i]["name"] == null ? "" : ds.Tables[0].Rows[i]["name"].ToString();
                        txt = txt + "," + id;
                        al.Add(txt);
                    }
                }
                return al;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取栏目名称
        /// </summary>
        public static string Getcolumnname(string connStr,string columnid,string languageid)
        {
            // Returns the column's name in the language, or "" when none is found or the lookup
            // throws.
            try
            {
                string strsql = "select name from columncategory_desc where columncategoryid=@columnid and languageid=@languageid";
                SqlParameter[] param = { new SqlParameter("@columnid", SqlDbType.Int), new SqlParameter("@languageid", SqlDbType.Int) };
                param[0].Value = columnid;
                param[1].Value = languageid;
                object objname = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strsql, param);
                return objname == null ? "" : objname.ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
