/*
 * Reads company text for one language from the database and returns it either as a single string
 * or as a caret-separated record that callers split by position. Both methods turn any exception
 * into a fallback shaped like a normal result, so the return value is a string with the expected
 * number of fields even on failure.
 */
using System;
using System.Data;




namespace talrafen
{
    /// <summary>
    /// 关于我们
    /// </summary>
    public class about_us
    {
        /// <summary>
        /// 公司介绍
        /// </summary>
        public static string Companyintroduce(string connStr, string languageid)
        {
            try
            {
                // languageid is parsed with Convert.ToInt32 before it is placed in the query, so a
                // non-numeric value throws and the catch returns an empty string.
                string commandstr = "select introduce from company_desc where languageid=" + Convert.ToInt32(languageid);
                object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                return (obj == null) ? "" : obj.ToString();
            }
            catch (Exception e)
            {

                return "";
            }
        }


        /// <summary>
        /// 公司信息
        /// </summary>
        public static string Companyinformation(string connStr, string languageid)
        {
            try
            {
                // Thirteen carets make fourteen empty fields, the same shape as a full record, so
                // a caller that splits the result still finds every position when the query yields
                // no data set.
                string companyinf = "^^^^^^^^^^^^^";
                string commandstr = "select * from company_desc where languageid=" + Convert.ToInt32(languageid);
                DataSet companyset = zenvinor.sqlcomm.ExDataSet(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                if (companyset != null)
                {
                    companyinf = "";
                    // Fields are appended in a fixed order that a splitting caller depends on:
                    // name, address, products, registration time, type, export scale, mill size,
                    // mill address, peoples, annual sales, brand, marketplace, certificate,
                    // website. If no row matches the language, Rows[0] throws and the catch
                    // returns the empty record.
                    companyinf += (companyset.Tables[0].Rows[0]["name"] == null) ? "" : companyset.Tables[0].Rows[0]["name"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["address"] == null) ? "" : companyset.Tables[0].Rows[0]["address"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["products"] == null) ? "" : companyset.Tables[0].Rows[0]["products"].ToString();
                    companyinf += "^";

                    // Registration time and website come from the company table rather than
                    // company_desc, with no language filter, so each needs its own query.
                    commandstr = "select registrationtime from company";
                    object obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                    companyinf += (obj == null) ? "" : obj.ToString();
                    companyinf += "^";

                    companyinf += (companyset.Tables[0].Rows[0]["type"] == null) ? "" : companyset.Tables[0].Rows[0]["type"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["exportscale"] == null) ? "" : companyset.Tables[0].Rows[0]["exportscale"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["millsize"] == null) ? "" : companyset.Tables[0].Rows[0]["millsize"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["milladdress"] == null) ? "" : companyset.Tables[0].Rows[0]["milladdress"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["peoples"] == null) ? "" : companyset.Tables[0].Rows[0]["peoples"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["annualsales"] == null) ? "" : companyset.Tables[0].Rows[0]["annualsales"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["brand"] == null) ? "" : companyset.Tables[0].Rows[0]["brand"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["marketplace"] == null) ? "" : companyset.Tables[0].Rows[0]["marketplace"].ToString();
                    companyinf += "^";
                    companyinf += (companyset.Tables[0].Rows[0]["certificate"] == null) ? "" : companyset.Tables[0].Rows[0]["certificate"].ToString();
                    companyinf += "^";

                    commandstr = "select website from company";
                    obj = zenvinor.sqlcomm.ExObject(zenvinor.sqlconn.Sqlconnect(connStr), commandstr);
                    companyinf += (obj == null) ? "" : obj.ToString();
                }
                return companyinf;
            }
            catch (Exception e)
            {

                // Same fourteen-empty-field record as the initial value, so failure and no data
                // look alike to the caller.
                return "^^^^^^^^^^^^^";
            }
        }
    }
}
