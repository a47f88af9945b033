/*
 * Registers a handler that satisfies failed assembly loads from DLLs embedded as resources in this
 * executable, then starts the UI through Main.init; registering first lets later code resolve
 * those dependencies.
 */
using System;
using System.Linq;
using System.Reflection;
using WindowsInstaller;

namespace WindowsInstaller.src
{
    class BootLoader
    {
        [STAThread]
        private static void Main()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                String dllName = new AssemblyName(args.Name).Name + ".dll";
                var assem = Assembly.GetExecutingAssembly();
                // Matched by file-name suffix, so the first resource name ending in the DLL name
                // wins.
                var resourceName = assem.GetManifestResourceNames().FirstOrDefault(rn => rn.EndsWith(dllName));
                if (resourceName == null) return null;
                using (var stream = assem.GetManifestResourceStream(resourceName)) {
                    byte[] assemblyData = new byte[stream.Length];
                    stream.Read(assemblyData, 0, assemblyData.Length);
                    return Assembly.Load(assemblyData);
                }
            };
            WindowsInstaller.Main.init();
        }
    }
}
