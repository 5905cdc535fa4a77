/*
 * Gathers id lists, language settings and the template name used for static page generation, and
 * writes an RSS feed of visible products for one language. Most id getters run a single query
 * through common.GetIds and turn any exception into an empty string. The results are placed inside
 * SQL in clauses. Createfeed calls Getproductids and common.Geturl itself, so it needs only the
 * connection string, the output root, the language directory and the language id.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;



using System.IO;
using System.Xml;




namespace talrafen.office
{
    /// <summary>
    /// 生成静态
    /// </summary>


    public class createstatic
    {
        /// <summary>
        /// 取得产品Ids
        /// </summary>
        public static string Getproductids(string connStr)
        {
            try
            {
                // Only products flagged isshow=1 are listed, so hidden products are also left out
                // of the feed that Createfeed builds from this list.
                string commandstr = "select [ID] from product where isshow=1";
                return common.GetIds(connStr, commandstr);
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 取得产品分类Ids
        /// </summary>
        public static string Getcategoryids(string connStr)
        {
            try
            {
                string commandstr = "select [ID] from category where state=1";
                return common.GetIds(connStr, commandstr);
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 取得新闻Ids
        /// </summary>
        public static string Getnewsids(string connStr)
        {
            try
            {
                // News entries are the columncategoryinf rows whose column category is flagged
                // news1.html; the download getter below uses the same pattern with download1.html.
                string commandstr = "select [ID] from columncategoryinf where columncategoryid in (select [ID] from columncategory where flag='news1.html')";
                return common.GetIds(connStr, commandstr);
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 取得新闻表的Ids (新闻详情页 News-<id>.html)
        /// </summary>
        public static string Getnewsarticleids(string connStr)
        {
            // There is no try block here, so an exception from GetIds reaches the caller instead
            // of becoming an empty string.
            return common.GetIds(connStr, "select [ID] from news");
        }

        /// <summary>
        /// 取得下载文件Ids
        /// </summary>
        public static string Getdownloadids(string connStr)
        {
            try
            {
                string commandstr = "select [ID] from columncategoryinf where columncategoryid in (select [ID] from columncategory where flag='download1.html')";
                return common.GetIds(connStr, commandstr);
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 取得专题分类Ids
        /// </summary>
        public static string Getcolumnids(string connStr)
        {
            try
            {
                string commandstr = "select [ID] from columncategory where state=1 and cate_type=1";
                return common.GetIds(connStr, commandstr);
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 取得专题Ids
        /// </summary>
        public static string Getcolumninfids(string connStr)
        {
            try
            {
                string commandstr = "select [ID] from columncategoryinf";
                return common.GetIds(connStr, commandstr);
            }
            catch (Exception e)
            {

                return "";
            }
        }

        /// <summary>
        /// 取得专题状态
        /// </summary>
        public static string Getcolumninfstate(string connStr, string columnid)
        {
            try
            {
                string commandstr = "select [type] from columncategory where [ID]=" + Convert.ToInt32(columnid);
                object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                // Falls back to "1" both when the lookup yields null and when columnid is not
                // numeric or the query fails.
                return (obj == null) ? "1" : obj.ToString();
            }
            catch (Exception e)
            {

                return "1";
            }
        }

        /// <summary>
        /// 取得语言信息
        /// </summary>
        public static ArrayList Getlanguageinf(string connStr)
        {
            try
            {
                ArrayList contarr = new ArrayList();
                string containstr = "";
                // Sorting by [default] desc puts the default language first; among rows with the
                // same flag, a higher ordernumber comes first.
                string commandstr = "select * from language where state=1 order by [default] desc,ordernumber desc";
                DataSet langset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                if (langset != null && langset.Tables[0].Rows.Count > 0)
                {
                    containstr = "";
                    // The first row gets only its id and a trailing comma, with no directory,
                    // while every later row becomes "id,/directory". For example, rows with id 1
                    // (the default) and id 2 with directory fr give the list "1," then "2,/fr".
                    containstr += (langset.Tables[0].Rows[0]["ID"] == null) ? "" : langset.Tables[0].Rows[0]["ID"].ToString();
                    containstr += ",";
                    contarr.Add(containstr);
                    for (int i = 1; i < langset.Tables[0].Rows.Count; i++)
                    {
                        containstr = "";
                        containstr += (langset.Tables[0].Rows[i]["ID"] == null) ? "" : langset.Tables[0].Rows[i]["ID"].ToString();
                        containstr += ",/";
                        containstr += (langset.Tables[0].Rows[i]["directory"] == null) ? "" : langset.Tables[0].Rows[i]["directory"].ToString();
                        contarr.Add(containstr);
                    }
                }
                // An empty list means no active language was found; null means the query failed.
                return contarr;
            }
            catch (Exception e)
            {

                return null;
            }
        }

        /// <summary>
        /// 取得模板名称
        /// </summary>
        public static string Gettemplate(string connStr)
        {
            try
            {
                string commandstr = "select template from config";
                object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                return (obj == null) ? "" : obj.ToString();
            }
            catch (Exception e)
            {

                return "";
            }
        }




        /// <summary>
        /// 创建Feeds
        /// </summary>
        public static bool Createfeed(string connStr, string path, string languagedir, string languageid)
        {
            try
            {
                // An empty languagedir puts feed.xml directly under path; otherwise it goes into a
                // subdirectory, so "fr" gives path + "/fr/feed.xml".
                path += ((languagedir == "") ? "/feed.xml" : "/" + languagedir + "/feed.xml");
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                // A skeleton rss 2.0 document with an empty channel is written and closed first,
                // then reloaded as an XmlDocument so child elements can be appended to the channel
                // node. Close must come before Load so the written content is flushed to the file.
                XmlTextWriter rssWriter = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                rssWriter.WriteStartDocument();
                rssWriter.WriteStartElement("rss");
                rssWriter.WriteAttributeString("version", "2.0");
                rssWriter.WriteStartElement("channel");
                rssWriter.WriteEndElement();
                rssWriter.WriteEndElement();
                rssWriter.WriteEndDocument();
                rssWriter.Close();

                XmlDocument xdoc = new XmlDocument();
                xdoc.Load(path);
                XmlNode channelnode = xdoc.GetElementsByTagName("channel")[0];

                XmlElement rssdocs = xdoc.CreateElement("docs");
                string url = common.Geturl(connStr);
                // Trailing slashes are trimmed so the site url can be joined with paths that start
                // with a slash.
                string siteurl = url.TrimEnd('/');
                rssdocs.InnerText = siteurl;
                channelnode.AppendChild(rssdocs);

                XmlElement rsslink = xdoc.CreateElement("link");
                rsslink.InnerText = siteurl;
                channelnode.AppendChild(rsslink);

                XmlElement rsslanguage = xdoc.CreateElement("language");
                // The language element is always en-us, whatever languageid is passed.
                rsslanguage.InnerText = "en-us";
                channelnode.AppendChild(rsslanguage);


                //product
                string ids = Getproductids(connStr);
                // ids is the visible-product list from Getproductids, used as the in clause, and
                // languageid limits names and descriptions to one language.
                string commandstr = "select productid,name,description from product_desc where productid in (" + ids + ") and languageid=" + Convert.ToInt32(languageid);
                DataSet prodset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                if (prodset != null)
                {
                    for (int i = 0; i < prodset.Tables[0].Rows.Count; i++)
                    {
                        XmlElement rsitem = xdoc.CreateElement("item");
                        XmlElement rstitle = xdoc.CreateElement("title");
                        string productid = (prodset.Tables[0].Rows[i]["productid"] == null) ? "" : prodset.Tables[0].Rows[i]["productid"].ToString();
                        string productname = (prodset.Tables[0].Rows[i]["name"] == null) ? "" : prodset.Tables[0].Rows[i]["name"].ToString();
                        string introduction = (prodset.Tables[0].Rows[i]["description"] == null) ? "" : prodset.Tables[0].Rows[i]["description"].ToString();
                        rstitle.InnerText = productname;

                        XmlElement rslink = xdoc.CreateElement("link");
                        // The link is siteurl, then languagedir as given, then /Product-<id>.html.
                        // With an empty languagedir and id 42, it ends in /Product-42.html.
                        rslink.InnerText = siteurl + languagedir + "/Product-" + productid + ".html";
                        XmlElement rsdescription = xdoc.CreateElement("description");
                        if (introduction != "")
                        {
                            // Descriptions longer than 50 characters are cut to the first 50 plus
                            // "...", so an 80-character text becomes 53 characters. An empty
                            // description is replaced by the product name.
                            rsdescription.InnerText = (introduction.Length > 50) ? introduction.Substring(0, 50) + "..." : introduction.Substring(0, introduction.Length);
                        }
                        else
                        {
                            rsdescription.InnerText = productname;
                        }
                        rsitem.AppendChild(rstitle);
                        rsitem.AppendChild(rslink);
                        rsitem.AppendChild(rsdescription);
                        channelnode.AppendChild(rsitem);

                    }
                }

                // Saving overwrites the skeleton file with the filled channel. A failure after the
                // skeleton is written returns false and leaves the skeleton behind; a failure
                // right after the delete leaves no file.
                xdoc.Save(path);
                return true;
            }
            catch (Exception e)
            {

                return false;
            }
        }
    }
}
