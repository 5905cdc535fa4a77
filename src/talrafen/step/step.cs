/*
 * Seeds a new database for the site: runs a schema script through osql.exe, then inserts two
 * languages, seven top-level columns with their names, company, homemark and config rows, two mail
 * templates, a user holding every permission, and countries read from a file. Each method returns
 * a bool and turns any exception into false. Addcolumn, Addcompany and Addhomemeta read the
 * language IDs and write rows for the first two, so Addlanguage must run before them, and all need
 * the tables CreateTable creates. These rows are what MasterPage reads back, such as company_desc
 * names, homemark marks and config.website.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using zenvinor;

namespace talrafen.step
{
    /// <summary>
    /// Holds only static methods and no state; every SQL statement gets its own
    /// sqlconn.Sqlconnect(connStr).
    /// </summary>
    public class step
    {
        /// <summary>
        /// 创建用户
        /// </summary>
        public static bool CreateUser(string connStr, string name, string password,string ip)
        {
            // Inserts the user with user_type 1 and the current time, then grants each permission
            // name in the list below with one user_power row apiece.
            try
            {
                string sqlstr = "insert into [user] (loginname,password,ip,updatatime,user_type) values (@loginname,@password,@ip,@updatatime,@user_type)";
                SqlParameter[] pms = new SqlParameter[5];
                pms[0] = new SqlParameter("@loginname", System.Data.SqlDbType.VarChar);
                pms[0].Value = name;
                pms[1] = new SqlParameter("@password", System.Data.SqlDbType.VarChar);
                // The password is stored exactly as passed in.
                pms[1].Value = password;
                pms[2] = new SqlParameter("@ip", System.Data.SqlDbType.VarChar);
                pms[2].Value = ip;
                pms[3] = new SqlParameter("@updatatime", System.Data.SqlDbType.DateTime);
                pms[3].Value = DateTime.Now;
                pms[4] = new SqlParameter("@user_type", System.Data.SqlDbType.Int);
                pms[4].Value = 1;
                int flag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, pms);
                // 32 comma-separated permission names, each becoming its own row.
                string power = "product_manage,product_del,product_setting,product_import,category_manage,category_del,category_move,category_setting,inquiry_show,inquiry_del,inquiry_stat,company_edit,contact_manage,contact_del,news_manage,news_del,download_manage,download_del,ad_manage,ad_del,home_meta,link_manage,link_del,user_manage,user_del,user_permission,site_manage,channel_manage,channel_del,channel_setting,content_manage,content_del";
                string[] powers=power.Split(',');
                // Overwritten by every insert, so only the last permission insert counts toward
                // the result; earlier failed grants do not change it.
                int powerflag = 0;
                // The new user's id is taken as the largest ID in [user] right after the insert,
                // so this relies on that insert holding the largest ID.
                string userid = common.GetMaxId(connStr,"[user]");
                for (int i = 0; i < powers.Length; i++)
                {
                    sqlstr = "insert into user_power (userid,[power]) values (" + userid + ",'" + powers[i] + "')";
                    powerflag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr);
                }
                // True only when the user row and the last permission row were both inserted.
                if (flag > 0 && powerflag > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <returns>脚本文件存在并已执行返回true,否则返回false</returns>
        public static bool CreateTable(string connStr,string path)
        {
            // Runs the SQL script at path with osql.exe against the database named in connStr;
            // returns false when the file does not exist.
            try
            {
                if (File.Exists(path))
                {
                    string uid = "";
                    string pwd = "";
                    string database = "";
                    string server = "";
                    // Splits the connection string on ';' and takes the text after '=' for each
                    // key found by case-insensitive substring match, e.g. "Data Source=srv;Initial
                    // Catalog=db;User ID=u;Password=p" gives server "srv", database "db", uid "u"
                    // and pwd "p". Keys not present leave their value "", and a part holding a key
                    // but no '=' makes Split('=')[1] throw, so the method returns false.
                    string[] strs = connStr.Split(';');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        if (strs[i].ToLower().IndexOf("user id") >= 0)
                        {
                            uid = strs[i].Split('=')[1];
                        }
                        if (strs[i].ToLower().IndexOf("password") >= 0)
                        {
                            pwd = strs[i].Split('=')[1];
                        }
                        if (strs[i].ToLower().IndexOf("initial catalog") >= 0)
                        {
                            database = strs[i].Split('=')[1];
                        }
                        if (strs[i].ToLower().IndexOf("data source") >= 0)
                        {
                            server = strs[i].Split('=')[1];
                        }
                    }
                    Process process = new Process();
                    process.StartInfo.FileName = "osql.exe";
                    // Double quotes are removed from each value so that wrapping it in quotes
                    // keeps it a single argument; placeholder {4}, the server, comes first in the
                    // command line.
                    process.StartInfo.Arguments = string.Format("   -S   \"{4}\"   -U   \"{0}\"   -P   \"{1}\"   -d   \"{2}\"   -i   \"{3}\" ", uid.Replace("\"", ""), pwd.Replace("\"", ""), database.Replace("\"", ""), path.Replace("\"", ""), server.Replace("\"", ""));
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();
                    // Blocks until osql exits; its exit code is not read, so true means only that
                    // the tool ran, not that the script succeeded.
                    process.WaitForExit();
                    process.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 导入国家
        /// </summary>
        /// <param name="path">国家文件路径</param>
        /// <returns>true or false</returns>
        public static bool Addcountry(string connStr,string path)
        {
            // Inserts one country row per non-empty line in the form name|countrynum|value, e.g.
            // "A|1|x" gives name "A", countrynum "1", value "x"; extra fields are ignored and
            // lines with fewer than three fields are skipped. A missing file still returns true,
            // and no insert result is checked.
            try
            {
                if (File.Exists(path))
                {
                    //读取文件
                    string[] strs = File.ReadAllLines(path);

                    for (int i = 0; i < strs.Length; i++)
                    {
                        if (strs[i] != "")
                        {
                            string[] str = strs[i].Split('|');
                            if (str != null && str.Length > 2)
                            {
                                string strsql = "insert into country([name],countrynum,value) values(@name,@countrynum,@value)";
                                SqlParameter[] pms = new SqlParameter[3];
                                // Built from string values, these parameters take a string SQL
                                // type inferred from the value.
                                pms[0] = new SqlParameter("@name", str[0]);
                                pms[1] = new SqlParameter("@countrynum", str[1]);
                                pms[2] = new SqlParameter("@value", str[2]);
                                sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql, pms);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 创建语言
        /// </summary>
        public static bool Addlanguage(string connStr)
        {
            // Inserts two languages: simplified Chinese in directory "cn", marked default with
            // ordernumber 2, and English in "en" with ordernumber 1. Since
            // MasterPage.Languageinformation sorts by [default] first, Chinese links to the root
            // index page and English to "en/index.html". True only if both inserts affect rows.
            try
            {
                string strsql = "insert into language(language_name,[image],directory,ordernumber,defaultvalue,state,[default],updatatime) values('简体中文','country.png','cn',2,1,1,1,'2010-7-1')";
                int flag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                strsql = "insert into language(language_name,[image],directory,ordernumber,defaultvalue,state,[default],updatatime) values('English','country.png','en',1,0,1,0,'2010-7-1')";
                int enflag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                if (flag > 0 && enflag > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加栏目
        /// </summary>
        public static bool Addcolumn(string connStr)
        {
            // Inserts seven top-level columns and, for each, a name row in each of the first two
            // languages.
            try
            {
                // Each row holds parentid, cate_type, state, type, manage_link and flag; the flag
                // is the page name MasterPage.Columncategoryinfmation later returns as first
                // field.
                string[,] column = { 
                                       { "0","0","1","0","home_meta.aspx","index.html" },
                                       { "0","0","1","0","company.aspx","about-us.html" }, 
                                       { "0","0","1","0","product.aspx?action=list","products-1.html" }, 
                                       { "0","0","1","0","columninf.aspx?action=list&flag=1&id=","news1.html" }, 
                                       { "0","0","1","0","columninf.aspx?action=list&flag=1&id=","download1.html" }, 
                                       { "0","0","1","0","inquiry.aspx","inquiry.aspx" }, 
                                       { "0","0","1","0","contact.aspx","contact-us.html" } 
                };
                // Two rows per column, Chinese then English, with the column's ordernumber; column
                // j uses rows 2j and 2j+1, e.g. j = 2 uses rows 4 and 5 with ordernumber 3.
                string[,] columname = { 
                                          { "首页","1" },
                                          { "Home","1" },
                                          { "公司介绍","2" } ,
                                          { "About-us","2" } ,
                                          { "产品展示","3" } ,
                                          { "Product","3" } ,
                                          { "新闻动态","4" } ,
                                          { "News","4" } ,
                                          { "资料下载","5" } ,
                                          { "Download","5" } ,
                                          { "在线咨询","6" } ,
                                          { "Inquiry","6" } ,
                                          { "联系我们","7" } ,
                                          { "Contact-us","7" }
                };

                for (int j = 0; j < column.GetLength(0); j++)
                {
                    string strsql = "insert into columncategory(parentid,cate_type,state,type,manage_link,flag,updatatime)values(";
                    strsql += column[j, 0] + ",";
                    strsql += column[j, 1] + ",";
                    strsql += column[j, 2] + ",";
                    strsql += column[j, 3] + ",";
                    strsql += "'" + column[j, 4] + "',";
                    strsql += "'" + column[j, 5] + "',";
                    strsql += "'" + System.DateTime.Now.ToString() + "')";
                    int columnadd = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                    // A failed column insert skips its names and the loop goes on; the method
                    // still returns true.
                    if (columnadd > 0)
                    {
                        // The new column's id is taken as the largest ID in columncategory.
                        string maxcolumnid = common.GetMaxId(connStr, "columncategory");
                        string languageids = common.GetIds(connStr, "select [ID] from language");
                        string[] ids = languageids.Split(',');
                        // Split returns at least one element, so this check always passes; with
                        // fewer than two language IDs ids[1] throws and the catch returns false
                        // after the earlier columns are already inserted.
                        if (ids != null && ids.Length > 0)
                        {
                            // Row 2j goes to the first listed language id and row 2j+1 to the
                            // second, so names match languages only if GetIds lists them in the
                            // order Addlanguage inserted them.
                            strsql = "insert into columncategory_desc(columncategoryid,languageid,[name],ordernumber,updatatime)values(" + maxcolumnid + "," + ids[0] + ",";
                            strsql += "'" + columname[j * 2, 0] + "'" + "," + columname[j * 2, 1] + ",'" + System.DateTime.Now.ToString() + "')";
                            sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                            strsql = "insert into columncategory_desc(columncategoryid,languageid,[name],ordernumber,updatatime)values(" + maxcolumnid + "," + ids[1] + ",";
                            strsql += "'" + columname[j * 2 + 1, 0] + "'" + "," + columname[j * 2 + 1, 1] + ",'" + System.DateTime.Now.ToString() + "')";
                            sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加公司信息
        /// </summary>
        public static bool Addcompany(string connStr)
        {
            // Inserts one company row and an empty company_desc row for each of the first two
            // languages, which MasterPage later reads for the company name.
            try
            {
                string strsql = "insert into company(updatatime) values('2010-1-1')";
                int flag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                if (flag > 0)
                {
                    string companyid = common.GetMaxId(connStr, "company");
                    string ids = common.GetIds(connStr, "select [ID] from language");
                    string[] id = ids.Split(',');
                    if (id != null && id.Length > 0)
                    {
                        strsql = "insert into company_desc(companyid,languageid) values(" + companyid + "," + id[0] + ")";
                        sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                        // This needs a second language id; with only one, id[1] throws and false
                        // is returned after the company row already exists.
                        strsql = "insert into company_desc(companyid,languageid) values(" + companyid + "," + id[1] + ")";
                        sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加首页SEO开始
        /// </summary>
        public static bool Addhomemeta(string connStr)
        {
            // Inserts an empty homemark row for each of the first two languages, which Titlemark
            // reads; returns true whether or not the inserts affect rows.
            try
            {
                string strsql = "";
                string ids = common.GetIds(connStr, "select [ID] from language");
                string[] id = ids.Split(',');
                if (id != null && id.Length > 0)
                {
                    strsql = "insert into homemark(languageid) values(" + id[0] + ")";
                    sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                    // With a single language id[1] throws, so false is returned after the first
                    // row is written.
                    strsql = "insert into homemark(languageid) values(" + id[1] + ")"; 
                    sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加基本设置
        /// </summary>
        public static bool Addsitting(string connStr, string website)
        {
            // Inserts one config row with the given website and fixed defaults for product counts,
            // image sizes, watermark location and template; Headinformation and Foothref read this
            // website. True only if the row is inserted.
            try
            {
                string strsql = "insert into config(website,fea_productnum,new_productnum,other_productnum,viewstyle,bigimg_width,bigimg_height,smallimg_width,smallimg_height,watermark_location,template) values(@website,5,5,8,1,100,100,100,100,0,'defult')";
                SqlParameter[] pms = new SqlParameter[1];
                // A null website is stored as database NULL.
                pms[0] = new SqlParameter("@website", (object)website ?? DBNull.Value);
                int flag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql, pms);
                return flag > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加邮箱模板
        /// </summary>
        public static bool Addmail(string connStr)
        {
            // Inserts two mail templates, typeid 1 for password reset and typeid 2 for forwarding
            // inquiries, whose content holds {$...} placeholders; true only if both inserts affect
            // rows.
            try
            {
                string strsql = "insert into mail_model(typeid,subject,mail_type,content,updatatime) values(1,'找回密码',1,'{$user_name}您好!您已经进行了密码重置的操作,登入后台以确认您的新密码重置操作!新密码:{$send_date}','2010-1-1')";
                int backpwdflag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                strsql = "insert into mail_model(typeid,subject,mail_type,content,updatatime) values(2,'咨询信息转发',1,'咨询主题:{$subject}咨询内容:{$content}日期:{$date_added}咨询产品:{$product_name}公司名:{$company_name}联系人:{$name} {$sex}邮箱:{$email}电话:{$tel}传真:{$fax}地址:{$address}国家:{$country}IP:{$ip}网站:{$website}','2010-1-1')";
                int inquiryflag = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), strsql);
                if (backpwdflag > 0 && inquiryflag > 0)
                {
                    return true;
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
