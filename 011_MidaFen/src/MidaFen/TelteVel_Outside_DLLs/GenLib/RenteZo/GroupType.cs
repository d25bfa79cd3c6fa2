namespace GeneralLib.DesktopControls
{
    public enum GroupType : uint
    {
        UniversalGroup = 0x00000008,
        DomainLocalGroup = 0x00000004,
        GlobalGroup = 0x00000002,
        SecurityGroup = 0x80000000,
    }
}
