// Second part of the partial class FormBase (missing in the first commit): the members that FormBase itself
// (PreloadLibs) and the programs (PaintHeaderLabel, WebPortNumber) call.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ValriRix
{
    public partial class FormBase
    {
        /// <summary>Port of the web portal, part of the update URL the help desk opens (003 FormHDClient).</summary>
        public static string WebPortNumber = string.Empty;

        /// <summary>
        /// Called first by the constructor. The libraries here are plain referenced assemblies (nothing is packed
        /// inside this one), so there is nothing to load ahead.
        /// </summary>
        private static void PreloadLibs()
        {
        }

        /// <summary>
        /// Gives a form that is built before (or without) FormBase's constructor the screen font and the application
        /// icon, as the FormBase constructor does (002 FormConfigAttribute calls it first in its constructors).
        /// </summary>
        public static void PrepareForm(Form form)
        {
            if (fontMode == FontMode.Normal)
                form.Font = new Font(ApplicationSettings.ScreenFontName, 8.25F);

            if (FormIco != null)
                form.Icon = FormIco;
        }

        /// <summary>Paint handler of a header label: theme gradient with the text in the header colour.</summary>
        public static void PaintHeaderLabel(object sender, PaintEventArgs e)
        {
            Control ctrl = sender as Control;

            if (ctrl == null || ctrl.ClientRectangle.Width <= 0 || ctrl.ClientRectangle.Height <= 0)
                return;

            ColorBlend blend = new ColorBlend();
            blend.Colors = new Color[] { Color.White, themeManager.LabelHeaderBackColor, themeManager.DataGridViewHeaderEdgeBackColor };
            blend.Positions = new float[] { 0f, .75f, 1f };

            using (LinearGradientBrush brush = new LinearGradientBrush(ctrl.ClientRectangle,
                Color.White, themeManager.DataGridViewHeaderEdgeBackColor, LinearGradientMode.Vertical))
            {
                brush.InterpolationColors = blend;
                e.Graphics.FillRectangle(brush, ctrl.ClientRectangle);
            }

            TextRenderer.DrawText(e.Graphics, ctrl.Text, ctrl.Font, ctrl.ClientRectangle, themeManager.LabelHeaderForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
