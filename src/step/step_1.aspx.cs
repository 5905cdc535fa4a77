/*
 * Checks whether a server directory can be written to by creating a probe file in it, and returns
 * a status text for the page to display.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using talrafen;
using talrafen.step;
using System.IO;

public partial class step_step_1 :System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected string Getwritestate(string path)
    {
        if (Directory.Exists(path))
        {
            try
            {
                // A failed create throws, for example on access denial, and falls to the catch
                // branch instead of the existence check.
                FileStream fs = File.Create(path + "/test.txt");
                fs.Dispose();
                fs.Close();
                if (File.Exists(path + "/test.txt"))
                {
                    return "可写";
                }
                else
                {
                    return "不可写";
                }
            }
            catch (Exception)
            {
                return "不可写或其他错误";
            }

        }
        else
        {
            return "目录不存在";
        }

    }
}
