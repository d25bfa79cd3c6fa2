using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GeneralLib.FormUtil.TabStyleProviders;

namespace GeneralLib.FormUtil
{
    /// <summary>
    /// Look of the tabs of a BELLARIATabControl.
    /// </summary>
    public enum TabStyle
    {
        None = 0,
        Default = 1,
        TabStyleChromiumType = 2,
    }

    /// <summary>
    /// Themed TabControl: its tabs are drawn by a style provider (DisplayStyle picks it, DisplayStyleProvider holds the
    /// colours). FormBase themes it as BELLARIATabControl; the screens create it as ASNTabControl.
    /// </summary>
    public class BELLARIATabControl : TabControl
    {
        private TabStyle displayStyle;
        private TabStyleProvider styleProvider;

        public BELLARIATabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            displayStyle = TabStyle.Default;
            styleProvider = TabStyleProvider.CreateProvider(this);
        }

        [Category("Appearance")]
        public TabStyle DisplayStyle
        {
            get { return displayStyle; }
            set
            {
                if (displayStyle != value)
                {
                    displayStyle = value;
                    styleProvider = TabStyleProvider.CreateProvider(this);
                    Invalidate();
                }
            }
        }

        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabStyleProvider DisplayStyleProvider
        {
            get { return styleProvider; }
            set { styleProvider = value ?? TabStyleProvider.CreateProvider(this); Invalidate(); }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabCount)
            {
                return;
            }
            styleProvider.PaintTab(e.Graphics, e.Index, GetTabRect(e.Index));
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// The themed TabControl under the name the screens use.
    /// </summary>
    public class ASNTabControl : BELLARIATabControl
    {
    }

    /// <summary>
    /// Colours and shape of the tabs of a BELLARIATabControl; a derived provider draws the tab border.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class TabStyleProvider : Component
    {
        protected readonly BELLARIATabControl tabControl;

        protected TabStyleProvider(BELLARIATabControl tabControl)
        {
            this.tabControl = tabControl;
            BorderColor = SystemColors.ControlDark;
            BorderColorHot = SystemColors.ControlDark;
            BorderColorSelected = SystemColors.ControlDark;
            CloserColor = Color.DarkGray;
            ImageAlign = ContentAlignment.MiddleLeft;
            Opacity = 1F;
            Radius = 1;
            TextColor = SystemColors.ControlText;
            TextColorDisabled = SystemColors.ControlDark;
            TextColorSelected = SystemColors.ControlText;
            TabDarkBackColor = SystemColors.ControlLight;
            TabLightBackColor = SystemColors.Window;
        }

        public static TabStyleProvider CreateProvider(BELLARIATabControl tabControl)
        {
            switch (tabControl.DisplayStyle)
            {
                case TabStyle.None:
                    return new TabStyleNoneProvider(tabControl);
                case TabStyle.TabStyleChromiumType:
                    return new TabStyleChromiumProvider(tabControl);
                default:
                    return new TabStyleDefaultProvider(tabControl);
            }
        }

        public Color BorderColor { get; set; }
        public Color BorderColorHot { get; set; }
        public Color BorderColorSelected { get; set; }
        public Color CloserColor { get; set; }
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public int Radius { get; set; }
        public bool ShowTabCloser { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorDisabled { get; set; }
        public Color TextColorSelected { get; set; }
        public Color TabDarkBackColor { get; set; }
        public Color TabLightBackColor { get; set; }

        public Point Padding
        {
            get { return tabControl.Padding; }
            set { tabControl.Padding = value; }
        }

        public abstract void AddTabBorder(GraphicsPath path, Rectangle tabBounds);

        public void PaintTab(Graphics graphics, int index, Rectangle tabBounds)
        {
            bool selected = tabControl.SelectedIndex == index;
            TabPage page = tabControl.TabPages[index];
            int alpha = (int)(255 * Math.Max(0F, Math.Min(1F, Opacity)));

            using (GraphicsPath path = new GraphicsPath())
            {
                AddTabBorder(path, tabBounds);
                using (Brush back = new SolidBrush(Color.FromArgb(alpha, selected ? TabLightBackColor : TabDarkBackColor)))
                {
                    graphics.FillRectangle(back, tabBounds);
                }
                if (path.PointCount > 0)
                {
                    using (Pen pen = new Pen(selected ? BorderColorSelected : BorderColor))
                    {
                        graphics.DrawPath(pen, path);
                    }
                }
            }

            Color textColor = !page.Enabled ? TextColorDisabled : (selected ? TextColorSelected : TextColor);
            TextRenderer.DrawText(graphics, page.Text, tabControl.Font, tabBounds, textColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}

namespace GeneralLib.FormUtil.TabStyleProviders
{
    /// <summary>
    /// Plain rectangular tabs.
    /// </summary>
    [ToolboxItem(false)]
    public class TabStyleDefaultProvider : TabStyleProvider
    {
        public TabStyleDefaultProvider(BELLARIATabControl tabControl) : base(tabControl) { }

        public override void AddTabBorder(GraphicsPath path, Rectangle tabBounds)
        {
            path.AddLines(new Point[]
            {
                new Point(tabBounds.Left, tabBounds.Bottom),
                new Point(tabBounds.Left, tabBounds.Top),
                new Point(tabBounds.Right, tabBounds.Top),
                new Point(tabBounds.Right, tabBounds.Bottom)
            });
        }
    }

    /// <summary>
    /// Tabs with rounded top corners (Radius).
    /// </summary>
    [ToolboxItem(false)]
    public class TabStyleChromiumProvider : TabStyleProvider
    {
        public TabStyleChromiumProvider(BELLARIATabControl tabControl) : base(tabControl)
        {
            Radius = 4;
        }

        public override void AddTabBorder(GraphicsPath path, Rectangle tabBounds)
        {
            int d = Math.Max(1, Math.Min(Radius * 2, Math.Min(tabBounds.Width, tabBounds.Height)));
            path.AddLine(tabBounds.Left, tabBounds.Bottom, tabBounds.Left, tabBounds.Top + d / 2);
            path.AddArc(tabBounds.Left, tabBounds.Top, d, d, 180, 90);
            path.AddArc(tabBounds.Right - d, tabBounds.Top, d, d, 270, 90);
            path.AddLine(tabBounds.Right, tabBounds.Top + d / 2, tabBounds.Right, tabBounds.Bottom);
        }
    }
}
