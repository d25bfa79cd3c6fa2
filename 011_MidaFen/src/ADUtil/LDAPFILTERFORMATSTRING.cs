namespace GeneralLib.ADUtil
{
    /// <summary>
    /// Pieces of LDAP filter strings used by ObjectPickerUtil's filter builder.
    /// </summary>
    public static class LDAPFILTERFORMATSTRING
    {
        public const string OPENBRACKET = "(";
        public const string CLOSEBRACKET = ")";
        public const string AND = "&";
        public const string OR = "|";
        public const string STAR = "*";
        public const string OBJECTCLASS_EQ = "objectClass=";
    }
}
