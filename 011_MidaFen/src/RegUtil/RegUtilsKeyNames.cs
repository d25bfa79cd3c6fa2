namespace GeneralLib.RegUtil
{
    public partial class RegUtils
    {
        /// <summary>Value names the installer registers under SOFTWARE\GardaLin\&lt;product&gt;\&lt;type&gt; (the same names the service manager writes).</summary>
        public const string _Date = "InstallDate";
        public const string _Version = "DbVersion";
        public const string _dir = "ConfigPath";

        /// <summary>
        /// Registration types (the &lt;type&gt; key) read back by the programs.
        /// </summary>
        public static class RegisterPath
        {
            /// <summary>The installation registered by the installer (InstallMode.Standard).</summary>
            public const string CurrentUser = "Standard";
        }

        /// <summary>
        /// Value names read back by the programs.
        /// </summary>
        public static class CommonRegkeyNames
        {
            /// <summary>The folder the product was deployed to (its Settings folder holds the shipped XML files).</summary>
            public const string DeployDirectory = _dir;
        }
    }
}
