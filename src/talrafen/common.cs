using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Net;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using zenvinor;

namespace talrafen
{
    /// <summary>
    /// 公共方法类
    /// </summary>
    public static class common
    {
        /// <summary>
        /// 执行查询,返回第一列的值,以逗号分隔
        /// </summary>
        public static string GetIds(string connStr, string sql)
        {
            try
            {
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                return ds == null ? "" : Joinids(ds, ds.Tables[0].Columns[0].ColumnName);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 分页查询,返回指定列的值,以逗号分隔 (page 从0开始)
        /// </summary>
        public static string GetPagedIds(string connStr, string sql, string column, int size, int page)
        {
            try
            {
                DataSet ds = sqlcomm.Pageing(sqlconn.Sqlconnect(connStr), sql, size, page);
                return ds == null ? "" : Joinids(ds, column);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 把结果集某列的非空值以逗号连接
        /// </summary>
        private static string Joinids(DataSet ds, string column)
        {
            string ids = "";
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string id = ds.Tables[0].Rows[i][column].ToString();
                if (id != "") ids += (ids == "" ? "" : ",") + id;
            }
            return ids;
        }

        /// <summary>
        /// 取表中最大的ID,表为空时返回空
        /// </summary>
        public static string GetMaxId(string connStr, string table)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select max([ID]) from " + table);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取表中最大的排序值,表为空时返回空
        /// </summary>
        public static string Getordernumber(string connStr, string table)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select max(ordernumber) from " + table);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 检查字段值是否与其他记录重复,重复返回true
        /// </summary>
        public static bool Checkrepeat(string connStr, string table, string field, string value, string exceptid, string idfield)
        {
            try
            {
                string sql = "select count(*) from " + table + " where " + field + "=@value and " + idfield + "<>" + Convert.ToInt32(exceptid);
                SqlParameter[] param = { new SqlParameter("@value", SqlDbType.VarChar) };
                param[0].Value = value;
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql, param);
                return o != null && Convert.ToInt32(o) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 取关键字和描述标记,格式: keywordsmark^descriptionmark
        /// </summary>
        public static string Getmark(string connStr, string table, string where)
        {
            try
            {
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), "select keywordsmark,descriptionmark from " + table + " where " + where);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    return ds.Tables[0].Rows[0]["keywordsmark"].ToString() + "^" + ds.Tables[0].Rows[0]["descriptionmark"].ToString();
                }
                return "^";
            }
            catch (Exception)
            {
                return "^";
            }
        }

        /// <summary>
        /// 取网站地址,以"/"结尾;未设置时取当前请求的网站根地址
        /// </summary>
        public static string Geturl(string connStr)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select top 1 website from config");
                string url = o == null ? "" : o.ToString().Trim();
                if (url == "" && HttpContext.Current != null)
                {
                    url = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) + HttpContext.Current.Request.ApplicationPath;
                }
                if (url == "") return "";
                return (url.Contains("://") ? "" : "http://") + url.TrimEnd('/') + "/";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取水印设置: 大图宽,大图高,小图宽,小图高,水印位置,透明度,水印图片
        /// </summary>
        public static string Getwatermarkinf(string connStr)
        {
            try
            {
                string sql = "select top 1 bigimg_width,bigimg_height,smallimg_width,smallimg_height,watermark_location,transparency,watermark_pic from config";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds == null || ds.Tables[0].Rows.Count == 0) return "";
                return string.Join(",", Array.ConvertAll(ds.Tables[0].Rows[0].ItemArray, o => o.ToString()));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 从模板的 config.xml 中读取皮肤路径 (theme_skin 元素)
        /// </summary>
        /// <returns>当模板路径为空时返回空</returns>
        public static string GetSkinDir(string path)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                return doc.GetElementsByTagName("theme_skin")[0].InnerText.Trim().Trim('/');
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 检查用户是否有该权限
        /// </summary>
        public static bool CheckPower(string connStr, string power, string userid)
        {
            try
            {
                int id;
                if (!int.TryParse(userid, out id)) return false;
                string sql = "select count(*) from user_power where userid=" + id + " and [power]=@power";
                SqlParameter[] param = { new SqlParameter("@power", SqlDbType.VarChar) };
                param[0].Value = power;
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql, param);
                return o != null && Convert.ToInt32(o) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 取所有语言,默认语言在前: string[] {ID, 目录, 语言名称, 图片}
        /// </summary>
        public static ArrayList GetLanguage(string connStr)
        {
            ArrayList list = new ArrayList();
            try
            {
                string sql = "select [ID],directory,language_name,[image] from language order by [default] desc,ordernumber desc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                for (int i = 0; ds != null && i < ds.Tables[0].Rows.Count; i++)
                {
                    list.Add(Array.ConvertAll(ds.Tables[0].Rows[i].ItemArray, o => o.ToString()));
                }
                return list;
            }
            catch (Exception)
            {
                return list;
            }
        }

        /// <summary>
        /// 语言下拉列表的 option
        /// </summary>
        public static string LanguageList(string connStr, string checkid)
        {
            try
            {
                string html = "";
                ArrayList list = GetLanguage(connStr);
                for (int i = 0; i < list.Count; i++)
                {
                    string[] str = (string[])list[i];
                    html += Option(str[0], str[2], checkid);
                }
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取语言的国旗图片地址 (后台页面的相对地址)
        /// </summary>
        public static string GetLanguagePng(string connStr, string languageid)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select [image] from language where [ID]=" + Convert.ToInt32(languageid));
                return "images/flag/" + (o == null || o.ToString() == "" ? "country.png" : o.ToString());
            }
            catch (Exception)
            {
                return "images/flag/country.png";
            }
        }

        /// <summary>
        /// 按语言目录取语言ID
        /// </summary>
        public static string GetLanguageId(string connStr, string language)
        {
            try
            {
                SqlParameter[] param = { new SqlParameter("@directory", SqlDbType.VarChar) };
                param[0].Value = language;
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select [ID] from language where directory=@directory", param);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取语言目录
        /// </summary>
        public static string GetLnaguageDir(string connStr, string languageid)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select directory from language where [ID]=" + Convert.ToInt32(languageid));
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 是否为默认语言
        /// </summary>
        public static bool Checkdefultlanguage(string connStr, string languageid)
        {
            try
            {
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select [default] from language where [ID]=" + Convert.ToInt32(languageid));
                return o != null && Convert.ToBoolean(o);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 产品分类下拉列表的 option (树形,不含根类)
        /// </summary>
        public static string CategoryList(string connStr, string languageid, string checkid, string parentid, int level, string exid)
        {
            try
            {
                string sql = "select a.[ID],b.name from category as a join category_desc as b on a.[ID]=b.categoryid where b.languageid=" + Convert.ToInt32(languageid) + " and a.parentid={0} order by b.ordernumber desc";
                return Optionlist(connStr, sql, checkid, parentid, level, exid);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 栏目下拉列表的 option (第一项为 title,值为0;其后为栏目树)
        /// </summary>
        public static string Getcolumnlist(string connStr, string checkid, string languageid, string title, string parentid)
        {
            try
            {
                string sql = "select a.[ID],b.name from columncategory as a join columncategory_desc as b on a.[ID]=b.columncategoryid where b.languageid=" + Convert.ToInt32(languageid) + " and a.parentid={0} order by b.ordernumber asc";
                return Option("0", title, checkid) + Optionlist(connStr, sql, checkid, parentid, 1, "-1");
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 信息所属栏目的 option: 该栏目及其子栏目 (columnid 为0时为所有一级栏目)
        /// </summary>
        public static string Getcolumncategory(string connStr, string languageid, string checkid, string columnid)
        {
            try
            {
                string html = "";
                int id = Convert.ToInt32(columnid);
                string sql = "select a.[ID],b.name from columncategory as a join columncategory_desc as b on a.[ID]=b.columncategoryid where b.languageid=" + Convert.ToInt32(languageid) + " and (a.[ID]=" + id + " or a.parentid=" + id + ") order by a.parentid,b.ordernumber asc";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                for (int i = 0; ds != null && i < ds.Tables[0].Rows.Count; i++)
                {
                    html += Option(ds.Tables[0].Rows[i][0].ToString(), ds.Tables[0].Rows[i][1].ToString(), checkid);
                }
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 树形 option: sql 的 {0} 为父ID,返回 ID,名称 两列;不含 exid 及其子项
        /// </summary>
        private static string Optionlist(string connStr, string sql, string checkid, string parentid, int level, string exid)
        {
            string html = "";
            DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), string.Format(sql, Convert.ToInt32(parentid)));
            for (int i = 0; ds != null && i < ds.Tables[0].Rows.Count; i++)
            {
                string id = ds.Tables[0].Rows[i][0].ToString();
                if (id == exid) continue;
                string indent = level > 1 ? new String(' ', level - 1).Replace(" ", "\u00A0\u00A0") + "├ " : "";
                html += Option(id, indent + ds.Tables[0].Rows[i][1].ToString(), checkid);
                html += Optionlist(connStr, sql, checkid, id, level + 1, exid);
            }
            return html;
        }

        /// <summary>
        /// 一个 option,值等于 checkid 时选中;文字经 HTML 编码
        /// </summary>
        private static string Option(string value, string text, string checkid)
        {
            return "<option value='" + value + "'" + (value == checkid ? " selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(text) + "</option>";
        }

        /// <summary>
        /// 按标识符(flag)取栏目ID
        /// </summary>
        public static string Getcolumnidbyflag(string connStr, string flag)
        {
            try
            {
                SqlParameter[] param = { new SqlParameter("@flag", SqlDbType.VarChar) };
                param[0].Value = flag;
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select [ID] from columncategory where flag=@flag", param);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 页码下拉列表的 option
        /// </summary>
        public static string PageSelectList(string pagecount, string pageindex)
        {
            try
            {
                string html = "";
                for (int i = 1; i <= Convert.ToInt32(pagecount); i++)
                {
                    html += Option(i.ToString(), i.ToString(), pageindex);
                }
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 国家下拉列表的 option
        /// </summary>
        public static string GetCountryList(string connStr)
        {
            try
            {
                string html = "";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), "select [ID],[name] from country order by [name]");
                for (int i = 0; ds != null && i < ds.Tables[0].Rows.Count; i++)
                {
                    html += "<option value='" + ds.Tables[0].Rows[i][0].ToString() + "'>" + WebUtility.HtmlEncode(ds.Tables[0].Rows[i][1].ToString()) + "</option>";
                }
                return html;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 全角转半角
        /// </summary>
        public static string ToDBC(string input)
        {
            if (input == null) return "";
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288) c[i] = (char)32;
                else if (c[i] > 65280 && c[i] < 65375) c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 允许上传的文件类型 (按扩展名): 图片, Flash, 文档, 压缩包;aspx 等服务器会执行的类型不在其中
        /// </summary>
        public static bool CheckUploadType(string filename)
        {
            string ext = Path.GetExtension(filename ?? "").ToLower();
            return Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp", ".swf", ".flv", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".pdf", ".txt", ".rar", ".zip" }, ext) >= 0;
        }

        /// <summary>
        /// 上传图片,原样保存到网站根目录的 upload/photo/ 下;不允许的类型 (CheckUploadType) 不保存
        /// </summary>
        /// <param name="serverpath">后台目录的物理路径 (网站根目录的子目录)</param>
        /// <returns>相对网站根目录的路径,失败返回空</returns>
        public static string ImageUpload(int length, Stream stream, string filename, string serverpath)
        {
            try
            {
                string ext = Path.GetExtension(filename).ToLower();
                if (stream == null || length <= 0 || !CheckUploadType(filename)) return "";
                string name = "upload/photo/" + DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 8) + ext;
                string path = Path.Combine(Path.GetDirectoryName(serverpath.TrimEnd('/')), name);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream fs = File.Create(path))
                {
                    stream.CopyTo(fs);
                }
                return name;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 生成小图和大图 (按比例缩放),保存到网站根目录的 upload/photo/ 下
        /// </summary>
        /// <param name="stream">图片流;为null时 filename 为图片的物理路径</param>
        /// <returns>"小图路径,大图路径",失败返回空</returns>
        public static string ImageUpload_thumbnail(int length, Stream stream, string filename, string serverpath, int bigwidth, int bigheight, int smallwidth, int smallheight)
        {
            try
            {
                string root = Path.GetDirectoryName(serverpath.TrimEnd('/'));
                string name = "upload/photo/" + DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 8);
                Directory.CreateDirectory(Path.Combine(root, "upload/photo"));
                using (Image img = stream != null ? Image.FromStream(stream) : Image.FromFile(filename))
                {
                    Thumbnail(img, smallwidth, smallheight, Path.Combine(root, name + "_s.jpg"));
                    Thumbnail(img, bigwidth, bigheight, Path.Combine(root, name + "_b.jpg"));
                }
                return name + "_s.jpg," + name + "_b.jpg";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 按比例缩小到 width*height 以内,保存为 jpg
        /// </summary>
        private static void Thumbnail(Image img, int width, int height, string path)
        {
            double scale = Math.Min(1.0, Math.Min((double)width / img.Width, (double)height / img.Height));
            using (Bitmap bmp = new Bitmap(Math.Max(1, (int)(img.Width * scale)), Math.Max(1, (int)(img.Height * scale))))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(img, 0, 0, bmp.Width, bmp.Height);
                }
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// 给图片加水印图片
        /// </summary>
        /// <param name="transparency">水印透明度 0-100</param>
        /// <param name="position">水印位置: 1左上 2右上 3居中 4左下 5右下</param>
        /// <param name="delete">是否删除原图</param>
        public static bool CreateCopyRightImage(string sourcepath, string savepath, string waterpath, float transparency, string position, bool delete)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(savepath));
                using (Image img = Image.FromFile(sourcepath))
                using (Bitmap bmp = new Bitmap(img.Width, img.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.DrawImage(img, 0, 0, img.Width, img.Height);
                        //没有水印图片时只复制原图
                        if (File.Exists(waterpath))
                        {
                            using (Image water = Image.FromFile(waterpath))
                            {
                                ColorMatrix matrix = new ColorMatrix();
                                matrix.Matrix33 = transparency / 100f;
                                ImageAttributes attr = new ImageAttributes();
                                attr.SetColorMatrix(matrix);
                                int x = position == "1" || position == "4" ? 0 : position == "3" ? (img.Width - water.Width) / 2 : img.Width - water.Width;
                                int y = position == "1" || position == "2" ? 0 : position == "3" ? (img.Height - water.Height) / 2 : img.Height - water.Height;
                                g.DrawImage(water, new Rectangle(x, y, water.Width, water.Height), 0, 0, water.Width, water.Height, GraphicsUnit.Pixel, attr);
                                attr.Dispose();
                            }
                        }
                    }
                    bmp.Save(savepath, img.RawFormat);
                }
                if (delete) File.Delete(sourcepath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
