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
}
