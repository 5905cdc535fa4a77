/*
 * Moves product data between the database and an Excel workbook laid out by language count.
 * Importproduct reads sheet Table1 through the Jet OLE DB provider. For each row it inserts a
 * product, one description per language, and one image record per listed picture, adding an
 * optional watermark and thumbnails. Excel writes the matching header row and saves it as
 * product.xls. With n languages, zero-based columns 0..n-1 hold names, n the model, n+1 the
 * minimum order, n+2 the price range, n+3 images, n+4 recommend, n+5 new, and n+6 onward the
 * descriptions. For example, with n=2 the descriptions sit in columns 8 and 9.
 */
using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;
using OleDb = System.Data.OleDb;

namespace talrafen.office
{
    public class product_import
    {
        /// <summary>
        /// Returns true when every row has been processed and false on any exception. Rows inserted
        /// before a failure remain in the database.
        /// </summary>
        public static bool Importproduct(string connStr, string path, string categoryid, string serverpath1, string serverpath2, ArrayList language)
        {
            try
            {
                // Jet 4.0 with "Excel 8.0" reads .xls workbooks, and by default it treats the
                // first row as headers, so data starts on the row below the headers Excel writes.
                string connectstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path + ";Extended Properties=Excel 8.0;";
                OleDb.OleDbConnection myConn = new OleDb.OleDbConnection(connectstr);
                myConn.Open();

                string sql = "";
                OleDb.OleDbDataAdapter da = null;
                DataSet ds = null;

                sql = "select * from [Table1$]";
                // The adapter receives the connection string rather than myConn, so it opens and
                // closes its own connection; myConn is not used for the read.
                da = new OleDb.OleDbDataAdapter(sql, connectstr);
                ds = new DataSet();
                da.Fill(ds, "table1");

                myConn.Close();

                #region 导入数据库
                if (ds != null)
                {
                    // Description order numbers continue from the value Getordernumber returns, or
                    // from 1 when it returns "". With "40", the descriptions get 41, 42, and so
                    // on, because the counter is incremented before each use.
                    string maxordernumber = common.Getordernumber(connStr, "product_desc");
                    int ordernumber = maxordernumber == "" ? 1 : Convert.ToInt32(maxordernumber);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The language check runs for every row. With a null or empty language
                        // list no row is imported, yet the method still returns true.
                        if (language != null && language.Count > 0)
                        {
                            #region 添加产品
                            string[] productinf = new string[5];
                            productinf[0] = categoryid;
                            productinf[1] = ds.Tables[0].Rows[i][language.Count] == null ? "" : ds.Tables[0].Rows[i][language.Count].ToString();

                            string recommend = ds.Tables[0].Rows[i][language.Count + 4] == null ? "" : ds.Tables[0].Rows[i][language.Count + 4].ToString();
                            string isnew = ds.Tables[0].Rows[i][language.Count + 5] == null ? "" : ds.Tables[0].Rows[i][language.Count + 5].ToString();
                            // Recommend "1" plus new "1" gives "1,2"; new alone gives "2"; neither
                            // gives "". Any value other than "1" counts as no.
                            string type = "";
                            if (recommend == "1") { type += "1"; }
                            if (isnew == "1") { type += type == "" ? "2" : ",2"; }
                            productinf[2] = type;

                            productinf[3] = ds.Tables[0].Rows[i][language.Count + 1] == null ? "" : ds.Tables[0].Rows[i][language.Count + 1].ToString();
                            productinf[4] = ds.Tables[0].Rows[i][language.Count + 2] == null ? "" : ds.Tables[0].Rows[i][language.Count + 2].ToString();
                            // The fields are passed in this order: category, model, type, minimum
                            // order, price range.
                            product_edit.Insertproduct(connStr, productinf);
                            #endregion

                            #region 添加多语言
                            for (int j = 0; j < language.Count; j++)
                            {
                                // Element 0 of each language entry is passed to Insertproduct_desc
                                // as the language, and element 2 labels the columns written by
                                // Excel.
                                string[] inf = (string[])language[j];
                                string[] str = new string[7];
                                // str holds name, an empty field, the order number, the
                                // description, and three further empty fields.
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
                            // Picture paths in the cell are separated by '|'. Empty segments, such
                            // as the one from an empty cell, are skipped below.
                            string[] imagelist = images.Split('|');

                            // The settings string is split on ','. Parts 0-3 are thumbnail sizes,
                            // 4 is the watermark position, 5 the transparency, and 6 the watermark
                            // picture. A non-empty string with fewer than seven parts throws, and
                            // the catch turns that into false.
                            string watermarkinf = common.Getwatermarkinf(connStr);
                            string[] setting_thumbnail = watermarkinf.Split(',');
                            int[] bigsize_thumbnail = new int[4];//默认的大图的比例
                            float transparency;
                            string position;
                            string waterpic;
                            // With no settings at all, sizes default to 100, transparency to 50,
                            // and position to "0", which means no watermark.
                            if (watermarkinf == "")
                            {
                                bigsize_thumbnail[0] = 100;
                                bigsize_thumbnail[1] = 100;
                                bigsize_thumbnail[2] = 100;
                                bigsize_thumbnail[3] = 100;
                                transparency = 50f;
                                position = "0";
                                waterpic = "";
                            }
                            else
                            {
                                bigsize_thumbnail[0] = setting_thumbnail[0] == "" ? 100 : Convert.ToInt32(setting_thumbnail[0]);
                                bigsize_thumbnail[1] = setting_thumbnail[1] == "" ? 100 : Convert.ToInt32(setting_thumbnail[1]);
                                bigsize_thumbnail[2] = setting_thumbnail[2] == "" ? 100 : Convert.ToInt32(setting_thumbnail[2]);
                                bigsize_thumbnail[3] = setting_thumbnail[3] == "" ? 100 : Convert.ToInt32(setting_thumbnail[3]);
                                transparency = setting_thumbnail[5] == "" ? 50f : Convert.ToSingle(setting_thumbnail[5]);
                                position = setting_thumbnail[4];
                                waterpic = setting_thumbnail[6];
                            }

                            for (int j = 0; j < imagelist.Length; j++)
                            {
                                string[] str = null;

                                if (imagelist[j] != "")
                                {
                                    // A position of "" or "0" means the picture is thumbnailed
                                    // without a watermark.
                                    if (position != "" && position != "0")
                                    {
                                        string image = imagelist[j];
                                        // The watermarked copy's path replaces every "photo" in
                                        // the relative path with "watermark_photo". For example,
                                        // "upload/photo/a.jpg" becomes
                                        // "upload/watermark_photo/a.jpg".
                                        if (common.CreateCopyRightImage(serverpath1 + "/" + image, serverpath1 + "/" + image.Replace("photo", "watermark_photo"), serverpath1 + "/" + waterpic, transparency, position, false))
                                        {
                                            image = image.Replace("photo", "watermark_photo");
                                            image = serverpath1 + "/" + image;
                                            string pic = common.ImageUpload_thumbnail(100, null, image, serverpath2, bigsize_thumbnail[0], bigsize_thumbnail[1], bigsize_thumbnail[2], bigsize_thumbnail[3]);
                                            // The thumbnail result is split on ',' into the image
                                            // fields AddImg stores. If CreateCopyRightImage
                                            // returns false, str stays null and is passed to
                                            // AddImg as it is.
                                            str = pic.Split(',');
                                        }
                                    }
                                    else
                                    {
                                        string pic = common.ImageUpload_thumbnail(100, null, serverpath1 + "/" + imagelist[j], serverpath2, bigsize_thumbnail[0], bigsize_thumbnail[1], bigsize_thumbnail[2], bigsize_thumbnail[3]);
                                        str = pic.Split(',');
                                    }
                                    // The image is tied to the product through common.GetMaxId on
                                    // the product table, not through an ID returned by
                                    // Insertproduct.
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
            // Returns the saved path, or "" on failure. The finally block calls KillAllExcelApp
            // whether or not the save succeeded.
            ExcelClass excel = new ExcelClass();

            try
            {
                excel.CreateExceFile();

                #region 多语言名称
                for (int i = 0; i < language.Count; i++)
                {
                    string[] str = (string[])language[i];
                    // Headers go in row 1. Names fill columns 1..n, and descriptions fill n+7
                    // onward; with n=2 those are 1-2 and 9-10, which are zero-based columns 0-1
                    // and 8-9 for Importproduct.
                    excel.setValue(1, i + 1, "产品名称(" + str[2] + ")");
                    excel.setValue(1, language.Count + 7 + i, "产品描述(" + str[2] + ")");
                }
                #endregion

                // These six headers label model, minimum order, price range, pictures, recommend
                // and new, matching the columns Importproduct reads.
                excel.setValue(1, language.Count + 1, "产品型号");
                excel.setValue(1, language.Count + 2, "最小起定量");
                excel.setValue(1, language.Count + 3, "价格区间");
                excel.setValue(1, language.Count + 4, "图片");
                excel.setValue(1, language.Count + 5, "是否推荐");
                excel.setValue(1, language.Count + 6, "是否新产品");

                ((Microsoft.Office.Interop.Excel._Worksheet)excel.CurrentSheet).Name = "Table1";

                // The file name is fixed, so every export uses the same name under path.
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
}
