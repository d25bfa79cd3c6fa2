/*
 * Draws a combo box by hand: the closed face gets a gradient fill, a text label, a border and a
 * filled down-arrow, and each drop-down entry gets an orange or white background with blue text.
 * The constructor turns on user painting and owner-drawn items and wires two handlers: text
 * changes force a repaint, and DrawItem paints list entries. OnPaint builds the face from
 * RoundedRectangle paths, taking the border, label and arrow colours from FormBase.themeManager at
 * paint time.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ValriRix
{
    public class BELLARIAComboBox : ComboBox
    {
        /// <summary>
        /// Both gradient ends start as white, so the face fill looks flat until these fields
        /// change.
        /// </summary>
        private System.Drawing.Color gradientTop, gradientBottom;
        private int cornerRadius;
        private Font fontStyle;
        private TextBox tb;

        public BELLARIAComboBox()
        {
            // With UserPaint set, OnPaint below draws the whole closed face instead of the system
            // look.
            this.SetStyle(ControlStyles.UserPaint, true);
            // OwnerDrawFixed gives every list entry the same height and routes its drawing through
            // the DrawItem event.
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DrawItem += new DrawItemEventHandler(
              this.CustomComboBox_DrawItem);
            this.gradientTop = Color.White;
            this.gradientBottom = Color.White;
            cornerRadius = 1;
            // The face shows this.Text, so any text change must invalidate the control or the old
            // label stays on screen.
            this.TextChanged += new EventHandler(BELLARIAComboBox_TextChanged);
            fontStyle = new Font(
                    "Impact",
                    10,
                    FontStyle.Regular,
                    GraphicsUnit.Point,
                    ((System.Byte)(0)));            
        }

        private void BELLARIAComboBox_TextChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void CustomComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            // Draw the background of the item.
            switch (e.State & DrawItemState.Selected)
            {
                case DrawItemState.Selected:
                    e.Graphics.FillRectangle(new SolidBrush(Color.Orange), e.Bounds);
                    break;
                default:
                    e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                    break;
            }

            // An index of -1 means there is no entry to draw, so only the background is filled.
            if (e.Index >= 0)
            {
                // Draw the current item text
                e.Graphics.DrawString(cb.Items[e.Index].ToString(), e.Font,
                    new SolidBrush(Color.Blue), new PointF(e.Bounds.Left, e.Bounds.Top));
            }
        }
        
        protected override void OnPaint(PaintEventArgs paintEvent)
        {
            Graphics graphics = paintEvent.Graphics;
            GraphicsPath gp;
            
            Rectangle innerRect;

            SolidBrush sb;

            LinearGradientBrush brush;

            // Width and height are reduced by 2 so the one-pixel border drawn from this rectangle
            // stays inside the client area.
            Rectangle tempRect = new Rectangle(
                this.ClientRectangle.X,
                this.ClientRectangle.Y,
                this.ClientRectangle.Width - 2,
                this.ClientRectangle.Height - 2);

            // Only the DropDownList style is painted here; the editable styles place text through
            // the TextBox branch below.
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                // Fill background
                sb = new SolidBrush(this.BackColor);
                graphics.FillRectangle(sb, this.ClientRectangle);

                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                innerRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y,
                    this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                // A margin of 0 makes the path span the whole inner rectangle.
                gp = RoundedRectangle(innerRect, this.cornerRadius, 0);
                brush = new LinearGradientBrush(innerRect,
                    gradientTop, gradientBottom,
                    LinearGradientMode.Horizontal);
                graphics.FillPath(brush, gp);

                innerRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y,
                    this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 100);
                // This second pass uses a margin of 2, which insets every corner arc by two pixels
                // inside the first fill.
                gp = RoundedRectangle(innerRect, this.cornerRadius, 2);
                brush = new LinearGradientBrush(innerRect,
                    gradientTop, gradientBottom,
                    LinearGradientMode.Horizontal);
                graphics.FillPath(brush, gp);

                graphics.DrawString(this.Text, this.Font, new SolidBrush(FormBase.themeManager.LabelHeaderForeColor), new PointF(this.ClientRectangle.X + 2, this.ClientRectangle.Y + 3));
            }
            else
            {
                if (this.Controls.Count == 0)
                {
                    tb = new TextBox();
                    tb.BorderStyle = BorderStyle.None;
                    tb.Font = fontStyle;
                    tb.Width = tempRect.Width - 15;
                    tb.Location = tempRect.Location;
                }
                tb.Text = this.Text;
                tb.BringToFront();
            }

            // Draw border
            graphics.DrawRectangle(new Pen(new SolidBrush(FormBase.themeManager.LabelHeaderForeColor)), tempRect);

            // Draw arrow
            Point[] arrow = null;
            // For a height of 24, vertPos is 12 and vertPosVar is 6, so the arrow's points are
            // (Width-26, 6), (Width-6, 6) and (Width-16, 18): a triangle 20 pixels wide pointing
            // down.
            int vertPos = (int)(this.Height * 0.5f);
            int vertPosVar = (int)(this.Height * 0.25f);
            arrow = new Point[]{ new Point(
                this.ClientRectangle.X + this.Width - 26,
                vertPosVar),
                new Point(
                    this.ClientRectangle.X + this.Width - 6,
                    vertPosVar),
                new Point(
                    this.ClientRectangle.X - 16 + this.Width,
                    vertPos + vertPosVar)};

            graphics.FillPolygon(new SolidBrush(FormBase.themeManager.ButtonBackColor), arrow);
        }

        /// <summary>
        /// Adds four quarter arcs clockwise from the top-left corner (180, 270, 0 and 90 degrees),
        /// each in a square of side cornerRadius*2 and pulled in by margin. GraphicsPath joins the
        /// arcs with straight edges, and CloseFigure adds the final left edge. With radius 1 and
        /// margin 0 on a 100x20 rectangle at the origin, the arc squares are 2x2 at (0,0), (98,0),
        /// (98,18) and (0,18).
        /// </summary>
        private GraphicsPath RoundedRectangle(Rectangle rectangle, int cornerRadius, int margin)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(
                rectangle.X + margin,
                rectangle.Y + margin,
                cornerRadius * 2,
                cornerRadius * 2, 180, 90);
            gp.AddArc(
                rectangle.X + rectangle.Width - margin - cornerRadius * 2,
                rectangle.Y + margin,
                cornerRadius * 2,
                cornerRadius * 2, 270, 90);
            gp.AddArc(
                rectangle.X + rectangle.Width - margin - cornerRadius * 2,
                rectangle.Y + rectangle.Height - margin - cornerRadius * 2,
                cornerRadius * 2,
                cornerRadius * 2, 0, 90);
            gp.AddArc(
                rectangle.X + margin,
                rectangle.Y + rectangle.Height - margin - cornerRadius * 2,
                cornerRadius * 2,
                cornerRadius * 2, 90, 90); gp.CloseFigure();
            return gp;
        }
    }
}
