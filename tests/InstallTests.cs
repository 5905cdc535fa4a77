using System;
using Xunit;

public class InstallTests
{
    [Fact]
    public void Install_wizard_creates_admin_languages_columns_config_and_powers()
    {
        var s = new Site();
        Assert.Contains("可写", s.Get("/step/step_1.aspx"));
        Site.Install();
        Assert.Equal(Site.Admin, Site.Scalar("select loginname from [user] where user_type=1"));
        Assert.Equal("2", Site.Scalar("select count(*) from language where directory in ('cn','en')").ToString());
        Assert.Equal("7", Site.Scalar("select count(*) from columncategory where ID<=7").ToString());
        Assert.Equal("defult", Site.Scalar("select template from config"));
        Assert.Equal("32", Site.Scalar("select count(*) from user_power where userid=1").ToString());
        Assert.True(Convert.ToInt32(Site.Scalar("select count(*) from country")) > 100);
    }
}
