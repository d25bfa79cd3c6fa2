/*
 * Turns metadata tokens into runtime type and field handles for the module that contains
 * TokenResolver. The static constructor runs once, before any static member is used. It fills the
 * shared moduleHandle by going from TokenResolver's Type to its Assembly, that assembly's module
 * array and the handle of element 0. GetTypeHandle and GetFieldHandle only read that field, and
 * the small wrappers take object arguments and cast them back to Assembly and Module.
 */
using System;

namespace ModuleHandles
{
    internal partial class TokenResolver
    {
        /// <summary>
        /// Written only by the static constructor; both token lookups resolve against this one
        /// module.
        /// </summary>
        internal static System.ModuleHandle moduleHandle;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle GetTypeHandle(int token)
        {
            // A token that does not name a type in this module makes the runtime throw
            // ArgumentOutOfRangeException instead of returning a handle.
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeFieldHandle GetFieldHandle(int token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TokenResolver()
        {
            ChBo8nnHKm7oIZBWNCx(this);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static TokenResolver()
        {
            // Takes element 0 of the module array, so every later lookup resolves tokens against
            // that module alone.
            moduleHandle = GetModuleHandle(((object[])GetModules(TypeFromHandle(typeof(TokenResolver).TypeHandle).Assembly))[0]);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type TypeFromHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetModules(object assembly)
        {
            return ((System.Reflection.Assembly)assembly).GetModules();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.ModuleHandle GetModuleHandle(object module)
        {
            return ((System.Reflection.Module)module).ModuleHandle;
        }
    }
}
