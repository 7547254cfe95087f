using System;
using System.IO;
using System.IO.Compression;

using ICSharpCode.SharpZipLib.Zip;
using System.Data.SQLite;
using Memcached.ClientLibrary;
using OSGeo.GDAL;


namespace App.Holders
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
    class AssemblyResolver
    {
        static readonly System.Reflection.Assembly ReferencedAssembly;

        /// <summary>
        /// Handlers are attached before Assembly.Load so that the load below, when normal probing
        /// fails, is served by OnAssemblyResolve from this executable's own resources.
        /// </summary>
        static AssemblyResolver()
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.ResourceResolve += OnResourceResolve;
            currentDomain.AssemblyResolve += OnAssemblyResolve;
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName = GetResourceNameOf(assembly);
            ReferencedAssembly = System.Reflection.Assembly.Load(resourceName);
        }
        public AssemblyResolver()
        {
        }
        internal static void InitializeStub()
        {
        }
        private static string GetResourceNameOf(System.Reflection.Assembly assembly)
        {
            string assemblyFullName = assembly.FullName;
            int comaIndex = assemblyFullName.IndexOf(',');
            if (comaIndex >= 0)
                assemblyFullName = assemblyFullName.Substring(0, comaIndex);
            return assemblyFullName.Replace('&', '&');
        }
        /// <summary>
        /// Returning null for any other name lets the runtime carry on with its usual failure for
        /// that request.
        /// </summary>
        private static System.Reflection.Assembly OnAssemblyResolve(object o, ResolveEventArgs e)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName = GetResourceNameOf(assembly);
            if (e.Name.EndsWith(resourceName))
            {
                using (Stream resFilestream = assembly.GetManifestResourceStream(resourceName))
                {
                    byte[] reBytes = new byte[resFilestream.Length];
                    resFilestream.Read(reBytes, 0, reBytes.Length);
                    return System.Reflection.Assembly.Load(reBytes);
                }
            }
            return null;
        }
        static System.Reflection.Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            // Until the static constructor has loaded the library, no resource can be supplied.
            if (ReferencedAssembly == null)
                return ReferencedAssembly;

            // A suffix match lets a short requested name find a resource stored under a longer,
            // namespace-qualified name.
            foreach (string s in ReferencedAssembly.GetManifestResourceNames())
                if (s.EndsWith(args.Name))
                    return ReferencedAssembly;
            return null;
        }
    }
}
