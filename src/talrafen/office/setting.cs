/*
 * Reads and writes the site-wide settings kept in the config table. Getsetting returns the whole
 * table. Updatesetting maps a positional items array onto 22 columns and stamps updatatime.
 * Callers must therefore fill items in exactly the index order that the parameter bindings expect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{

    /// <summary>
    /// config 的摘要说明
    /// </summary>
    public class setting
    {
        //获取设置
        public static DataTable Getsetting(string connStr)
        {
            try
            {
                string sqlstr = "select * from config";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlstr);
                if (ds != null)
                {
                    return ds.Tables[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes null, the same result a null DataSet gives.
                return null;
            }
        }
        //更改设置
        public static bool Updatesetting(string connStr, string[] items)
        {
            try
            {
                // The statement has no WHERE clause, so every row in config receives the same
                // values. It returns true whenever at least one row exists.
                string sqlstr = "update config set website=@website,fea_productnum=@fea_productnum,new_productnum=@new_productnum,other_productnum=@other_productnum,viewstyle=@viewstyle,watermark_pic=@watermark_pic,watermark_location=@watermark_location,transparency=@transparency,flow_code=@flow_code,serialnumber=@serialnumber,companyname=@companyname,version=@version,enable_gzip=@enable_gzip,cache_time=@cache_time,smtp_host=@smtp_host,smtp_user_name=@smtp_user_name,smtp_email=@smtp_email,smtp_password=@smtp_password,updatatime=@updatatime,bigimg_height=@bigimg_height,bigimg_width=@bigimg_width,smallimg_height=@smallimg_height,smallimg_width=@smallimg_width";
                // There are 23 parameters: 22 come from items and one is the timestamp. Indices up
                // to 21 are read, so an array with fewer than 22 entries throws and the method
                // returns false.
                SqlParameter[] sqlParameter = new SqlParameter[23];
                sqlParameter[0] = new SqlParameter("@website", SqlDbType.VarChar);
                sqlParameter[0].Value = items[0];
                sqlParameter[1] = new SqlParameter("@fea_productnum", SqlDbType.Int);
                // Blank numeric fields are stored as 0. Non-numeric text throws in Convert.ToInt32
                // and aborts the whole update.
                sqlParameter[1].Value = (items[1] == "" ? 0 : Convert.ToInt32(items[1]));
                sqlParameter[2] = new SqlParameter("@new_productnum", SqlDbType.Int);
                sqlParameter[2].Value = (items[2] == "" ? 0 : Convert.ToInt32(items[2]));
                sqlParameter[3] = new SqlParameter("@other_productnum", SqlDbType.Int);
                sqlParameter[3].Value = (items[3] == "" ? 0 : Convert.ToInt32(items[3]));
                sqlParameter[4] = new SqlParameter("@viewstyle", SqlDbType.Int);
                sqlParameter[4].Value = (items[4] == "" ? 0 : Convert.ToInt32(items[4]));
                sqlParameter[5] = new SqlParameter("@watermark_pic", SqlDbType.VarChar);
                sqlParameter[5].Value = items[5];
                sqlParameter[6] = new SqlParameter("@watermark_location", SqlDbType.Int);
                sqlParameter[6].Value = (items[6] == "" ? 0 : Convert.ToInt32(items[6]));
                sqlParameter[7] = new SqlParameter("@transparency", SqlDbType.Int);
                sqlParameter[7].Value = (items[7] == "" ? 0 : Convert.ToInt32(items[7]));
                sqlParameter[8] = new SqlParameter("@flow_code", SqlDbType.Text);
                sqlParameter[8].Value = items[8];
                sqlParameter[9] = new SqlParameter("@serialnumber", SqlDbType.VarChar);
                sqlParameter[9].Value = items[9];
                sqlParameter[10] = new SqlParameter("@companyname", SqlDbType.VarChar);
                sqlParameter[10].Value = items[10];
                sqlParameter[11] = new SqlParameter("@version", SqlDbType.VarChar);
                sqlParameter[11].Value = items[11];
                sqlParameter[12] = new SqlParameter("@enable_gzip", SqlDbType.Bit);
                // Only the exact string "1" enables gzip. Any other value, including "true",
                // stores false.
                sqlParameter[12].Value = (items[12] == "1" ? true : false);
                sqlParameter[13] = new SqlParameter("@cache_time", SqlDbType.Int);
                sqlParameter[13].Value = (items[13] == "" ? 0 : Convert.ToInt32(items[13]));
                sqlParameter[14] = new SqlParameter("@smtp_host", SqlDbType.VarChar);
                sqlParameter[14].Value = items[14];
                sqlParameter[15] = new SqlParameter("@smtp_user_name", SqlDbType.VarChar);
                sqlParameter[15].Value = items[15];
                sqlParameter[16] = new SqlParameter("@smtp_email", SqlDbType.VarChar);
                sqlParameter[16].Value = items[16];
                sqlParameter[17] = new SqlParameter("@smtp_password", SqlDbType.VarChar);
                sqlParameter[17].Value = items[17];
                sqlParameter[18] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                sqlParameter[18].Value = System.DateTime.Now;
                sqlParameter[19] = new SqlParameter("@bigimg_height", SqlDbType.VarChar);
                // Items 18 to 21 are bound in reverse order: 21 is bigimg_height, 20 is
                // bigimg_width, 19 is smallimg_height and 18 is smallimg_width. They are stored as
                // text without numeric conversion.
                sqlParameter[19].Value = items[21];
                sqlParameter[20] = new SqlParameter("@bigimg_width", SqlDbType.VarChar);
                sqlParameter[20].Value = items[20];
                sqlParameter[21] = new SqlParameter("@smallimg_height", SqlDbType.VarChar);
                sqlParameter[21].Value = items[19];
                sqlParameter[22] = new SqlParameter("@smallimg_width", SqlDbType.VarChar);
                sqlParameter[22].Value = items[18];

                int i = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlstr, sqlParameter);
                // The update reports success only if at least one config row was changed.
                return i > 0 ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
