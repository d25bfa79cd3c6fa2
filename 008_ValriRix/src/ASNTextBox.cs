/*
 * A TextBox that draws itself: with user painting on, OnPaint draws a border and the text in the
 * theme's label header color, using a font from the resource lookup. Clicks and focus changes call
 * Invalidate so that drawing is redone.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ValriRix
{
    public class ASNTextBox : TextBox
    {
        Font fontStyle;
        public ASNTextBox()
        {
            // UserPaint makes WinForms send painting to the OnPaint override below instead of the
            // native edit control.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.ForeColor = FormBase.themeManager.LabelHeaderForeColor;
            // The font family comes from the resource lookup; size is 12 points.
            fontStyle = new System.Drawing.Font(ValriRix.Resources.EggLanguage.GetString(9770), 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Invalidate();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        private void ASNTextBox_GotFocus(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void ASNTextBox_TextChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {     
            // A 100x20 client area gives a 98x18 rectangle, whose outline covers pixels 0 to 98
            // and 0 to 18, because DrawRectangle reaches one pixel past the width and height.
            Rectangle rectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
            
            // OnPaint of the required - border drawing..
            e.Graphics.DrawRectangle(new Pen(new SolidBrush(FormBase.themeManager.LabelHeaderForeColor)), rectangle);
            e.Graphics.TextRenderingHint = TextRenderingHint.SystemDefault;
            // Setting ForeColor on every paint keeps it matching the theme color used for the
            // drawn text.
            this.ForeColor = FormBase.themeManager.LabelHeaderForeColor;
            TextRenderer.DrawText(e.Graphics, this.Text, fontStyle, new Point(0, 0), FormBase.themeManager.LabelHeaderForeColor);
        }
    }
}
