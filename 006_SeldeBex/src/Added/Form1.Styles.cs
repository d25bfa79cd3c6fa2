// The piece of Form1 that the decompiler's proxy wrappers lost (missing from the first commit): the tab-style and colour
// calls of Form1.Designer.cs (the same sequence as 002's MainSearchSettings_UC_ designer) and the scope-form checks of the
// Winform piece (OnSaveScopeRequested), which are FormNewScopeManagement's ValidateInputs / IsConnected as 004 calls them.
using System.Drawing;
using System.Windows.Forms;
using GeneralLib.FormUtil;

namespace ServiceController
{
    public partial class Form1
    {
        internal static object GetTabDisplayStyle(object target)
        {
            return ((BELLARIATabControl)target).DisplayStyleProvider;
        }
        internal static void SetTabBorderColor(object target, Color value) { ((TabStyleProvider)target).BorderColor = value; }
        internal static void SetTabBorderColorHot(object target, Color value) { ((TabStyleProvider)target).BorderColorHot = value; }
        internal static void SetTabBorderColorSelected(object target, Color value) { ((TabStyleProvider)target).BorderColorSelected = value; }
        internal static void SetTabCloserColor(object target, Color value) { ((TabStyleProvider)target).CloserColor = value; }
        internal static void SetTabFocusTrack(object target, bool value) { ((TabStyleProvider)target).FocusTrack = value; }
        internal static void SetTabHotTrack(object target, bool value) { ((TabStyleProvider)target).HotTrack = value; }
        internal static void SetTabImageAlign(object target, ContentAlignment value) { ((TabStyleProvider)target).ImageAlign = value; }
        internal static void SetTabOpacity(object target, float value) { ((TabStyleProvider)target).Opacity = value; }
        internal static void SetTabOverlap(object target, int value) { ((TabStyleProvider)target).Overlap = value; }
        internal static void SetTabPadding(object target, Point value) { ((TabStyleProvider)target).Padding = value; }
        internal static void SetTabRadius(object target, int value) { ((TabStyleProvider)target).Radius = value; }
        internal static void SetTabShowCloser(object target, bool value) { ((TabStyleProvider)target).ShowTabCloser = value; }
        internal static void SetTabTextColor(object target, Color value) { ((TabStyleProvider)target).TextColor = value; }
        internal static void SetTabTextColorDisabled(object target, Color value) { ((TabStyleProvider)target).TextColorDisabled = value; }
        internal static void SetTabTextColorSelected(object target, Color value) { ((TabStyleProvider)target).TextColorSelected = value; }

        internal static Color GetTabLineColor() { return SystemColors.ControlDark; }
        internal static Color GetTabCloserColor() { return Color.DarkGray; }
        internal static Color GetTabTextColor() { return SystemColors.ControlText; }
        internal static Color GetPageBackColor() { return Color.White; }
        internal static Color GetHeaderButtonBackColor() { return SystemColors.ControlLight; }
        internal static Color GetMainInfoForeColor() { return Color.Green; }
        internal static Color GetInfoBackColor() { return Color.Transparent; }
        internal static Color GetServiceInfoForeColor() { return Color.Gray; }

        internal static bool IsScopeFormValid(object form)
        {
            return ((FormNewScopeManagement)form).ValidateInputs();
        }
        internal static bool IsScopeFormComplete(object form)
        {
            return ((FormNewScopeManagement)form).IsConnected();
        }
    }
}
