/*
 * Declares one enum of update modes, with values running from 0 to 4.
 */
namespace GeneralLib.ADUtil
{
    #region Enums used 
    public enum AttributeUpdationMode
    {
        ContinueOnFailure = 0,
        ExitOnFailure = 1,
        DeleteOnFailure = 2,
        /// <summary>
        /// Aliases value 2, so it cannot be told apart from DeleteOnFailure.
        /// </summary>
        ReCreateObject = DeleteOnFailure,
        Write = 3,
        PropertyUpdate = 4,
    }
    #endregion
}
