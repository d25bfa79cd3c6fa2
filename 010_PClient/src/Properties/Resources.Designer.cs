namespace SydaVan.Properties
{
    using System.Runtime.CompilerServices;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                global::System.Resources.ResourceManager temp;

                if ((resourceMan == null))
                {
                    temp = new global::System.Resources.ResourceManager("SydaVan.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                resourceCulture = value;
            }
        }

        internal static string messinvalidlicense
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messinvalidlicense", resourceCulture);
            }
        }

        internal static string messtokencountchanged1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messtokencountchanged1", resourceCulture);
            }
        }

        internal static string messtrialdaysleft1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messtrialdaysleft1", resourceCulture);
            }
        }

        internal static string messtrialexpired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messtrialexpired", resourceCulture);
            }
        }

        internal static string messlictodate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messlictodate", resourceCulture);
            }
        }

        internal static string messlicfromdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messlicfromdate", resourceCulture);
            }
        }

        internal static string messunabletoconnectscope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messunabletoconnectscope", resourceCulture);
            }
        }

        internal static string messscopenotfound
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messscopenotfound", resourceCulture);
            }
        }

        internal static string messlicexpiresindays
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messlicexpiresindays", resourceCulture);
            }
        }

        internal static string messnolicnotinrange1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messnolicnotinrange1", resourceCulture);
            }
        }

        internal static string messtokennotpresent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messtokennotpresent", resourceCulture);
            }
        }

        internal static string messunabletgettokencount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messunabletgettokencount", resourceCulture);
            }
        }

        internal static string messunabletogettokencum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messunabletogettokencum", resourceCulture);
            }
        }

        internal static string messlicfileunabletosa1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messlicfileunabletosa1", resourceCulture);
            }
        }

        internal static string messwritelicfile7
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString("messwritelicfile7", resourceCulture);
            }
        }
    }
}
