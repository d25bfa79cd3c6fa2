using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using Rdl;
using WelleTor;
using Xunit;

namespace Tests
{
    public class WelleTorTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "welletor-" + Guid.NewGuid().ToString("N"));

        public WelleTorTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static DataTable Table()
        {
            DataTable table = new DataTable("Audit");
            table.Columns.Add("User.Name");
            table.Columns.Add("Action");
            table.Rows.Add("alice", "Reset, done");
            table.Rows.Add("bob", "Unlock");
            return table;
        }

        private ExportParameter Parameter(FileType type, string fileName)
        {
            ExportParameter ep = new ExportParameter();
            ep.tableDataSource = Table();
            ep.FileType = type;
            ep.FileName = Path.Combine(dir, fileName);
            ep.ReportTitle = "Audit report";
            ep.Theme = "Green";
            return ep;
        }

        private static string Export(ExportParameter ep)
        {
            string message;
            Assert.True(new ExportLib(ep).Export(out message), message);
            return File.ReadAllText(ep.FileName);
        }

        [Fact]
        public void ExportLib_Csv_WritesHeaderAndRowsAndQuotesCommas()
        {
            string csv = Export(Parameter(FileType.Excel_CSV, "a.csv"));
            string[] lines = csv.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("UserName,Action", lines[0]);
            Assert.Equal("alice,\"Reset, done\"", lines[1]);
            Assert.Equal("bob,Unlock", lines[2]);
        }

        [Fact]
        public void ExportLib_Html_WritesTitleThemeStyleAndCells()
        {
            string html = Export(Parameter(FileType.HTML, "a.html"));
            Assert.Contains("<title>Audit report</title>", html);
            Assert.Contains("#048000", html);   // the Green theme of the export settings gets its style
            Assert.Contains("alice", html);
            Assert.Contains("Unlock", html);
        }

        [Fact]
        public void RdlGenerator_WritesRdlWithDataSetFieldsAndTable()
        {
            Type generatorType = typeof(ExportLib).Assembly.GetType("WelleTor.RdlGenerator");
            object generator = Activator.CreateInstance(generatorType, true);
            var fields = new System.Collections.Generic.List<string> { "UserName", "Action" };
            generatorType.GetProperty("AllFields").SetValue(generator, fields);
            generatorType.GetProperty("SelectedFields").SetValue(generator, fields);
            ExportParameter gray = Parameter(FileType.PDF, "x.pdf");
            gray.Theme = "Gray";
            generatorType.GetField("exportParameter").SetValue(generator, gray);
            MemoryStream rdl = new MemoryStream();
            generatorType.GetMethod("WriteXml").Invoke(generator, new object[] { rdl });

            string xml = Encoding.UTF8.GetString(rdl.ToArray());
            Assert.Contains("http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition", xml);
            rdl.Position = 0;
            Report report = (Report)new XmlSerializer(typeof(Report)).Deserialize(rdl);
            DataSetsType dataSets = (DataSetsType)report.Items[Array.IndexOf(report.ItemsElementName, ItemsChoiceType80.DataSets)];
            Assert.Equal("ReportData", dataSets.DataSet[0].Name);
            FieldsType fieldsType = (FieldsType)Array.Find(dataSets.DataSet[0].Items, i => i is FieldsType);
            Assert.Equal(new[] { "UserName", "Action" }, Array.ConvertAll(fieldsType.Field, f => (string)f.Items[0]));
            Assert.Contains("=Fields!Action.Value", xml);
            XNamespace ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
            XElement cell = XDocument.Parse(xml).Descendants(ns + "Textbox").First(t => (string)t.Attribute("Name") == "Action");
            Assert.NotEqual(((string)cell.Element(ns + "Style").Element(ns + "BackgroundColor")).ToUpperInvariant(),
                ((string)cell.Descendants(ns + "TextRun").First().Element(ns + "Style").Element(ns + "Color")).ToUpperInvariant()); // the values can be read
        }

        [Fact]
        public void CsvReaders_ARowWiderThanTheHeaderIsAnError()
        {
            string file = Path.Combine(dir, "wide.csv");
            File.WriteAllText(file, "User,Action\nalice,Reset,extra\n");
            Assert.Throws<ArgumentException>(() => CSVUtil.GetDatatableFromCSV(file));
            Assert.Throws<ArgumentException>(() => GeneralLib.Export.CSVUtil.GetDatatableFromCSV(file));
        }

        [Fact]
        public void ExportLib_Pdf_RendersTheRowsThroughTheReportViewer()
        {
            string pdf = Export(Parameter(FileType.PDF, "a.pdf"));
            Assert.StartsWith("%PDF-", pdf);
            Assert.Contains("(Audit report)", pdf);
            Assert.Contains("alice | Reset, done", pdf);
            Assert.Contains("%%EOF", pdf);
        }

        [Fact]
        public void ExportLib_XlsAndDoc_RenderTheRows()
        {
            string xls = Export(Parameter(FileType.Excel_XLS, "a.xls"));
            Assert.Contains("Workbook", xls);
            Assert.Contains(">bob<", xls);
            string doc = Export(Parameter(FileType.DOC, "a.doc"));
            Assert.StartsWith("{\\rtf1", doc);
            Assert.Contains("Unlock\\cell", doc);
        }

        [Fact]
        public void ASNExporter_ExportsThroughTheHiddenReportViewerForm()
        {
            ExportParameter ep = Parameter(FileType.PDF, "viewer.pdf");
            ASNExporter exporter = new ASNExporter(ep);
            string message;
            exporter.ExportDataSource(ep.FileName, out message);
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!File.Exists(ep.FileName) && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(RenderState.Completed, exporter.FormControl.RenderingState);
            Assert.Contains("bob | Unlock", File.ReadAllText(ep.FileName));
        }

        [Fact]
        public void ExportParameter_PageSizeWithoutAPrinter_LetsTheSavedExportSettingsComeBack()
        {
            // ExportSettings.GetExportParameter sets PageSize before the logo/footer/page-number choices, in one try
            SelfServiceComman.ExportSettings settings = new SelfServiceComman.ExportSettings();
            settings.exportParameter.PageSize = "A4";
            settings.exportParameter.needLogo = true;
            settings.exportParameter.needFooter = false;
            settings.exportParameter.needPageNumber = false;
            settings.Save(dir);

            ExportParameter read = SelfServiceComman.ExportSettings.GetExportParameter(dir);
            Assert.Equal("A4", read.PageSize);
            Assert.True(read.needLogo);
            Assert.False(read.needFooter);
            Assert.False(read.needPageNumber);
        }

        [Fact]
        public void ExportLib_UnknownExtension_ExportsNothing()
        {
            ExportParameter ep = Parameter(FileType.PDF, "a.txt");
            string message;
            Assert.False(new ExportLib(ep).Export(out message));
            Assert.False(File.Exists(ep.FileName));
        }
    }
}
