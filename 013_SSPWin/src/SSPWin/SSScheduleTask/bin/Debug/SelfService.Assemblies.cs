/*
 * Loads dependent assemblies from the program's own manifest resources when the runtime cannot
 * find them by itself. Attach registers one resolver instance on the current AppDomain's
 * AssemblyResolve event. On each request, OnAssemblyResolve reduces the requested name to its
 * short form and derives a resource name from an MD5 hash of that name. It then reads that
 * resource's bytes and loads them with Assembly.Load. Loaded assemblies are cached in a Hashtable
 * keyed by short name, so later requests for the same name are served from the cache. Most of the
 * small static helpers wrap a single framework call behind object-typed parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace EmbeddedAssemblies
{
    internal partial class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Maps short assembly names to loaded Assembly objects; it is typed as object, stays null
        /// until the first resolve request, and is then created as a Hashtable.
        /// </summary>
        private object loadedAssemblies;
        /// <summary>
        /// Process-wide flag set by Attach so that only the first call creates a resolver and
        /// subscribes it to the event.
        /// </summary>
        private static bool attached;

        /// <summary>
        /// Subscribing OnAssemblyResolve to the current domain's event keeps this instance
        /// reachable through the delegate, so Attach never needs to store the object it creates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmbeddedAssemblyResolver()
        {
            ek5R7ungts5VcmBDUl0(this);
            System.AppDomain domain = (System.AppDomain)GetCurrentDomain();
            AddResolveHandler(domain, new System.ResolveEventHandler(OnAssemblyResolve));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Attach()
        {
            // Repeat calls skip creating a second resolver, which would otherwise subscribe
            // another handler and run the lookup twice per failed load.
            if (!attached)
            {
                attached = true;
                new EmbeddedAssemblyResolver();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
        {
            // The cache is created lazily, so a resolver that never receives a request allocates
            // nothing.
            if (loadedAssemblies == null)
            {
                loadedAssemblies = new System.Collections.Hashtable();
            }
            // Loading is attempted only when the cache has no entry for the trimmed short name;
            // the Hashtable indexer yields null for a missing key rather than throwing.
            if (LookupAssembly(loadedAssemblies, GetShortName((string)TrimString(GetRequestedName(args)))) == null)
            {
                try
                {
                    // Sets the static RSACryptoServiceProvider.UseMachineKeyStore flag before the
                    // hash provider is created; the setting is process-wide and outlives this
                    // call.
                    SetUseMachineKeyStore(true);
                    System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    byte[] nameBytes = (byte[])GetEncodedBytes(GetUnicodeEncoding(), GetShortName((string)TrimString(GetRequestedName(args))));
                    string resourceName = (string)ConcatStrings(StringTable.StringTable.GetString(20460), ToBase64(ComputeHash(md5, nameBytes)));
                    // Resources are read from the assembly that defines the type resolved from the
                    // metadata token; a null stream means no embedded copy exists, and the request
                    // then ends with null.
                    System.IO.Stream resourceStream = (System.IO.Stream)OpenResourceStream(TypeFromHandle(ResolveTypeHandle(33554517)).Assembly, resourceName);
                    if (resourceStream != null)
                    {
                        try
                        {
                            System.IO.BinaryReader reader = new System.IO.BinaryReader(resourceStream);
                            // Rewinds the stream so that the buffer, sized to the full stream
                            // length, is filled from the first byte.
                            SetPosition(GetBaseStream(reader), 0L);
                            byte[] rawAssembly = new byte[GetLength(resourceStream)];
                            ReadBytes(reader, rawAssembly, 0, rawAssembly.Length);
                            // Closing the reader also closes the resource stream it wraps; this
                            // line is reached only when the read does not throw.
                            CloseReader(reader);
                            // Assembly.Load(byte[]) loads the image from memory, so the resulting
                            // assembly has no file location on disk.
                            System.Reflection.Assembly loaded = (System.Reflection.Assembly)LoadAssembly(rawAssembly);
                            // The cache key comes from the loaded assembly's own full name, not
                            // from the request, so if the two differ the lookup below misses and
                            // null is returned; a duplicate key makes Hashtable.Add throw, and the
                            // empty catch absorbs it.
                            AddAssembly(loadedAssemblies, GetShortName((string)TrimString(GetFullName(loaded))), loaded);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            // This second phase reads the answer from the cache, whether it was filled just now or
            // by an earlier request; any failure leaves result null, which tells the runtime the
            // resolve failed.
            string requestedName = "";
            string shortName = "";
            System.Reflection.Assembly result = null;
            try
            {
                requestedName = (string)TrimString(GetRequestedName(args));
                shortName = GetShortName(requestedName);
                if (LookupAssembly(loadedAssemblies, shortName) != null)
                {
                    result = (System.Reflection.Assembly)LookupAssembly(loadedAssemblies, shortName);
                }
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// Keeps the trimmed text before the first comma: " Foo.Bar, Culture=neutral" gives
        /// "Foo.Bar", and a name with no comma is returned whole after trimming.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetShortName(string assemblyName)
        {
            string name = (string)TrimString(assemblyName);
            int commaIndex = IndexOfChar(name, ',');
            if (commaIndex >= 0)
            {
                name = (string)SubstringOf(name, 0, commaIndex);
            }
            return name;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EmbeddedAssemblyResolver()
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentDomain()
        {
            return System.AppDomain.CurrentDomain;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddResolveHandler(object domain, object handler)
        {
            ((System.AppDomain)domain).AssemblyResolve += (System.ResolveEventHandler)handler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRequestedName(object args)
        {
            return ((System.ResolveEventArgs)args).Name;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object TrimString(object text)
        {
            return ((string)text).Trim();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LookupAssembly(object table, object key)
        {
            return ((System.Collections.Hashtable)table)[key];
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetUseMachineKeyStore(bool value)
        {
            System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetUnicodeEncoding()
        {
            return System.Text.Encoding.Unicode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEncodedBytes(object encoding, object text)
        {
            return ((System.Text.Encoding)encoding).GetBytes((string)text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ComputeHash(object algorithm, object data)
        {
            return ((System.Security.Cryptography.HashAlgorithm)algorithm).ComputeHash((byte[])data);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ToBase64(object data)
        {
            return System.Convert.ToBase64String((byte[])data);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return ModuleHandles.TokenResolver.GetTypeHandle(token);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type TypeFromHandle(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object OpenResourceStream(object assembly, object name)
        {
            return ((System.Reflection.Assembly)assembly).GetManifestResourceStream((string)name);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetBaseStream(object reader)
        {
            return ((System.IO.BinaryReader)reader).BaseStream;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetPosition(object stream, long position)
        {
            ((System.IO.Stream)stream).Position = position;
        }
        /// <summary>
        /// Stream.Length throws NotSupportedException on a stream that cannot seek; inside
        /// OnAssemblyResolve, the inner catch swallows that and the request returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long GetLength(object stream)
        {
            return ((System.IO.Stream)stream).Length;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ReadBytes(object reader, object buffer, int index, int count)
        {
            return ((System.IO.BinaryReader)reader).Read((byte[])buffer, index, count);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CloseReader(object reader)
        {
            ((System.IO.BinaryReader)reader).Close();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LoadAssembly(object rawAssembly)
        {
            return System.Reflection.Assembly.Load((byte[])rawAssembly);
        }
        /// <summary>
        /// FullName is the display name with version, culture and public key token appended after
        /// commas, which GetShortName cuts off at the first comma.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFullName(object assembly)
        {
            return ((System.Reflection.Assembly)assembly).FullName;
        }
        /// <summary>
        /// Hashtable.Add throws ArgumentException when the key already exists, unlike assignment
        /// through the indexer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AddAssembly(object table, object key, object value)
        {
            ((System.Collections.Hashtable)table).Add(key, value);
        }
        /// <summary>
        /// Returns -1 when the character is absent, which GetShortName treats as a name with no
        /// comma-separated parts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int IndexOfChar(object text, char value)
        {
            return ((string)text).IndexOf(value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubstringOf(object text, int start, int length)
        {
            return ((string)text).Substring(start, length);
        }
    }
}
