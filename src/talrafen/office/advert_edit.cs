/*
 * Reads, adds and edits rows of the advert table through the sqlcomm and sqlconn helpers, building
 * a connection from the given connection string on each call. Getadvert loads one row by its
 * numeric ID. Insertadvert and Updateadvert map the same positional string array onto typed
 * parameters, fill defaults for blank numeric fields and stamp updatatime with the local clock.
 * Every method catches any exception and reports it as null or false, so a caller cannot tell bad
 * input from a database failure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using zenvinor;

namespace talrafen.office
{
    public class advert_edit
    {
        /// <summary>
        /// Returns the first table of the query result, which can hold zero rows when no advert has
        /// that ID. A non-numeric ID, a null DataSet or any exception gives null.
        /// </summary>
        public static DataTable Getadvert(string connStr, string advertid)
        {
            try
            {
                int id;
                // Parsing first means only an int is joined into the SQL text below, so input such
                // as "12a" stops here with null.
                if (!int.TryParse(advertid, out id))
                {
                    return null;
                }
                string sql = "select * from advert where [ID]=" + id;
                DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), sql);
                if (ds != null)
                {
                    return ds.Tables[0];
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// items is positional: 0 language id, 1 name, 2 type, 3 file path, 4 link, 5 order number.
        /// Fewer than six entries throws inside the try and yields false.
        /// </summary>
        public static bool Insertadvert(string connStr, string[] items)
        {
            try
            {
                string sql = "insert into advert (name,type,filepath,link,languageid,ordernumber,updatatime) values (@name,@type,@filepath,@link,@languageid,@ordernumber,@updatatime)";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@name", SqlDbType.VarChar),
                new SqlParameter("@type", SqlDbType.Int),
                new SqlParameter("@filepath", SqlDbType.VarChar),
                new SqlParameter("@link", SqlDbType.VarChar),
                new SqlParameter("@languageid", SqlDbType.Int),
                new SqlParameter("@ordernumber", SqlDbType.Int),
                new SqlParameter("@updatatime", SqlDbType.DateTime)};
                param[0].Value = items[1];
                // Blank numeric fields get defaults: type 0, language -1, order 99. A non-numeric
                // value such as "x" makes Convert.ToInt32 throw, so the method returns false.
                param[1].Value = items[2] == "" ? 0 : Convert.ToInt32(items[2]);
                param[2].Value = items[3];
                param[3].Value = items[4];
                param[4].Value = items[0] == "" ? -1 : Convert.ToInt32(items[0]);
                param[5].Value = items[5] == "" ? 99 : Convert.ToInt32(items[5]);
                param[6].Value = System.DateTime.Now;

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                // True only when at least one row was affected.
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Updateadvert(string connStr, string[] items, string advertid)
        {
            try
            {
                string sql = "update advert set name=@name,type=@type,filepath=@filepath,link=@link,languageid=@languageid,ordernumber=@ordernumber,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[] {
                new SqlParameter("@name", SqlDbType.VarChar),
                new SqlParameter("@type", SqlDbType.Int),
                new SqlParameter("@filepath", SqlDbType.VarChar),
                new SqlParameter("@link", SqlDbType.VarChar),
                new SqlParameter("@languageid", SqlDbType.Int),
                new SqlParameter("@ordernumber", SqlDbType.Int),
                new SqlParameter("@updatatime", SqlDbType.DateTime),
                new SqlParameter("@ID", SqlDbType.Int)};
                param[0].Value = items[1];
                param[1].Value = items[2] == "" ? 0 : Convert.ToInt32(items[2]);
                param[2].Value = items[3];
                param[3].Value = items[4];
                param[4].Value = items[0] == "" ? -1 : Convert.ToInt32(items[0]);
                param[5].Value = items[5] == "" ? 99 : Convert.ToInt32(items[5]);
                param[6].Value = System.DateTime.Now;
                // A blank advertid becomes -1. When no row has the target ID, zero rows change and
                // the method returns false.
                param[7].Value = advertid == "" ? -1 : Convert.ToInt32(advertid);

                int result = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return result > 0 ? true : false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
