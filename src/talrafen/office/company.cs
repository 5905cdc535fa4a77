/*
 * Reads and writes company data kept in two tables: a company table and a company_desc table
 * holding one set of text per language. Getcompanyinformation returns both as a two-element table
 * array. The two update methods bind item arrays to parameterized statements and stamp updatatime
 * with the server's current local time. Each call opens its own connection through
 * zenvinor.sqlconn and turns any exception into null or false.
 */
using System;
using System.Data;

using System.Data.SqlClient;




namespace talrafen.office
{
    /// <summary>
    /// 公司更新
    /// </summary>
    public class company
    {

        /// <summary>
        /// 获取公司信息
        /// </summary>
        public static DataTable[] Getcompanyinformation(string connStr, string languageid)
        {
            try
            {
                string commandstr = "select * from company";
                DataSet companyset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                commandstr = "select * from company_desc where languageid=" + Convert.ToInt32(languageid);
                DataSet company_descset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                // Slot 0 holds the company rows and slot 1 the description rows for the language;
                // if either query returns null, both slots stay null but the array is still
                // returned, so callers must check the elements as well as the array.
                DataTable[] dt = new DataTable[2];
                if (companyset != null && company_descset != null)
                {
                    // A DataSet with no tables throws here and the method returns null.
                    dt[0] = companyset.Tables[0];
                    dt[1] = company_descset.Tables[0];
                }
                return dt;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// 更新公司信息
        /// </summary>
        public static bool Updatecompany(string connStr, string[] items)
        {
            try
            {
                // The statement has no WHERE clause, so it sets these columns on every row of
                // company.
                string commandstr = "update company set logo=@logo,registrationtime=@registrationtime,website=@website,updatatime=@updatatime,postcode=@postcode";
                SqlParameter[] parameters ={                       
                    new SqlParameter("@logo",SqlDbType.VarChar),
					new SqlParameter("@registrationtime",SqlDbType.VarChar),
					new SqlParameter("@website",SqlDbType.VarChar),
					new SqlParameter("@updatatime",SqlDbType.DateTime),
					new SqlParameter("@postcode",SqlDbType.VarChar)};

                // items needs at least four entries: 0 to 2 fill logo, registrationtime and
                // website, and items[3] goes to postcode because updatatime takes slot 3 of
                // parameters; a shorter or null array throws and the method returns false.
                parameters[0].Value = items[0];
                parameters[1].Value = items[1];
                parameters[2].Value = items[2];
                parameters[3].Value = DateTime.Now;
                parameters[4].Value = items[3];
                int ret = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), commandstr, parameters);
                // Any result above zero is reported as true; zero or less is false.
                return (ret > 0) ? true : false;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// 更新公司信息描述
        /// </summary>
        public static bool Updatecompany_desc(string connStr, string languageid, string[] items)
        {
            try
            {
                string commandstr = "update company_desc set [name]=@name,[type]=@type,products=@products,address=@address,peoples=@peoples,brand=@brand,certificate=@certificate,annualsales=@annualsales,marketplace=@marketplace,exportscale=@exportscale,milladdress=@milladdress,millsize=@millsize,summary=@summary,introduce=@introduce,updatatime=@updatatime where languageid=@languageid";
                SqlParameter[] parameters ={                       
                    new SqlParameter("@name",SqlDbType.VarChar),
					new SqlParameter("@type",SqlDbType.VarChar),
					new SqlParameter("@products",SqlDbType.VarChar),
					new SqlParameter("@address",SqlDbType.VarChar),
					new SqlParameter("@peoples",SqlDbType.VarChar),
					new SqlParameter("@brand",SqlDbType.VarChar),
					new SqlParameter("@certificate",SqlDbType.VarChar),
					new SqlParameter("@annualsales",SqlDbType.VarChar),
					new SqlParameter("@marketplace",SqlDbType.VarChar),
					new SqlParameter("@exportscale",SqlDbType.VarChar),
					new SqlParameter("@milladdress",SqlDbType.VarChar),
					new SqlParameter("@millsize",SqlDbType.VarChar),
					new SqlParameter("@summary",SqlDbType.Text),
                    new SqlParameter("@introduce",SqlDbType.Text),
					new SqlParameter("@updatatime",SqlDbType.DateTime),
					new SqlParameter("@languageid",SqlDbType.Int)};

                // items maps one-to-one onto the first fourteen parameters, name through
                // introduce, so it needs at least fourteen entries in that order; fewer throws and
                // yields false.
                parameters[0].Value = items[0];
                parameters[1].Value = items[1];
                parameters[2].Value = items[2];
                parameters[3].Value = items[3];
                parameters[4].Value = items[4];
                parameters[5].Value = items[5];
                parameters[6].Value = items[6];
                parameters[7].Value = items[7];
                parameters[8].Value = items[8];
                parameters[9].Value = items[9];
                parameters[10].Value = items[10];
                parameters[11].Value = items[11];
                parameters[12].Value = items[12];
                parameters[13].Value = items[13];
                parameters[14].Value = DateTime.Now;
                // An empty languageid becomes -1, so only rows stored under -1 are touched, and a
                // null one converts to 0.
                parameters[15].Value = (languageid == "") ? -1 : Convert.ToInt32(languageid);
                int ret = zenvinor.sqlcomm.ExNonQuery(zenvinor.sqlconn.Sqlconnect(connStr), commandstr, parameters);
                return (ret > 0) ? true : false;
            }
            catch (Exception e)
            {

                return false;
            }
        }
    }
}
