/*
 * Names five export file formats, coded 0 to 4, CSV being 0.
 */
using System;

namespace GeneralLib.Export
{
    #region Enum Used For Report Generation
    public enum FileType
    {
        CSV = 0,
        PDF = 1,
        XLS = 2,
        HTML = 3,
        DOC = 4,
    }
    #endregion
}
