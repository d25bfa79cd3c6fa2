/*
 * Declares StartupStub: Initialize and the static constructor have empty bodies, and the instance
 * constructor passes the new object to a59luQn7MYE378PZccO.
 */
namespace ModuleStartup
{
    internal partial class StartupStub
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
        private static bool initialized;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StartupStub()
        {
            a59luQn7MYE378PZccO(this);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static StartupStub()
        {
        }
    }
}
