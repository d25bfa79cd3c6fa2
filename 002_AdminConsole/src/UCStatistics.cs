/*
 * Shows admin statistics as a chart whose data comes from the admin client's StatisticsReport
 * call, filtered by toolbar choices of type, action, status, chart type and duration. The
 * constructor fills the drop-downs and adds hidden date pickers, and the Load event checks the
 * account-management settings before the first chart load. Each load starts a background worker
 * that marshals LoadChart back onto the UI thread while a progress dialog is shown, and the
 * worker's completion closes that dialog. The drop-down buttons' Text values are the shared state:
 * click handlers write the chosen item's text there, and LoadChart and GetFromToDate read it back
 * and match or parse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;

using SelfServiceComman;
using System.ServiceModel;
using ValriRix;

namespace AdminConsole
{
    public partial class UCStatistics : FormBase
    {
        #region Constructors

        public UCStatistics()
        {
            // Font mode is set before InitializeComponent so the base form applies it while the
            // designer controls are created.
            FormBase.fontMode = FontMode.Custom;
            InitializeComponent();
            // Date pickers must exist before ShowHideDynamicControls hides them, and
            // PopulateAction must run before PopulateStatus because the status list depends on the
            // selected action text.
            this.LoadDynamicControls();
            this.ShowHideDynamicControls(false);
            this.PopulateChartType();
            this.PopulateAction();
            this.PopulateStatus();
            if (this.status != SSStatus.All)
            {
                this.tsddnStatus.Text = status.ToString();
            }
            if (this.action != SSActions.All)
            {
                this.tsddnAction.Text = action.ToString();
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Toolbar items for the custom date range, shown or hidden together; the Load button is
        /// not in this list, so it stays visible.
        /// </summary>
        private List<ToolStripItem> dynamicControl = new List<ToolStripItem>();

        /// <summary>
        /// A new progress dialog is created for each chart load and closed by
        /// bgwLoadChart_RunWorkerCompleted.
        /// </summary>
        private FormProgress formProgress;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartStatistics;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.BindingNavigator bnFilter;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripDropDownButton tsddbType;
        private System.Windows.Forms.ToolStripMenuItem helpDeskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selfServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem comparisionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripDropDownButton tsddnAction;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripDropDownButton tsddnStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel tslDuration;
        private System.Windows.Forms.ToolStripDropDownButton tsddbDuration;
        private System.Windows.Forms.ToolStripMenuItem last3DaysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last7DayhsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem last10DaysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripDropDownButton tsddnChartType;
        private System.Windows.Forms.ToolStripMenuItem todayToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker bgwLoadChart;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolStripButton tsbtnSave;

        #endregion

        #region Properties

        /// <summary>
        /// Public filter value read only by the constructor to preset the Action drop-down text.
        /// </summary>
        public SSActions action = SSActions.All;

        /// <summary>
        /// Public filter value read only by the constructor to preset the Status drop-down text.
        /// </summary>
        public SSStatus status = SSStatus.All;

        #endregion

        #region Handlers

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            // Header painting is handled by the shared FormBase routine.
            PaintHeaderLabel(sender, e);
        }

        private void tsbtnLoad_Click(object sender, EventArgs e)
        {
            DateTimePicker fromDate = null;
            DateTimePicker toDate = null;
            try
            {
                // The pickers are found by the names given to their ToolStripControlHost in
                // LoadDynamicControls.
                fromDate = ((ToolStripControlHost)this.bnFilter.Items["FromDate"]).Control as DateTimePicker;
                toDate = ((ToolStripControlHost)this.bnFilter.Items["ToDate"]).Control as DateTimePicker;

                TimeSpan _duration = toDate.Value - fromDate.Value;

                // TimeSpan.Days is whole days truncated, so a range of 10 days 23 hours passes
                // while 11 days resets to the last 10 days.
                if (_duration.Days > 10)
                {
                    MessageBox.Show("Maximum duration period is 10 days", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    toDate.Value = DateTime.Now;
                    fromDate.Value = DateTime.Now.AddDays(-10);
                }

                // Recomputed because the previous block may have replaced both dates.
                _duration = toDate.Value - fromDate.Value;

                // A From date after the To date gives a negative span, e.g. from the 5th to the
                // 3rd is -2 days, and the range is reset to the last day.
                if (_duration.Days < 0)
                {
                    MessageBox.Show("Invalid date range", SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    toDate.Value = DateTime.Now;
                    fromDate.Value = DateTime.Now.AddDays(-1);
                }
            }
            catch { }

            IntializeChart();
        }

        private void ShowHideDynamicControls(bool show)
        {
            foreach (var tsItem in dynamicControl)
            {
                tsItem.Visible = show;
            }
        }

        /// <summary>
        /// Shows the From/To pickers; choosing a preset duration afterwards does not hide them
        /// again.
        /// </summary>
        private void customToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHideDynamicControls(true);
        }

        private void tsddnAction_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Changing the action rebuilds the status list, which also resets the status text to
            // All.
            this.tsddnAction.Text = e.ClickedItem.Text;
            this.PopulateStatus();
        }

        private void tsddnStatus_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.tsddnStatus.Text = e.ClickedItem.Text;
            // The duration controls appear only for a specific status; with All, GetFromToDate
            // sees tslDuration hidden and sends no dates.
            this.tsddbDuration.Visible = e.ClickedItem.Text != SSStatus.All.ToString();
            this.tslDuration.Visible = e.ClickedItem.Text != SSStatus.All.ToString();
            if (this.tsddbDuration.Text == "Select Date")
            {
                // The date pickers follow the status only when the duration is already Select
                // Date.
                this.ShowHideDynamicControls(e.ClickedItem.Text != SSStatus.All.ToString());
            }
        }

        private void tsddbDuration_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // This text is matched literally in GetFromToDate, so the menu item texts must stay
            // exactly equal to those strings.
            this.tsddbDuration.Text = e.ClickedItem.Text;
        }

        /// <summary>
        /// Returns the From date and sets toDate through the out parameter; both stay null when the
        /// duration label is hidden, meaning no date filter.
        /// </summary>
        private DateTime? GetFromToDate(out DateTime? toDate)
        {
            DateTime? fromDate = null;
            DateTimePicker fromDateCtrl = ((ToolStripControlHost)bnFilter.Items["FromDate"]).Control as DateTimePicker;
            DateTimePicker toDateCtrl = ((ToolStripControlHost)bnFilter.Items["ToDate"]).Control as DateTimePicker;

            fromDate = null;
            toDate = null;
            if (this.tslDuration.Visible)
            {
                // Every preset ends now; only Select Date overrides the end with the picker value.
                toDate = DateTime.Now;

                if (this.tsddbDuration.Text == "Select Date")
                {
                    fromDate = (fromDateCtrl as DateTimePicker).Value;
                    toDate = (toDateCtrl as DateTimePicker).Value;
                }
                else if (this.tsddbDuration.Text == "Last 10 days")
                {
                    // E.g. at noon on the 20th this gives noon on the 10th as the start.
                    fromDate = DateTime.Now.AddDays(-10);
                }
                else if (this.tsddbDuration.Text == "Last 3 days")
                {
                    fromDate = DateTime.Now.AddDays(-3);
                }
                else if (this.tsddbDuration.Text == "Last 7 days")
                {
                    fromDate = DateTime.Now.AddDays(-7);
                }
                else if (this.tsddbDuration.Text == "Today")
                {
                    // AddDays(0) adds nothing, so Today sends the current time as both start and
                    // end.
                    fromDate = System.DateTime.Now.AddDays(0);
                }
            }
            return fromDate;
        }

        private void PopulateChartType()
        {
            this.tsddnChartType.DropDownItems.Clear();
            // Every SeriesChartType name is offered; LoadChart parses the chosen text back with
            // Enum.Parse.
            string[] chartTypes = Enum.GetNames(typeof(SeriesChartType));
            foreach (string item in chartTypes)
            {
                this.tsddnChartType.DropDownItems.Add(item);
            }
            this.tsddnChartType.Text = SeriesChartType.Pie.ToString();
        }

        private void PopulateAction()
        {
            this.tsddnAction.DropDownItems.Clear();
            // All is added first and the loop skips it, so it appears once and at index 0, which
            // becomes the default.
            this.tsddnAction.DropDownItems.Add(SSActions.All.ToString());
            string[] actions = Enum.GetNames(typeof(SSActions));
            foreach (string item in actions)
            {
                // SecurityQuestion and Enrollment are never offered as actions.
                if (item != SSActions.All.ToString() && item != SSActions.SecurityQuestion.ToString() && item != SSActions.Enrollment.ToString())
                    this.tsddnAction.DropDownItems.Add(item);
            }
            this.tsddnAction.Text = this.tsddnAction.DropDownItems[0].Text;
        }

        private void PopulateStatus()
        {
            this.tsddnStatus.DropDownItems.Clear();
            // With action All only the All status is listed, because the loop below is skipped.
            this.tsddnStatus.DropDownItems.Add(SSStatus.All.ToString());
            if (tsddnAction.Text != SSActions.All.ToString())
            {
                string[] status = Enum.GetNames(typeof(SSStatus));
                foreach (string item in status)
                {
                    if (item == SSStatus.All.ToString())
                        continue;

                    // Login, Ageing and AccountUnlock offer only Success and Error; every other
                    // action lists all non-All statuses.
                    if ((tsddnAction.Text == SSActions.Login.ToString()) || (tsddnAction.Text == SSActions.Ageing.ToString()) || (tsddnAction.Text == SSActions.AccountUnlock.ToString()))
                    {
                        if (item == SSStatus.Success.ToString() || item == SSStatus.Error.ToString())
                            this.tsddnStatus.DropDownItems.Add(item);
                    }
                    else
                    {
                        this.tsddnStatus.DropDownItems.Add(item);
                    }
                }
            }
            // Index 0 is always All, so each rebuild resets the status filter.
            this.tsddnStatus.Text = this.tsddnStatus.DropDownItems[0].Text;
        }

        #endregion

        #region Methods

        private void LoadChart()
        {
            // Locals shadow the public fields; the query is built only from the drop-down texts.
            SSActions action = SSActions.All;
            SelfServiceComman.SSStatus status = SSStatus.All;
            string fromToDates = string.Empty;

            if (this.tsddnAction.Text != SSActions.All.ToString())
            {
                // Enum.Parse throws if the text is not a member name, so drop-down texts must
                // equal SSActions names.
                action = (SSActions)Enum.Parse(typeof(SSActions), this.tsddnAction.Text);
            }

            if (this.tsddnStatus.Text != SSStatus.All.ToString())
            {
                status = (SSStatus)Enum.Parse(typeof(SSStatus), this.tsddnStatus.Text);
            }

            DateTime? toDate;

            // Arguments are evaluated left to right, so GetFromToDate assigns toDate before toDate
            // is passed; the result maps each label to a count.
            System.Collections.Generic.Dictionary<string, int> chartData = FormMain.adminClient.StatisticsReport(GlobalVariables.ConnectedScope, tsddbType.Text, action, status, GetFromToDate(out toDate), toDate, out fromToDates);

            string chartTitle = string.Format("{0} Statistics", this.tsddbType.Text);

            // Series and titles are cleared so each load replaces the previous chart instead of
            // stacking on it.
            this.chartStatistics.Series.Clear();
            this.chartStatistics.Titles.Clear();
            this.chartStatistics.Palette = ChartColorPalette.Fire;
            this.chartStatistics.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            this.chartStatistics.ChartAreas[0].AxisY.MajorGrid.Enabled = false;

            Series series = new Series();
            series.Name = chartTitle;
            series.IsVisibleInLegend = false;
            // The chart type text comes from PopulateChartType, so it parses to a valid
            // SeriesChartType.
            series.ChartType = (SeriesChartType)Enum.Parse(typeof(SeriesChartType), this.tsddnChartType.Text);

            if (series.ChartType == SeriesChartType.Pie)
            {
                // Pie legends list one entry per slice in a column; other types lay the legend out
                // in a row.
                this.chartStatistics.Legends[0].LegendStyle = LegendStyle.Column;
            }
            else
            {
                this.chartStatistics.Legends[0].LegendStyle = LegendStyle.Row;
            }

            this.chartStatistics.Titles.Add(new Title(chartTitle));
            this.chartStatistics.Titles[0].Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.chartStatistics.Titles[0].ForeColor = FormBase.themeManager.LabelHeaderForeColor;
            this.chartStatistics.Titles[0].BackGradientStyle = GradientStyle.TopBottom;
            this.chartStatistics.Titles[0].BackImageAlignment = ChartImageAlignmentStyle.Left;
            this.chartStatistics.Titles[0].BackImageWrapMode = ChartImageWrapMode.Unscaled;

            series.Label = chartTitle;
            this.chartStatistics.Series.Add(series);

            this.chartStatistics.ChartAreas[0].AxisX.LineColor = System.Drawing.Color.LightGray;
            this.chartStatistics.ChartAreas[0].AxisY.LineColor = System.Drawing.Color.LightGray;
            this.chartStatistics.ChartAreas[0].AxisX.LabelStyle.ForeColor = System.Drawing.Color.Gray;
            this.chartStatistics.ChartAreas[0].AxisY.LabelStyle.ForeColor = System.Drawing.Color.Gray;
            this.chartStatistics.ChartAreas[0].AxisY.LineDashStyle = ChartDashStyle.Dash;

            int maxValue = 0;
            // Each dictionary entry becomes one point: the key labels the axis and legend and the
            // count is shown on the point.
            foreach (var item in chartData)
            {
                maxValue = Math.Max(maxValue, item.Value);
                DataPoint point = series.Points.Add(new double[] { item.Value });
                point.AxisLabel = item.Key;
                point.LegendText = item.Key;
                point.Label = item.Value.ToString();
                point.IsVisibleInLegend = true;
            }

            // Only lowers a Y maximum already above the data, e.g. counts 4 and 9 with a maximum
            // of 20 give 9; it never raises it.
            if (this.chartStatistics.ChartAreas[0].AxisY.Maximum > maxValue)
            {
                this.chartStatistics.ChartAreas[0].AxisY.Maximum = maxValue;
            }

            for (int index = 0; index < series.Points.Count; index++)
            {
                // Non-Column types take the theme colour at the point's index, so PieChartPoints
                // needs at least as many entries as points; Column uses one colour for all bars.
                if (series.ChartType != SeriesChartType.Column)
                {
                    series.Points[index].Color = FormBase.themeManager.PieChartPoints[index];
                }
                else
                {
                    series.Points[index].Color = FormBase.themeManager.ChartPoints[0];
                }
            }
        }

        private void LoadDynamicControls()
        {
            // One separator instance is used after both the From and To pickers.
            ToolStripSeparator tsDateSeparator = new ToolStripSeparator();

            ToolStripButton tsbtnLoad = new ToolStripButton("Load");
            // The Load button is disabled when the product is not licensed.
            tsbtnLoad.Enabled = FormBase.IsLicensed;
            tsbtnLoad.Click += new System.EventHandler(this.tsbtnLoad_Click);
            tsbtnLoad.Name = "tsbtnLoad";

            #region From Date

            DateTimePicker dtpFromDate = new DateTimePicker();
            // The From date starts two days back; the To picker keeps its default of the current
            // date.
            dtpFromDate.Value = DateTime.Now.AddDays(-2);

            ToolStripLabel tsFromDate = new ToolStripLabel("From Date");
            dynamicControl.Add(tsFromDate);
            this.bnFilter.Items.Add(tsFromDate);

            // The host names FromDate and ToDate are the keys used to look the pickers up in
            // bnFilter.Items.
            ToolStripControlHost tscFromDate = new ToolStripControlHost(dtpFromDate, "FromDate");
            this.bnFilter.Items.Add(tscFromDate);
            dynamicControl.Add(tscFromDate);

            dynamicControl.Add(tsDateSeparator);
            this.bnFilter.Items.Add(tsDateSeparator);

            #endregion

            #region To Date

            ToolStripLabel tsToDate = new ToolStripLabel("To Date");
            this.bnFilter.Items.Add(tsToDate);
            dynamicControl.Add(tsToDate);

            DateTimePicker dtpToDate = new DateTimePicker();
            ToolStripControlHost tscToDate = new ToolStripControlHost(dtpToDate, "ToDate");
            this.bnFilter.Items.Add(tscToDate);
            dynamicControl.Add(tscToDate);

            this.bnFilter.Items.Add(tsDateSeparator);
            dynamicControl.Add(tsDateSeparator);

            #endregion

            #region Load Button

            this.bnFilter.Items.Add(tsbtnLoad);

            #endregion
        }

        #endregion

        private void UCStatistics_Load(object sender, EventArgs e)
        {
            // Without an admin client the settings and chart are not loaded.
            if (FormMain.adminClient == null)
            {
                return;
            }

            AccountManagement accMgmtSetting = AccountManagement.GetInstanceFromXML(FormMain.adminClient.LoadSettings(Path.Combine(FormBase.CurrentDomainScope, SSCommanVariables.AccMgmtSettingsFileName)));
            // A self-service list holding a single empty entry is treated as no self-service
            // configured, so that chart type is hidden.
            if (accMgmtSetting.ssSelfService.ListSelfService.Count == 1 && string.IsNullOrEmpty(accMgmtSetting.ssSelfService.ListSelfService[0]))
            {
                this.selfServiceToolStripMenuItem.Visible = false;
            }

            // With neither help desk roles nor self service, a full-size message panel is added;
            // the chart is still loaded afterwards.
            if (accMgmtSetting.hdMgrObj.helpdeskRolesDic.Count == 0
                && accMgmtSetting.ssSelfService.ListSelfService.Count == 1
                && string.IsNullOrEmpty(accMgmtSetting.ssSelfService.ListSelfService[0]))
            {
                Label lblHelp = new Label();
                lblHelp.Text = "No self service or help desk settings are configured.";
                lblHelp.Font = new System.Drawing.Font(this.Font.FontFamily, 20.0f);
                lblHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lblHelp.ForeColor = FormBase.themeManager.LabelHeaderForeColor;
                lblHelp.Dock = DockStyle.Fill;
                lblHelp.Show();

                Panel pnlHelp = new Panel();
                pnlHelp.Controls.Add(lblHelp);
                pnlHelp.Dock = DockStyle.Fill;
                pnlHelp.BringToFront();
                pnlHelp.Show();
                this.Controls.Add(pnlHelp);
            }

            this.IntializeChart();
        }

        private void IntializeChart()
        {
            // The progress dialog is shown after the worker starts; the worker's completion
            // handler closes it.
            formProgress = new FormProgress("Loading chart statistics", false);
            bgwLoadChart.RunWorkerAsync();
            FormBase.ShowChildDialog(this, formProgress);
        }

        private void bgwLoadChart_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Invoke runs LoadChart on the UI thread because chart and toolbar controls belong to
            // it; the worker thread only waits for it to finish.
            this.Invoke(new EventHandler(delegate(Object o, EventArgs a)
            {
                this.LoadChart(); //The UI controlling thread will run this code
            }));

        }

        private void bgwLoadChart_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Closes the dialog opened in IntializeChart once LoadChart has returned.
            this.formProgress.Close();
        }

        private void tsddnChartType_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.tsddnChartType.Text = e.ClickedItem.Text;
        }

        private void tsddbType_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.tsddbType.Text = e.ClickedItem.Text;
        }

        private void tsbtnSave_Click(object sender, EventArgs e)
        {
            // Writes the current chart image to the file the user picks; nothing is written if the
            // dialog is cancelled.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Bitmap Format(*.bmp)|*.bmp";
            if (DialogResult.OK == saveFileDialog1.ShowDialog())
            {
                this.chartStatistics.SaveImage(saveFileDialog1.FileName, ChartImageFormat.Png);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal; the base class then
            // disposes the form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: header row 20 pixels, filter toolbar 30, chart filling the rest, and an
        /// OK button row of 30.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCStatistics));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.chartStatistics = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.lblHeader = new System.Windows.Forms.Label();
            this.bnFilter = new System.Windows.Forms.BindingNavigator(this.components);
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsddbType = new System.Windows.Forms.ToolStripDropDownButton();
            this.helpDeskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selfServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comparisionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tsddnAction = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tsddnStatus = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.tsddnChartType = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tslDuration = new System.Windows.Forms.ToolStripLabel();
            this.tsddbDuration = new System.Windows.Forms.ToolStripDropDownButton();
            this.todayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last3DaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last7DayhsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.last10DaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOK = new System.Windows.Forms.Button();
            this.bgwLoadChart = new System.ComponentModel.BackgroundWorker();
            this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnFilter)).BeginInit();
            this.bnFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.chartStatistics, 0, 2);
            this.tlpMain.Controls.Add(this.lblHeader, 0, 0);
            this.tlpMain.Controls.Add(this.bnFilter, 0, 1);
            this.tlpMain.Controls.Add(this.btnOK, 0, 3);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.Size = new System.Drawing.Size(1091, 394);
            this.tlpMain.TabIndex = 0;
            // 
            // chartStatistics
            // 
            chartArea1.Name = "ChartArea1";
            this.chartStatistics.ChartAreas.Add(chartArea1);
            this.chartStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chartStatistics.Legends.Add(legend1);
            this.chartStatistics.Location = new System.Drawing.Point(0, 50);
            this.chartStatistics.Margin = new System.Windows.Forms.Padding(0);
            this.chartStatistics.Name = "chartStatistics";
            this.chartStatistics.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartStatistics.Series.Add(series1);
            this.chartStatistics.Size = new System.Drawing.Size(1091, 314);
            this.chartStatistics.TabIndex = 0;
            this.chartStatistics.Text = "chart1";
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(1091, 20);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Statistics";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeader_Paint);
            // 
            // bnFilter
            // 
            this.bnFilter.AddNewItem = null;
            this.bnFilter.CountItem = null;
            this.bnFilter.DeleteItem = null;
            this.bnFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsddbType,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.tsddnAction,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.tsddnStatus,
            this.toolStripSeparator3,
            this.toolStripLabel5,
            this.tsddnChartType,
            this.toolStripSeparator4,
            this.tslDuration,
            this.tsddbDuration,
            this.tsbtnSave});
            this.bnFilter.Location = new System.Drawing.Point(0, 20);
            this.bnFilter.MoveFirstItem = null;
            this.bnFilter.MoveLastItem = null;
            this.bnFilter.MoveNextItem = null;
            this.bnFilter.MovePreviousItem = null;
            this.bnFilter.Name = "bnFilter";
            this.bnFilter.PositionItem = null;
            this.bnFilter.Size = new System.Drawing.Size(1091, 25);
            this.bnFilter.TabIndex = 2;
            this.bnFilter.Text = "bindingNavigator1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(31, 22);
            this.toolStripLabel1.Text = "Type";
            // 
            // tsddbType
            // 
            this.tsddbType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpDeskToolStripMenuItem,
            this.selfServiceToolStripMenuItem,
            this.comparisionToolStripMenuItem});
            this.tsddbType.Image = ((System.Drawing.Image)(resources.GetObject("tsddbType.Image")));
            this.tsddbType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbType.Name = "tsddbType";
            this.tsddbType.Size = new System.Drawing.Size(67, 22);
            this.tsddbType.Text = "Help Desk";
            this.tsddbType.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddbType_DropDownItemClicked);
            // 
            // helpDeskToolStripMenuItem
            // 
            this.helpDeskToolStripMenuItem.Name = "helpDeskToolStripMenuItem";
            this.helpDeskToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.helpDeskToolStripMenuItem.Text = "Help Desk";
            // 
            // selfServiceToolStripMenuItem
            // 
            this.selfServiceToolStripMenuItem.Name = "selfServiceToolStripMenuItem";
            this.selfServiceToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.selfServiceToolStripMenuItem.Text = "Self Service";
            // 
            // comparisionToolStripMenuItem
            // 
            this.comparisionToolStripMenuItem.Name = "comparisionToolStripMenuItem";
            this.comparisionToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.comparisionToolStripMenuItem.Text = "Comparison";
            this.comparisionToolStripMenuItem.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(37, 22);
            this.toolStripLabel2.Text = "Action";
            // 
            // tsddnAction
            // 
            this.tsddnAction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddnAction.Image = ((System.Drawing.Image)(resources.GetObject("tsddnAction.Image")));
            this.tsddnAction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddnAction.Name = "tsddnAction";
            this.tsddnAction.Size = new System.Drawing.Size(31, 22);
            this.tsddnAction.Text = "All";
            this.tsddnAction.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddnAction_DropDownItemClicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(38, 22);
            this.toolStripLabel3.Text = "Status";
            // 
            // tsddnStatus
            // 
            this.tsddnStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddnStatus.Image = ((System.Drawing.Image)(resources.GetObject("tsddnStatus.Image")));
            this.tsddnStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddnStatus.Name = "tsddnStatus";
            this.tsddnStatus.Size = new System.Drawing.Size(31, 22);
            this.tsddnStatus.Text = "All";
            this.tsddnStatus.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddnStatus_DropDownItemClicked);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(61, 22);
            this.toolStripLabel5.Text = "Chart Type";
            // 
            // tsddnChartType
            // 
            this.tsddnChartType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddnChartType.Image = ((System.Drawing.Image)(resources.GetObject("tsddnChartType.Image")));
            this.tsddnChartType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddnChartType.Name = "tsddnChartType";
            this.tsddnChartType.Size = new System.Drawing.Size(55, 22);
            this.tsddnChartType.Text = "Pie";
            this.tsddnChartType.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddnChartType_DropDownItemClicked);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tslDuration
            // 
            this.tslDuration.Name = "tslDuration";
            this.tslDuration.Size = new System.Drawing.Size(48, 22);
            this.tslDuration.Text = "Duration";
            this.tslDuration.Visible = false;
            // 
            // tsddbDuration
            // 
            this.tsddbDuration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbDuration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.todayToolStripMenuItem,
            this.last3DaysToolStripMenuItem,
            this.last7DayhsToolStripMenuItem,
            this.last10DaysToolStripMenuItem,
            this.customToolStripMenuItem});
            this.tsddbDuration.Image = ((System.Drawing.Image)(resources.GetObject("tsddbDuration.Image")));
            this.tsddbDuration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbDuration.Name = "tsddbDuration";
            this.tsddbDuration.Size = new System.Drawing.Size(50, 22);
            this.tsddbDuration.Text = "Today";
            this.tsddbDuration.Visible = false;
            this.tsddbDuration.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsddbDuration_DropDownItemClicked);
            // 
            // todayToolStripMenuItem
            // 
            this.todayToolStripMenuItem.Name = "todayToolStripMenuItem";
            this.todayToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.todayToolStripMenuItem.Text = "Today";
            // 
            // last3DaysToolStripMenuItem
            // 
            this.last3DaysToolStripMenuItem.Name = "last3DaysToolStripMenuItem";
            this.last3DaysToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.last3DaysToolStripMenuItem.Text = "Last 3 days";
            // 
            // last7DayhsToolStripMenuItem
            // 
            this.last7DayhsToolStripMenuItem.Name = "last7DayhsToolStripMenuItem";
            this.last7DayhsToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.last7DayhsToolStripMenuItem.Text = "Last 7 days";
            // 
            // last10DaysToolStripMenuItem
            // 
            this.last10DaysToolStripMenuItem.Name = "last10DaysToolStripMenuItem";
            this.last10DaysToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.last10DaysToolStripMenuItem.Text = "Last 10 days";
            // 
            // customToolStripMenuItem
            // 
            this.customToolStripMenuItem.Name = "customToolStripMenuItem";
            this.customToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.customToolStripMenuItem.Text = "Select Date";
            this.customToolStripMenuItem.Click += new System.EventHandler(this.customToolStripMenuItem_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOK.Location = new System.Drawing.Point(1013, 367);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // bgwLoadChart
            // 
            this.bgwLoadChart.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwLoadChart_DoWork);
            this.bgwLoadChart.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwLoadChart_RunWorkerCompleted);
            // 
            // tsbtnSave
            // 
            this.tsbtnSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnSave.Image")));
            this.tsbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSave.Name = "tsbtnSave";
            this.tsbtnSave.Size = new System.Drawing.Size(35, 22);
            this.tsbtnSave.Text = "Save";
            this.tsbtnSave.Click += new System.EventHandler(this.tsbtnSave_Click);
            // 
            // UCStatistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1091, 394);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "UCStatistics";
            this.Load += new System.EventHandler(this.UCStatistics_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnFilter)).EndInit();
            this.bnFilter.ResumeLayout(false);
            this.bnFilter.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
