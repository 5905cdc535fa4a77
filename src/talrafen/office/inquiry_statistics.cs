/*
 * Rebuilds an existing chart XML file from row counts in the consult table, filtered on
 * updatatime, for one month or, when month is "0", for the whole year. Createdataxml counts by
 * month or by day. Createdata2xml counts by countryid and labels each count with a name looked up
 * in the country table. Both load the file, clear the root "chart" element, set the chart
 * attributes, append "set" children with label and value, then save back to the same path. Each
 * returns false when the file is missing, when year or month is empty or non-numeric, or when any
 * exception is thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;//加载这个是为了使用sql连接的方法和配置参数信息
using zenvinor;
using System.Xml;

namespace talrafen.office
{
	/// <summary>
	/// 咨询信息统计类
	/// </summary>
	public class inquiry_statistics
	{
        /// <summary>
        /// 创建数据xml
        /// </summary>
        public static bool Createdataxml(string connStr, string path,string year,string month)
        {
            try
            {
                // Month "0" means the whole year, so it is a valid value here, unlike an empty
                // string.
                if (!System.IO.File.Exists(path) || year == "" || month == "")
                    return false;
                int y, m;
                // y and m are needed for DateTime.DaysInMonth. A month outside 1 to 12, other than
                // "0", makes DaysInMonth throw, which the catch turns into false.
                if (!int.TryParse(year, out y) || !int.TryParse(month, out m))
                    return false;
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the file.
                doc.XmlResolver = null;
                doc.Load(path);
                // This only matches when the document element is named chart; otherwise the method
                // returns false without saving.
                XmlNode root = doc.SelectSingleNode("chart");
                XmlElement ele = (XmlElement)root;
                if (ele == null)
                    return false;
                // RemoveAll drops attributes as well as children, which is why every chart
                // attribute is set again below.
                ele.RemoveAll();
                string strSql = "select count(*) from consult where updatatime between ";
                // For year "2015" and month "2", the range is '2015-2-1' to '2015-2-28 23:59:59'.
                // The last day comes from DaysInMonth, so leap years give 29.
                if (month != "0")
                    strSql += "'" + year + "-" + month + "-1' and '" + year + "-" + month + "-" + DateTime.DaysInMonth(y, m) + " 23:59:59'";
                else
                    strSql += "'" + year + "-1-1' and '" + year + "-12-31 23:59:59'";
                // This total appears only in the caption. Each set's value comes from its own
                // query below.
                object cou = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strSql);
                ele.SetAttribute("caption",year + "年" +(month == "0" ? "" : month + "月" )+"咨询信息统计(总数:" + (cou == null ? "0" : cou.ToString()) + ")");
                ele.SetAttribute("xAxisName", month == "0" ? "日期(月)" : "日期(天)");
                ele.SetAttribute("yAxisName", "Number");
                ele.SetAttribute("showValues", "0");
                ele.SetAttribute("formatNumberScale", "0");
                ele.SetAttribute("showBorder", "1");
                // In whole-year mode all twelve months get a set, with "0" when the query returns
                // null, so the chart always has labels 1 to 12.
                if (month == "0")
                {
                    for (int i = 1; i < 13; i++)
                    {
                        XmlElement chil = doc.CreateElement("set");
                        chil.SetAttribute("label", i.ToString());
                        strSql = "select count(*) from consult where updatatime between";
                        strSql += " '" + year + "-" + i.ToString() + "-1' and ";
                        strSql += "'" + year + "-" + i.ToString() + "-" + DateTime.DaysInMonth(y, i) + " 23:59:59'";
                        object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strSql);
                        chil.SetAttribute("value", obj == null ? "0" : obj.ToString());
                        ele.AppendChild(chil);
                    }
                }
                else
                {
                    // Days 1 to 31 are tried whatever the month's length. Only days with a count
                    // above zero get a set, so days with no entries are left off the chart.
                    for (int i = 1; i < 32; i++)
                    {
                        strSql = "select count(*) from consult where updatatime between";
                        strSql += "'" + year + "-" + month + "-" + i.ToString() + " 00:00:00' and ";
                        strSql += "'" + year + "-" + month + "-" + i.ToString() + " 23:59:59'";
                        object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strSql);
                        if (obj != null)
                        {
                            if(Convert.ToInt32(obj)>0)
                            {
                                XmlElement chil = doc.CreateElement("set");
                                chil.SetAttribute("label", i.ToString());
                                chil.SetAttribute("value", obj.ToString());
                                ele.AppendChild(chil);
                            }
                        }
                    }
                }
                // The result overwrites the input file, so a later call starts from this output
                // but clears it first.
                doc.Save(path);
                return true;
            }
            catch (Exception)
            {
                // Failures after the file is loaded leave it untouched, because Save is the last
                // step.
                return false;
            }
        }
        /// <summary>
        /// 创建数据xml
        /// </summary>
        public static bool Createdata2xml(string connStr, string path, string year, string month)
        {
            try
            {
                if (!System.IO.File.Exists(path) || year == "" || month == "")
                    return false;
                int y, m;
                if (!int.TryParse(year, out y) || !int.TryParse(month, out m))
                    return false;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlNode root = doc.SelectSingleNode("chart");
                XmlElement ele = (XmlElement)root;
                // If the root is not "chart", no attributes or sets are written, yet the document
                // is still saved and the method returns true.
                string strSql = "";
                if (ele != null)
                {
                    ele.RemoveAll();
                    // The caption names only the year, even when a single month is selected.
                    ele.SetAttribute("caption", year + "年咨询信息来源统计");
                    ele.SetAttribute("xAxisName", "Country");
                    ele.SetAttribute("yAxisName", "Number");
                    ele.SetAttribute("showValues", "0");
                    ele.SetAttribute("formatNumberScale", "0");
                    ele.SetAttribute("showBorder", "1");
                    if (month == "0")
                    {
                        // Each month runs its own grouped query, and the sets are appended in
                        // month order. A country with entries in several months therefore gets one
                        // set per month, with repeated labels.
                        for (int i = 1; i < 13; i++)
                        {
                            strSql = "select count(*)as count,countryid from consult where updatatime between";
                            strSql += " '" + year + "-" + i.ToString() + "-1' and ";
                            strSql += "'" + year + "-" + i.ToString() + "-" + DateTime.DaysInMonth(y, i) + " 23:59:59'";
                            strSql += " group by countryid";
                            DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strSql);
                            if (ds != null)
                            {
                                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                                {
                                    XmlElement chil = doc.CreateElement("set");
                                    string countryid = ds.Tables[0].Rows[j]["countryid"] == null ? "-1" : ds.Tables[0].Rows[j]["countryid"].ToString();
                                    // Each row triggers a separate name lookup. A null result is
                                    // shown as the literal label "null".
                                    strSql = "select name from country where [ID]=" + countryid;
                                    object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strSql);
                                    chil.SetAttribute("label", obj == null ? "null" : obj.ToString());
                                    // "count" is the alias given to count(*) in the grouped query.
                                    string cou = ds.Tables[0].Rows[j]["count"] == null ? "0" : ds.Tables[0].Rows[j]["count"].ToString();
                                    chil.SetAttribute("value", cou);
                                    ele.AppendChild(chil);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Single-month mode runs one grouped query over the whole month, giving
                        // one set per countryid found.
                        strSql = "select count(*)as count,countryid from consult where updatatime between";
                        strSql += " '" + year + "-" + month + "-1' and ";
                        strSql += "'" + year + "-" + month + "-" + DateTime.DaysInMonth(y, m) + " 23:59:59'";
                        strSql += " group by countryid";
                        DataSet ds = sqlcomm.ExDataSet(sqlconn.Sqlconnect(connStr), strSql);
                        if (ds != null)
                        {
                            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                            {
                                XmlElement chil = doc.CreateElement("set");
                                string countryid = ds.Tables[0].Rows[j]["countryid"] == null ? "-1" : ds.Tables[0].Rows[j]["countryid"].ToString();
                                strSql = "select name from country where [ID]=" + countryid;
                                object obj = sqlcomm.ExObject(sqlconn.Sqlconnect(connStr), strSql);
                                chil.SetAttribute("label", obj == null ? "null" : obj.ToString());
                                string cou = ds.Tables[0].Rows[j]["count"] == null ? "0" : ds.Tables[0].Rows[j]["count"].ToString();
                                chil.SetAttribute("value", cou);
                                ele.AppendChild(chil);
                            }
                        }
                    }
                }
                doc.Save(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
	}
}
