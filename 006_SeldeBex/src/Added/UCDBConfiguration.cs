// ServiceController.UCDBConfiguration: the database step of the service manager's wizard (Form1, database tab) and of the
// installer (004). Missing from the first commit; written from its callers with the members they use: ShowOnApplicationStart(),
// HasSqlInstance, CreateDataBase(ref string) (004 calls it with ref; 006's one call passes ref too) and 004's delegates
// createDatabase / getDBManagement. The storage list holds the SQL Server instances of this machine (registry,
// GeneralLib.DBUtil.SQLManager) and the product's own file edition (DBEdition.FileSystem: one XML file per table in the
// config folder, StorageUtil.DMUtil). The SQL Server branch creates the database and its tables through
// CalneVan.ServiceHelperUtil.CreateDatabase (as the installer does); the file edition writes the storage settings
// (Config/Settings.xml) and the installation row. Both save the storage settings the service reads at its start.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GeneralLib.DBUtil;
using SelfServiceComman;
using StorageUtil;

namespace ServiceController
{
    public class UCDBConfiguration : UserControl
    {
        private const string FileSystemItem = "Self Service file storage (no SQL Server)";

        public SSCommanVariables.CreateDatabase createDatabase;
        public SSCommanVariables.GetDBManagement getDBManagement;

        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private Label lblInstance;
        private ComboBox cmbInstance;
        private Label lblDatabase;
        private TextBox tbDatabase;
        private Label lblInfo;

        public UCDBConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>True when there is a storage to set up (a SQL Server instance or the file edition).</summary>
        public bool HasSqlInstance
        {
            get { return cmbInstance.Items.Count > 0; }
        }

        public void ShowOnApplicationStart()
        {
            string message;
            cmbInstance.Items.Clear();
            foreach (string instance in SQLManager.GetSQLServerInstances(Environment.MachineName, out message))
            {
                cmbInstance.Items.Add(instance);
            }
            cmbInstance.Items.Add(FileSystemItem);
            cmbInstance.SelectedIndex = 0;
            lblInfo.Text = message;
        }

        public DBManagement GetFromUI()
        {
            DBManagement db = new DBManagement();
            string item = Convert.ToString(cmbInstance.SelectedItem);
            if (string.IsNullOrEmpty(item) || item == FileSystemItem)
            {
                db.Edition = DBEdition.FileSystem;
            }
            else
            {
                db.SqlInstance = item;
                db.IsLocal = true;
                db.Edition = item.EndsWith("SQLEXPRESS", StringComparison.InvariantCultureIgnoreCase) ? "EXPRESS_EDITION" : "STANDARD_EDITION";
                db.DatabaseName = tbDatabase.Text.Trim();
            }
            return db;
        }

        public bool CreateDataBase(ref string message)
        {
            DBManagement db = GetFromUI(); // the user's choice (004's getDBManagement asks the running service for its current storage)
            bool success;
            if (createDatabase != null)
            {
                return createDatabase(db, out message);
            }
            try
            {
                Directory.CreateDirectory(SSCommanVariables.GetConfigDirectory);
                if (db.Edition.IsFileSystem)
                {
                    success = CreateFileSystemDatabase(db, out message);
                }
                else if (string.IsNullOrEmpty(db.DatabaseName))
                {
                    message = "Enter the name of the database.";
                    success = false;
                }
                else
                {
                    success = CalneVan.ServiceHelperUtil.CreateDatabase(db, out message);
                    if (success)
                    {
                        message = string.Format("The database {0} is created on {1}.", db.DatabaseName, db.SqlInstance);
                    }
                }
                if (success)
                {
                    success = SSCommonMethods.SaveSettings(db.GetXmlStringFromInstance(), DBVariables.DatabaseConfigurationFileName);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                success = false;
            }
            lblInfo.ForeColor = success ? Color.Green : Color.Red;
            lblInfo.Text = message;
            return success;
        }

        private static bool CreateFileSystemDatabase(DBManagement db, out string message)
        {
            db.Status = true;
            DbUtil.DatabaseInstance = db;
            if (!File.Exists(DMUtil.GetFilePath(DBVariables.InstallationSettings)))
            {
                Dictionary<string, string> row = new Dictionary<string, string>();
                row.Add(DBVariables.tblName, DBVariables.InstallationSettings);
                row.Add(DBVariables.InstDat, GeneralLib.PasswordUtil.PasswordUtils.GetEncryptPasswordString(DateTime.Now.Date.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                row.Add(DBVariables.TokCnt, GeneralLib.PasswordUtil.PasswordUtils.GetEncryptPasswordString("0"));
                if (!DbUtil.InsertCommon(DBVariables.InstallationSettings, row, out message))
                {
                    return false;
                }
            }
            message = string.Format("The file storage is set up in {0}.", SSCommanVariables.GetConfigDirectory);
            db.Message = message;
            return true;
        }

        private void cmbInstance_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbDatabase.Enabled = Convert.ToString(cmbInstance.SelectedItem) != FileSystemItem;
        }

        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.lblHeader = new Label();
            this.lblInstance = new Label();
            this.cmbInstance = new ComboBox();
            this.lblDatabase = new Label();
            this.tbDatabase = new TextBox();
            this.lblInfo = new Label();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();

            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Name = "tlpDB";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.lblHeader.Name = "lblDBHeader";
            this.lblHeader.Text = "Where the service keeps its records";
            this.tlpMain.Controls.Add(this.lblHeader, 0, 0);
            this.tlpMain.SetColumnSpan(this.lblHeader, 2);

            this.lblInstance.Dock = DockStyle.Fill;
            this.lblInstance.Name = "lblInstance";
            this.lblInstance.Text = "Storage";
            this.lblInstance.TextAlign = ContentAlignment.MiddleLeft;
            this.tlpMain.Controls.Add(this.lblInstance, 0, 1);
            this.cmbInstance.Dock = DockStyle.Fill;
            this.cmbInstance.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInstance.Name = "cmbInstance";
            this.cmbInstance.SelectedIndexChanged += new EventHandler(this.cmbInstance_SelectedIndexChanged);
            this.tlpMain.Controls.Add(this.cmbInstance, 1, 1);

            this.lblDatabase.Dock = DockStyle.Fill;
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Text = "Database name";
            this.lblDatabase.TextAlign = ContentAlignment.MiddleLeft;
            this.tlpMain.Controls.Add(this.lblDatabase, 0, 2);
            this.tbDatabase.Dock = DockStyle.Fill;
            this.tbDatabase.Name = "tbDatabase";
            this.tbDatabase.Text = "SelfService";
            this.tlpMain.Controls.Add(this.tbDatabase, 1, 2);

            this.lblInfo.Dock = DockStyle.Fill;
            this.lblInfo.Name = "lblDBInfo";
            this.tlpMain.Controls.Add(this.lblInfo, 0, 3);
            this.tlpMain.SetColumnSpan(this.lblInfo, 2);

            this.Controls.Add(this.tlpMain);
            this.Name = "UCDBConfiguration";
            this.Size = new Size(535, 423);
            this.tlpMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
