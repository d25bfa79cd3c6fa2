/*
 * Paints the backgrounds of tool strip buttons, drop-down buttons and menu items using colors read
 * from FormBase.themeManager on every paint. When a button or drop-down button is selected, it
 * gets a filled, bordered highlight. Otherwise it falls back to the menu item painter. A pressed
 * drop-down button has that same highlight drawn over the plain fill.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValriRix
{
    public class ASNRenderer : ToolStripRenderer
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            var r = new Rectangle(Point.Empty, e.Item.Size);
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(FormBase.themeManager.MenuButtonSelectedBackColor), r);
                // DrawRectangle covers width+1 by height+1 pixels, so for an 80x24 item the border
                // spans x 1..79 and y 0..23, staying inside the item bounds.
                e.Graphics.DrawRectangle(new Pen(FormBase.themeManager.MenuButtonSelectedBorderColor), 1, 0, r.Width - 2, r.Height - 1);
            }
            else
            {
                // The item is not selected here, so the menu item painter takes its unselected
                // branch and fills the plain background.
                OnRenderMenuItemBackground(e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            var r = new Rectangle(Point.Empty, e.Item.Size);
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(FormBase.themeManager.MenuButtonSelectedBackColor), r);
                e.Graphics.DrawRectangle(new Pen(FormBase.themeManager.MenuButtonSelectedBorderColor), 1, 0, r.Width - 2, r.Height - 1);
            }
            else
            {
                OnRenderMenuItemBackground(e);
                // While the drop-down is pressed, the highlight is repainted over the plain fill
                // so the button stays marked.
                if ((e.Item as ToolStripDropDownButton).Pressed)
                {
                    e.Graphics.FillRectangle(new SolidBrush(FormBase.themeManager.MenuButtonSelectedBackColor), r);
                    e.Graphics.DrawRectangle(new Pen(FormBase.themeManager.MenuButtonSelectedBorderColor), 1, 0, r.Width - 2, r.Height - 1);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            var r = new Rectangle(Point.Empty, e.Item.Size);
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(new SolidBrush(FormBase.themeManager.MenuItemSelectedBackColor), r);
            }
            else
            {
                // Unselected items are filled with MenuButtonSelectedBackColor, the same color
                // used for the selected button fill.
                e.Graphics.FillRectangle(new SolidBrush(FormBase.themeManager.MenuButtonSelectedBackColor), r);
            }
        }
    }
}
