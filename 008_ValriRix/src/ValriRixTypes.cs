// Types of ValriRix that the first commit uses but does not define (enums, delegates, small controls).
// Written from their callers in 002/003/004/006/007 and 008.
using System;
using System.Data;
using System.Windows.Forms;
using GeneralLib.DesktopControls;

namespace ValriRix
{
    /// <summary>How FormBase sizes the fonts of a screen; only Normal is acted upon (FormBase ctor, PaintTextBoxes).</summary>
    public enum FontMode
    {
        Normal = 0,
        Small = 1,
        Themes = 2,
        NoResize = 3,
        FullResizeAndHandleSizeGrip = 4,
        Custom = 5,
        ASNStandard = 6,
    }

    /// <summary>Corners rounded by FormBase.DrawRoundedRectangle / DrawRoundedBorder.</summary>
    [Flags]
    public enum RoundedCorners
    {
        None = 0x00,
        TopLeft = 0x01,
        TopRight = 0x02,
        BottomLeft = 0x04,
        BottomRight = 0x08,
        All = TopLeft | TopRight | BottomLeft | BottomRight,
    }

    /// <summary>Mode of the property window (FormADProperties) and of its attribute editors.</summary>
    public enum PropertyWindowMode
    {
        SingleObjectView = 0,
        Standard = 1,
        View = 2,
        Edit3 = 3,
    }

    /// <summary>Expands a node of the scope tree (FormScopePicker, FormObjectPicker).</summary>
    public delegate void ExpandEventHandler(object sender, TreeViewCancelEventArgs e);

    /// <summary>Searches AD objects for the object picker: scope DN, keyword, object type.</summary>
    public delegate DataTable SearchADObjects(string scope, string keyWord, ObjectType objType);

    /// <summary>OK / Cancel of the property window (FormADProperties).</summary>
    public delegate void OKClicked(object sender);

    /// <summary>Screen settings read by FormBase.</summary>
    public static class ApplicationSettings
    {
        public static string ScreenFontName = "微軟正黑體";
    }

    /// <summary>The themed combo box under its other name.</summary>
    public class ASNComboBox : BELLARIAComboBox
    {
    }

    /// <summary>Progress bar of FormProgress and FormObjectPicker (there named BELLARIAProgressBar).</summary>
    public class ASNProgressBar : ProgressBar
    {
    }
}
