using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SelfServiceComman; 
using ValriRix;

namespace AdminConsole
{
    public partial class UCSelfServiceReport : UserControl
    {
        private string GetReportDescription()
        {
            string subject;
            DateTime? fromDate, toDate;

            switch ((this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text)
            {
                case "Date Range":
                    fromDate = this.GetFromToDate(out toDate);
                    subject = (this.selectedFeature + " - " + this.selectedAction + this.selectedStatus) == "All"
                        ? "" : (this.selectedStatus + " Requests From " + fromDate + " To " + toDate);
                    break;
                case "All":
                    subject = (this.selectedFeature + " - " + this.selectedAction + this.selectedStatus) == "All"
                        ? "" : (this.selectedStatus + " Requests");
                    break;
                default:
                    subject = (this.selectedFeature + " - " + this.selectedAction + this.selectedStatus) == "All"
                        ? "" : (this.selectedStatus + " Requests in " + (this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text);
                    break;
            }

            return subject;
        }

        private DataTable GetSourceFromGrid()
        {
            DataTable source = new DataTable("Status"); 
            foreach (DataGridViewColumn dgvc in this.dgvReports.Columns)
                source.Columns.Add(dgvc.HeaderText);

            foreach (DataGridViewRow dgvr in this.dgvReports.Rows)
            {
                List<string> data = new List<string>();
                foreach (DataGridViewCell cell in dgvr.Cells)
                    data.Add(cell.Value == null ? "" : cell.Value.ToString());
                source.Rows.Add(data.ToArray());
            }

            return source;
        }

        private DateTime? GetFromToDate(out DateTime? toDate)
        {
            DateTime? fromDate = null;
            if (((this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text == "All"))
                toDate = null;
            else  
                toDate = DateTime.Now;

            if (((this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text == "Date Range"))
            {
                    fromDate = ((this.bnFilter.Items["tscbStart"] as ToolStripControlHost).Control as DateTimePicker).Value;
                    toDate = ((this.bnFilter.Items["tscbEnd"] as ToolStripControlHost).Control as DateTimePicker).Value;
            }
            else 
                if (((this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text == "Last 90 Days"))
                {
                    fromDate = DateTime.Now.AddDays(-90);
                }
                else
                    if (((this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text == "Last Two Days"))
                    {
                        fromDate = DateTime.Now.AddDays(-2);
                    }
                    else
                        if (((this.bnFilter.Items["tsddbDuration"] as ToolStripDropDownButton).Text == "Date Wise"))
                        {
                            fromDate = DateTime.Now.Date;
                        }
            return fromDate;
        }
     

        private void dgvReports_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
           
        }

        private void SearchGrid(DataGridView gv, string keyWord)
        {
           
            int count = 0;
            gv.CurrentCell = null;
            DataTable table = gv.DataSource as DataTable;
            if (table != null)
            {
                // a bound grid filters its view (Mono lets no row at the binding's position be hidden)
                table.DefaultView.RowFilter = string.IsNullOrEmpty(keyWord) ? string.Empty : string.Join(" OR ", table.Columns.Cast<DataColumn>().Select(c => string.Format(
                    "CONVERT([{0}], 'System.String') LIKE '%{1}%'", c.ColumnName, System.Text.RegularExpressions.Regex.Replace(keyWord, @"[\[\]%*]", "[$0]").Replace("'", "''"))));
                return;
            }
            foreach (DataGridViewRow dr in gv.Rows)
            {
                bool visible = false;
                if (string.IsNullOrEmpty(keyWord))
                {
                    visible = true;
                }
                else
                {
                    foreach (DataGridViewCell dc in dr.Cells)
                    {
                        if (dc.Value == null) continue;
                        if(dc.Value.ToString().ToLower().Contains(keyWord.ToLower()))
                        {
                            visible = true;
                            break;
                        }
                    }
                }
                dr.Visible = visible;
                count++;
            }
        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            CommonMethods.PaintHeader(sender, e);
        }

        private void PopulateReport()
        {
            this.formprogress = new FormProgress("Populating Status....", false);
            this.bgwReportLoad.RunWorkerAsync();
            this.formprogress.ShowDialog();
        }

#if OTHER_VERSION
        private void bgwReportLoad_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new EventHandler(delegate
            {
            DateTime? fromDate, toDate;
            fromDate = this.GetFromToDate(out toDate);

            if (fromDate == null)
            {
                this.dgvReports.Sort(this.dgvReports.Columns[3], ListSortDirection.Descending);
                return;
            }

            string feature = "";
            if ((this.bnFilter.Items["bindingNavigatorUserToolStripItem"] as ToolStripDropDownButton).Text != "All")
                feature = (this.bnFilter.Items["bindingNavigatorUserToolStripItem"] as ToolStripDropDownButton).Text;

            string status = "";
            if ((this.bnFilter.Items["bindingNavigatorStatusToolStripItem"] as ToolStripDropDownButton).Text != "All")
                status = (this.bnFilter.Items["bindingNavigatorStatusToolStripItem"] as ToolStripDropDownButton).Text;

            string action = "";
            
            if ((this.bnFilter.Items["bindingNavigatorActionToolStripItem"] as ToolStripDropDownButton).Text != "All")
                action = (this.bnFilter.Items["bindingNavigatorActionToolStripItem"] as ToolStripDropDownButton).Text;

            List<SSRequestStatus> rss = new List<SSRequestStatus>();
            
            if(feature.Count() == 0)
            { rss = ListSSRequestStatus.Instance.DataSource.ListSSRequestStatus .Where(
                (s => s.REQUEST_DATE >= fromDate.Value.Date && s.REQUEST_DATE <= toDate.Value.Date && (status == "" || s.STATUS == status) && (action == "" || s.RequestAction == action))).ToList(); } else
            { rss =  ListSSRequestStatus.Instance.DataSource.ListSSRequestStatus .Where(
                             (s => s.REQUEST_DATE >= fromDate.Value.Date && s.REQUEST_DATE <= toDate.Value.Date && (status == "" || s.STATUS == status) && (action == "" || s.RequestAction == action) && s.FEATURE == feature ) ).ToList(); }

            this.dgvReports.DataSource = rss;
            string sortProperty = this.dgvReports.Columns[3].DataPropertyName;
            this.dgvReports.DataSource = rss.OrderByDescending(r => typeof(SSRequestStatus).GetProperty(sortProperty).GetValue(r, null)).ToList();

        }));
        }

#endif
        private void bgwReportLoad_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.formprogress.Close();
        }

        private void dgvReports_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            this.Details.Visible = true;

        }
    }
}
