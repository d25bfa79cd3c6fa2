/*
 * Exports a data table to a file as CSV, HTML, PDF, Excel or Word, using the parameter object
 * built by the main form. CSV and HTML are handed to helper classes, while PDF, Excel and Word go
 * through an offscreen ReportViewer. For those three, Export builds an RDL report definition from
 * the table's columns, loads it and the table into the viewer, and reads the viewer's rendering
 * extensions. It then renders the bytes in the format picked by the file name's extension and
 * writes them to disk.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Data;
using System.IO;

namespace WelleTor
{
    public class ExportLib
    {
        /// <summary>
        /// Created in the constructor and never placed on a form, so it is used only to render
        /// reports in memory.
        /// </summary>
        private ReportViewer reportViewer1;
        /// <summary>
        /// Current report definition stream; each refresh disposes the previous one before
        /// replacing it.
        /// </summary>
        private MemoryStream m_rdl;
        /// <summary>
        /// Rendering extensions keyed by the file extension they produce ("pdf", "xls", "doc"), so
        /// Export can look one up directly from the target file name.
        /// </summary>
        private Dictionary<string, RenderingExtension> renderingExts;
        // This parameter serves as an interface between ExportLibfile3 and main form.
        // If additional fields are required to be collected in 
        // main form UI and provided to ExportLibfile3, add the derived class from exportparameter 
        // and cast it to export parameter in the constructor
        ExportParameter exportParameter;

        /// <summary>
        /// Renames the columns on the table held by the parameter in place, so every later read of
        /// the table, including the report data source, sees the stripped names.
        /// </summary>
        public ExportLib(ExportParameter exportParameter)
        {
            renderingExts = new Dictionary<string, RenderingExtension>();
            reportViewer1 = new ReportViewer();
            this.exportParameter = exportParameter;
            //Rename the class name of the tableDataSource to be 
            //used by the XMLGenerator
            foreach (DataColumn entry in this.exportParameter.tableDataSource.Columns)
            {
                entry.ColumnName = FormatColumns(entry.ColumnName);
            }
        }

        // By default, all columns are displayed and available for further operations
        private List<string> GetAvailableFields()
        {
            List<string> columns = new List<string>();
            foreach (DataColumn entry in exportParameter.tableDataSource.Columns)
            {
                // The constructor has already stripped these names, so formatting them again
                // leaves them unchanged.
                columns.Add(FormatColumns(entry.ColumnName));
            }
            return columns;
        }

        /// <summary>
        /// Removes '.', '$', '#' and '[' from a column name; for example "Cost.$#" becomes "Cost".
        /// </summary>
        public static string FormatColumns(string col)
        {
            string ret = string.Empty;
            ret = col.Replace(".", "").Replace("$", "").Replace("#", "").Replace("[", "");
            return ret;
        }

        private MemoryStream GenerateRdl(List<string> allFields)
        {
            MemoryStream rdl = new MemoryStream();
            RdlGenerator generator = new RdlGenerator();
        generator.AllFields = allFields;
            // Every available field is also marked as selected, so the report shows all columns.
            generator.SelectedFields = allFields;
            generator.exportParameter = exportParameter;
            generator.WriteXml(rdl);
            // Rewinds the stream so LoadReportDefinition reads the RDL from its start rather than
            // from the end where writing stopped.
            rdl.Position = 0;
            return rdl;
        }

        private void DumpRdl(MemoryStream rdl)
        {
        }

        internal void LoadReportViewerWithDataSource()
        {
            // Generate RDL
            List<string> allFields = GetAvailableFields();
            if (m_rdl != null)
            {
                m_rdl.Dispose();
            }
            m_rdl = GenerateRdl(allFields);
            DumpRdl(m_rdl);
            // Show report 
            ShowReport();
        }

        private void ShowReport()
        {
            // Reset clears the previous definition and data sources, so the Add below does not
            // pile up sources across repeated exports.
            reportViewer1.Reset();
            reportViewer1.LocalReport.LoadReportDefinition(m_rdl);
            // ReportViewer binds local data sources by name, so "ReportData" has to match the
            // dataset name in the generated definition.
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ReportData", (System.Data.DataTable)exportParameter.tableDataSource));
            reportViewer1.RefreshReport();
        }

        // Collect all valid rendering extensions
        internal void LoadRenderingExtensions()
        {
            renderingExts.Clear();
            // Atleast reportViewer load must have executed before control execution comes here !
            RenderingExtension[] extensions = reportViewer1.LocalReport.ListRenderingExtensions();
            for (int i = 0; i < extensions.Length; i++)
            {
                RenderingExtension entry = extensions[i];
                string name = (entry.Name).ToLower();

                // Only these three extensions are kept; Excel and Word are stored under their file
                // extensions, and any other extension is ignored.
                if (name == "pdf")
                {
                    renderingExts[name] = entry;
                }
                else if (name == "excel")
                {
                    renderingExts["xls"] = entry;
                }
                else if (name == "word")
                {
                    renderingExts["doc"] = entry;
                }
            }
        }

        /// <summary>
        /// Returns true only when a file was written; on failure, message carries the exception
        /// text.
        /// </summary>
        public bool Export(out string message)
        {
            bool ret = false;
            DataTable inputTable = null;
            // clear the text error label
            message = string.Empty;
            try
            {
                FileType type = exportParameter.FileType;
                inputTable = exportParameter.tableDataSource as DataTable;
                switch (type)
                {
                    case FileType.CSV:
                        CSVUtil.CreateCsvFile(exportParameter.FileName, inputTable);
                        ret = true;
                        break;
                    case FileType.HTML:
                        HTMLUtil.CreateHTMLFile(exportParameter);
                        ret = true;
                        break;
                    case FileType.PDF:
                    case FileType.XLS:
                    case FileType.DOC:
                        // Refresh report with new data
                        LoadReportViewerWithDataSource();
                        LoadRenderingExtensions(); // clears and loads again !

                        // For a file name like "Out.XLS" this yields "xls", so the render format
                        // comes from the extension rather than from FileType.
                        string format = Path.GetExtension(exportParameter.FileName).ToLower().Trim(new char[] { '.' });

                        // An extension with no matching renderer leaves ret false and message
                        // empty.
                        if (renderingExts.ContainsKey(format))
                        {
                            string mimeType;
                            string encoding;
                            string fileNameExtension;
                            string[] streams;
                            Warning[] warnings;
                            // Maps the file extension back to the renderer name, "xls" to "Excel"
                            // and "doc" to "Word"; "pdf" passes through unchanged.
                            byte[] bytes = reportViewer1.LocalReport.Render(
                                    (format == "xls") ? "Excel" : (format == "doc") ? "Word" : format, "",
                                    out mimeType, out encoding, out fileNameExtension, out streams, out warnings);
                             // FileMode.Create overwrites any existing file of that name.
                             System.IO.FileStream fs = new FileStream(exportParameter.FileName, FileMode.Create);
                              fs.Write(bytes, 0, bytes.Length);
                              fs.Close();
                            reportViewer1.Dispose();
                            ret = true;
                        }
                        break;
                }
                
            }
            catch (Exception e)
            {
                // Each branch sets ret to true only as its last step, so ret is still false when
                // an exception lands here.
                message = e.Message;
                return ret;
            }

            return ret;
        }

        private void FormReportViewer_Load(object sender, EventArgs e)
        {
           
        }
    }
}
