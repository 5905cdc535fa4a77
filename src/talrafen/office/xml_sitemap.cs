/*
 * Builds a sitemap.xml for one site directory and reads the list of language directories.
 * CreateXmlsitemap first writes a skeleton file holding only a urlset root with the sitemaps
 * namespace. It reloads that file as an XmlDocument, appends a home URL, one URL per product id
 * and one URL per category page (eight products per page), and saves over the same path.
 * Getlanguagedir returns directories with the default language first, mapped to an empty string.
 * Both methods catch every exception and signal failure by return value: false or null.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using zenvinor;
using System.Xml;
using System.IO;
namespace talrafen.office
{
    public class xml_sitemap
    {
        
        /// <summary>
        /// 生产sitemap
        /// </summary>
        public static bool CreateXmlsitemap(string connStr,string path, string[] items, string dir)
        {
            // items is read by position: [0] base URL, [1]/[2] home priority/changefreq, [3]/[4]
            // product, [5]/[6] category. Indices 3–6 are touched only when products or category
            // pages exist, so a shorter array fails only then.
            try
            {
                path = path + "/" + dir + "/sitemap.xml";
                if (File.Exists(path))
                {
                    // The old file is removed so the writer below starts from an empty file.
                    File.Delete(path);
                }
                XmlTextWriter xmlwriter = new XmlTextWriter(path, System.Text.Encoding.UTF8);
                xmlwriter.WriteStartDocument();
                xmlwriter.WriteStartElement("urlset");
                xmlwriter.WriteAttributeString("xmlns", "http://www.sitemaps.org/schemas/sitemap/0.9");
                xmlwriter.WriteEndElement();
                xmlwriter.WriteEndDocument();
                // Closing flushes the skeleton to disk; document.Load below reads it back from
                // that path.
                xmlwriter.Close();

                // Path segment placed after the base URL, e.g. dir "en" gives "/en/" and an empty
                // dir gives "/".
                string filelocation1 = dir == "" ? "/" : "/" + dir + "/";
                string filelocation2 = dir == "" ? "/" : "/" + dir + "/";
                XmlDocument document = new XmlDocument();
                document.Load(path);
                XmlElement root = document.DocumentElement;
                XmlElement urlelement = document.CreateElement("url");
                XmlElement locelement = document.CreateElement("loc");
                locelement.InnerText = items[0] + filelocation1;
                urlelement.AppendChild(locelement);
                XmlElement lastmodelement = document.CreateElement("lastmod");
                // Every entry gets today's local date as lastmod, not a per-item change date.
                lastmodelement.InnerText = DateTime.Now.ToString("yyyy-MM-dd");
                urlelement.AppendChild(lastmodelement);
                XmlElement changefreqelement = document.CreateElement("changefreq");
                changefreqelement.InnerText = items[2];
                urlelement.AppendChild(changefreqelement);
                XmlElement priorityelement = document.CreateElement("priority");
                priorityelement.InnerText = items[1];
                urlelement.AppendChild(priorityelement);
                // Elements created without a namespace serialize with xmlns="", which is removed
                // before saving.
                root.AppendChild(urlelement);
                //添加产品sitemap
                string productids=createstatic.Getproductids(connStr);
                // An empty string means no products; otherwise the ids are comma-separated.
                if (productids != "")
                {
                    string[] productid = productids.Split(',');
                    for (int j = 0; j < productid.Length; j++)
                    {
                        XmlElement productelement = document.CreateElement("url");
                        XmlElement productlocelement = document.CreateElement("loc");
                        // With base B, dir "en" and id 12 this yields B/en/Product-12.html.
                        productlocelement.InnerText = items[0] + filelocation1 + "Product-" + productid[j] + ".html";
                        productelement.AppendChild(productlocelement);
                        XmlElement productlastmodelement = document.CreateElement("lastmod");
                        productlastmodelement.InnerText = DateTime.Now.ToString("yyyy-MM-dd");
                        productelement.AppendChild(productlastmodelement);
                        XmlElement productchangefreqelement = document.CreateElement("changefreq");
                        productchangefreqelement.InnerText = items[4];
                        productelement.AppendChild(productchangefreqelement);
                        XmlElement productpriorityelement = document.CreateElement("priority");
                        productpriorityelement.InnerText = items[3];
                        productelement.AppendChild(productpriorityelement);
                        root.AppendChild(productelement);
                    }
                }

                //添加目录sitemap
                string categoryids=createstatic.Getcategoryids(connStr);
                if (categoryids != "")
                {
                    string[] categoryid = categoryids.Split(',');
                    for (int j = 0; j < categoryid.Length; j++)
                    {
                        string infocount =productlist.Productcount(connStr, categoryid[j]);
                        // An empty count counts as zero; a non-numeric value throws and the method
                        // returns false.
                        int count = infocount == "" ? 0 : Convert.ToInt32(infocount);
                        // Ceiling division by eight: 17 products give 2 + 1 = 3 pages, 16 give 2,
                        // 0 give no category URLs.
                        int pagecount = count % 8 > 0 ? count / 8 + 1 : count / 8;
                        for (int i = 1; i <= pagecount; i++)
                        {
                            XmlElement categoryrelement = document.CreateElement("url");
                            XmlElement categorylocelement = document.CreateElement("loc");
                            // Pages are numbered from 1, e.g. category 5 yields Category-5-1.html
                            // through Category-5-3.html.
                            categorylocelement.InnerText = items[0] + filelocation2 + "Category-" + categoryid[j] + "-" + i.ToString() + ".html";
                            categoryrelement.AppendChild(categorylocelement);
                            XmlElement lastmodcategory = document.CreateElement("lastmod");
                            lastmodcategory.InnerText = DateTime.Now.ToString("yyyy-MM-dd");
                            categoryrelement.AppendChild(lastmodcategory);
                            XmlElement changefreqcategory = document.CreateElement("changefreq");
                            changefreqcategory.InnerText = items[6];
                            categoryrelement.AppendChild(changefreqcategory);
                            XmlElement prioritycategory = document.CreateElement("priority");
                            prioritycategory.InnerText = items[5];
                            categoryrelement.AppendChild(prioritycategory);
                            root.AppendChild(categoryrelement);
                        }
                    }
                }
                //新建的元素不带命名空间,去掉保存时产生的 xmlns=""
                document.LoadXml(document.OuterXml.Replace(" xmlns=\"\"", ""));
                // Overwrites the skeleton file with the full URL list.
                document.Save(path);
                return true;
            }
            catch (Exception)
            {
                // If a step after the skeleton write fails, the file on disk stays as the bare
                // urlset.
                return false;
            }
        }


        /// <summary>
        /// Rows are sorted by the [default] column descending, so the default language comes first.
        /// </summary>
        public static ArrayList Getlanguagedir(string connStr)
        {
            try
            {
                ArrayList al = new ArrayList();
                string sql = "select directory from language order by [default] desc,ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                // A null DataSet or zero rows leaves the list empty.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Row 0 is not read: its slot always holds "", and the loop starts at row 1.
                    al.Add("");
                    for (int i = 1; i < ds.Tables[0].Rows.Count; i++)
                    {
                        al.Add(ds.Tables[0].Rows[i]["directory"] == null ? "" : ds.Tables[0].Rows[i]["directory"].ToString());
                    }
                }
                return al;
            }
            catch (Exception)
            {
                // Null marks a failure, while an empty list means no language rows.
                return null;
            }
        }
    }
}
