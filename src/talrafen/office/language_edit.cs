/*
 * Reads, inserts and updates rows of the language table for the admin pages. Insert and update
 * take a string array in a fixed order: name, directory, image, order number, state flag, default
 * flag. items[1] goes to the directory parameter and items[2] to the image parameter. Update first
 * clears default flags so that the edited language can become the only default.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
	public class language_edit
	{
		public language_edit()
		{
		}
        public static DataTable Getlanguage(string connStr, string languageid)
        {
            try
            {
                string sqlq = "select * from language where [ID]=" + int.Parse(languageid);
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sqlq);
                // Returns the first result table, or null when no DataSet comes back or the ID is
                // not an integer.
                return ds == null ? null : ds.Tables[0];
            }
            catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// An empty order number becomes 99, defaultvalue is always -1, and only the exact string
        /// "1" sets state or default to true. No other row's default flag is touched here.
        /// </summary>
        public static bool Insertlanguage(string connStr, string[] items)
        {
            try
            {
                string sqlq = "insert into language (language_name,image,directory,ordernumber,defaultvalue,state,[default],updatatime) values (@language_name,@image,@directory,@ordernumber,@defaultvalue,@state,@default,@updatatime)";
                SqlParameter[] itemsp = { 
					                     new SqlParameter("@language_name",SqlDbType.VarChar),
					                     new SqlParameter("@image",SqlDbType.VarChar),
					                     new SqlParameter("@directory",SqlDbType.VarChar),
					                     new SqlParameter("@ordernumber",SqlDbType.Int),
					                     new SqlParameter("@defaultvalue",SqlDbType.Int),
					                     new SqlParameter("@state",SqlDbType.Bit),
					                     new SqlParameter("@default",SqlDbType.Bit),
					                     new SqlParameter("@updatatime",SqlDbType.DateTime)
				                        };
                itemsp[0].Value = items[0];
                itemsp[1].Value = items[2];
                itemsp[2].Value = items[1];
                itemsp[3].Value = items[3] == "" ? 99 : Convert.ToInt32(items[3]);
                itemsp[4].Value = -1;
                itemsp[5].Value = items[4] == "1" ? true : false;
                itemsp[6].Value = items[5] =="1" ? true : false;
                itemsp[7].Value = DateTime.Now;

                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq, itemsp);
                return temp > 0 ? true : false;
            }
            catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Runs two statements one after the other: first a reset of default flags, then the field
        /// update. The return value reflects only the second statement.
        /// </summary>
        public static bool Updatelanguage(string connStr, string[] items, string languageid)
        {
            try
            {
                string sqlq = "";
                // For "1" every row's default flag is cleared, so the following update leaves this
                // language as the only default. For "0" only this row is cleared. Any other value
                // leaves the statement text empty when it is passed on.
                if (items[5] == "1")
                {
                    sqlq = "update language set [default]=0";
                }
                else if (items[5] == "0")
                {
                    sqlq = "update language set [default]=0 where [ID]=" + int.Parse(languageid);
                }
                int temp = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq);
                sqlq = "update language set language_name=@language_name,image=@image,directory=@directory,ordernumber=@ordernumber,state=@state,[default]=@default,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] itemsp = { 
					                     new SqlParameter("@language_name",SqlDbType.VarChar),
					                     new SqlParameter("@image",SqlDbType.VarChar),
					                     new SqlParameter("@directory",SqlDbType.VarChar),
					                     new SqlParameter("@ordernumber",SqlDbType.Int),
					                     new SqlParameter("@state",SqlDbType.Bit),
					                     new SqlParameter("@default",SqlDbType.Bit),
					                     new SqlParameter("@updatatime",SqlDbType.DateTime),
                                         new SqlParameter("@ID",SqlDbType.Int)
				                        };
                itemsp[0].Value = items[0];
                itemsp[1].Value = items[2];
                itemsp[2].Value = items[1];
                itemsp[3].Value = items[3] == "" ? 99 : Convert.ToInt32(items[3]);
                itemsp[4].Value = items[4] == "1" ? true : false;
                itemsp[5].Value = items[5] == "1" ? true : false;
                itemsp[6].Value = DateTime.Now;
                // An empty ID becomes -1, which matches no row, so the method returns false.
                itemsp[7].Value = languageid==""?-1:Convert.ToInt32(languageid);

                int temp1 = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sqlq, itemsp);
                return temp1 > 0 ? true : false;
            }
            catch (Exception) {
                return false;
            }
        }
	}
}
