using System;
using System.Collections;
using System.Data;
using SqlClient = System.Data.SqlClient;

namespace talrafen.office
{
    public class database_optimize
    {
        /// <summary>
        /// 得到所有的数据库表
        /// </summary>
        /// <returns></returns>
        public static string Getdatatable(string connStr)
        {
            try
            {
                string str = "";
                string sql = "SELECT Name FROM SysObjects Where XType='U' ORDER BY Name";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr),sql);
                
                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string tablename = dataset.Tables[0].Rows[i]["Name"] == null ? "" : dataset.Tables[0].Rows[i]["Name"].ToString();
                        str+="<option value='"+tablename+"' selected='selected'>"+tablename+"</option>";
                    }
                }

                return str;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

    public class change_password
    {
        /// <summary>
        /// 更改用户密码
        /// </summary>
        /// <param name="user_id">用户的id</param>
        /// <param name="password">新密码</param>
        /// <param name="oldpassword">旧密码</param>
        /// <returns></returns>
        public static bool Updatepassword(string connStr,string user_id,string password,string oldpassword)
        {
            try
            {
                string sql = "select * from [user] where [ID]=@ID and password=@password";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] {
                new SqlClient.SqlParameter("@ID",SqlDbType.Int),
                new SqlClient.SqlParameter("@password",SqlDbType.VarChar)
                };

                parameters[0].Value = user_id == "" ? -1 : Convert.ToInt32(user_id);
                parameters[1].Value = oldpassword;
                
                object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), sql,parameters);
                if (o == null)
                {
                    return false;
                }

                sql = "update [user] set password=@password where [ID]=@ID";
                SqlClient.SqlParameter[] parameters2 = new SqlClient.SqlParameter[] {
                    new SqlClient.SqlParameter("@password",SqlDbType.VarChar),
                    new SqlClient.SqlParameter("@ID",SqlDbType.Int)
                };

                parameters2[0].Value = password;
                parameters2[1].Value = user_id == null ? -1 : Convert.ToInt32(user_id);

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters2);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class category
    {
        /// <summary>
        /// 后台栏目列表
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="languageid"></param>
        /// <param name="parentid"></param>
        /// <returns></returns>
        public static ArrayList Categorylist(string connStr, string languageid, string parentid)
        {
            try
            {
                ArrayList arrlist = new ArrayList();

                #region 执行get
                string sql = "select * from category as a join category_desc as b on a.[ID]=b.categoryid where a.parentid=" + Convert.ToInt32(parentid) + " and b.languageid=" + Convert.ToInt32(languageid) + " order by b.ordernumber desc";
                DataSet dataset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                #endregion

                if (dataset != null)
                {
                    for (int i = 0; i < dataset.Tables[0].Rows.Count; i++)
                    {
                        string[] str = new string[6];
                        str[0] = dataset.Tables[0].Rows[i]["categoryid"] == null ? "-1" : dataset.Tables[0].Rows[i]["categoryid"].ToString();
                        str[1] = dataset.Tables[0].Rows[i]["ordernumber"] == null ? "" : dataset.Tables[0].Rows[i]["ordernumber"].ToString();
                        str[2] = dataset.Tables[0].Rows[i]["picture"] == null ? "" : dataset.Tables[0].Rows[i]["picture"].ToString();
                        str[3] = dataset.Tables[0].Rows[i]["name"] == null ? "" : dataset.Tables[0].Rows[i]["name"].ToString();
                        str[4] = dataset.Tables[0].Rows[i]["state"] == null ? "" : dataset.Tables[0].Rows[i]["state"].ToString();
                        
                        object o = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), "select top 1 [ID] from category where parentid=" + Convert.ToInt32(str[0]));
                        str[5] = o != null ? "1" : "0";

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

        public static bool Deletecategory(string connStr, string categoryid)
        {
            try
            {
                #region 获取它的id
                string sql = "select ID from product where categoryid=" + Convert.ToInt32(categoryid);
                string categoryids = common.GetIds(connStr, sql);
                #endregion

                #region 删除当前类别信息
                sql = "delete from category_desc where categoryid=" + Convert.ToInt32(categoryid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                sql = "delete from category where [ID]=" + Convert.ToInt32(categoryid);
                int j = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                #endregion

                #region 删除二级类的信息
                sql = "select ID from category where parentid=" + Convert.ToInt32(categoryid);
                string categoryids1 = common.GetIds(connStr, sql);

                if (categoryids1 != "")
                {
                    sql = "delete from category_desc where categoryid in (" + categoryids1 + ")";
                    int k = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);

                    sql = "delete from category where [ID] in (" + categoryids1 + ")";
                    int p = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                }
                #endregion

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updatecategorystate(string connStr, string categoryid, string state)
        {
            try
            {
                string sql = "update category set state=" + Convert.ToInt32(state) + " where [ID]=" + Convert.ToInt32(categoryid);
                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updatecategoryorder(string connStr, string categoryid, string ordernumber)
        {
            try
            {
                string sql = "update category_desc set ordernumber=@ordernumber where categoryid=@categoryid";
                SqlClient.SqlParameter[] parameters = new SqlClient.SqlParameter[] 
                {
                    new SqlClient.SqlParameter("@ordernumber",SqlDbType.Int),
                    new SqlClient.SqlParameter("@categoryid",SqlDbType.Int)
                };

                parameters[0].Value = ordernumber == "" ? 99 : Convert.ToInt32(ordernumber);
                parameters[1].Value = categoryid == "" ? -1 : Convert.ToInt32(categoryid);

                int i = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), sql, parameters);
                return i > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
