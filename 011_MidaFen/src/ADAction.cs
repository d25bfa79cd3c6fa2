/*
 * Defines consecutive integer codes 0 through 22, one per action; code that stores or compares
 * these as integers relies on the numbers staying fixed.
 */
namespace GeneralLib
{
    #region Enums used fot DataGrid operations
    public enum ADAction
    {
        Enable = 0,
        Disable = 1,
        Lock = 2,
        Unlock = 3,
        Join = 4,
        Unjoin = 5,
        Move = 6,
        Reset = 7,
        Delete = 8,
        SendMail = 9,
        Modify = 10,
        Properties = 11,
        Restore = 12,
        /// <summary>
        /// Enum.Parse and ToString use this lowercase name as written, so case-sensitive lookups
        /// must match it.
        /// </summary>
        accidentalDeletion = 13,
        AddMembers = 14,
        RemoveMembers = 15,
        PasswordOption = 16,
        Extend = 17,
        SetRandomPassword = 18,
        Permissions = 19,
        ViewPwdAccPolicy = 20,
        Membership = 21,
        SetAccountExpiry = 22,
    }
    #endregion
}
