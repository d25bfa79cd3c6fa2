/*
 * Declares the setup form's controls and private working state, and frees its component container
 * when the form is disposed. The controls form a header with one radio button per settings area, a
 * tab control with pages for service, scope, web, database and pre-logon settings, a footer with
 * cancel and next buttons, and two background workers. Control fields stay null until something in
 * the class assigns them. The private fields hold step counters, flags and a dictionary of
 * MissingConfiguration entries keyed by integer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Permissions;
using Microsoft.Win32;

using GeneralLib;
using ValriRix;
using SydaVan;
using SelfServiceComman;

using ISSManager;
using GeneralLib.FormUtil;
using System.Data.SqlClient;


namespace Setup
{
    /// <summary>
    /// This form class is used to help administrator configure all service-related and database information.
    /// </summary>
    public partial class FormServiceConfig : FormBase
	{
        /// <summary>
        /// Holds components that must be disposed along with the form; it may stay null, which is
        /// why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each control field is typed by its full namespace, and its value is null until assigned.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private GeneralLib.FormUtil.ASNTabControl tcServiceConfig;
        private System.Windows.Forms.TabPage tpServiceConfig;
        private System.Windows.Forms.TabPage tpScope;
        private System.Windows.Forms.TabPage tpWeb;
        private System.Windows.Forms.TabPage tpDatabase;
        private System.Windows.Forms.RadioButton rbtnServiceConfig;
        private System.Windows.Forms.RadioButton rbtnScopeConfig;
        private System.Windows.Forms.RadioButton rbtnWebConfig;
        private System.Windows.Forms.RadioButton rbtnDatabase;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblServiceInfo;
        private System.Windows.Forms.Panel pnlInstall;
        private System.Windows.Forms.Button btnPortavailability;
        private System.Windows.Forms.RadioButton rbDefualt;
        private System.Windows.Forms.TextBox tbServiceport;
        private System.Windows.Forms.Label lblIntallPortInfo;
        private System.Windows.Forms.RadioButton rbManul;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox tbStatus;
        private System.Windows.Forms.TextBox tbDisplayName;
        private System.Windows.Forms.TextBox tbServiceName;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblDisplayName;
        private System.Windows.Forms.Panel pnlAfterInstall;
        private System.Windows.Forms.Button btnInstalledPortAvailability;
        private System.Windows.Forms.Label lblInstalledPortInfo;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblServiceName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnServiceCancel;
        private System.Windows.Forms.Button btnReStart;
        private ServiceController.FormNewScopeManagement formNewScopeManagement1;
        private System.Windows.Forms.Label lblMaiInfo;
        private System.Windows.Forms.TableLayoutPanel tlpWebServiceContainer;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblPortAvailability;
        private System.Windows.Forms.Button btnAvailability;
        private System.Windows.Forms.TextBox tbApplicationPool;
        private System.Windows.Forms.TextBox tbWebPort;
        private System.Windows.Forms.TextBox tbWebsitename;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblIISstatus;
        private System.Windows.Forms.LinkLabel llblIISInst;
        private System.Windows.Forms.Button btnCreate;
        private ServiceController.UCDBConfiguration ucdbConfiguration1;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread, so that handler must
        /// not touch these controls directly. When the worker is started from the UI thread,
        /// ProgressChanged and RunWorkerCompleted are raised back on that thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwWebServiceConfig;
        private System.ComponentModel.BackgroundWorker bgwIISInst;
        /// <summary>
        /// An ErrorProvider shows an icon beside whichever control SetError is called on, and a
        /// tooltip with the message.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.TabPage tpPreLogon;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.TextBox tbLinkText;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.TextBox tbGinaStatus;
        private System.Windows.Forms.TextBox tbLink;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// The navigator's two drop-down buttons each group three menu items, one set under
        /// ddbDesktop and one under ddbWeb.
        /// </summary>
        private System.Windows.Forms.BindingNavigator bindingNavigator1;
        private System.Windows.Forms.ToolStripDropDownButton ddbDesktop;
        private System.Windows.Forms.ToolStripMenuItem openAdminConsoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openHelpdeskConsolesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openUserConsoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton ddbWeb;
        private System.Windows.Forms.ToolStripMenuItem openAdminConsoleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openHelpdeskConsoleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openUserConsoleToolStripMenuItem1;
        private System.Windows.Forms.Button btnUninstall;
        private System.Windows.Forms.LinkLabel lbtnuser;
        private System.Windows.Forms.LinkLabel lbtnHelpdesk;
        private System.Windows.Forms.LinkLabel llblWeb;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		#region Private fields

		/// <summary>
		/// Starts false for each new form instance.
		/// </summary>
		private bool changesOccur = false;

        /// <summary>
        /// Created together with the form, so this reference is never null when the form's own code
        /// runs.
        /// </summary>
        private HLTabControl headerTabControl = new HLTabControl();
        /// <summary>
        /// Not initialised here, so it starts at the int default of 0, the same value totalsteps
        /// gets explicitly.
        /// </summary>
        private int currentStep;
        private int totalsteps = 0;
        private FormProgress formprogress;
        /// <summary>
        /// Keys are integers. Dictionary.Add throws on a key that is already present, while the
        /// indexer overwrites the stored entry instead.
        /// </summary>
        private Dictionary<int, MissingConfiguration> currentConfig = new Dictionary<int, MissingConfiguration>();
        private Boolean install;
        /// <summary>
        /// Starts true, unlike the other flags, which start false.
        /// </summary>
        private Boolean runFirst = true;
        private int iisversion;
        /// <summary>
        /// Static, so one value is shared by every FormServiceConfig instance and outlives any
        /// single form; setting it in one form changes it for all of them.
        /// </summary>
        private static Predicate<ScopeManagement> scopeFilter;
        #endregion

        /// <summary>
        /// disposing is true when Dispose is called explicitly and false when the call comes from a
        /// finalizer, where managed objects such as the container must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases so the base form releases its own resources.
            base.Dispose(disposing);
        }
    }
}
