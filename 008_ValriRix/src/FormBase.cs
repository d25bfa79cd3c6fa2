/*
 * Themes a WinForms base form and every control it hosts. After Load, it walks the control tree
 * depth-first and restyles each control by its type, using colors from one static theme manager,
 * and attaches owner-draw and paint handlers that read that manager again at paint time. Static
 * fields hold state shared by every form instance: theme, domain values, font mode, license flags
 * and icon. The constructor reads them, so they must be set before forms are created. Static
 * helpers also draw rounded shapes, parse hex colors and show a child dialog over a covering
 * panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using GeneralLib;
using GeneralLib.Export;
using System.Drawing.Imaging;
using System.Drawing.Text;
using GeneralLib.FormUtil;
using System.Windows.Forms.DataVisualization.Charting;

namespace ValriRix
{
    public partial class FormBase : System.Windows.Forms.Form
    {
        #region Variables & Constructor

        protected System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared by all forms. Styling copies its colors into controls, while the paint and draw
        /// handlers below read it on each paint, so replacing it changes handler-drawn parts at
        /// once and property-set colors only on the next styling pass.
        /// </summary>
        public static BELLARIAThemeManager themeManager = new BELLARIAThemeManager(BELLARIAThemes.Blue);
        public static string CurrentDomainController = "";
        public static string CurrentDomainScope = "";
        public static string CurrentDomainName = "";
        public static ScopeManagement CurrentScopeMgmt = null;
        public static string ApplicationName;
        /// <summary>
        /// When Normal, the constructor swaps in the configured screen font and PaintTextBoxes
        /// draws nothing.
        /// </summary>
        public static FontMode fontMode = FontMode.Normal;
        public static bool IsTrialVersion = true;
        public static bool IsLicensed = false;
        /// <summary>
        /// When set, the constructor puts it in place of the icon loaded from resources.
        /// </summary>
        public static Icon FormIco = null;
        private List<TextBox> textBoxes;
        /// <summary>
        /// Row index last shaded by dataGridView_MouseMove; -1 means no row is shaded. One field
        /// serves every grid on the form.
        /// </summary>
        private int prevRowIndex;

        public FormBase()
        {
            PreloadLibs();

            InitializeComponent();

            // Cuts flicker from the gradient and owner-draw handlers this class attaches.
            this.DoubleBuffered = true;

            textBoxes = new List<TextBox>();
            this.prevRowIndex = -1;

            // Runs after InitializeComponent, so in Normal mode it replaces the 12pt font set
            // there with the configured font at 8.25pt.
            if (fontMode == FontMode.Normal)
                this.Font = new System.Drawing.Font(
                    ApplicationSettings.ScreenFontName, 8.25F);

            // Restores a default Blue theme if other code cleared the shared field.
            if (themeManager == null)
                themeManager = new BELLARIAThemeManager(BELLARIAThemes.Blue);

            if (FormIco != null)
            {
                this.Icon = FormIco;
            }
        }

        /// <summary>
        /// Disposing components also disposes the tooltips and menus that SetComponentsStyle
        /// themes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed layout values; it also hooks FormBase_Paint to the Paint event.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBase));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(426, 423);
            this.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FormBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormBase";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormBase_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Styles only the controls below ctrlParent, not ctrlParent itself, because GetAllControl
        /// skips its root. It then themes the whole form's component container, not only the part
        /// under ctrlParent.
        /// </summary>
        public void SetControlStyles(Control ctrlParent)
        {
            List<Control> controls = new List<Control>();
            GetAllControl(ctrlParent, controls);

            foreach (Control ctrl in controls)
            {
                ApplyControlStyle(ctrl);
            }

            SetComponentsStyle();
        }

        /// <summary>
        /// OnLoad calls this, so controls added after Load stay unstyled until it or the overload
        /// runs again. Each run attaches the paint and draw handlers again to controls that were
        /// already styled.
        /// </summary>
        public void SetControlStyles()
        {
            List<Control> controls = new List<Control>();
            GetAllControl(this, controls);

            foreach (Control ctrl in controls)
            {
                ApplyControlStyle(ctrl);
            }

            SetComponentsStyle();
        }

        /// <summary>
        /// The font family is reset first for every control, keeping size and style. After that
        /// only the first matching type branch runs, so order matters: LinkLabel derives from Label
        /// and must be tested before it.
        /// </summary>
        public static void ApplyControlStyle(Control ctrl)
        {
            ctrl.Font = new Font("微軟正黑體", ctrl.Font.Size, ctrl.Font.Style);

            if (ctrl is TextBox)
            {
                TextBox textBox = ctrl as TextBox;

                // The edit box inside a NumericUpDown is left unchanged.
                if (textBox.Parent is NumericUpDown)
                    return;

                // Borderless text boxes stay borderless; any other border style becomes
                // FixedSingle.
                textBox.BorderStyle = textBox.BorderStyle == BorderStyle.None ? BorderStyle.None : BorderStyle.FixedSingle;
            }

            else if (ctrl is LinkLabel)
            {
                // Only link labels tagged "A" get the header background and white link text;
                // others keep their colors.
                if (ctrl.Tag == (object)"A")
                {
                    ctrl.BackColor = themeManager.LabelHeaderForeColor;
                    ((LinkLabel)ctrl).LinkColor = Color.White;
                }
            }

            else if (ctrl is Panel)
            {
                // Any non-null Tag marks the panel as a second-level menu, and every radio button
                // beneath it is restyled.
                if (ctrl.Tag != null)
                {
                    ApplySecondMenuDesign((Panel)ctrl);
                }
            }
            else if (ctrl is Label)
            {
                // Any tagged label gets the selection background; tag "H" adds white text.
                if (ctrl.Tag != null)
                {
                    ctrl.BackColor = themeManager.DataGridViewSelectedCellBackColor;

                    if (ctrl.Tag == (object)"H")
                        ctrl.ForeColor = Color.White;
                }
            }

            else if (ctrl is BELLARIATabControl)
            {
                BELLARIATabControl tabCtrl = ctrl as BELLARIATabControl;

                // Dark and light tab colors come from the theme; selected text uses the selection
                // fore color and other tabs use white.
                tabCtrl.DisplayStyle = TabStyle.TabStyleChromiumType;
                tabCtrl.DisplayStyleProvider.TabDarkBackColor = themeManager.LabelHeaderForeColor;
                tabCtrl.DisplayStyleProvider.TabLightBackColor = themeManager.DataGridViewHeaderEdgeBackColor;
                tabCtrl.DisplayStyleProvider.TextColorSelected = themeManager.DataGridViewSelectionForeColor;
                tabCtrl.DisplayStyleProvider.TextColor = Color.White;
            }

            else if (ctrl is StatusStrip)
            {
                ((StatusStrip)ctrl).BackColor = themeManager.LabelHeaderBackColor;
            }

            else if (ctrl is BindingNavigator)
            {
                BindingNavigator bn = (BindingNavigator)ctrl;

                // Tag "B" gives a solid theme color, and tag "C" keeps BackColor and paints a
                // gradient through bn_Paint. Any other Tag, or none, makes the strip transparent.
                bn.Renderer = new BELLARIARenderer();

                if (bn.Tag != null && bn.Tag.ToString() == "B")
                    bn.BackColor = themeManager.DataGridViewSelectedCellBackColor;
                else if (bn.Tag != null && bn.Tag.ToString() == "C")
                    bn.Paint += new PaintEventHandler(bn_Paint);
                else
                    bn.BackColor = Color.Transparent;
            }

            else if (ctrl is TreeView)
            {
                TreeView treeView = ctrl as TreeView;

                treeView.FullRowSelect = true;
                treeView.ShowLines = true;
                treeView.ShowPlusMinus = true;
                treeView.ShowRootLines = true;
                treeView.BackColor = Color.White;
                // With OwnerDrawText only the node text goes through treeView_DrawNode; the system
                // still draws lines and plus/minus glyphs.
                treeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
                treeView.DrawNode += new DrawTreeNodeEventHandler(treeView_DrawNode);
            }

            else if (ctrl is Button)
            {
                // A tagged button keeps its own look apart from the font change above.
                if (ctrl.Tag != null)
                    return;

                Button btn = ctrl as Button;

                btn.FlatStyle = FlatStyle.Flat;
                btn.BackColor = themeManager.ButtonBackColor;
                btn.ForeColor = Color.White;
            }

            else if (ctrl is ComboBox)
            {
                ((ComboBox)ctrl).DrawMode = DrawMode.OwnerDrawFixed;

                ((ComboBox)ctrl).BackColor = Color.White;

                (ctrl as ComboBox).ForeColor = Color.White;

                (ctrl as ComboBox).FlatStyle = FlatStyle.Flat;

                (ctrl as ComboBox).DrawItem += new DrawItemEventHandler(cmb_DrawItem);
            }

            else if (ctrl is DataGridView)
            {
                DataGridView dataGridView = ctrl as DataGridView;

                dataGridView.BackgroundColor = Color.White;

                // The 50px header height leaves room for the 5px top and bottom padding set below
                // and the gradient drawn in dataGridView_CellPainting.
                dataGridView.ColumnHeadersHeight = 50;

                dataGridView.GridColor = StringToColor("#D8DAE0");
                dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;

                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = themeManager.LabelHeaderForeColor;
                dataGridView.ColumnHeadersDefaultCellStyle.Font = new Font("微軟正黑體", 8.25f, FontStyle.Bold);

                dataGridView.DefaultCellStyle.SelectionBackColor = themeManager.DataGridViewSelectedCellBackColor;
                dataGridView.DefaultCellStyle.SelectionForeColor = themeManager.DataGridViewSelectionForeColor;
                dataGridView.DefaultCellStyle.ForeColor = StringToColor("#071137");

                dataGridView.RowsDefaultCellStyle.Font = new Font("微軟正黑體", 8.25f);

                // Draws the gradient column headers and outlines the cells, see
                // dataGridView_CellPainting.
                dataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView_CellPainting);

                // Only button columns that exist now are themed; columns added later keep their
                // defaults.
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    if (column is DataGridViewButtonColumn)
                    {
                        (column as DataGridViewButtonColumn).FlatStyle = FlatStyle.Flat;
                        (column as DataGridViewButtonColumn).DefaultCellStyle.BackColor = themeManager.ButtonBackColor;
                        (column as DataGridViewButtonColumn).DefaultCellStyle.ForeColor = Color.White;
                    }
                }

                dataGridView.ColumnHeadersDefaultCellStyle.Padding = new Padding(10, 5, 10, 5);
            }
            else if (ctrl is SplitContainer)
            {
                SplitContainer splMain = (SplitContainer)ctrl;
                // Fills the splitter bar with the theme color on each paint.
                splMain.Paint += new PaintEventHandler(splitContainer_Paint);
            }

            else if (ctrl is RichTextBox)
            {
                RichTextBox ctl = (RichTextBox)ctrl;

                ctl.BackColor = Color.White;
                ctl.BorderStyle = BorderStyle.None;
                // Turns the box into a read-only display with an arrow cursor. Tag "D" picks a
                // fixed text color below.
                ctl.ReadOnly = true;
                ctl.Margin = new Padding(0);
                ctl.Cursor = Cursors.Default;
                ctl.AcceptsTab = false;

                if (ctl.Tag != null && ctl.Tag.ToString() == "D")
                    ctl.ForeColor = Color.DarkViolet;
                else
                    ctl.ForeColor = themeManager.LabelHeaderForeColor;
            }

            else if (ctrl is Chart)
            {
                Chart chart = (Chart)ctrl;

                // Only the first title and the first series are recolored.
                if (chart.Titles.Count > 0)
                    chart.Titles[0].ForeColor = themeManager.LabelHeaderForeColor;

                // The Count check on Series guards charts with no series. Pie slices keep their
                // own colors, because otherwise every point would get the same color.
                for (int i = 0; chart.Series.Count > 0 && i < chart.Series[0].Points.Count; i++)
                {
                    if (chart.Series[0].ChartType != SeriesChartType.Pie)
                        chart.Series[0].Points[i].Color = themeManager.ChartPoints[0];
                }

                // Redraws the chart with the new colors.
                chart.Invalidate();
            }
        }

        /// <summary>
        /// Meant to be called from a container's Paint handler. It draws a frame 2px outside each
        /// text box in the tree, using each box's Location. That Location is relative to the box's
        /// own parent, so frames line up with the container's surface for its direct children.
        /// </summary>
        public static void PaintTextBoxes(Control container, PaintEventArgs e)
        {
            List<Control> controls = new List<Control>();
            GetAllControl(container, controls);

            foreach (Control ctrl in controls)
            {
                // In Normal font mode the loop runs but nothing is drawn.
                if (fontMode == FontMode.Normal)
                    continue;

                if (ctrl is TextBox)
                {
                    // Example: a box at (10,20) sized 100x23 gives a frame at (8,18) sized 104x27.
                    int offset = 2;

                    Rectangle recBounds = new Rectangle(
                        ctrl.Location.X - offset,
                        ctrl.Location.Y - offset,
                        ctrl.Width + offset * 2,
                        ctrl.Height + offset * 2);

                    e.Graphics.DrawRectangle(new Pen(themeManager.ButtonBackColor), recBounds);
                }
            }
        }

        /// <summary>
        /// Vertical fill: white at the top, blending to the header color by 75% of the height and
        /// holding it to the bottom. The Red and White given to the brush are replaced by
        /// InterpolationColors.
        /// </summary>
        private static void bn_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush;

            System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend();
            Color c1 = StringToColor("#FFFFFF");
            Color c2 = themeManager.LabelHeaderBackColor;
            Color c3 = themeManager.LabelHeaderBackColor;
            blend.Colors = new Color[] {c1, c2, c3};
            blend.Positions = new float[] { 0f, .75f, 1f };

            brush = new LinearGradientBrush(((BindingNavigator)sender).ClientRectangle,
                Color.Red, Color.White, LinearGradientMode.Vertical);
            brush.InterpolationColors = blend;

            e.Graphics.FillRectangle(brush, ((BindingNavigator)sender).ClientRectangle);
        }

        /// <summary>
        /// Hover shading. Header hits (-1) and the new-row placeholder are ignored. The previous
        /// row goes back to white and the row under the pointer turns WhiteSmoke.
        /// </summary>
        private void dataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            DataGridView senderDgv = (sender as DataGridView);
            int index = senderDgv.HitTest(e.X, e.Y).RowIndex;

            if (index >= 0)
            {
                if (index == senderDgv.NewRowIndex)
                    return;
            }
            else
                return;

            if (prevRowIndex != -1 && index != prevRowIndex)
                senderDgv.Rows[prevRowIndex].DefaultCellStyle.BackColor = Color.White;

            senderDgv.Rows[index].DefaultCellStyle.BackColor = Color.WhiteSmoke;

            prevRowIndex = index;
        }

        /// <summary>
        /// Resets the row just left to white; header rows (-1) are skipped.
        /// </summary>
        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                (sender as DataGridView).Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Shades the entered row with the header color; header rows are skipped.
        /// </summary>
        private void dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                (sender as DataGridView).Rows[e.RowIndex].DefaultCellStyle.BackColor = themeManager.LabelHeaderBackColor;
            }
        }

        private static void splitContainer_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(themeManager.DataGridViewSelectedCellBackColor),
                (sender as SplitContainer).SplitterRectangle);
        }

        /// <summary>
        /// Themes non-control components kept in the component container: ToolTip, StatusStrip and
        /// ContextMenuStrip. Forms with no such container are left as they are.
        /// </summary>
        public void SetComponentsStyle()
        {
            if (components != null)
            {
                // Explicit enumerator with a finally that disposes it, matching what foreach does.
                IEnumerator enumerator = this.components.Components.GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        Component item = (Component)enumerator.Current;

                        if (item is ToolTip)
                        {
                            ToolTip tt = (ToolTip)item;
                            tt.BackColor = themeManager.DataGridViewSelectedCellBackColor;
                            tt.ForeColor = themeManager.DataGridViewSelectionForeColor;
                            tt.IsBalloon = true;
                        }
                        else if (item is StatusStrip)
                        {
                            ((StatusStrip)item).BackColor = themeManager.LabelHeaderBackColor;
                        }
                        else if (item is ContextMenuStrip)
                        {
                            (item as ContextMenuStrip).Renderer = new BELLARIARenderer();
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
        }

        #endregion

        #region "Events"

        /// <summary>
        /// base.OnLoad raises Load first, so controls created in derived forms' Load handlers are
        /// styled too.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetControlStyles();
        }

        /// <summary>
        /// Uses the node's own font or the tree's font. Every node's text uses the selection fore
        /// color; only the selected node also gets a filled background and a focus rectangle.
        /// </summary>
        private static void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Font nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
            Color foreColor = themeManager.DataGridViewSelectionForeColor;

            if (e.Node == e.Node.TreeView.SelectedNode)
            {
                Color backColor = themeManager.DataGridViewSelectedCellBackColor;
                Brush backBrush = new SolidBrush(backColor);
                Rectangle bounds = e.Bounds;

                e.Graphics.FillRectangle(backBrush, bounds);
                ControlPaint.DrawFocusRectangle(e.Graphics, bounds, foreColor, backColor);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, bounds, foreColor, TextFormatFlags.Default);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, foreColor, TextFormatFlags.Default);
            }
        }

        /// <summary>
        /// The background follows the item's selected state. Text is drawn in white at the item's
        /// top-left corner.
        /// </summary>
        private static void cmb_DrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                e.Graphics.FillRectangle(new SolidBrush(themeManager.ComboBoxSelectionBackColor), e.Bounds);
            else
                e.Graphics.FillRectangle(new SolidBrush(themeManager.ComboBoxBackColor), e.Bounds);

            // Index is -1 when there is no item to draw, so only the background is filled.
            if (e.Index >= 0)
            {
                e.Graphics.DrawString(
                    cmb.GetItemText(cmb.Items[(e.Index)]),
                    e.Font,
                    new SolidBrush(Color.White),
                    new Point(e.Bounds.X, e.Bounds.Y));
            }
        }

        private void btn_MouseHover(object sender, EventArgs e)
        {
            Color c1 = StringToColor("#FFFFFF");
            Color c2 = StringToColor("#D8DAE0");
            Color c3 = StringToColor("#83B0E0");

            System.Windows.Forms.Button btn = sender as System.Windows.Forms.Button;
            btn.ForeColor = Color.White;

            LinearGradientBrush brush = new LinearGradientBrush(btn.Bounds, c1, c3, 90f, true);

            ColorBlend blend = new ColorBlend();
            blend.Positions = new float[] { 0f, .5f, 1f };
            blend.Colors = new Color[] { c1, c2, c3 };
            brush.InterpolationColors = blend;

            btn.CreateGraphics();
        }

        /// <summary>
        /// Fills a rectangle with chosen corners rounded. Each corner gets a diameter-sized circle
        /// if its flag is set or a square if not, then two overlapping bands fill the rest.
        /// Example: rec (0,0,100,40), radius 5: right corners start at x=100-11=89, bands are
        /// (0,5,100,30) and (5,0,90,40).
        /// </summary>
        public static void DrawRoundedRectangle(Graphics g, Color color, 
            Rectangle rec, int radius, RoundedCorners corners)
        {
            using (var brush = new SolidBrush(color))
            {
                var nX = rec.X;
                var nY = rec.Y;

                int diameter = radius * 2;

                if ((corners & RoundedCorners.TopRight) == RoundedCorners.TopRight)
                {
                    g.FillEllipse(brush, nX + rec.Width - (diameter + 1), nY, diameter, diameter);
                }
                else
                {
                    g.FillRectangle(brush, nX + rec.Width - (diameter + 1), nY, diameter, diameter);
                }

                if ((corners & RoundedCorners.BottomRight) == RoundedCorners.BottomRight)
                {
                    g.FillEllipse(brush, nX + rec.Width - (diameter + 1), nY + rec.Height - (diameter + 1), diameter, diameter);
                }
                else
                {
                    g.FillRectangle(brush, nX + rec.Width - (diameter + 1), nY + rec.Height - (diameter + 1), diameter, diameter);
                }

                if ((corners & RoundedCorners.BottomLeft) == RoundedCorners.BottomLeft)
                {
                    g.FillEllipse(brush, nX, nY + rec.Height - (diameter + 1), diameter, diameter);
                }
                else
                {
                    g.FillRectangle(brush, nX, nY + rec.Height - (diameter + 1), diameter, diameter);
                }

                if ((corners & RoundedCorners.TopLeft) == RoundedCorners.TopLeft)
                {
                    g.FillEllipse(brush, nX, nY, diameter, diameter);
                }
                else
                {
                    g.FillRectangle(brush, nX, nY, diameter, diameter);
                }

                // The horizontal band spans the full width between the corner rows and the
                // vertical band spans the full height between the corner columns, so together they
                // cover everything but the corners.
                var rectTop = new Rectangle(nX, nY + radius, rec.Width, rec.Height - diameter);
                var rectBottom = new Rectangle(nX + radius, nY, rec.Width - diameter, rec.Height);

                g.FillRectangle(brush, rectTop);
                g.FillRectangle(brush, rectBottom);
            }
        }

        /// <summary>
        /// Parses "RRGGBB" with or without a leading '#'. Alpha is always 255 and characters past
        /// the sixth are ignored. Example: "#FF8000" gives 255,128,0. Fewer than six digits make
        /// Substring throw, and non-hex digits make int.Parse throw.
        /// </summary>
        public static Color StringToColor(string colorCode)
        {
            int red, green, blue;

            red = 0;
            green = 0;
            blue = 0;

            if (colorCode.Length > 0 && colorCode[0] == '#')
                colorCode = colorCode.Substring(1);

            red = int.Parse(colorCode.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            green = int.Parse(colorCode.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            blue = int.Parse(colorCode.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

            return Color.FromArgb(red, green, blue);
        }

        private void btn_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws only a rounded ring. An offscreen bitmap is cleared to green, the outer shape is
        /// filled in color, and an inset shape is filled back in green. The bitmap is then drawn
        /// with green as a color key, so the background and inner area come out transparent.
        /// </summary>
        public static void DrawRoundedBorder(Graphics g, Color color, 
            Rectangle rec, int radius, int borderWidth, RoundedCorners corners)
        {
            using (Bitmap b = new Bitmap(rec.Width, rec.Height))
            {
                using (Graphics g1 = Graphics.FromImage(b))
                {
                    Rectangle newRec = new Rectangle(0, 0, rec.Width, rec.Height);

                    g1.Clear(Color.Green);

                    DrawRoundedRectangle(g1, color, newRec, radius, corners);

                    // Example: rec 100x40, borderWidth 2, radius 8 gives an inner shape at (2,2)
                    // sized 96x36 with radius 6.
                    newRec.Width -= borderWidth * 2;
                    newRec.Height -= borderWidth * 2;
                    newRec.X += borderWidth;
                    newRec.Y += borderWidth;

                    DrawRoundedRectangle(g1, Color.Green, newRec, radius - borderWidth, corners);

                    ImageAttributes ia = new ImageAttributes();
                    // Keys out only that exact green; any pixel of exactly that color in the
                    // border color is removed too.
                    ia.SetColorKey(Color.Green, Color.Green);

                    g.DrawImage(b, rec, 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, ia);
                }
            }
        }

        /// <summary>
        /// The top header row (RowIndex -1, including the top-left cell) gets a vertical gradient,
        /// content and a 1px outline, and default painting is suppressed. All other cells, row
        /// headers included, get a 3px outline and normal painting.
        /// </summary>
        private static void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush;

            System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend();
            Color c1 = themeManager.LabelHeaderBackColor;
            Color c2 = themeManager.LabelHeaderBackColor;
            Color c3 = themeManager.DataGridViewHeaderEdgeBackColor;
            blend.Colors = new Color[] { c1, c2, c3 };
            blend.Positions = new float[] { 0f, .75f, 1f };

            if (e.RowIndex == -1)
            {
                brush = new LinearGradientBrush(e.CellBounds, c1, c3, 90f, true);
                brush.InterpolationColors = blend;

                e.Graphics.FillRectangle(brush, e.CellBounds);

                // Draws the header text and sort glyph over the gradient just filled.
                e.PaintContent(e.ClipBounds);

                // Stops the grid's default header painting from covering the gradient.
                e.Handled = true;

                e.Graphics.DrawRectangle(new Pen(StringToColor("#D8DAE0"), 1), e.CellBounds);

                return;
            }

            e.Graphics.DrawRectangle(new Pen(StringToColor("#D8DAE0"), 3), e.CellBounds);
        }

        /// <summary>
        /// Depth-first pre-order: each child is added before its own children, and c itself is
        /// never added.
        /// </summary>
        public static void GetAllControl(Control c, List<Control> list)
        {
            foreach (Control cc in c.Controls)
            {
                list.Add(cc);

                GetAllControl(cc, list);
            }
        }

        /// <summary>
        /// Goes through screen coordinates to get c's position in its form's client area. c needs a
        /// parent and must sit on a form.
        /// </summary>
        public static Point GetLocationRelativeToForm(Control c)
        {
            Point screenLocation = c.Parent.PointToScreen(c.Location);

            var parent = c.FindForm();

            return parent.PointToClient(screenLocation);
        }

        #endregion

        private void FormBase_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Unlike ApplySecondMenuDesign, only direct RadioButton children of the panel are styled.
        /// Tag "TabChild" gives 40px height and a 10pt font; all others get 35px.
        /// </summary>
        public static void ApplyFirstMenuDesign(Panel pnl)
        {
            foreach (Control ctrl in pnl.Controls)
            {
                if (ctrl is RadioButton)
                {
                    ((RadioButton)ctrl).Font = new System.Drawing.Font("微軟正黑體", 9.5f, FontStyle.Bold);
                    ((RadioButton)ctrl).FlatAppearance.BorderSize = 0;
                    ((RadioButton)ctrl).BackColor = Color.Transparent;
                    ((RadioButton)ctrl).ForeColor = themeManager.LabelHeaderForeColor;

                    if (ctrl.Tag != null && ctrl.Tag.ToString() == "TabChild")
                    {
                        ((RadioButton)ctrl).Height = 40;
                        ((RadioButton)ctrl).Font = new System.Drawing.Font("微軟正黑體", 10f, FontStyle.Bold);
                    }
                    else
                    {
                        ((RadioButton)ctrl).Height = 35;
                    }

                    ((RadioButton)ctrl).Padding = new Padding(5);
                    ((RadioButton)ctrl).FlatAppearance.CheckedBackColor = themeManager.DataGridViewSelectedCellBackColor;
                    ((RadioButton)ctrl).FlatAppearance.MouseOverBackColor = themeManager.HeaderItemHoverBackColor;
                }
            }
        }

        /// <summary>
        /// Horizontal fill from the theme's start color through its center color by 75% to a fixed
        /// dark color at the right edge.
        /// </summary>
        private static void pnl_Paint(object sender, PaintEventArgs e)
        {
            if (sender is Panel)
            {
                System.Drawing.Drawing2D.LinearGradientBrush brush;

                System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend();
                Color c1 = themeManager.MainHeaderStartBackColor;
                Color c2 = themeManager.MainHeaderCenterBackColor;
                Color c3 = StringToColor("#12124B");
                blend.Colors = new Color[] { c1, c2, c3 };
                blend.Positions = new float[] { 0f, .75f, 1f };

                brush = new LinearGradientBrush(((Panel)sender).ClientRectangle,
                    Color.Red, Color.White, LinearGradientMode.Horizontal);
                brush.InterpolationColors = blend;

                e.Graphics.FillRectangle(brush, ((Panel)sender).ClientRectangle);
            }
        }

        /// <summary>
        /// Walks the whole subtree. Untagged radio buttons use the header fore color and any tagged
        /// one uses a fixed color.
        /// </summary>
        public static void ApplySecondMenuDesign(Panel pnlSecond)
        {
            List<Control> controls = new List<Control>();
            GetAllControl(pnlSecond, controls);

            foreach (Control ctrl in controls)
            {
                if (ctrl is RadioButton)
                {
                    RadioButton rdodButton = ctrl as RadioButton;
                    rdodButton.FlatAppearance.CheckedBackColor = themeManager.DataGridViewSelectedCellBackColor;
                    rdodButton.FlatAppearance.BorderSize = 0;
                    rdodButton.ForeColor = (rdodButton.Tag == null) ?
                        themeManager.LabelHeaderForeColor :
                        StringToColor("#FCC209");
                    rdodButton.Font = new System.Drawing.Font("微軟正黑體", 9f);
                    rdodButton.BackColor = Color.Transparent;
                    rdodButton.FlatAppearance.MouseOverBackColor = themeManager.HeaderItemHoverBackColor;
                }
            }
        }

        /// <summary>
        /// For a modal caller the child is just shown modally. Otherwise a fill-docked panel covers
        /// the caller's parent form, or the caller itself, while the child dialog runs, and is
        /// removed afterwards. Exceptions are swallowed and the result stays Cancel unless
        /// ShowDialog returned.
        /// </summary>
        public static DialogResult ShowChildDialog(Form currentForm, Form childForm)
        {
            BELLARIAPanel trnPanel = null;
            DialogResult result = DialogResult.Cancel;
            try
            {
                if (currentForm.Modal)
                {
                    result = childForm.ShowDialog();
                    return result;
                }

                // Any non-sizable child loses its border.
                if (childForm.FormBorderStyle != FormBorderStyle.Sizable)
                {
                    childForm.FormBorderStyle = FormBorderStyle.None;
                }

                trnPanel = new BELLARIAPanel();
                trnPanel.Margin = new Padding(0);
                trnPanel.Dock = DockStyle.Fill;

                // ParentForm is set for MDI children, so the cover goes over the outer window.
                Form activatedForm = currentForm.ParentForm ?? currentForm;

                activatedForm.Controls.Add(trnPanel);
                trnPanel.BringToFront();

                result = childForm.ShowDialog();

                trnPanel.SendToBack();
                activatedForm.Controls.Remove(trnPanel);

                activatedForm.Invalidate(true);
            }
            catch
            {
            }
            finally
            {
                // Removes the panel if an exception skipped the removal above, so the cover never
                // stays in place.
                if (trnPanel != null && trnPanel.Parent != null)
                {
                    trnPanel.Parent.Controls.Remove(trnPanel);
                }
            }

            return result;
        }

        private void childForm_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the panel with black at alpha 90 of 255, about 35% opacity, and draws an orange
        /// outline inset 1px on the left. sender must be a BELLARIAPanel.
        /// </summary>
        public static void pnlTransparent_Paint(object sender, PaintEventArgs e)
        {
            Rectangle recBackground = new Rectangle(Point.Empty, ((BELLARIAPanel) sender).Size);

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(90, Color.Black)), recBackground);
            e.Graphics.DrawRectangle(Pens.Orange, 1, 0, recBackground.Width - 2, recBackground.Height - 1);
        }

        /// <summary>
        /// Horizontal fill from the theme's selected-item color through its center color by 75% to
        /// a fixed light color at the right edge.
        /// </summary>
        private static void pnlSecond_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush;

            brush = new LinearGradientBrush((sender as Panel).ClientRectangle,
                Color.Red, Color.White, LinearGradientMode.Horizontal);

            System.Drawing.Drawing2D.ColorBlend blend = new System.Drawing.Drawing2D.ColorBlend();
            Color c1 = themeManager.HeaderItemSelectedBackColor;
            Color c2 = themeManager.SecondHeaderCenterBackColor;
            Color c3 = StringToColor("#83B0E0");
            blend.Positions = new float[] { 0f, .75f, 1f };
            blend.Colors = new Color[] { c1, c2, c3 };

            brush.InterpolationColors = blend;

            e.Graphics.FillRectangle(brush, (sender as Panel).ClientRectangle);
        }
    }
}
