namespace ValriRix
{
  using GeneralLib.DesktopControls;
  using System;
  using System.Drawing;
  using System.Reflection;
  using System.Windows.Forms;

  public class UCProfileHomeFolder : AttributeBase
  {
    private System.ComponentModel.IContainer components;
    private CheckBox cbEdit;
    private Label lblAttribute;
    private Panel pnlContainer;
    private TextBox tbConnect;
    private ComboBox cmbConnect;
    private RadioButton rbConnect;
    private TextBox tbLocal;
    private RadioButton rbLocal;
    private PictureBox pbHelp;
    private ToolTip ttHelp;

    public UCProfileHomeFolder()
    {
      InitializeComponent();
    }

    private void cbEdit_CheckedChanged(object sender, EventArgs e)
    {
      pnlContainer.Enabled = cbEdit.Checked;
    }

    public override void LoadAttribute(ADPropertyParameters attr)
    {
      this.cbEdit.Visible = attr.Editable;
      this.lblAttribute.Text = attr.DisplayName;
      this.pbHelp.Visible = !string.IsNullOrWhiteSpace(attr.HelpInfo);
      this.ttHelp.SetToolTip(this.pbHelp, attr.HelpInfo);

      if (attr.Value != null && !string.IsNullOrEmpty(attr.Value.ToString()))
      {
        string[] array = attr.Value.ToString().Split(new string[]
        {
          "; "
        }, StringSplitOptions.None);

        if (array.Length <= 1)
        {
          this.rbLocal.Checked = true;
          this.tbLocal.Text = array[0];
        }
        else
        {
          this.rbConnect.Checked = true;
          this.tbConnect.Text = array[1];
          this.cmbConnect.SelectedItem = array[0];
        }
      }

      this.AttrPar = attr;
    }

    public override System.Collections.Generic.KeyValuePair<string, object> GetAttribute()
    {
      object value = !this.rbConnect.Checked ? this.tbLocal.Text : string.Format("{0}; {1}", this.cmbConnect.SelectedItem, this.tbConnect.Text);
      string key = this.NeedUpdate() ? this.AttrPar.LdapName : string.Empty;
      return new System.Collections.Generic.KeyValuePair<string, object>(key, value);
    }

    public override ADPropertyParameters GetAttributeAsTemp()
    {
      this.AttrPar.Value = this.GetAttribute().Value;
      return this.AttrPar;
    }

    public override bool NeedUpdate()
    {
      return this.cbEdit.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.cbEdit = new CheckBox();
      this.lblAttribute = new Label();
      this.pnlContainer = new Panel();
      this.tbConnect = new TextBox();
      this.cmbConnect = new ComboBox();
      this.rbConnect = new RadioButton();
      this.tbLocal = new TextBox();
      this.rbLocal = new RadioButton();
      this.pbHelp = new PictureBox();
      this.ttHelp = new ToolTip(this.components);
      this.pnlContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.pbHelp).BeginInit();
      this.SuspendLayout();

      this.cbEdit.AutoSize = true;
      this.cbEdit.Location = new Point(447, 7);
      this.cbEdit.Name = "cbEdit";
      this.cbEdit.Size = new Size(15, 14);
      this.cbEdit.TabIndex = 25;
      this.cbEdit.UseVisualStyleBackColor = true;
      this.cbEdit.CheckedChanged += new EventHandler(this.cbEdit_CheckedChanged);

      this.lblAttribute.AutoSize = true;
      this.lblAttribute.Location = new Point(26, 9);
      this.lblAttribute.Name = "㽮心弱芴c┻Ǿdè\u087d";
      this.lblAttribute.Size = new Size(46, 13);
      this.lblAttribute.TabIndex = 23;
      this.lblAttribute.Text = "\ufffeY8\uffffsU8Oy>oUS\u3000";

      this.pnlContainer.Controls.Add(this.tbConnect);
      this.pnlContainer.Controls.Add(this.cmbConnect);
      this.pnlContainer.Controls.Add(this.rbConnect);
      this.pnlContainer.Controls.Add(this.tbLocal);
      this.pnlContainer.Controls.Add(this.rbLocal);
      this.pnlContainer.Enabled = false;
      this.pnlContainer.Location = new Point(151, 3);
      this.pnlContainer.Name = "pnlContainer";
      this.pnlContainer.Size = new Size(293, 54);
      this.pnlContainer.TabIndex = 26;

      this.tbConnect.Location = new Point(125, 28);
      this.tbConnect.Name = "tbConnect";
      this.tbConnect.Size = new Size(165, 20);
      this.tbConnect.TabIndex = 35;

      this.cmbConnect.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbConnect.FormattingEnabled = true;
      this.cmbConnect.Items.AddRange(new object[]
      {
        "C:",
        "D:",
        "E:",
        "F:",
        "G:",
        "H:",
        "I:",
        "J:",
        "K:",
        "L:",
        "M:",
        "N:",
        "O:",
        "P:",
        "Q:",
        "R:",
        "S:",
        "T:",
        "U:",
        "V:",
        "W:",
        "X:",
        "Y:",
        "Z:"
      });
      this.cmbConnect.Location = new Point(81, 28);
      this.cmbConnect.Name = "cmbConnect";
      this.cmbConnect.Size = new Size(38, 21);
      this.cmbConnect.TabIndex = 34;

      this.rbConnect.AutoSize = true;
      this.rbConnect.Location = new Point(0, 29);
      this.rbConnect.Name = "rbConnect";
      this.rbConnect.Size = new Size(65, 17);
      this.rbConnect.TabIndex = 33;
      this.rbConnect.TabStop = true;
      this.rbConnect.Text = string.Empty;
      this.rbConnect.UseVisualStyleBackColor = true;

      this.tbLocal.Location = new Point(81, 2);
      this.tbLocal.Name = "tbLocal";
      this.tbLocal.Size = new Size(209, 20);
      this.tbLocal.TabIndex = 32;

      this.rbLocal.AutoSize = true;
      this.rbLocal.Location = new Point(0, 3);
      this.rbLocal.Name = "\ub721䚥癨韪tﲎ嗜b怾毐z);";
      this.rbLocal.Size = new Size(75, 17);
      this.rbLocal.TabIndex = 31;
      this.rbLocal.TabStop = true;
      this.rbLocal.Text = string.Empty;
      this.rbLocal.UseVisualStyleBackColor = true;

      this.pbHelp.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ValriRix.Images.question-mark-md.png"));
      this.pbHelp.Location = new Point(3, 6);
      this.pbHelp.Name = "pbHelp";
      this.pbHelp.Size = new Size(19, 20);
      this.pbHelp.SizeMode = PictureBoxSizeMode.StretchImage;
      this.pbHelp.TabIndex = 27;
      this.pbHelp.TabStop = false;
      this.pbHelp.Visible = false;

      this.ttHelp.IsBalloon = true;
      this.ttHelp.ToolTipIcon = ToolTipIcon.Info;

      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.pbHelp);
      this.Controls.Add(this.pnlContainer);
      this.Controls.Add(this.cbEdit);
      this.Controls.Add(this.lblAttribute);
      this.Name = "㼮心弣芰c┺Ǿd牲䧳洵樷飹\u09fb腽慿垁";
      this.Size = new Size(471, 64);
      this.pnlContainer.ResumeLayout(false);
      this.pnlContainer.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)this.pbHelp).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
