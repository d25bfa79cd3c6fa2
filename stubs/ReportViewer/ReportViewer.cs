// STAND-IN for Microsoft.Reporting.WinForms (ReportViewer 2010+), a renderer that is not served here.
// Only the members WelleTor (ExportLib, FormReportViewer, ASNExporter) calls. LocalReport.Render reads the loaded
// RDL (its data set, the text boxes outside the table and the table's header and cell expressions), takes the rows
// from the data source of the RDL's data set, and writes a simple document of the asked format: "PDF" (a text PDF),
// "Excel" (SpreadsheetML 2003 XML) or "Word" (RTF). It is not the real report renderer: no layout, styles or images.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }

    public enum PageCountMode
    {
        Estimate,
        Actual
    }

    public sealed class RenderingExtension
    {
        internal RenderingExtension(string name, string localizedName)
        {
            Name = name;
            LocalizedName = localizedName;
        }

        public string Name { get; private set; }
        public string LocalizedName { get; private set; }
    }

    public sealed class Warning
    {
        public string Message { get; internal set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public sealed class ReportViewerStatus
    {
        internal ReportViewerStatus(bool canExport)
        {
            CanExport = canExport;
        }

        public bool CanExport { get; private set; }
    }

    public sealed class RenderingCompleteEventArgs : EventArgs
    {
        public RenderingCompleteEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class ReportViewer : UserControl
    {
        private LocalReport localReport = new LocalReport();
        private ReportViewerStatus status = new ReportViewerStatus(false);

        public event EventHandler<EventArgs> StatusChanged;
        public event CancelEventHandler RenderingBegin;
        public event RenderingCompleteEventHandler RenderingComplete;

        public LocalReport LocalReport
        {
            get { return localReport; }
        }

        public ReportViewerStatus CurrentStatus
        {
            get { return status; }
        }

        public PageCountMode PageCountMode { get; set; }
        public bool ShowContextMenu { get; set; }
        public bool ShowExportButton { get; set; }
        public DisplayMode DisplayMode { get; private set; }

        public void Reset()
        {
            localReport = new LocalReport();
            status = new ReportViewerStatus(false);
        }

        /// <summary>Renders the report once (checking definition and data) and tells the status.</summary>
        public void RefreshReport()
        {
            CancelEventArgs begin = new CancelEventArgs();
            RenderingBegin?.Invoke(this, begin);
            if (begin.Cancel)
            {
                return;
            }
            Exception error = null;
            try
            {
                localReport.Model();
            }
            catch (Exception ex)
            {
                error = ex;
            }
            status = new ReportViewerStatus(error == null);
            RenderingComplete?.Invoke(this, new RenderingCompleteEventArgs(error));
            StatusChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Exports to the given file (no dialog when a file name is given).</summary>
        public DialogResult ExportDialog(RenderingExtension extension, string deviceInfo, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return DialogResult.Cancel;
            }
            string mimeType, encoding, extensionName;
            string[] streams;
            Warning[] warnings;
            byte[] bytes = localReport.Render(extension.Name, deviceInfo, out mimeType, out encoding, out extensionName, out streams, out warnings);
            File.WriteAllBytes(fileName, bytes);
            return DialogResult.OK;
        }

        /// <summary>No printer here: nothing is printed.</summary>
        public DialogResult PrintDialog()
        {
            return DialogResult.Cancel;
        }

        public void SetDisplayMode(DisplayMode mode)
        {
            DisplayMode = mode;
        }
    }

    public class LocalReport
    {
        private static readonly RenderingExtension[] extensions =
        {
            new RenderingExtension("Excel", "Excel"),
            new RenderingExtension("PDF", "PDF"),
            new RenderingExtension("Word", "Word"),
        };

        private XDocument definition;
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

        public ReportDataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        public void LoadReportDefinition(Stream report)
        {
            definition = XDocument.Load(report);
        }

        public void LoadReportDefinition(TextReader report)
        {
            definition = XDocument.Load(report);
        }

        public RenderingExtension[] ListRenderingExtensions()
        {
            return (RenderingExtension[])extensions.Clone();
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            ReportModel model = Model();
            streams = new string[0];
            warnings = new Warning[0];
            encoding = null;
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return PdfWriter.Write(model);
                case "EXCEL":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    return SpreadsheetWriter.Write(model);
                case "WORD":
                    mimeType = "application/msword";
                    fileNameExtension = "doc";
                    return RtfWriter.Write(model);
                default:
                    throw new ArgumentException("The rendering extension '" + format + "' is not supported.", "format");
            }
        }

        /// <summary>Reads the loaded definition with its data into texts and a table.</summary>
        internal ReportModel Model()
        {
            if (definition == null)
            {
                throw new InvalidOperationException("The report definition has not been specified.");
            }
            XNamespace ns = definition.Root.Name.Namespace;
            ReportModel model = new ReportModel();

            XElement dataSet = definition.Descendants(ns + "DataSet").FirstOrDefault();
            DataTable table = null;
            if (dataSet != null)
            {
                string dataSetName = (string)dataSet.Attribute("Name");
                ReportDataSource source = dataSources.FirstOrDefault(d => d.Name == dataSetName);
                if (source == null)
                {
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + dataSetName + "'.");
                }
                table = source.Value as DataTable;
                if (table == null)
                {
                    throw new InvalidOperationException("The data source '" + dataSetName + "' is not a DataTable.");
                }
            }

            // text boxes outside any table, visible ones only, in document order
            foreach (XElement textbox in definition.Descendants(ns + "Textbox"))
            {
                if (textbox.Ancestors(ns + "Tablix").Any() || IsHidden(textbox, ns))
                {
                    continue;
                }
                string text = string.Concat(textbox.Descendants(ns + "Value").Select(v => Evaluate(v.Value, null)));
                if (!string.IsNullOrEmpty(text))
                {
                    model.Texts.Add(text);
                }
            }

            XElement tablix = definition.Descendants(ns + "Tablix").FirstOrDefault();
            if (tablix != null)
            {
                List<XElement> rows = tablix.Descendants(ns + "TablixRow").ToList();
                if (rows.Count > 0)
                {
                    model.Header = CellValues(rows[0], ns).Select(v => Evaluate(v, null)).ToList();
                }
                if (rows.Count > 1 && table != null)
                {
                    List<string> expressions = CellValues(rows[1], ns);
                    foreach (DataRow row in table.Rows)
                    {
                        model.Rows.Add(expressions.Select(e => Evaluate(e, row)).ToList());
                    }
                }
            }
            return model;
        }

        private static List<string> CellValues(XElement row, XNamespace ns)
        {
            return row.Descendants(ns + "TablixCell")
                .Select(c => string.Concat(c.Descendants(ns + "Value").Select(v => v.Value)))
                .ToList();
        }

        private static bool IsHidden(XElement item, XNamespace ns)
        {
            XElement hidden = item.Element(ns + "Visibility")?.Element(ns + "Hidden");
            return hidden != null && string.Equals(hidden.Value.Trim(), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Literal text, or "=Fields!Name.Value" read from the row.</summary>
        private static string Evaluate(string expression, DataRow row)
        {
            if (expression == null || !expression.StartsWith("="))
            {
                return expression;
            }
            const string prefix = "=Fields!";
            const string suffix = ".Value";
            if (expression.StartsWith(prefix) && expression.EndsWith(suffix))
            {
                string field = expression.Substring(prefix.Length, expression.Length - prefix.Length - suffix.Length);
                if (row == null || !row.Table.Columns.Contains(field))
                {
                    throw new InvalidOperationException("The expression '" + expression + "' refers to the field '" + field + "', which does not exist in the data set.");
                }
                return Convert.ToString(row[field], CultureInfo.InvariantCulture);
            }
            return expression.Substring(1);
        }
    }

    internal sealed class ReportModel
    {
        public readonly List<string> Texts = new List<string>();
        public List<string> Header = new List<string>();
        public readonly List<List<string>> Rows = new List<List<string>>();
    }

    internal static class SpreadsheetWriter
    {
        public static byte[] Write(ReportModel model)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            XElement table = new XElement(ss + "Table");
            foreach (string text in model.Texts)
            {
                table.Add(Row(ss, new List<string> { text }));
            }
            table.Add(Row(ss, model.Header));
            foreach (List<string> row in model.Rows)
            {
                table.Add(Row(ss, row));
            }
            XDocument doc = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                    new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Report"), table)));
            using (MemoryStream ms = new MemoryStream())
            {
                doc.Save(ms);
                return ms.ToArray();
            }
        }

        private static XElement Row(XNamespace ss, List<string> values)
        {
            return new XElement(ss + "Row", values.Select(v =>
                new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), v ?? string.Empty))));
        }
    }

    internal static class RtfWriter
    {
        public static byte[] Write(ReportModel model)
        {
            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (string text in model.Texts)
            {
                rtf.Append(Escape(text)).Append(@"\par ");
            }
            int columns = Math.Max(1, model.Header.Count);
            List<List<string>> rows = new List<List<string>> { model.Header };
            rows.AddRange(model.Rows);
            foreach (List<string> row in rows)
            {
                rtf.Append(@"\trowd\trgaph108");
                for (int i = 1; i <= columns; i++)
                {
                    rtf.Append(@"\cellx").Append(i * 9000 / columns);
                }
                rtf.Append(' ');
                for (int i = 0; i < columns; i++)
                {
                    rtf.Append(@"\intbl ").Append(Escape(i < row.Count ? row[i] : string.Empty)).Append(@"\cell ");
                }
                rtf.Append(@"\row ");
            }
            rtf.Append("}");
            return Encoding.ASCII.GetBytes(rtf.ToString());
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append('\\').Append(c);
                else if (c > 127)
                    sb.Append(@"\u").Append((int)(short)c).Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }

    internal static class PdfWriter
    {
        private const int LinesPerPage = 60;

        public static byte[] Write(ReportModel model)
        {
            List<string> lines = new List<string>(model.Texts);
            lines.Add(string.Empty);
            lines.Add(string.Join(" | ", model.Header));
            foreach (List<string> row in model.Rows)
            {
                lines.Add(string.Join(" | ", row));
            }

            List<List<string>> pages = new List<List<string>>();
            for (int i = 0; i < lines.Count; i += LinesPerPage)
            {
                pages.Add(lines.Skip(i).Take(LinesPerPage).ToList());
            }

            // objects: 1 catalog, 2 pages, 3 font, then per page: page, content
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            string kids = string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R"));
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>");
            for (int i = 0; i < pages.Count; i++)
            {
                StringBuilder content = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td\n");
                foreach (string line in pages[i])
                {
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.GetEncoding(28591).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }

            Encoding latin1 = Encoding.GetEncoding(28591);
            using (MemoryStream ms = new MemoryStream())
            {
                List<long> offsets = new List<long>();
                Action<string> write = s => { byte[] b = latin1.GetBytes(s); ms.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(ms.Position);
                    write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = ms.Position;
                write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    write(offset.ToString("D10") + " 00000 n \n");
                }
                write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                return ms.ToArray();
            }
        }

        private static string Escape(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '(' || c == ')')
                    sb.Append('\\').Append(c);
                else if (c > 255)
                    sb.Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
