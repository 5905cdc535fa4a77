using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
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
}
