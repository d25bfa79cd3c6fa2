/*
 * Abstract user-control base for editors of one ADPropertyParameters value: construction sets
 * single-object view mode and hooks Paint to FormBase.PaintTextBoxes, while subclasses implement
 * loading, reading back and change detection.
 */
using GeneralLib.DesktopControls;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValriRix
{
    public abstract class AttributeBase : UserControl
    {
        protected ADPropertyParameters AttrPar;
        public PropertyWindowMode propertyMode;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AttributeBase
            // 
            this.Name = "AttributeBase";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AttributeBase_Paint);
            this.ResumeLayout(false);

        }

        private void AttributeBase_Paint(object sender, PaintEventArgs e)
        {
            // The sender is cast with as, so a sender that is not a Control reaches PaintTextBoxes
            // as null.
            FormBase.PaintTextBoxes(sender as Control, e);
        }

        protected AttributeBase() : base()
        {
            propertyMode = PropertyWindowMode.SingleObjectView;
            InitializeComponent();
        }

        public abstract void LoadAttribute(ADPropertyParameters attr);
        public abstract KeyValuePair<string, object> GetAttribute();
        public abstract ADPropertyParameters GetAttributeAsTemp();
        public abstract bool NeedUpdate();
    }
}
