using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

/// <summary>
/// 验证码图片: 生成随机码存入 Session "CheckCode" (询盘提交时核对), 并把它画成 PNG 图片输出
/// </summary>
public class model_defult_securitycode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string code = talrafen.securitycode.CreateRandomCode(4);
        Session["CheckCode"] = code;
        Random random = new Random();
        using (Bitmap image = new Bitmap(64, 24))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold, GraphicsUnit.Pixel))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            //干扰线
            for (int i = 0; i < 6; i++)
            {
                g.DrawLine(Pens.Silver, random.Next(64), random.Next(24), random.Next(64), random.Next(24));
            }
            g.DrawString(code, font, Brushes.DarkBlue, 6, 4);
            image.Save(ms, ImageFormat.Png);
            Response.ClearContent();
            Response.ContentType = "image/png";
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.BinaryWrite(ms.ToArray());
            Response.End();
        }
    }
}
