/*
 * Loads, inserts and updates a single contact row in linkman. Insert and update take the same
 * items array and map it the same way: [0] language ID, [1] company, [2] address, [3] department,
 * [4] name, [5] email, [6] phone, [7] fox, [8] postcode, [9] to [13] QQ, wangwang, msn, skype and
 * yahoo, [14] the autotranspond flag and [15] the order number. An insert stamps both addtime and
 * updatatime, while an update refreshes only updatatime and leaves addtime alone.
 */
namespace talrafen.office
{
    using zenvinor;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    public class contact_edit
    {
        /// <summary>
        /// Returns the table of rows whose ID matches. It returns null when the DataSet is null or
        /// when linkmanid is not an integer, since Convert.ToInt32 then throws.
        /// </summary>
        public static DataTable Linkman(string connStr, string linkmanid)
        {
            try
            {
                string sql = "select * from linkman where [ID]=" + Convert.ToInt32(linkmanid);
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
        /// items needs at least 16 entries. A shorter array throws IndexOutOfRangeException, which
        /// is caught, so the method returns false.
        /// </summary>
        public static bool Insertlinkman(string connStr, string[] items)
        {
            try
            {
                string sql = "insert into linkman (name,company,address,department,email,phone,fox,postcode,QQ,wangwang,msn,skype,yahoo,languageid,autotranspond,ordernumber,addtime,updatatime) values (@name,@company,@address,@department,@email,@phone,@fox,@postcode,@QQ,@wangwang,@msn,@skype,@yahoo,@languageid,@autotranspond,@ordernumber,@addtime,@updatatime)";
                SqlParameter[] param = new SqlParameter[18];
                // The name sits at items[4], not items[0]; the positions in items do not follow
                // the column order of the statement.
                param[0] = new SqlParameter("@name", SqlDbType.VarChar);
                param[0].Value = items[4];
                param[1] = new SqlParameter("@company", SqlDbType.VarChar);
                param[1].Value = items[1];
                param[2] = new SqlParameter("@address", SqlDbType.VarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@department", SqlDbType.VarChar);
                param[3].Value = items[3];
                param[4] = new SqlParameter("@email", SqlDbType.VarChar);
                param[4].Value = items[5];
                param[5] = new SqlParameter("@phone", SqlDbType.VarChar);
                param[5].Value = items[6];
                param[6] = new SqlParameter("@fox", SqlDbType.VarChar);
                param[6].Value = items[7];
                param[7] = new SqlParameter("@postcode", SqlDbType.VarChar);
                param[7].Value = items[8];
                param[8] = new SqlParameter("@QQ", SqlDbType.VarChar);
                param[8].Value = items[9];
                param[9] = new SqlParameter("@wangwang", SqlDbType.VarChar);
                param[9].Value = items[10];
                param[10] = new SqlParameter("@msn", SqlDbType.VarChar);
                param[10].Value = items[11];
                param[11] = new SqlParameter("@skype", SqlDbType.VarChar);
                param[11].Value = items[12];
                param[12] = new SqlParameter("@yahoo", SqlDbType.VarChar);
                param[12].Value = items[13];
                param[13] = new SqlParameter("@languageid", SqlDbType.Int);
                // An empty language ID is stored as -1.
                param[13].Value = (items[0] == "") ? -1 : Convert.ToInt32(items[0]);
                param[14] = new SqlParameter("@autotranspond", SqlDbType.Bit);
                // Only the exact string "1" yields true; "true", "on" or "" all store false.
                param[14].Value = items[14] == "1";
                param[15] = new SqlParameter("@ordernumber", SqlDbType.Int);
                // An empty order number defaults to 99.
                param[15].Value = (items[15] == "") ? 99 : Convert.ToInt32(items[15]);
                param[16] = new SqlParameter("@addtime", SqlDbType.DateTime);
                // addtime and updatatime each read DateTime.Now separately, so they can differ by
                // a tiny amount.
                param[16].Value = DateTime.Now;
                param[17] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[17].Value = DateTime.Now;
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same 16-entry layout and defaults as Insertlinkman, and returns true only when
        /// a row changed.
        /// </summary>
        public static bool Updatelinkman(string connStr, string[] items, string linkmanid)
        {
            try
            {
                string sql = "update linkman set name=@name,company=@company,address=@address,department=@department,email=@email,phone=@phone,fox=@fox,postcode=@postcode,QQ=@QQ,wangwang=@wangwang,msn=@msn,skype=@skype,yahoo=@yahoo,languageid=@languageid,autotranspond=@autotranspond,ordernumber=@ordernumber,updatatime=@updatatime where [ID]=@ID";
                SqlParameter[] param = new SqlParameter[18];
                param[0] = new SqlParameter("@name", SqlDbType.VarChar);
                param[0].Value = items[4];
                param[1] = new SqlParameter("@company", SqlDbType.VarChar);
                param[1].Value = items[1];
                param[2] = new SqlParameter("@address", SqlDbType.VarChar);
                param[2].Value = items[2];
                param[3] = new SqlParameter("@department", SqlDbType.VarChar);
                param[3].Value = items[3];
                param[4] = new SqlParameter("@email", SqlDbType.VarChar);
                param[4].Value = items[5];
                param[5] = new SqlParameter("@phone", SqlDbType.VarChar);
                param[5].Value = items[6];
                param[6] = new SqlParameter("@fox", SqlDbType.VarChar);
                param[6].Value = items[7];
                param[7] = new SqlParameter("@postcode", SqlDbType.VarChar);
                param[7].Value = items[8];
                param[8] = new SqlParameter("@QQ", SqlDbType.VarChar);
                param[8].Value = items[9];
                param[9] = new SqlParameter("@wangwang", SqlDbType.VarChar);
                param[9].Value = items[10];
                param[10] = new SqlParameter("@msn", SqlDbType.VarChar);
                param[10].Value = items[11];
                param[11] = new SqlParameter("@skype", SqlDbType.VarChar);
                param[11].Value = items[12];
                param[12] = new SqlParameter("@yahoo", SqlDbType.VarChar);
                param[12].Value = items[13];
                param[13] = new SqlParameter("@languageid", SqlDbType.Int);
                param[13].Value = (items[0] == "") ? -1 : Convert.ToInt32(items[0]);
                param[14] = new SqlParameter("@autotranspond", SqlDbType.Bit);
                param[14].Value = items[14] == "1";
                param[15] = new SqlParameter("@ordernumber", SqlDbType.Int);
                param[15].Value = (items[15] == "") ? 99 : Convert.ToInt32(items[15]);
                param[16] = new SqlParameter("@updatatime", SqlDbType.DateTime);
                param[16].Value = DateTime.Now;
                param[17] = new SqlParameter("@ID", SqlDbType.Int);
                // An empty linkmanid becomes 0 here, whereas the other methods use -1. Either way,
                // the method returns false unless a row with that ID exists.
                param[17].Value = (linkmanid == "") ? 0 : Convert.ToInt32(linkmanid);
                int rows = sqlcomm.ExNonQuery(sqlconn.Sqlconnect(connStr), sql, param);
                return (rows > 0);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
