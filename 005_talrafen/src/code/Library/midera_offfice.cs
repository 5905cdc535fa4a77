using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;
using OleDb = System.Data.OleDb;

namespace talrafen.office
{
    public class advert
    {
        public static ArrayList Advertlist(string connStr)
        {
            try
            {
                ArrayList arrlist = new ArrayList();

                string sql = "select * from advert order by ordernumber desc";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string[] str = new string[6];
                        str[0] = dataset.Tables[0].Rows[i]["ID"] == null ? "0" : dataset.Tables[0].Rows[i]["ID"].ToString();
                        str[1] = dataset.Tables[0].Rows[i]["ordernumber"] == null ? "" : dataset.Tables[0].Rows[i]["ordernumber"].ToString();
                        str[2] = dataset.Tables[0].Rows[i]["name"] == null ? "" : dataset.Tables[0].Rows[i]["name"].ToString();
                        str[3] = dataset.Tables[0].Rows[i]["state"] == null ? "True" : dataset.Tables[0].Rows[i]["state"].ToString();

                        string languageid = dataset.Tables[0].Rows[i]["languageid"] == null ? "" : dataset.Tables[0].Rows[i]["languageid"].ToString();
                        sql = "select language_name from language where [ID]=" + languageid;
                        object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                        str[4] = o == null ? "" : o.ToString();
                        str[5] = dataset.Tables[0].Rows[i]["updatatime"] == null ? "" : dataset.Tables[0].Rows[i]["updatatime"].ToString();

                        arrlist.Add(str);
                    }
                }
                
                return arrlist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool Deleteadvert(string connStr, string advertid)
        {
            try
            {
                string sql = "delete from advert where [ID]=" + Convert.ToInt32(advertid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updateadvertorder(string connStr, string advertid, string ordernumber)
        {
            try
            {
                string sql = "update advert set ordernumber=@ordernumber where [ID]=@ID";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] {
                new SqlClient.SqlParameter("@ordernumber",SqlDbType.Int),
                new SqlClient.SqlParameter("@ID",SqlDbType.Int)
                };

                parameters[0].Value = ordernumber == "" ? 99 : Convert.ToInt32(ordernumber);
                parameters[1].Value = advertid == "" ? -1 : Convert.ToInt32(advertid);

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updataadvertstate(string connStr, string advertid, string state)
        {
            try
            {
                string sql = "update advert set state=" + Convert.ToInt32(state) + " where [ID]=" + Convert.ToInt32(advertid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class product_import
    {
        public static bool Importproduct(string connStr, string path, string categoryid, string serverpath1, string serverpath2, ArrayList language)
        {
            try
            {
                string connectstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=Excel 8.0;";
                OleDb.OleDbConnection myConn = new OleDb.OleDbConnection(connectstr);
                myConn.Open();

                string sql = "";
                OleDb.OleDbDataAdapter da = null;
                DataSet ds = null;

                sql = "select * from [Table1$]";
                da = new OleDb.OleDbDataAdapter(sql, connectstr);
                ds = new DataSet();
                da.Fill(ds, "table1");

                myConn.Close();

                #region 导入数据库
                if (ds != null)
                {
                    string maxordernumber = common.Getordernumber(connStr, "product_desc");
                    int ordernumber = maxordernumber == "" ? 1 : Convert.ToInt32(maxordernumber);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (language != null && language.Count > 0)
                        {
                            #region 添加产品
                            string[] productinf = new string[5];
                            productinf[0] = categoryid;
                            productinf[1] = ds.Tables[0].Rows[i][language.Count] == null ? "" : ds.Tables[0].Rows[i][language.Count].ToString();

                            string recommend = ds.Tables[0].Rows[i][language.Count + 4] == null ? "" : ds.Tables[0].Rows[i][language.Count + 4].ToString();
                            string newcolor = ds.Tables[0].Rows[i][language.Count + 5] == null ? "" : ds.Tables[0].Rows[i][language.Count + 5].ToString();
                            string type = "";
                            if (recommend == "1") { type += "1"; }
                            if (newcolor == "1") { type += type == "" ? "2" : ",2"; }
                            productinf[2] = type;

                            productinf[3] = ds.Tables[0].Rows[i][language.Count + 1] == null ? "" : ds.Tables[0].Rows[i][language.Count + 1].ToString();
                            productinf[4] = ds.Tables[0].Rows[i][language.Count + 2] == null ? "" : ds.Tables[0].Rows[i][language.Count + 2].ToString();
                            product_edit.Insertproduct(connStr, productinf);
                            #endregion

                            #region 添加多语言
                            for (int j = 0; j < language.Count; j++)
                            {
                                string[] inf = (string[])language[j];
                                string[] str = new string[7];
                                str[0] = ds.Tables[0].Rows[i][j] == null ? "" : ds.Tables[0].Rows[i][j].ToString();
                                str[1] = "";
                                str[2] = (++ordernumber).ToString();
                                str[3] = ds.Tables[0].Rows[i][language.Count + 6 + j] == null ? "" : ds.Tables[0].Rows[i][language.Count + 6 + j].ToString();
                                str[4] = "";
                                str[5] = "";
                                str[6] = "";

                                product_edit.Insertproduct_desc(connStr, inf[0], str);
                            }
                            #endregion

                            #region 添加产品图片
                            string images = ds.Tables[0].Rows[i][language.Count + 3] == null ? "" : ds.Tables[0].Rows[i][language.Count + 3].ToString();
                            string[] imagelist = images.Split('|');

                            string watermarkinf = common.Getwatermarkinf(connStr);
                            string[] setting_thumbnail = watermarkinf.Split(',');
                            int[] bigsize_thumbnail = new int[4];//默认的大图的比例
                            float qualitv;
                            string waterpostion;
                            string waterpic;
                            if (watermarkinf == "")
                            {
                                bigsize_thumbnail[0] = 100;
                                bigsize_thumbnail[1] = 100;
                                bigsize_thumbnail[2] = 100;
                                bigsize_thumbnail[3] = 100;
                                qualitv = 50f;
                                waterpostion = "0";
                                waterpic = "";
                            }
                            else
                            {
                                bigsize_thumbnail[0] = setting_thumbnail[0] == "" ? 100 : Convert.ToInt32(setting_thumbnail[0]);
                                bigsize_thumbnail[1] = setting_thumbnail[1] == "" ? 100 : Convert.ToInt32(setting_thumbnail[1]);
                                bigsize_thumbnail[2] = setting_thumbnail[2] == "" ? 100 : Convert.ToInt32(setting_thumbnail[2]);
                                bigsize_thumbnail[3] = setting_thumbnail[3] == "" ? 100 : Convert.ToInt32(setting_thumbnail[3]);
                                qualitv = setting_thumbnail[5] == "" ? 50f : Convert.ToSingle(setting_thumbnail[5]);
                                waterpostion = setting_thumbnail[4];
                                waterpic = setting_thumbnail[6];
                            }

                            for (int j = 0; j < imagelist.Length; j++)
                            {
                                string[] str = null;

                                if (imagelist[j] != "")
                                {
                                    if (waterpostion != "" && waterpostion != "0")
                                    {
                                        string image = imagelist[j];
                                        if (common.CreateCopyRightImage(serverpath1 + "/" + image, serverpath1 + "/" + image.Replace("photo", "watermark_photo"), serverpath1 + "/" + waterpic, qualitv, waterpostion, false))
                                        {
                                            image = image.Replace("photo", "watermark_photo");
                                            image = serverpath1 + "/" + image;
                                            string pic = common.ImageUpload_thumbnail(100, null, image, serverpath2, bigsize_thumbnail[0], bigsize_thumbnail[1], bigsize_thumbnail[2], bigsize_thumbnail[3]);
                                            str = pic.Split(',');
                                        }
                                    }
                                    else
                                    {
                                        string pic = common.ImageUpload_thumbnail(100, null, serverpath1 + "/" + imagelist[j], serverpath2, bigsize_thumbnail[0], bigsize_thumbnail[1], bigsize_thumbnail[2], bigsize_thumbnail[3]);
                                        str = pic.Split(',');
                                    }
                                    product_edit.AddImg(connStr, common.GetMaxId(connStr, "product"), str);
                                }
                            }
                            #endregion
                        }
                    }
                }
                #endregion

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string Excel(string path, ArrayList language)
        {
            ExcelClass excel = new ExcelClass();

            try
            {
                excel.CreateExceFile();

                #region 多语言名称
                for (int i = 0; i < language.Count; i++)
                {
                    string[] str = (string[])language[i];
                    excel.setValue(1, i + 1, "产品名称(" + str[2] + ")");
                    excel.setValue(1, language.Count + 7 + i, "产品描述(" + str[2] + ")");
                }
                #endregion

                excel.setValue(1, language.Count + 1, "产品型号");
                excel.setValue(1, language.Count + 2, "最小起定量");
                excel.setValue(1, language.Count + 3, "价格区间");
                excel.setValue(1, language.Count + 4, "图片");
                excel.setValue(1, language.Count + 5, "是否推荐");
                excel.setValue(1, language.Count + 6, "是否新产品");

                ((Microsoft.Office.Interop.Excel._Worksheet)excel.CurrentSheet).Name = "Table1";

                string savepath = path + "/product.xls";
                excel.SaveAs(savepath);

                return savepath;
            }
            catch (Exception)
            {
                return "";
            }
            finally
            {
                if (excel != null)
                {
                    excel.KillAllExcelApp();
                }
            }
        }
    }

    public class login
    {
        /// <summary>
        /// 检测用户是否存在
        /// </summary>
        /// <param name="connStr">数据库连接字符串</param>
        /// <param name="name">用户名</param>
        /// <param name="pwd">密码</param>
        /// <returns></returns>
        public static string Checkuser(string connStr, string name, string pwd)
        {
            try
            {
                string sql = "select ID from [user] where loginname=@loginname and password=@password";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] 
                {
                    new SqlClient.SqlParameter("@loginname",SqlDbType.VarChar),
                    new SqlClient.SqlParameter("@password",SqlDbType.VarChar)
                };
                parameters[0].Value = name;
                parameters[1].Value = pwd;

                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 更新用户的登录时间
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static bool ChangeLogintime(string connStr,string userid)
        {
            try
            {
                string sql = "update [user] set lastlogintime='" + DateTime.Now.ToString() + "' where [ID]=" + Convert.ToInt32(userid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 取回密码检查用户存
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="username"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public static string CheckEmail(string connStr, string username, string email)
        {
            try
            {
                string sql = "select password from [user] where loginname=@loginname and email=@email";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] {
                    new SqlClient.SqlParameter("@loginname",SqlDbType.VarChar),
                    new SqlClient.SqlParameter("@email",SqlDbType.VarChar)
                };
                parameters[0].Value = username;
                parameters[1].Value = email;

                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return o != null ? o.ToString() : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取得服务器的邮箱地址 邮箱主机 邮箱密码
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string GetServerEmail(string connStr)
        {
            try
            {
                string str = "";
                string sql = "select smtp_email,smtp_host,smtp_password from config";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                if (dataset != null && dataset.Tables[0].Rows.Count > 0)
                {
                    str += dataset.Tables[0].Rows[0]["smtp_email"] == null ? "" : dataset.Tables[0].Rows[0]["smtp_email"].ToString();
                    str += ",";
                    str += dataset.Tables[0].Rows[0]["smtp_host"] == null ? "" : dataset.Tables[0].Rows[0]["smtp_host"].ToString();
                    str += ",";
                    str += dataset.Tables[0].Rows[0]["smtp_password"] == null ? "" : dataset.Tables[0].Rows[0]["smtp_password"].ToString();
                }
                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取得服务器的邮箱模版
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="typeid"></param>
        /// <returns></returns>
        public static string Getmailmodel(string connStr, string typeid)
        {
            try
            {
                string sql = "select content from mail_model where typeid="+Convert.ToInt32(typeid);
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
