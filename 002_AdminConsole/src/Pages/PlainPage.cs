// Helper of the plain pages written for the build (see MainPages.cs): a header line and a note in a page or dialog.
using System.Drawing;
using System.Windows.Forms;

namespace AdminConsole
{
    internal static class PlainPage
    {
        internal static Label AddHeader(Control page, string text)
        {
            Label note = new Label();
            note.Dock = DockStyle.Top;
            note.Height = 40;
            note.Padding = new Padding(10, 0, 0, 0);
            note.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
            note.TextAlign = ContentAlignment.MiddleLeft;
            note.Text = text;
            page.Controls.Add(note);
            return note;
        }

        internal static void AddOkCancel(Form form)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }
    }

    /// <summary>
    /// AdminConsole.HLTabControl (UCAllHelpDeskSettings.cs:98,114): a TabControl whose tab headers are hidden, as
    /// ServiceController.HLTabControl (006_SeldeBex/src/SeldeBex/MainForm.cs:6) and Setup.HLTabControl do; the callers name it in
    /// this namespace, which references neither program.
    /// </summary>
    internal class HLTabControl : System.Windows.Forms.TabControl
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x1300 + 40 && !this.DesignMode)
            {
                m.Result = (System.IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
