using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Xunit;
using zenvinor;

// SQL Server 替身: 通过第一版代码自己的 step / sqlcomm / 业务方法, 每次运行用一个新数据库
public class SqlTests
{
    static readonly Lazy<string> Db = new Lazy<string>(() =>
    {
        string cs = Site.ConnStr.Replace("Initial Catalog=nitc", "Initial Catalog=t" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Assert.True(talrafen.step.step.CreateTable(cs, Path.Combine(Site.Root, "step/nitc.sql")));
        Assert.True(talrafen.step.step.Addlanguage(cs));
        Assert.True(talrafen.step.step.Addcolumn(cs));
        Assert.True(talrafen.step.step.CreateUser(cs, "sqladmin", "x", "127.0.0.1"));
        return cs;
    });

    static SqlConnection Conn() { return sqlconn.Sqlconnect(Db.Value); }

    [Fact]
    public void Install_steps_leave_rows_read_back_typed_and_paged()
    {
        DataSet ds = sqlcomm.ExDataSet(Conn(), "select directory,[default],state from language order by [ID]");
        Assert.Equal("cn", ds.Tables[0].Rows[0]["directory"]);
        Assert.Equal("True", ds.Tables[0].Rows[0]["default"].ToString());
        Assert.Equal("False", ds.Tables[0].Rows[1]["default"].ToString());
        Assert.Equal(7, Convert.ToInt32(sqlcomm.ExObject(Conn(), "select count(*) from columncategory")));
        Assert.IsType<int>(sqlcomm.ExObject(Conn(), "select user_type from [user] where loginname='sqladmin'"));
        Assert.IsType<DateTime>(sqlcomm.ExObject(Conn(), "select updatatime from [user]"));
        Assert.Equal(32, Convert.ToInt32(sqlcomm.ExObject(Conn(), "select count(*) from user_power")));
        DataSet page = sqlcomm.Pageing(Conn(), "select [ID] from columncategory order by [ID]", 3, 1);
        Assert.Equal(3, page.Tables[0].Rows.Count);
        Assert.Equal(4, page.Tables[0].Rows[0]["ID"]);
    }

    [Fact]
    public void Parameters_and_transaction_write_and_failing_statements_give_null_or_minus_one()
    {
        var p = new[] { new SqlParameter("@name", SqlDbType.VarChar) { Value = "中文名称" }, new SqlParameter("@t", SqlDbType.DateTime) { Value = new DateTime(2024, 5, 1, 8, 30, 0) } };
        Assert.Equal(2, sqlcomm.ExNonQuery(Conn(), "insert into country([name],countrynum,value) values(@name,'1','x');update [user] set updatatime=@t", p));
        Assert.Equal(1, Convert.ToInt32(sqlcomm.ExObject(Conn(), "select count(*) from country where [name]='中文名称'")));
        Assert.Equal(new DateTime(2024, 5, 1, 8, 30, 0), sqlcomm.ExObject(Conn(), "select updatatime from [user]"));
        Assert.Equal(0, sqlcomm.ExNonQuery(Conn(), "update country set value='y' where [ID]=-5"));
        Assert.Equal(-1, sqlcomm.ExNonQuery(Conn(), "insert into nosuchtable values(1)"));
        Assert.Equal(-1, sqlcomm.ExNonQuery(Conn(), "insert into nosuchtable values(@name)", new[] { new SqlParameter("@name", SqlDbType.VarChar) { Value = "x" } }));
        Assert.Null(sqlcomm.ExObject(Conn(), "select nosuchcolumn from country"));
        Assert.Null(sqlcomm.ExDataSet(Conn(), "select * from country where [ID] in ()"));
    }

    [Fact]
    public void Top_and_charindex_of_the_business_layer_pick_the_right_products()
    {
        foreach (string state in new[] { "1", "2", "1,2", "1" })
            sqlcomm.ExNonQuery(Conn(), "insert into product(state,isshow) values('" + state + "',1);insert into product_desc(productid,languageid,[name],ordernumber) values(@@IDENTITY,1,'p" + state + "',0)");
        var featured = talrafen.index.Productlist(Db.Value, "1", "1", "2");
        Assert.Equal(2, featured.Count);
        foreach (object o in featured) Assert.Contains("^p1", o.ToString());
        Assert.Single(talrafen.index.Productlist(Db.Value, "1", "2", "1"));
    }

    [Fact]
    public void Power_update_that_fails_keeps_the_old_powers()
    {
        Assert.False(talrafen.office.user_power.Updatepower(Db.Value, "1", null));
        Assert.Equal(32, Convert.ToInt32(sqlcomm.ExObject(Conn(), "select count(*) from user_power where userid=1")));
    }

    [Fact]
    public void News_page_lists_the_newest_first()
    {
        foreach (string d in new[] { "2020-01-01", "2022-01-01", "2021-01-01" })
            sqlcomm.ExNonQuery(Conn(), "insert into news(updatatime) values('" + d + "');insert into news_desc(newsid,languageid,title) values(@@IDENTITY,1,'n" + d + "')");
        var titles = talrafen.news.Newslist(Db.Value, "1", 10, 0).Cast<string>().Select(n => n.Split('^')[1]);
        Assert.Equal(new[] { "n2022-01-01", "n2021-01-01", "n2020-01-01" }, titles.Where(t => t.StartsWith("n20")).ToArray());
    }

    [Fact]
    public void Install_script_runs_on_the_server_that_the_connection_string_names()
    {
        string top = Path.GetFullPath(Path.Combine(Site.Data, "..", "..")), data = Path.Combine(Site.Data, "db2");
        var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", "\"" + Path.Combine(top, ".build/sqlserver/sqlserver.dll") + "\" \"" + data + "\" 127.0.0.1:1434") { UseShellExecute = false, RedirectStandardOutput = true });
        try
        {
            Assert.True(server.StandardOutput.ReadLine().Contains("listening"));
            string cs = Site.ConnStr.Replace("127.0.0.1,1433", "127.0.0.1,1434").Replace("Initial Catalog=nitc", "Initial Catalog=other");
            string script = Path.Combine(Path.GetTempPath(), "s" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(script, "CREATE TABLE [t1] (\n  [ID] int IDENTITY(1,1) PRIMARY KEY\n)\nGO\n");
            Assert.True(talrafen.step.step.CreateTable(cs, script));
            Assert.Equal("0", Convert.ToString(sqlcomm.ExObject(sqlconn.Sqlconnect(cs), "select count(*) from t1")));
        }
        finally
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
