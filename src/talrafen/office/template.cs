/*
 * Lists the installed site templates as HTML table rows and switches the active one. Getmodellist
 * reads each subdirectory of a given folder, taking a title line from its config.xml and a URL for
 * its screenshot. It then compares the folder name with the template column of the config table to
 * mark the row as enabled or to offer an enable link. Updatemodel writes a folder name into that
 * same column, which is the value Getmodellist later compares against.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using zenvinor;
using System.IO;
using System.Xml;

namespace talrafen.office
{
    public class template
    {
        public static string Getmodellist(string connStr, string path)
        {
            try
            {
                string result = "";
                if (System.IO.Directory.Exists(path))
                {
                    DirectoryInfo w = new DirectoryInfo(path);
                    DirectoryInfo[] dirs = w.GetDirectories();
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        // Each subdirectory must hold config.xml and screenshot.jpg, since
                        // indexing [0] on a missing file throws, and the catch then drops every
                        // row built so far and returns an empty string.
                        string configpath = dirs[i].GetFiles("config.xml")[0].FullName;
                        // The text after the first occurrence of model in the full path becomes
                        // the URL tail; e.g. D:\site\model\blue\screenshot.jpg gives
                        // \blue\screenshot.jpg, which is appended to the site URL plus /model with
                        // its backslashes kept.
                        string img = dirs[i].GetFiles("screenshot.jpg")[0].FullName.Replace("model", "$");
                        img = img.Split('$')[1];
                        img = common.Geturl(connStr).TrimEnd('/') + "/model" + img;
                        if (System.IO.File.Exists(configpath))
                        {
                            XmlDocument doc = new XmlDocument(); //创建XmlDocument对象
                            // With no resolver, Load does not fetch external DTDs or entities that
                            // the file refers to.
                            doc.XmlResolver = null;
                            doc.Load(configpath);
                            // theme_title, theme_version and theme_author must each exist with a
                            // text child, or the lookup throws into the catch.
                            string titile = doc.GetElementsByTagName("theme_title")[0].ChildNodes[0].Value + " " + doc.GetElementsByTagName("theme_version")[0].ChildNodes[0].Value + " by " + doc.GetElementsByTagName("theme_author")[0].ChildNodes[0].Value;
                            result += "<tr onmouseover=\"this.bgColor ='#FFFDD7'\" onmouseout=\"this.bgColor ='#FFFFFF'\">";
                            result += "<td align='center' width='8%'>";
                            result += "<a href='" + img + "' rel='lightbox'><img src='" + img + "' border='none' width='80' alt='" + titile + "' /></a>";
                            result += "</td>";

                            result += "<td align='center' width='40%' title='" + doc.GetElementsByTagName("theme_description")[0].ChildNodes[0].Value + "' >" + titile + "</span></td>";
                            result += "<td align='center' width='35%'>model\\" + dirs[i].Name + "</td>";
                            result += "<td align='center' nowrap width='15%'>";
                            string sqlstr = "select template from config";
                            // The active template name is read again for every folder, and a null
                            // result makes ToString throw, so the whole list comes back empty.
                            object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sqlstr);
                            if (dirs[i].Name == obj.ToString())
                            {
                                result += "<font color='red'>已启用</font>";
                            }
                            else
                            {
                                result += "<a href='template.aspx?action=model&dir=" + dirs[i].Name + "'>启用</a>";

                            }

                            result += "</td></tr>";
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 更新为指定的模板
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="model"></param>
        public static bool Updatemodel(string connStr, string model)
        {
            try
            {
                if (!string.IsNullOrEmpty(model))
                {
                    // The statement has no WHERE clause, so every config row gets the new template
                    // name.
                    string sqlstr = "update config set template=@template";
                    SqlParameter[] paras = {
                        new SqlParameter("@template",SqlDbType.VarChar)
                    };
                    paras[0].Value = model;
                    int count = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, paras);
                    // The method returns true when at least one row changed, while an empty or
                    // null model skips the update and returns false.
                    return (count > 0);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
