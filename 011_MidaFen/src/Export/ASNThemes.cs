/*
 * Names four report color themes, coded 0 to 3, Gray being 0.
 */
using System;

namespace GeneralLib.Export
{
    #region Enum Used For Report Generation
    public enum ASNThemes
    {
        Gray = 0,
        Red = 1,
        Blue = 2,
        Green = 3,
    }
    #endregion
}
