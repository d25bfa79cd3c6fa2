/*
 * Declares object kinds, each a distinct single bit from 0x1 to 0x1000.
 */
namespace GeneralLib.DesktopControls
{
    public enum ObjectType
    {
        /// <summary>
        /// Distinct bits let a mask such as User | Group, equal to 3, select several kinds.
        /// </summary>
        User = 0x00000001,
        Group = 0x00000002,
        Computer = 0x00000004,
        Contact = 0x00000008,
        OrganizationalUnit = 0x00000010,
        msDS_PasswordSettings = 0x0000020,
        GroupPolicyContainer = 0x0000040,
        Exch_MailBox = 0x00000080,
        Exch_DistGroup = 0x00000100,
        Exch_DistList = 0x00000200,
        Exch_Contact = 0x00000400,
        Exch_MailUser = 0x00000800,
        Domain = 0x00001000,
    }
}
