/*
 * Builds the help-desk reports view: it adds a From/To date filter and a Load button to the filter
 * toolbar, then fills the request grid with help-desk report records. It then offers the grid's
 * column headers as search choices and shows the row count. Toolbar items other than the Load
 * button are kept in dynamicControl so ShowHideDynamicControls can toggle them together.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ISSManager;
using SelfServiceComman;
using ValriRix;

namespace HelpDeskClient
{
    public partial class UcHDReports : UcHelpDeskBase
    {
        #region Load
        private void Constructor()
        {
            string message;
            DateTimePicker dtp;
            ToolStripSeparator tss;
            tss = new ToolStripSeparator();

            ToolStripButton tsbtnLoad = new ToolStripButton("Load");
            tsbtnLoad.Enabled = FormBase.IsLicensed;
            tsbtnLoad.Click += new EventHandler(tsbtnLoad_Click);
            tsbtnLoad.Name = "tsbtnLoad";

            dtp = new DateTimePicker();
            dtp.Format = DateTimePickerFormat.Custom;
            // The From picker starts two days back; the To picker keeps its default value.
            dtp.Value = DateTime.Now.AddDays(-2);
            dtp.Size = new Size(100, dtp.Size.Height);

            ToolStripLabel lbl;
            lbl = new ToolStripLabel("From ");
            // Each label, host and separator goes into both the toolbar and dynamicControl, so the
            // later ShowHideDynamicControls(false) call covers them.
            dynamicControl.Add(lbl);
            bnFilter.Items.Add(lbl);

            ToolStripControlHost tschost = new ToolStripControlHost(dtp, "tsDateHostFrom");
            bnFilter.Items.Add(tschost);
            dynamicControl.Add(tschost);

            dynamicControl.Add(tss);
            bnFilter.Items.Add(tss);

            lbl = new ToolStripLabel(" To ");
            bnFilter.Items.Add(lbl);
            dynamicControl.Add(lbl);

            dtp = new DateTimePicker();
            dtp.Format = DateTimePickerFormat.Custom;
            dtp.Size = new Size(100, dtp.Size.Height);

            tschost = new ToolStripControlHost(dtp, "tsDateHostTo");
            bnFilter.Items.Add(tschost);
            dynamicControl.Add(tschost);

            bnFilter.Items.Add(tss);
            dynamicControl.Add(tss);

            // The Load button is left out of dynamicControl, so ShowHideDynamicControls does not
            // act on it.
            bnFilter.Items.Add(tsbtnLoad);

            ShowHideDynamicControls(false);

            // The first load ignores both pickers and asks for all statuses over the last ten days
            // up to now; the returned message is not used.
            dgvRequests.DataSource = FormHDClient.hdClient.GetHelpDeskProcessReports(FormHDClient.LoggedInHelpDesk, FormBase.CurrentDomainScope, SSActions.HelpDeskReports, SSStatus.All, DateTime.Now.AddDays(-10), DateTime.Now, out message);

            tsbddSearchCols.DropDownItems.Clear();
            // Because "None" comes first, each column header's drop-down index is one past its
            // position among the added headers.
            tsbddSearchCols.DropDownItems.Add("None");

            //Deleted column is not offered as a search column.
            string activeCol = "Deleted";
            foreach (DataGridViewColumn col in dgvRequests.Columns)
            {
                if (col.HeaderText != activeCol)
                {
                    tsbddSearchCols.DropDownItems.Add(col.HeaderText);
                }
            }

            lblResult.Text = string.Format("Records : {0}", dgvRequests.Rows.Count);
        }

        #endregion

    }
}
