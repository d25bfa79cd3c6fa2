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

        /// <summary>A two-column grid (label, field) docked at the top of a page.</summary>
        internal static TableLayoutPanel AddFieldGrid(Control page)
        {
            TableLayoutPanel grid = new TableLayoutPanel();
            grid.Dock = DockStyle.Top;
            grid.AutoSize = true;
            grid.ColumnCount = 2;
            grid.Padding = new Padding(10, 5, 10, 5);
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            page.Controls.Add(grid);
            return grid;
        }

        internal static T AddField<T>(TableLayoutPanel grid, string label, T field) where T : Control
        {
            Label text = new Label();
            text.Text = label;
            text.AutoSize = true;
            text.Anchor = AnchorStyles.Left;
            field.Dock = DockStyle.Fill;
            grid.Controls.Add(text);
            grid.Controls.Add(field);
            return field;
        }

        /// <summary>A row of buttons at the bottom of a page (right to left in the given order).</summary>
        internal static FlowLayoutPanel AddButtons(Control page, params Button[] buttons)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 40;
            panel.FlowDirection = FlowDirection.RightToLeft;
            foreach (Button button in buttons)
            {
                button.AutoSize = true;
                panel.Controls.Add(button);
            }
            page.Controls.Add(panel);
            return panel;
        }

        internal static Button NewButton(string name, string text, System.EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Click += click;
            return button;
        }

        internal static Label AddMessage(Control page)
        {
            Label message = new Label();
            message.Name = "lblMessage";
            message.Dock = DockStyle.Top;
            message.Height = 40;
            message.Padding = new Padding(10, 0, 10, 0);
            message.ForeColor = Color.Firebrick;
            page.Controls.Add(message);
            return message;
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
    /// ServiceController.HLTabControl (006_SeldeBex/src/MainForm.cs:6) and Setup.HLTabControl do; the callers name it in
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
