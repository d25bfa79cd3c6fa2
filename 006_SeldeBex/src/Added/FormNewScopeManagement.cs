// ServiceController.FormNewScopeManagement: the scope editor (domain, scope, domain controllers, user, password) that the
// service manager's wizard (Form1, scope tab), its UCScopes (new / edit dialog) and the installer (004) embed. Missing from
// the first commit; written from its callers with the members they use (006: SaveScope(ProgressDelegate, out string),
// HideFooter, ShowHelp, HeaderText, SetToUI, saveScope and Form1's IsScopeFormValid/IsScopeFormComplete; 004: ValidateInputs /
// UIValidation, IsConnected / CheckIsConnect, Scopemanagement / GetFromUI(), SetScopeManagement, ShowFooterText).
// Without a saveScope delegate the scope goes into the domain settings file of the config folder (Domains.xml), the file
// the service and UCScopes read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADLibrary;
using GeneralLib;
using SelfServiceComman;

namespace ServiceController
{
    public class FormNewScopeManagement : UserControl
    {
        public SSCommanVariables.SaveScope saveScope;

        private TableLayoutPanel tlpMain;
        private Label lblHeader;
        private Label lblHelp;
        private Label lblDomain;
        private TextBox tbDomain;
        private Label lblScopeName;
        private TextBox tbScopeName;
        private Label lblDomainControllers;
        private TextBox tbDomainControllers;
        private Label lblUser;
        private TextBox tbUser;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblFooterText;
        private Panel pnlFooter;
        private Button btnSave;
        private Button btnCancel;
        private ErrorProvider errorProvider1;
        private string scopeDn = string.Empty;

        public FormNewScopeManagement()
        {
            InitializeComponent();
        }

        #region Properties

        public bool HideFooter
        {
            get { return !pnlFooter.Visible; }
            set { pnlFooter.Visible = !value; }
        }

        public bool ShowFooterText
        {
            get { return lblFooterText.Visible; }
            set { lblFooterText.Visible = value; }
        }

        public bool ShowHelp
        {
            get { return lblHelp.Visible; }
            set { lblHelp.Visible = value; }
        }

        public string HeaderText
        {
            get { return lblHeader.Text; }
            set { lblHeader.Text = value; }
        }

        public ScopeManagement Scopemanagement
        {
            get { return GetFromUI(); }
        }

        #endregion

        #region UI <-> scope

        public ScopeManagement GetFromUI()
        {
            string message;
            ScopeManagement scope = new ScopeManagement();
            scope.DomainName = tbDomain.Text.Trim();
            scope.Scope = string.IsNullOrEmpty(scopeDn) ? ADCommonMethods.GetScopeDnFromDomain(scope.DomainName, out message) : scopeDn;
            scope.ScopeName = string.IsNullOrEmpty(tbScopeName.Text.Trim()) ? scope.DomainName : tbScopeName.Text.Trim();
            scope.Username = tbUser.Text.Trim();
            scope.Password = tbPassword.Text;
            scope.DomainControllers = tbDomainControllers.Text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(dc => dc.Trim()).Where(dc => dc.Length > 0).ToList();
            return scope;
        }

        public void SetToUI(ScopeManagement scope)
        {
            scopeDn = scope.Scope;
            tbDomain.Text = scope.DomainName;
            tbDomain.ReadOnly = true;
            tbScopeName.Text = scope.ScopeName;
            tbDomainControllers.Text = string.Join("; ", scope.DomainControllers.ToArray());
            tbUser.Text = scope.Username;
            tbPassword.Text = scope.Password;
        }

        public void SetScopeManagement(ScopeManagement scope)
        {
            SetToUI(scope);
        }

        #endregion

        #region Checks

        public bool ValidateInputs()
        {
            bool valid = true;
            errorProvider1.Clear();
            valid &= Require(tbDomain, tbDomain.Text.Trim().Contains("."), "Enter the DNS name of the domain, for example ssp.test.");
            valid &= Require(tbDomainControllers, tbDomainControllers.Text.Trim().Length > 0, "Enter at least one domain controller.");
            valid &= Require(tbUser, tbUser.Text.Trim().Length > 0, "Enter the user name of an administrator of the domain.");
            valid &= Require(tbPassword, tbPassword.Text.Length > 0, "Enter the password.");
            if (!valid)
            {
                SetFooterText("Fill in the marked fields.", false);
            }
            return valid;
        }

        public bool UIValidation()
        {
            return ValidateInputs();
        }

        /// <summary>Binds to the scope with the given account on its domain controllers (ADCommonMethods.CheckScopeStatus).</summary>
        public bool IsConnected()
        {
            string message;
            bool connected = ADCommonMethods.CheckScopeStatus(GetFromUI(), null, out message);
            SetFooterText(message, connected);
            return connected;
        }

        public bool CheckIsConnect()
        {
            return IsConnected();
        }

        private bool Require(Control control, bool condition, string message)
        {
            if (!condition)
            {
                errorProvider1.SetError(control, message);
            }
            return condition;
        }

        private void SetFooterText(string text, bool success)
        {
            lblFooterText.ForeColor = success ? Color.Green : Color.Red;
            lblFooterText.Text = text;
        }

        #endregion

        #region Save

        public bool SaveScope(ProgressDelegate progress, out string message)
        {
            ScopeManagement scope = GetFromUI();
            message = string.Empty;
            try
            {
                if (progress != null)
                {
                    progress(string.Format("Saving the scope {0} . . .", scope.Scope));
                }
                if (saveScope != null)
                {
                    if (!saveScope(scope))
                    {
                        message = string.Format("The scope {0} could not be saved.", scope.Scope);
                        return false;
                    }
                }
                else
                {
                    DomainSettings settings = DomainSettings.ConvertStringToInstance(SSCommonMethods.LoadSettings(SSCommanVariables.DomainSettingsFileName));
                    settings.Scopes.RemoveAll(s => s.Scope.Equals(scope.Scope, StringComparison.InvariantCultureIgnoreCase));
                    settings.Scopes.Add(scope);
                    Directory.CreateDirectory(SSCommanVariables.GetConfigDirectory);
                    if (!SSCommonMethods.SaveSettings(settings.ConvertInstanceToString(), SSCommanVariables.DomainSettingsFileName))
                    {
                        message = string.Format("The scope {0} could not be saved.", scope.Scope);
                        return false;
                    }
                    DomainSettings.ConfiguredScopes = null;
                }
                message = string.Format("The scope {0} is saved.", scope.Scope);
                SetFooterText(message, true);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                SetFooterText(message, false);
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string message;
            if (!ValidateInputs() || !IsConnected() || !SaveScope(null, out message))
            {
                return;
            }
            if (ParentForm != null && ParentForm.Modal)
            {
                ParentForm.DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (ParentForm != null && ParentForm.Modal)
            {
                ParentForm.DialogResult = DialogResult.Cancel;
            }
        }

        #endregion

        private void InitializeComponent()
        {
            this.tlpMain = new TableLayoutPanel();
            this.lblHeader = new Label();
            this.lblHelp = new Label();
            this.lblDomain = new Label();
            this.tbDomain = new TextBox();
            this.lblScopeName = new Label();
            this.tbScopeName = new TextBox();
            this.lblDomainControllers = new Label();
            this.tbDomainControllers = new TextBox();
            this.lblUser = new Label();
            this.tbUser = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.lblFooterText = new Label();
            this.pnlFooter = new Panel();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.errorProvider1 = new ErrorProvider();
            this.tlpMain.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();

            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Name = "tlpScope";
            this.tlpMain.RowCount = 9;
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            for (int i = 0; i < 5; i++)
            {
                this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            }
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));

            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            this.lblHeader.Name = "lblScopeHeader";
            this.lblHeader.Text = "Configure the scope";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            this.tlpMain.Controls.Add(this.lblHeader, 0, 0);
            this.tlpMain.SetColumnSpan(this.lblHeader, 2);

            this.lblHelp.Dock = DockStyle.Fill;
            this.lblHelp.ForeColor = Color.Gray;
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Text = "The scope is the Active Directory domain the service works on. Give a domain controller and an administrator account of the domain (DOMAIN\\user).";
            this.tlpMain.Controls.Add(this.lblHelp, 0, 1);
            this.tlpMain.SetColumnSpan(this.lblHelp, 2);

            AddField(this.lblDomain, "lblDomain", "Domain name (DNS)", this.tbDomain, "tbDomain", 2);
            AddField(this.lblScopeName, "lblScopeName", "Scope name", this.tbScopeName, "tbScopeName", 3);
            AddField(this.lblDomainControllers, "lblDomainControllers", "Domain controllers", this.tbDomainControllers, "tbDomainControllers", 4);
            AddField(this.lblUser, "lblUser", "User name", this.tbUser, "tbUser", 5);
            AddField(this.lblPassword, "lblPassword", "Password", this.tbPassword, "tbPassword", 6);
            this.tbPassword.UseSystemPasswordChar = true;

            this.lblFooterText.Dock = DockStyle.Fill;
            this.lblFooterText.Name = "lblFooterText";
            this.lblFooterText.TextAlign = ContentAlignment.MiddleLeft;
            this.tlpMain.Controls.Add(this.lblFooterText, 0, 7);
            this.tlpMain.SetColumnSpan(this.lblFooterText, 2);

            this.btnCancel.Dock = DockStyle.Right;
            this.btnCancel.Name = "btnScopeCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnSave.Dock = DockStyle.Right;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 24);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = DockStyle.Fill;
            this.pnlFooter.Name = "pnlScopeFooter";
            this.tlpMain.Controls.Add(this.pnlFooter, 0, 8);
            this.tlpMain.SetColumnSpan(this.pnlFooter, 2);

            this.errorProvider1.ContainerControl = this;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpMain);
            this.Name = "FormNewScopeManagement";
            this.Size = new Size(535, 423);
            this.tlpMain.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void AddField(Label label, string labelName, string text, TextBox textBox, string textBoxName, int row)
        {
            label.Dock = DockStyle.Fill;
            label.Name = labelName;
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleLeft;
            textBox.Dock = DockStyle.Fill;
            textBox.Name = textBoxName;
            this.tlpMain.Controls.Add(label, 0, row);
            this.tlpMain.Controls.Add(textBox, 1, row);
        }
    }
}
