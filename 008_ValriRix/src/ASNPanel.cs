/*
 * A panel that paints a translucent black fill with an orange outline, and skips its own
 * background so whatever lies beneath shows through.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValriRix
{
    public class ASNPanel : Panel
    {
        public ASNPanel() : base()
        {
            // Opaque stops the background being painted, so the alpha-90 fill blends over earlier
            // pixels.
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rectangle = new Rectangle(Point.Empty, this.Size);
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, Color.Black)), rectangle);
            // For a 100x50 panel, the outline spans x 1–99 and y 0–49, staying inside the client
            // area.
            e.Graphics.DrawRectangle(Pens.Orange, 1, 0, rectangle.Width - 2, rectangle.Height - 1);
            base.OnPaint(e);
        }
    }
}
