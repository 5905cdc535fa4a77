// 替身: 代替 FusionCharts 厂商的 ASP.NET 辅助文件 (InfoSoftGlobal.FusionCharts, 不在 NuGet 上).
// RenderChart 返回嵌入图表 .swf 的 <object>/<embed> HTML, 用 flashvars 传 chartId、宽、高和数据 URL (或数据 XML).
namespace InfoSoftGlobal
{
    public class FusionCharts
    {
        public static string RenderChart(string chartSWF, string strURL, string strXML, string chartId, string chartWidth, string chartHeight, bool debugMode, bool registerWithJS)
        {
            string vars = "&chartWidth=" + chartWidth + "&chartHeight=" + chartHeight + "&debugMode=" + (debugMode ? "1" : "0") + "&registerWithJS=" + (registerWithJS ? "1" : "0") + "&DOMId=" + chartId
                + (strXML == "" ? "&dataURL=" + strURL : "&dataXML=" + strXML.Replace("\"", "'"));
            return "<!-- START Code Block for Chart " + chartId + " -->\n"
                + "<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" id=\"" + chartId + "\">\n"
                + "<param name=\"allowScriptAccess\" value=\"always\" />\n<param name=\"movie\" value=\"" + chartSWF + "\" />\n"
                + "<param name=\"FlashVars\" value=\"" + vars + "\" />\n<param name=\"quality\" value=\"high\" />\n"
                + "<embed src=\"" + chartSWF + "\" FlashVars=\"" + vars + "\" quality=\"high\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" name=\"" + chartId + "\" allowScriptAccess=\"always\" type=\"application/x-shockwave-flash\" />\n"
                + "</object>\n<!-- END Code Block for Chart " + chartId + " -->";
        }
    }
}
