// The colour theme of every FormBase screen. The first commit uses it under two names, ValriRix.ASNThemeManager
// (002/003/004/006) and BELLARIAThemeManager (FormBase); it is written once here and PrefixNames.cs points the
// other name at it. The constructor takes GeneralLib.Export.ASNThemes (FormBase calls it BELLARIAThemes).
using System.Drawing;
using GeneralLib.Export;

namespace ValriRix
{
    public class ASNThemeManager
    {
        public ASNThemes theme;

        public Color ThemeColor { get; private set; }
        public Color ActiveMarker { get; private set; }
        public Color LabelHeaderForeColor { get; private set; }
        public Color LabelHeaderBackColor { get; private set; }
        public Color ButtonBackColor { get; private set; }
        public Color DataGridViewSelectedCellBackColor { get; private set; }
        public Color DataGridViewSelectionForeColor { get; private set; }
        public Color DataGridViewHeaderEdgeBackColor { get; private set; }
        public Color MainHeaderStartBackColor { get; private set; }
        public Color MainHeaderCenterBackColor { get; private set; }
        public Color SecondHeaderCenterBackColor { get; private set; }
        public Color HeaderItemSelectedBackColor { get; private set; }
        public Color HeaderItemHoverBackColor { get; private set; }
        public Color MenuButtonSelectedBackColor { get; private set; }
        public Color MenuButtonSelectedBorderColor { get; private set; }
        public Color MenuItemSelectedBackColor { get; private set; }
        public Color TsMenuBackColor { get; private set; }
        public Color TsMenuHeaderColor { get; private set; }
        public Color TsMenuLinkColor { get; private set; }
        public Color TsMenuMouseOverColor { get; private set; }
        public Color ComboBoxBackColor { get; private set; }
        public Color ComboBoxSelectionBackColor { get; private set; }
        public Color[] ChartPoints { get; private set; }
        public Color[] PieChartPoints { get; private set; }

        public ASNThemeManager(ASNThemes theme)
        {
            this.theme = theme;

            // dark: header text and strong marks; mid: buttons; light: selection; pale: header back; edge: gradient ends
            string dark, mid, light, pale, edge;

            switch (theme)
            {
                case ASNThemes.Red:
                    dark = "#6E1F1F"; mid = "#A23232"; light = "#E09A9A"; pale = "#F7E3E3"; edge = "#EEC4C4";
                    break;
                case ASNThemes.Green:
                    dark = "#1F5E2E"; mid = "#2E8A45"; light = "#93D1A2"; pale = "#E3F4E7"; edge = "#C4E6CC";
                    break;
                case ASNThemes.Gray:
                    dark = "#3A3A3A"; mid = "#5E5E5E"; light = "#B8B8B8"; pale = "#EEEEEE"; edge = "#D6D6D6";
                    break;
                default:
                    dark = "#12124B"; mid = "#2E5C9A"; light = "#83B0E0"; pale = "#E3ECF7"; edge = "#C4D7EE";
                    break;
            }

            Color cDark = ColorTranslator.FromHtml(dark);
            Color cMid = ColorTranslator.FromHtml(mid);
            Color cLight = ColorTranslator.FromHtml(light);
            Color cPale = ColorTranslator.FromHtml(pale);
            Color cEdge = ColorTranslator.FromHtml(edge);

            ThemeColor = cMid;
            ActiveMarker = ColorTranslator.FromHtml("#FCC209");
            LabelHeaderForeColor = cDark;
            LabelHeaderBackColor = cPale;
            ButtonBackColor = cMid;
            DataGridViewSelectedCellBackColor = cLight;
            DataGridViewSelectionForeColor = cDark;
            DataGridViewHeaderEdgeBackColor = cEdge;
            MainHeaderStartBackColor = cDark;
            MainHeaderCenterBackColor = cMid;
            SecondHeaderCenterBackColor = cLight;
            HeaderItemSelectedBackColor = cMid;
            HeaderItemHoverBackColor = cEdge;
            MenuButtonSelectedBackColor = cPale;
            MenuButtonSelectedBorderColor = cDark;
            MenuItemSelectedBackColor = cLight;
            TsMenuBackColor = cPale;
            TsMenuHeaderColor = cDark;
            TsMenuLinkColor = cMid;
            TsMenuMouseOverColor = cLight;
            ComboBoxBackColor = cMid;
            ComboBoxSelectionBackColor = cDark;
            ChartPoints = new Color[] { cMid, cLight, cDark, cEdge };
            PieChartPoints = new Color[]
            {
                cMid, cLight, cDark, cEdge, ActiveMarker, Color.SeaGreen,
                Color.IndianRed, Color.SteelBlue, Color.Goldenrod, Color.MediumPurple, Color.DarkCyan, Color.Gray
            };
        }
    }
}
