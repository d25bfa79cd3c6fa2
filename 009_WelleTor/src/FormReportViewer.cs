/*
 * Builds a report definition at runtime from the columns of a supplied data table and shows it in
 * a local ReportViewer. Once the report can be exported, the form carries out one requested
 * action: export to a file, print, or switch to print preview. On load it generates the RDL
 * stream, binds the table as the "ReportData" source, and indexes the viewer's rendering
 * extensions by lowercase name, adding file-extension aliases. StatusChanged sets renderState to
 * Completed when export becomes possible and starts timer1. The first tick of timer1 disables it
 * and acts on ReqAction, so ReqAction and ExportFileName need to be set before rendering finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Microsoft.Reporting.WinForms;

namespace WelleTor
{
    public partial class FormReportViewer : Form
    {
        public RequestedAction ReqAction;     
        public string ExportFileName;
        
        bool initialized;
        /// <summary>
        /// Holds the generated report definition; it is replaced and the old one disposed on each
        /// reload.
        /// </summary>
        MemoryStream m_rdl;

        /// <summary>
        /// Keys are lowercase rendering extension names plus the aliases "htm" and "mht"; the
        /// dictionary stays empty until LoadRenderingExtensions runs on form load.
        /// </summary>
        Dictionary<string, RenderingExtension> renderingExts;
        ExportParameter exportParameter;
        public RenderState renderState;

        public ASNExporter exporter;
        public FormReportViewer(ExportParameter exportParameter)
        {
            InitializeComponent();
            renderState = RenderState.NotStarted;
            this.exportParameter = exportParameter;
            ExportFileName = string.Empty;

            ReqAction = RequestedAction.None;
            renderingExts = new Dictionary<string, RenderingExtension>();
        }

        private List<string> GetAvailableFields()
        {
            List<string> columns = new List<string>();
            foreach (DataColumn column in exportParameter.tableDataSource.Columns)
            {
                columns.Add(column.ColumnName);
            }

            return columns;
        }

        private MemoryStream GenerateRdl(List<string> allFields)
        {
            MemoryStream rdl = new MemoryStream();
            RdlGenerator rdlGenerator = new RdlGenerator();
            rdlGenerator.AllFields = allFields;
            // Every available column is also selected, so no column of the table is left out of
            // the report.
            rdlGenerator.SelectedFields = allFields;
            rdlGenerator.exportParameter = exportParameter;
            
            rdlGenerator.WriteXml(rdl);
            // Rewinds the stream so LoadReportDefinition reads from the start and not from the end
            // of what was just written.
            rdl.Position = 0;
            
            return rdl;
        }

        private void DumpRdl(MemoryStream rdl)
        {
        }

        internal void LoadReportViewerWithDataSource()
        {
            List<string> allFields = GetAvailableFields();
            if (m_rdl != null)
            {
                // Disposes the previous definition before the new one replaces it on a repeat
                // load.
                m_rdl.Dispose();
            }

            m_rdl = GenerateRdl(allFields);
            DumpRdl(m_rdl);
            ShowReport();
        }

        private void ShowReport()
        {
            // Returns the viewer to its default state before the new definition and data source
            // are added.
            reportViewer1.Reset();

            // set report 
            reportViewer1.LocalReport.LoadReportDefinition(m_rdl);

            reportViewer1.LocalReport.DataSources.Add(
                    new ReportDataSource("ReportData", exportParameter.tableDataSource));
           
            reportViewer1.RefreshReport();
        }

        internal void LoadRenderingExtensions()
        {
            RenderingExtension[] exts = reportViewer1.LocalReport.ListRenderingExtensions();
            foreach (RenderingExtension ext in exts)
            {
                string extName = ext.Name.ToLower();
                // A later extension with the same lowercase name overwrites an earlier entry.
                renderingExts[extName] = ext;

                // Adds aliases so a file name ending in .htm or .mht finds the HTML 4.0 or MHTML
                // renderer; for example "report.mht" gives the key "mht".
                if (extName == "HTML4.0".ToLower())
                {
                    renderingExts["htm"] = ext;
                }
                else if (extName == "MHTML".ToLower())
                {
                    renderingExts["mht"] = ext;
                }
            }
        }

        /// <summary>
        /// Exposes the same value as the public renderState field.
        /// </summary>
        public RenderState RenderingState
        {
            get { return renderState; }
        }

        public bool Export(String fileName, out string message)
        {
            bool save = false;
            message = string.Empty;
            try
            {
                // Example: "C:\out\Report.PDF" gives ".PDF", which is lowercased and trimmed to
                // "pdf". A name with no extension gives "", which matches no key and takes the
                // error path.
                string extname = Path.GetExtension(fileName).ToLower().Trim('.');

                if (renderingExts.ContainsKey(extname))
                {
                    // Returns true only when the export dialog, prefilled with this file name,
                    // ends with OK.
                    save = reportViewer1.ExportDialog(renderingExts[extname], string.Empty, fileName) == DialogResult.OK;
                }
                else
                {
                    message = "Fail to export target file, may due to invalid file name.";
                }
            }
            catch (System.Exception ex)
            {
                // The exception is both returned in message and shown in an error box, and the
                // method returns false.
                message = ex.Message;
                MessageBox.Show(message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            return save;
        }

        private void FormReportViewer_Load(object sender, EventArgs e)
        {
            LoadReportViewerWithDataSource();
            LoadRenderingExtensions();
        }

        private void reportViewer1_RenderingBegin(object sender, CancelEventArgs e)
        {
        }

        private void reportViewer1_RenderingComplete(object sender, RenderingCompleteEventArgs e)
        {
            // Sets Completed without starting the timer; only StatusChanged starts it.
            renderState = RenderState.Completed;
        }

        private void FormReportViewer_Shown(object sender, EventArgs e)
        {
        }

        private void reportViewer1_StatusChanged(object sender, EventArgs e)
        {
            if (renderState != RenderState.Completed)
            {
                renderState = reportViewer1.CurrentStatus.CanExport ? RenderState.Completed : RenderState.Rendering;
                if (renderState == RenderState.Completed)
                {
                    // The requested action runs on a later timer tick instead of inside this
                    // status event.
                    timer1.Enabled = true;
                }
            }
        }

        public void Print()
        {
            reportViewer1.PrintDialog();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Only export one
            timer1.Enabled = false;
            if (ReqAction == RequestedAction.Export)
            {
                string message;
                // The result and message are ignored; the form closes whether or not the export
                // succeeded.
                Export(ExportFileName, out message);

                // close
                this.Close();
            }
            else if (ReqAction == RequestedAction.Print)
            {
                reportViewer1.PrintDialog();

                // close
                this.Close();
            }
            else if (ReqAction == RequestedAction.PrintPreview)
            {
                // Print preview keeps the form open, maximized and visible in the taskbar.
                reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
                this.ShowInTaskbar = true;
                this.WindowState = FormWindowState.Maximized;
            }
        }

        private void FormReportViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the viewer whenever the form closes, including the automatic close after
            // Export or Print.
            reportViewer1.Dispose();
        }
    }
}
