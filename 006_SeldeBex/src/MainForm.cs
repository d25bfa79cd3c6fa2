using System;
using System.Windows.Forms;

namespace ServiceController
{
    internal class HLTabControl : System.Windows.Forms.TabControl
    {

        protected override void WndProc(ref Message m)
        {
            // TCM_ADJUSTRECT is swallowed at runtime, so tab pages get the unadjusted rectangle.
            if (m.Msg == 0x1300 + 40 && !this.DesignMode)
            {
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
