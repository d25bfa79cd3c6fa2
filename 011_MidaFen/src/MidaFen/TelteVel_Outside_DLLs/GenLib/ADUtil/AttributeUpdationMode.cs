namespace GeneralLib.ADUtil
{
    #region Enums used 
    public enum AttributeUpdationMode
    {
        ContinueOnFailure = 0,
        ExitOnFailure = 1,
        DeleteOnFailure = 2,
    }
    #endregion
}
