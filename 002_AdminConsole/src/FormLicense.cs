/*
 * Loads a license file, shows its details, checks it with the admin service in the background, and
 * registers it. Browse parses the chosen XML into licInfo, fills the read-only boxes, disables
 * itself and starts the worker. The worker asks FormMain.adminClient for the license status, then,
 * on the UI thread, re-enables Browse, shows the message and enables Register only when the status
 * is NotExists. Register merges licInfo into the server's license list by scope and saves the
 * whole list back.
 */
using ValriRix;
using ISSManager;
using SelfServiceComman;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

namespace AdminConsole
{
    public class FormLicense : FormBase
    {
        #region "Variables"

        /// <summary>
        /// Null until a file is loaded. Register returns early while it is null, and the worker
        /// reads it.
        /// </summary>
        private LicenseInfo licInfo;

        /// <summary>
        /// Written on the worker thread. Only the NotExists value unlocks registration.
        /// </summary>
        private LicStatus licStatus;

        private Label lblResult;
        private Label label1;
        private TextBox tbDomain;
        private Label label2;
        private TextBox tbFile;
        private Button btnBrowse;
        private Button btnRegister;
        private Label label3;
        private TextBox tbNoOfLic;
        private TextBox tbValidFrom;
        private TextBox tbValidTo;
        private Label label5;
        private Label label6;
        private BackgroundWorker backgroundWorker1;

        #endregion "Variables"

        #region "UI Methods"

        public FormLicense()
        {
            InitializeComponent();
            // The title is a resource format string filled with the application name and the
            // executing assembly's version.
            Text = string.Format(SResourceGetString.GetString(71736), SSCommanVariables.ApplicationName, Assembly.GetExecutingAssembly().GetName().Version);
        }

        /// <summary>
        /// Write-only. It touches the label directly, so it must be set from the UI thread.
        /// </summary>
        public string SetMessage
        {
            set
            {
                lblResult.Text = value;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = SResourceGetString.GetString(71792);
            if (DialogResult.OK != openFileDialog.ShowDialog())
                return;

            XElement xelement;
            XmlReaderSettings settings = new XmlReaderSettings();
            // Prohibiting DTDs and leaving no resolver makes the reader reject DTDs and fetch no
            // external resources.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(openFileDialog.FileName, settings))
            {
                xelement = XElement.Load(reader);
            }
            licInfo = LicenseInfo.ConvertLicKeyStrToClass(xelement.ToString());

            tbFile.Text = openFileDialog.FileName;
            tbDomain.Text = licInfo.ScopeDn;
            tbNoOfLic.Text = licInfo.NoOfLics.ToString();
            tbValidFrom.Text = licInfo.ValidFrom.ToLongDateString();
            tbValidTo.Text = licInfo.ValidUntil.ToLongDateString();
            lblResult.Text = SResourceGetString.GetString(71848);
            // RunWorkerAsync throws if the worker is already busy. Disabling Browse until the
            // worker's callback re-enables it prevents a second start.
            btnBrowse.Enabled = false;
            backgroundWorker1.RunWorkerAsync();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (licInfo == null || FormMain.adminClient == null)
                return;

            Licenses licenses = new Licenses();
            string allLicensesInXml = FormMain.adminClient.GetLicenseInfo();
            if (!string.IsNullOrEmpty(allLicensesInXml))
            {
                // Unparsable server XML is ignored, so the empty Licenses instance is kept and the
                // new license is simply added.
                try
                {
                    XElement xelement = XElement.Parse(allLicensesInXml);
                    licenses = Licenses.GetLicensesFromXml(xelement);
                }
                catch
                {
                }
            }

            // Scopes match case-insensitively: "DC=Corp" and "dc=corp" refer to the same entry.
            LicenseInfo licenseInfo1 = licenses.RegdLicenses.Find(x => x.ScopeDn.Equals(licInfo.ScopeDn, StringComparison.InvariantCultureIgnoreCase));
            if (licenseInfo1 == null)
            {
                licenses.RegdLicenses.Add(licInfo);
            }
            else
            {
                if (DialogResult.Yes != MessageBox.Show(string.Format(SResourceGetString.GetString(71936), licenseInfo1.ScopeDn), SSCommanVariables.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                // Replaces the entry in place after confirmation. Answering No saves nothing.
                licenses.RegdLicenses[licenses.RegdLicenses.IndexOf(licenseInfo1)] = licInfo;
            }

            // The whole merged list is sent, not just the new license.
            FormMain.adminClient.SaveLicence(licenses.GetXmlFromInstance().ToString());
            MessageBox.Show(SResourceGetString.GetString(72096), SSCommanVariables.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            string message;
            // Runs off the UI thread. The service returns both a status and a message for the
            // user.
            licStatus = FormMain.adminClient.IsValidLicense(this.licInfo.ConvertClassObjToLicKeyXml().ToString(), out message);
            bool allowRegister = false;
            if (licStatus == LicStatus.NotExists)
            {
                allowRegister = true;
            }
            // Invoke marshals back to the UI thread, because controls may not be touched from the
            // worker thread.
            Invoke(new EventHandler((obj, args) =>
            {
                btnBrowse.Enabled = true;
                lblResult.Text = message;
                btnRegister.Enabled = allowRegister;
            }));
        }
        #endregion

        #region "Methods"

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblResult = new Label();
            this.label1 = new Label();
            this.tbDomain = new TextBox();
            this.label2 = new Label();
            this.tbFile = new TextBox();
            this.btnBrowse = new Button();
            this.btnRegister = new Button();
            this.label3 = new Label();
            this.tbNoOfLic = new TextBox();
            this.tbValidFrom = new TextBox();
            this.tbValidTo = new TextBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.backgroundWorker1 = new BackgroundWorker();
            this.SuspendLayout();

            this.lblResult.Font = new Font(SResourceGetString.GetString(72138), 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblResult.ForeColor = Color.Red;
            this.lblResult.Location = new Point(12, 9);
            this.lblResult.Name = SResourceGetString.GetString(72182);
            this.lblResult.Size = new Size(385, 53);
            this.lblResult.TabIndex = 0;
            this.lblResult.TextAlign = ContentAlignment.MiddleLeft;

            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 117);
            this.label1.Name = SResourceGetString.GetString(72204);
            this.label1.Size = new Size(84, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = SResourceGetString.GetString(72220);

            this.tbDomain.Location = new Point(132, 114);
            this.tbDomain.Name = SResourceGetString.GetString(72250);
            this.tbDomain.ReadOnly = true;
            this.tbDomain.Size = new Size(235, 20);
            this.tbDomain.TabIndex = 2;

            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 70);
            this.label2.Name = SResourceGetString.GetString(72270);
            this.label2.Size = new Size(107, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = SResourceGetString.GetString(72286);

            this.tbFile.Location = new Point(132, 67);
            this.tbFile.Name = SResourceGetString.GetString(72336);
            this.tbFile.ReadOnly = true;
            this.tbFile.Size = new Size(235, 20);
            this.tbFile.TabIndex = 4;

            this.btnBrowse.Location = new Point(373, 65);
            this.btnBrowse.Name = SResourceGetString.GetString(72352);
            this.btnBrowse.Size = new Size(24, 23);
            this.btnBrowse.TabIndex = 5;
            this.btnBrowse.Text = SResourceGetString.GetString(72374);
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);

            this.btnRegister.Enabled = false;
            this.btnRegister.Location = new Point(132, 244);
            this.btnRegister.Name = SResourceGetString.GetString(72384);
            this.btnRegister.Size = new Size(235, 23);
            this.btnRegister.TabIndex = 6;
            this.btnRegister.Text = SResourceGetString.GetString(72410);
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);

            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 145);
            this.label3.Name = SResourceGetString.GetString(72446);
            this.label3.Size = new Size(97, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = SResourceGetString.GetString(72462);

            this.tbNoOfLic.Location = new Point(132, 142);
            this.tbNoOfLic.Name = SResourceGetString.GetString(72502);
            this.tbNoOfLic.ReadOnly = true;
            this.tbNoOfLic.Size = new Size(235, 20);
            this.tbNoOfLic.TabIndex = 9;

            this.tbValidFrom.Location = new Point(132, 168);
            this.tbValidFrom.Name = SResourceGetString.GetString(72524);
            this.tbValidFrom.ReadOnly = true;
            this.tbValidFrom.Size = new Size(235, 20);
            this.tbValidFrom.TabIndex = 10;

            this.tbValidTo.Location = new Point(132, 194);
            this.tbValidTo.Name = SResourceGetString.GetString(72550);
            this.tbValidTo.ReadOnly = true;
            this.tbValidTo.Size = new Size(235, 20);
            this.tbValidTo.TabIndex = 11;

            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 171);
            this.label5.Name = SResourceGetString.GetString(72572);
            this.label5.Size = new Size(53, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = SResourceGetString.GetString(72588);

            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 197);
            this.label6.Name = SResourceGetString.GetString(72612);
            this.label6.Size = new Size(52, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = SResourceGetString.GetString(72628);

            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);

            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(408, 276);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbValidTo);
            this.Controls.Add(this.tbValidFrom);
            this.Controls.Add(this.tbNoOfLic);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.tbFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbDomain);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblResult);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = SResourceGetString.GetString(72654);
            this.Text = SResourceGetString.GetString(72680);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
