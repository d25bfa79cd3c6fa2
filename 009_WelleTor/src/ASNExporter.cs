/*
 * Prepares a table of report data and routes export, print and print-preview requests through a
 * FormReportViewer created in each constructor. The data comes either from a given ExportParameter
 * or from a DataGridView's columns and formatted cell text. Each request first stores its
 * RequestedAction and any file name on the form. If the form's renderState is Completed, the
 * action runs at once; otherwise the form is only shown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.IO;
using System.Drawing.Drawing2D;

namespace WelleTor
{
    public partial class ASNExporter
    {
        public FormReportViewer FormControl;
        private ExportParameter exportParameter;
        private bool reportViewerLoaded;
        private bool initialized;
        private MemoryStream m_rdl;
        /// <summary>
        /// Keyed by string; created before initializeDocType runs in both constructors.
        /// </summary>
        private Dictionary<String, RenderingExtension> renderingExts;
        public bool IsInitialized
        {
            get
            {
                return this.initialized;
            }
        }
        //Constructor
        public ASNExporter(ExportParameter exportParameter)
        {
            this.renderingExts = new Dictionary<String, RenderingExtension>();
            initializeDocType();
            this.exportParameter = exportParameter;
            this.initialized = true;
            FormControl = new FormReportViewer(this.exportParameter);
        }
        //GridView循环出一行行数据
        public ASNExporter(DataGridView dataGridView, int startColIndex)
        {
            this.renderingExts = new Dictionary<String, RenderingExtension>();

            initializeDocType();
            if (dataGridView != null)
            {
                initialized = true;
                exportParameter.tableDataSource = new DataTable();

                #region 获取报表表头数据
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    // Only columns from startColIndex on become table columns, e.g. startColIndex
                    // 2 on a five-column grid gives three table columns.
                    if (column.Index >= startColIndex)//读取title内容
                    {
                        exportParameter.tableDataSource.Columns.Add(column.Name);
                    }
                }
                #endregion

                #region 获取报表内容数据
                foreach (DataGridViewRow row in dataGridView.Rows)
                {

                    List<string> rowValues = new List<string>();
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Cells are skipped by the same startColIndex test, so each row array
                        // lines up with the table columns added above.
                        if (cell.ColumnIndex < startColIndex)//读取文字内容
                            continue;
                        // FormattedValue gives the text as shown in the grid, so every table value
                        // is a string.
                        rowValues.Add(cell.FormattedValue.ToString());
                    }
                    exportParameter.tableDataSource.Rows.Add(rowValues.ToArray());
                }

                #endregion
            }
            FormControl = new FormReportViewer(this.exportParameter);
        }

        private void startform()
        {
            this.FormControl.Show();
        }

        /// <summary>
        /// Returns true only when rendering is complete and the form's Export succeeds; otherwise
        /// it returns false with an empty message after showing the form.
        /// </summary>
        public bool ExportDataSource(String fileName, out String message)
        {
            message = String.Empty;
            bool returnValue = false;
            // File name and action are set before the render check, so they are already on the
            // form when it is shown.
            this.FormControl.ExportFileName = fileName;
            this.FormControl.ReqAction = RequestedAction.Export;
            if (this.FormControl.renderState == RenderState.Completed)
            {
                returnValue = this.FormControl.Export(fileName, out message);
            }
            else
            {
                this.FormControl.Show();
            }
            return returnValue;
        }

        public void Dispose()
        {
            // The form is closed before it is disposed.
            this.FormControl.Close();
            this.FormControl.Dispose();
        }

        public void PrintPreview()
        {
            this.FormControl.ReqAction = RequestedAction.PrintPreview;

            //reshow the form report to preview
            if (this.FormControl.renderState == RenderState.Completed)
            {
                // Switches the already rendered report to print layout and maximizes its window
                // instead of rendering again.
                this.FormControl.reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
                this.FormControl.ShowInTaskbar = true;
                this.FormControl.WindowState = FormWindowState.Maximized;
            }
            else
            {
                //shot a hidden form report to initiate printPreview action
                this.FormControl.Show();
            }
        }

        public void Print()
        {
            this.FormControl.ReqAction = RequestedAction.Print;

            if (this.FormControl.renderState == RenderState.Completed)
            {
                // Prints right away only because rendering has already completed.
                this.FormControl.Print();
            }
            else
            {
                //shot a hidden form report to initiate print action
                this.FormControl.Show();
            }
        }
    }
}
