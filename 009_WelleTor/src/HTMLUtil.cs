/*
 * Exports a DataTable as a standalone HTML report file. A static constructor builds four colour
 * themes from one CSS template, and GetStyleContent picks one by theme name. CreateHTMLFile writes
 * a title tag, that style block and the table from GetHtmlTableStrFromDataTable to the named file.
 * The table opens with a banner row holding an optional base64 PNG logo, the title and a
 * description line, then a row of column names and one row per data row. ImageData loads the logo
 * and sets the shared availableImage flag that decides whether the logo is shown.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Net;
using System.Drawing;
using System.Drawing.Imaging;

namespace WelleTor
{
    public class HTMLUtil
    {
        #region UnformatterStyleString
        /// <summary>
        /// Placeholders: {0} cell border colour, {1} alternate-row background and header border,
        /// {2} header background, {3} header text colour; doubled braces are literal CSS braces
        /// escaped for string.Format.
        /// </summary>
        public static string UnformatterStyleString;//未格式化的 样式基础字符串
        public static string TableGrayStyle;//灰色样式 
        public static string TableBlueStyle;//蓝色样式 
        public static string TableRedStyle;//红色样式 
        public static string TableGreenStyle;//绿色样式
        #endregion

        /// <summary>
        /// Static and shared by all calls; each ImageData call overwrites it, so it reflects only
        /// the most recent logo load.
        /// </summary>
        private static bool availableImage = false;//图片可用

        static HTMLUtil()
        {
            UnformatterStyleString = "<style type=\"text/css\">" +
                "table, td, th{{border-collapse:collapse;border:1px solid {0}; font-size:12px;padding:4px 4px 4px 4px;text-align:center;}} " +
                "table tr th{{border: 0px solid {1}; color:{3}; background-color: {2};padding:5px 0 5px 12px;}} " +
                "table tr.altrow td {{ background:{1}; color:#000;}} " +
                "#titleTable tr, #descriptionTable tr,#scopeTable tr, #conditionTable tr, #gradeTable tr, #paperCode tr, #imageTable tr {{ color:#000;}}" +
                "#bTable {{ background:{2}; color:#000;}} " +
                "#greenTab th {{ background:#008040; color:#FFF;}} " +
                "#redTab th {{ background:#FF0000; color:#FFF;}} " +
                "#blueTab th {{ background:#0000CC; color:#FFF;}} " +
                "#grayTab th {{ background:#303030; color:#FFF;}} " +
                "</style>";
            // Blue example: borders #359BDE, alternate rows #EDF7DF, header background #FFFFFF and
            // header text #FFFFFF.
            TableBlueStyle = string.Format(UnformatterStyleString, "#359BDE", "#EDF7DF", "#FFFFFF", "#FFFFFF");
            TableRedStyle = string.Format(UnformatterStyleString, "#ff0000", "#F2E2E2", "#DA1C1C", "#FFFFFF");
            TableGrayStyle = string.Format(UnformatterStyleString, "#939090", "#f5f5f5", "#392D2E", "#FFFFFF");
            TableGreenStyle = string.Format(UnformatterStyleString, "#04dc22", "#e2f2f0", "#048000", "#FFFFFF");
            availableImage = true;
        }

        /// <summary>
        /// Matching is case-sensitive; a null or unknown theme falls to default, so the page gets
        /// no style block at all.
        /// </summary>
        public static string GetStyleContent(string theme)
        {
            switch (theme)
            {
                case "tableBlue": case "Blue": return TableBlueStyle;
                case "tableRed": case "Red": return TableRedStyle;
                case "tableGray": case "Gray": return TableGrayStyle;
                case "tableGreen": case "Green": return TableGreenStyle;
                default: return string.Empty;
            }
        }
        public static void CreateHTMLFile(ExportParameter exportParameter)
        {
            // The title is HTML-encoded, while the style block is inserted as raw CSS.
            string sHTMLStr = string.Format("<title>{0}</title>{1}{2}", WebUtility.HtmlEncode(exportParameter.ReportTitle), GetStyleContent(exportParameter.Theme), GetHtmlTableStrFromDataTable(exportParameter));
            using (StreamWriter sw = new StreamWriter(exportParameter.FileName))
            {
                sw.WriteLine(sHTMLStr);
                sw.Close();
            }
        }
        public static string GetHtmlTableStrFromDataTable(ExportParameter exportParameter)
        {
            StringBuilder str = new StringBuilder();
            // Arguments are evaluated left to right, so ImageData runs before the display test and
            // availableImage already reflects this export's logo. The logo shows only when
            // ImageName is non-empty, the image loaded and needLogo is set. The timestamp is local
            // time in default formatting, and each optional part is omitted when empty.
            str.Append(string.Format("<table>" +
                "<tr><td style='height:55pt' id='titleTable'><img src=\"{0}\" style=\"float:left;width:50pt;height:48pt;display:{1}\" /><h2 style='font-size:30px'>{2}</h2></td></tr>" +
                "<tr><td id='descriptionTable' style='height:25pt'>{3}{4}{5}{6}</td></tr>",
                "data:image/png;base64," + ImageData(exportParameter),
                !string.IsNullOrEmpty(exportParameter.ImageName) && availableImage && (exportParameter.needLogo) ? "block" : "none",
                WebUtility.HtmlEncode(exportParameter.ReportTitle),
                "生成时间：" + DateTime.Now,
                string.IsNullOrEmpty(exportParameter.ReportScope) ? "" : "  查询范围：" + WebUtility.HtmlEncode(exportParameter.ReportScope),
                string.IsNullOrEmpty(exportParameter.RecordCount) ? "" : "  记录数：" + WebUtility.HtmlEncode(exportParameter.RecordCount),
                string.IsNullOrEmpty(exportParameter.Description) ? "" : "  备注：" + WebUtility.HtmlEncode(exportParameter.Description)));
            str.Append("<tr>");
            // Header cells follow column order and data cells follow ItemArray order, so each
            // value lines up under its column name.
            foreach (DataColumn dc in exportParameter.tableDataSource.Columns)//列名
            {
                str.AppendFormat("<th>{0}</th>", WebUtility.HtmlEncode(dc.ColumnName));
            }
            str.Append("</tr>");
            foreach (DataRow dr in exportParameter.tableDataSource.Rows)
            {
                object[] row = dr.ItemArray;
                object obj = null;
                str.Append("<tr>");
                for (int i = 0; i < row.Length; i++)
                {
                    obj = row[i];
                    // Convert.ToString turns null and DBNull into an empty cell; every value is
                    // encoded, so markup in data appears as text.
                    str.AppendFormat("<td x:str>{0}</td>", WebUtility.HtmlEncode(Convert.ToString(obj)));

                }
                str.Append("</tr>");
            }
            str.Append("</table>");
            return str.ToString();
        }
        /// <summary>
        /// 把图片转换为string 
        /// </summary>
        /// <returns></returns>
        private static string ImageData(object exportParameter)
        {
            Image image;
            try
            {
                // Any failure, such as an empty name, a missing file or an unreadable format,
                // lands in the catch, which empties the data URI and hides the logo.
                image = Image.FromFile(((ExportParameter)exportParameter).ImageName);
                MemoryStream ms = new MemoryStream();
                // Re-encoding as PNG keeps the bytes consistent with the data:image/png prefix
                // whatever the source format.
                image.Save(ms, ImageFormat.Png);
                availableImage = true;
                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
                availableImage = false;
                return string.Empty;
            }
        }
    }
}
