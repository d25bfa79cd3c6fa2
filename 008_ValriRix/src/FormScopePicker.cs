// "Select a scope" dialog (missing in the first commit), written from its callers: FormObjectPicker.btnScope_Click,
// 002 UCSelfService.cs:93,127 and FormNewHelpDesk.cs:110. A tree rooted at the current domain scope; expanding a node
// asks Scope_Expand for its children (the callers fill them from the service's OU list, each with an empty child node
// so that it can be expanded in turn). OK keeps the selected node's DN in SelectedScope.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValriRix
{
    public class FormScopePicker : FormBase
    {
        private TreeView tvScope;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        public ExpandEventHandler Scope_Expand;

        /// <summary>The DN of the node selected when OK was clicked (Mono moves the tree's selection to its first node on closing).</summary>
        public string SelectedScope { get; private set; } = string.Empty;

        public FormScopePicker()
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(CurrentDomainScope))
            {
                TreeNode root = tvScope.Nodes.Add(CurrentDomainScope);
                root.Nodes.Add("");
                tvScope.SelectedNode = root;
            }
        }

        private void tvScope_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (Scope_Expand != null)
                Scope_Expand(sender, e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tvScope.SelectedNode == null)
                MessageBox.Show("Select a scope.", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                SelectedScope = tvScope.SelectedNode.Text;
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            tvScope = new TreeView();
            pnlButtons = new Panel();
            btnOK = new Button();
            btnCancel = new Button();
            pnlButtons.SuspendLayout();
            SuspendLayout();

            // tvScope
            tvScope.Dock = DockStyle.Fill;
            tvScope.HideSelection = false;
            tvScope.Location = new Point(0, 0);
            tvScope.Name = "tvScope";
            tvScope.Size = new Size(384, 306);
            tvScope.TabIndex = 0;
            tvScope.BeforeExpand += new TreeViewCancelEventHandler(tvScope_BeforeExpand);

            // pnlButtons
            pnlButtons.Controls.Add(btnOK);
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Location = new Point(0, 306);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(384, 30);
            pnlButtons.TabIndex = 1;

            // btnOK
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(222, 4);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);

            // btnCancel
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(303, 4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            // FormScopePicker
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 336);
            Controls.Add(tvScope);
            Controls.Add(pnlButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormScopePicker";
            Text = "Select Scope";
            pnlButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
