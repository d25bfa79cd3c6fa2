// STAND-IN for System.Windows.Forms.DataVisualization.Charting (the Microsoft chart control). Mono's own assembly has
// the types but throws NotImplementedException as soon as an area, legend or series is added. Only the members the admin
// console's statistics page (002 UCStatistics) calls. The control keeps its series and draws them with System.Drawing:
// a pie (Pie, Doughnut) or columns (every other chart type), the first title on top and the legend on the right;
// SaveImage writes that drawing to a file. It is not the real chart engine: no 3D, axes scaling options or styles.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn,
        StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut, Stock, Candlestick, Range, SplineRange,
        RangeBar, RangeColumn, Radar, Polar, ErrorBar, BoxPlot, Renko, ThreeLineBreak, Kagi, PointAndFigure, Funnel, Pyramid
    }

    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }

    public enum LegendStyle { Column, Row, Table }

    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }

    public enum ChartImageAlignmentStyle { TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left, Center }

    public enum ChartImageWrapMode { Tile, TileFlipX, TileFlipY, TileFlipXY, Unscaled = 100, Scaled = 4 }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, EmfDual, EmfPlus, Emf }

    public class ChartNamedElementCollection<T> : Collection<T>
    {
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }

    public class LabelStyle
    {
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Axis
    {
        public Grid MajorGrid { get; } = new Grid();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public double Maximum { get; set; } = double.NaN;
    }

    public class ChartArea
    {
        public ChartArea() { }
        public ChartArea(string name) { Name = name; }
        public string Name { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend
    {
        public Legend() { }
        public Legend(string name) { Name = name; }
        public string Name { get; set; }
        public LegendStyle LegendStyle { get; set; } = LegendStyle.Table;
    }

    public class Title
    {
        public Title() { }
        public Title(string text) { Text = text; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public GradientStyle BackGradientStyle { get; set; }
        public ChartImageAlignmentStyle BackImageAlignment { get; set; }
        public ChartImageWrapMode BackImageWrapMode { get; set; }
    }

    public class DataPoint
    {
        public double[] YValues { get; set; } = new double[] { 0 };
        public string AxisLabel { get; set; } = string.Empty;
        public string LegendText { get; set; } = string.Empty;
        public string Label { get; set; } = string.Empty;
        public bool IsVisibleInLegend { get; set; } = true;
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public DataPoint Add(params double[] y)
        {
            DataPoint point = new DataPoint { YValues = y };
            Add(point);
            return point;
        }
    }

    public class Series
    {
        public Series() { }
        public Series(string name) { Name = name; }
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public string Label { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] FirePalette = { Color.Gold, Color.Red, Color.DeepPink, Color.Crimson, Color.DarkOrange, Color.Magenta, Color.Yellow, Color.OrangeRed, Color.MediumVioletRed, Color.FromArgb(221, 226, 33) };

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();
        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();
        public ChartNamedElementCollection<Title> Titles { get; } = new ChartNamedElementCollection<Title>();
        public ChartColorPalette Palette { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Writes the chart as drawn on the screen (at the control's size) to an image file.</summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 300), Math.Max(Height, 200)))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    Draw(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                }
                bitmap.Save(imageFileName, format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : format == ChartImageFormat.Bmp ? ImageFormat.Bmp
                    : format == ChartImageFormat.Gif ? ImageFormat.Gif : format == ChartImageFormat.Tiff ? ImageFormat.Tiff : ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private Color PointColor(DataPoint point, int index)
        {
            return point.Color.IsEmpty ? FirePalette[index % FirePalette.Length] : point.Color;
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(BackColor);
            Font font = Font ?? SystemFonts.DefaultFont;
            int top = bounds.Top + 4;
            if (Titles.Count > 0)
            {
                Title title = Titles[0];
                Font titleFont = title.Font ?? font;
                using (Brush brush = new SolidBrush(title.ForeColor))
                {
                    SizeF size = g.MeasureString(title.Text ?? string.Empty, titleFont);
                    g.DrawString(title.Text ?? string.Empty, titleFont, brush, bounds.Left + (bounds.Width - size.Width) / 2, top);
                    top += (int)size.Height + 4;
                }
            }
            if (Series.Count == 0 || Series[0].Points.Count == 0)
            {
                return;
            }
            Series series = Series[0];
            int legendWidth = Legends.Count > 0 ? 160 : 0;
            Rectangle plot = new Rectangle(bounds.Left + 10, top, Math.Max(10, bounds.Width - legendWidth - 20), Math.Max(10, bounds.Bottom - top - 24));
            double total = series.Points.Sum(p => Math.Max(0, p.YValues[0]));
            double max = series.Points.Max(p => p.YValues[0]);
            if (!double.IsNaN(ChartAreas.Count > 0 ? ChartAreas[0].AxisY.Maximum : double.NaN))
            {
                max = ChartAreas[0].AxisY.Maximum;
            }
            using (Brush text = new SolidBrush(ForeColor))
            {
                if (series.ChartType == SeriesChartType.Pie || series.ChartType == SeriesChartType.Doughnut)
                {
                    int side = Math.Min(plot.Width, plot.Height);
                    Rectangle pie = new Rectangle(plot.Left + (plot.Width - side) / 2, plot.Top, side, side);
                    float start = -90;
                    for (int i = 0; i < series.Points.Count && total > 0; i++)
                    {
                        float sweep = (float)(360 * Math.Max(0, series.Points[i].YValues[0]) / total);
                        using (Brush brush = new SolidBrush(PointColor(series.Points[i], i)))
                        {
                            g.FillPie(brush, pie, start, sweep);
                        }
                        start += sweep;
                    }
                }
                else
                {
                    int width = plot.Width / series.Points.Count;
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        DataPoint point = series.Points[i];
                        int height = max > 0 ? (int)(plot.Height * Math.Max(0, point.YValues[0]) / max) : 0;
                        Rectangle bar = new Rectangle(plot.Left + i * width + width / 6, plot.Bottom - height, Math.Max(1, width * 2 / 3), height);
                        using (Brush brush = new SolidBrush(PointColor(point, i)))
                        {
                            g.FillRectangle(brush, bar);
                        }
                        g.DrawString(point.Label, font, text, bar.Left, bar.Top - font.Height);
                        g.DrawString(point.AxisLabel, font, text, bar.Left, plot.Bottom + 2);
                    }
                }
                if (legendWidth > 0)
                {
                    int y = plot.Top;
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        DataPoint point = series.Points[i];
                        if (!point.IsVisibleInLegend)
                        {
                            continue;
                        }
                        using (Brush brush = new SolidBrush(PointColor(point, i)))
                        {
                            g.FillRectangle(brush, bounds.Right - legendWidth, y + 2, 10, 10);
                        }
                        g.DrawString(string.Format("{0} ({1})", point.LegendText, point.Label), font, text, bounds.Right - legendWidth + 14, y);
                        y += font.Height + 2;
                    }
                }
            }
        }
    }
}
