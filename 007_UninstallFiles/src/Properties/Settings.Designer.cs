namespace MainUinstall.Properties
{
    using System.Runtime.CompilerServices;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance;

        public static Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Settings defaultInstance1 = defaultInstance;
                return defaultInstance1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
            InitializeSettings();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Settings()
        {
            InitializeSettings();
            defaultInstance = ((Settings)(Synchronize(new Settings())));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeSettings()
        {
            Startup.Initializer.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Synchronize(object value)
        {
            return global::System.Configuration.SettingsBase.Synchronized(((global::System.Configuration.SettingsBase)(value)));
        }
    }
}
