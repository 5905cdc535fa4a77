using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using zenvinor;

namespace talrafen
{
    /// <summary>
    /// 前台询盘
    /// </summary>
    public class inquiry
    {
        /// <summary>
        /// 取询盘产品信息,每项格式: 产品ID^名称^小图^型号
        /// </summary>
        public static ArrayList Getproductinf(string connStr, string languageid, string productids)
        {
            ArrayList list = new ArrayList();
            try
            {
                string ids = "";
                foreach (string s in productids.Split(','))
                {
                    int id;
                    if (int.TryParse(s, out id)) ids += (ids == "" ? "" : ",") + id;
                }
                if (ids == "") return list;
                string sql = "select a.[ID],b.name,a.type from product as a join product_desc as b on a.[ID]=b.productid where b.languageid=" + Convert.ToInt32(languageid) + " and a.[ID] in (" + ids + ")";
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                for (int i = 0; ds != null && i < ds.Tables[0].Rows.Count; i++)
                {
                    string pid = ds.Tables[0].Rows[i]["ID"].ToString();
                    object image = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), "select smallimage from product_image where productid=" + pid);
                    list.Add(pid + "^" + ds.Tables[0].Rows[i]["name"].ToString() + "^" + (image == null || image.ToString() == "" ? "upload/photo/nopic.gif" : image.ToString()) + "^" + ds.Tables[0].Rows[i]["type"].ToString());
                }
                return list;
            }
            catch (Exception)
            {
                return list;
            }
        }

        /// <summary>
        /// 取该语言自动转发询盘的联系人邮箱
        /// </summary>
        public static string Getlinkmanmail(string connStr, string languageid)
        {
            try
            {
                string sql = "select email from linkman where languageid=" + Convert.ToInt32(languageid) + " and autotranspond=1 order by ordernumber desc";
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 取产品名称
        /// </summary>
        public static string Productname(string connStr, string languageid, string productid)
        {
            try
            {
                string sql = "select name from product_desc where productid=" + Convert.ToInt32(productid) + " and languageid=" + Convert.ToInt32(languageid);
                object o = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), sql);
                return o == null ? "" : o.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 添加询盘: 主题,内容,公司,姓名,性别,邮箱,电话,传真,国家ID,地址,网址,IP
        /// </summary>
        public static bool Insertinquiry(string connStr, string[] items)
        {
            try
            {
                string[] fields = { "theme", "content", "company", "name", "sex", "email", "phone", "fox", "countryid", "address", "website", "ipaddress" };
                SqlParameter[] param = new SqlParameter[13];
                for (int i = 0; i < 12; i++)
                {
                    bool isint = fields[i] == "sex" || fields[i] == "countryid";
                    param[i] = new SqlParameter("@" + fields[i], isint ? SqlDbType.Int : SqlDbType.VarChar);
                    param[i].Value = isint ? (object)(items[i] == "" ? 0 : Convert.ToInt32(items[i])) : items[i];
                }
                //只存日期,后台首页按日期统计今日询盘
                param[12] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[12].Value = DateTime.Now.Date;
                string sql = "insert into consult (" + string.Join(",", fields) + ",state,updatatime) values (@" + string.Join(",@", fields) + ",0,@updatatime)";
                return sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加询盘产品
        /// </summary>
        public static bool Insertinquiryproduct(string connStr, string productid, string inquiryid, string number)
        {
            try
            {
                string sql = "insert into consult_product (inquiryid,productid,number) values (" + Convert.ToInt32(inquiryid) + "," + Convert.ToInt32(productid) + "," + (number == "" ? 0 : Convert.ToInt32(number)) + ")";
                return sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
