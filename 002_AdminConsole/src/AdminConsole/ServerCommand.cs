using System.Collections.Generic;
using System.Windows.Forms;
using ValriRix;
using GeneralLib.DesktopControls;

namespace AdminConsole
{
    public abstract class AttributeBase : UserControl
    {
        protected ADPropertyParameters AttrPar;
        public PropertyWindowMode propertyMode = PropertyWindowMode.Standard;
        public abstract void LoadAttribute(ADPropertyParameters attr);
        public abstract KeyValuePair<string, object> GetAttribute();
        public abstract ADPropertyParameters GetAttributeAsTemp();
        public abstract bool NeedUpdate();

        private void InitializeComponent()
        {
            // 
            // AttributeBase
            // 
            this.SuspendLayout();
            this.Name = "AttributeBase";
            this.ResumeLayout(false);
        }
    }
}
