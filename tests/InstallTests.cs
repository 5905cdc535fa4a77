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
        Assert.Equal("2", Site.Scalar("select count(*) from language").ToString());
        Assert.Equal("7", Site.Scalar("select count(*) from columncategory").ToString());
        Assert.Equal("defult", Site.Scalar("select template from config"));
        Assert.Equal("32", Site.Scalar("select count(*) from user_power").ToString());
        Assert.True(Convert.ToInt32(Site.Scalar("select count(*) from country")) > 100);
    }
}
