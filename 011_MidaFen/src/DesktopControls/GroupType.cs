/*
 * Declares group type values built from single scope bits and one security bit.
 */
namespace GeneralLib.DesktopControls
{
    public enum GroupType : int
    {
        UniversalGroup = 0x00000008,
        DomainLocalGroup = 0x00000004,
        GlobalGroup = 0x00000002,
        /// <summary>
        /// unchecked is required because 0x80000000 exceeds int.MaxValue; the cast yields the sign
        /// bit, int.MinValue.
        /// </summary>
        SecurityGroup = unchecked((int)0x80000000),
        DomainLocalSecurity = SecurityGroup | DomainLocalGroup,
        DomainLocalDistribution = DomainLocalGroup,
        GlobalSecurity = SecurityGroup | GlobalGroup,
        GlobalDistribution = GlobalGroup,
        UniversalSecurity = SecurityGroup | UniversalGroup,
        UniversalDistribution = UniversalGroup,
    }
}
