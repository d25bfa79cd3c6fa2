/*
 * Builds a complete HTML page from a DataTable: CreateHTMLFile writes the page to disk, taking a
 * style block chosen by theme from GetStyleContent and a table body from
 * GetHtmlTableStrFromDataTable. The four theme style strings are shared static state, filled once
 * by the static constructor from a single CSS template before any member of the class is used.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security;
using System.Windows.Forms;

namespace GeneralLib.Export
{
    public class HTMLUtil
    {
        public static string UnformatterStyleString;

        public static string TableGrayStyle;

        public static string TableBlueStyle;

        public static string TableRedStyle;

        public static string TableGreenStyle;

        /// <summary>
        /// Maps a theme to one of the prebuilt style blocks; a theme value outside the four cases
        /// falls through the switch and returns an empty string, so the page gets no style block.
        /// </summary>
        public static string GetStyleContent(ASNThemes theme)
        {
            string sNStyleContent = string.Empty;
            switch (theme)
            {
                case ASNThemes.Red:
                    {
                        sNStyleContent = TableRedStyle;
                        break;
                    }
                case ASNThemes.Green:
                    {
                        sNStyleContent = TableGreenStyle;
                        break;
                    }
                case ASNThemes.Gray:
                    {
                        sNStyleContent = TableGrayStyle;
                        break;
                    }
                case ASNThemes.Blue:
                    {
                        sNStyleContent = TableBlueStyle;
                        break;
                    }
            }
            return sNStyleContent;
        }

        /// <summary>
        /// Any existing file at filePath is overwritten. Placeholder {0} takes the title, {1} the
        /// style block and {2} the table markup.
        /// </summary>
        public static void CreateHTMLFile(string filePath, string title, ASNThemes theme, DataTable data)
        {
            string html = "";
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                html = string.Format(@"
<html>
  <title>
    {0}
  </title>
  
  <head>
    {1}
  </head>
    
  <body>
    <div>
       {2}
      <div class=""clearDiv""></div>     
    </div>
  </body>
</html>", title, GetStyleContent(theme), GetHtmlTableStrFromDataTable(data));
                writer.WriteLine(html);
                writer.Close();
                writer.Dispose();
            }
        }

        /// <summary>
        /// Emits one header row of column names, then one row per DataRow with cells in column
        /// order. For a table with columns A and B and one row (1, "x") the result is "&lt;table
        /// ...&gt;&lt;tr&gt;&lt;th&gt;A&lt;/th&gt;&lt;th&gt;B&lt;/th&gt;&lt;/tr&gt;&lt;tr&gt;&lt;td&gt;1&lt;/td&gt;&lt;td&gt;x&lt;/td&gt;&lt;/tr&gt;&lt;/table&gt;".
        /// </summary>
        public static string GetHtmlTableStrFromDataTable(DataTable data)
        {
            StringBuilder dataStrBuilder = new StringBuilder();
            dataStrBuilder.Append("<table border='0' cellpadding='3' cellspacing='1'>");
            dataStrBuilder.Append("<tr>");
            foreach (DataColumn item in data.Columns)
            {
                dataStrBuilder.AppendFormat("<th>{0}</th>", item.ColumnName);
            }
            dataStrBuilder.Append("</tr>");
            foreach (DataRow dataRow in data.Rows)
            {
                dataStrBuilder.Append("<tr>");
                foreach (var rowCellValue in dataRow.ItemArray)
                {
                    // AppendFormat renders a null cell as an empty string.
                    dataStrBuilder.AppendFormat("<td>{0}</td>", rowCellValue);
                }
                dataStrBuilder.Append("</tr>");
            }
            dataStrBuilder.Append("</table>");
            return dataStrBuilder.ToString();
        }

        /// <summary>
        /// Runs once, before the first access to any static member, so GetStyleContent never reads
        /// these fields unset.
        /// </summary>
        static HTMLUtil()
        {
            // The doubled braces are escapes: string.Format turns each {{ and }} into single CSS
            // braces.
            UnformatterStyleString = @"
      <style type=""text/css"" >
	.Table
	{{
		display: table;
	}}
	.Title
	{{
		display: table-caption;
		text-align: left;
		font-weight: bold;
		font-size: larger;
	}}
	.Heading
	{{
		display: table-row;
		font-weight: bold;
		text-align: center;
		background-color: #D7D7D7;
	}}
	.Heading .Cell
	{{
		border: black solid 1px;
		border-collapse:unset;
	}}
	.Row
	{{
		display: table-row;
		text-align: center;
		vertical-align: middle;
	}}
	.Cell
	{{
		display: table-cell;
		border: black solid 1px;
		border-collapse:unset;
	}}
    </style>";
            TableGrayStyle = string.Format(UnformatterStyleString, "Table", "Title", "Heading", "Row Cell");
            TableBlueStyle = string.Format(UnformatterStyleString, "Table2", "Title2", "Heading2", "Row2 Cell2");
            TableRedStyle = string.Format(UnformatterStyleString, "Table3", "Title3", "Heading3", "Row3 Cell3");
            TableGreenStyle = string.Format(UnformatterStyleString, "Table4", "Title4", "Heading4", "Row4 Cell4");
        }
    }
}
