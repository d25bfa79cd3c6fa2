namespace GeneralLib.Export
{
    /// <summary>
    /// Separators of the CSV export.
    /// </summary>
    public static class EAConstants
    {
        public const string COMMA = ",";
        public const string DOUBLEQUOTED = "\"{0}\"";
    }
}
