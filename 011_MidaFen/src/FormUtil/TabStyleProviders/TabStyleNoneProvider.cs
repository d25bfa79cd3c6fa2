/*
 * Supplies a tab style whose border step adds no figure to the path it receives, leaving any
 * outline to whatever the caller already put there.
 */
namespace GeneralLib.FormUtil.TabStyleProviders;

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Keeps this class out of the designer toolbox.
/// </summary>
[ToolboxItem(false)]
public class TabStyleNoneProvider : TabStyleProvider
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public TabStyleNoneProvider(BELLARIATabControl tabControl) : base(tabControl) { }

    /// <summary>
    /// Leaves the path unchanged and ignores tabBounds.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void AddTabBorder(GraphicsPath path, Rectangle tabBounds) { }
}
