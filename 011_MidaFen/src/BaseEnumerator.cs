using System.Collections.Generic;

namespace GeneralLib
{
    // This delegate is used to invoke a method in an out of form thread
    public delegate void AddRecordDelegate(List<string> vals, int resultCount);
    /// <summary>
    /// Progress travels as text only, with no result count like AddRecordDelegate.
    /// </summary>
    public delegate void ProgressDelegate(string progressText);
}
