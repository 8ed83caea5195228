/*
 * Loads a separate assembly on first use and passes calls on to public static methods of one type
 * inside it. InvokeMethod builds the assembly's path from this assembly's own folder and picks its
 * last path segment by process bitness. It creates one instance of the loader type and keeps it in
 * a shared static field, guarded by a lock. Each public wrapper resolves a method name, packs its
 * arguments and unboxes the int result.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Loader
{
    internal static class AssemblyBridge
    {
        /// <summary>
        /// Created once and then reused by every call; it stays null until a load creates the
        /// instance.
        /// </summary>
        private static object loader;
        private static readonly object loaderLock = new object();

        private static object InvokeMethod(string methodName, object[] args)
        {
            // This first check skips the lock once the loader exists. The second check inside the
            // lock stops two threads from both loading the assembly.
            if (loader == null)
            {
                object lockObject = loaderLock;
                bool lockTaken = false;
                try
                {
                    // The lockTaken flag means the finally block releases the monitor only if
                    // Enter really acquired it.
                    Monitor.Enter(lockObject, ref lockTaken);
                    if (loader == null)
                    {
                        UriBuilder codeBase = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                        // CodeBase is a URI, so the path and fragment are joined and then
                        // unescaped; this keeps a '#' in a folder name.
                        string baseDirectory = Path.GetDirectoryName(Uri.UnescapeDataString(string.Concat(codeBase.Path, codeBase.Fragment)));
                        string pathPrefix = Resolve(() => "AssemblyPathPrefix");
                        string assemblyVersion = Resolve(() => "AssemblyVersion");
                        string configPath = Resolve(() => "ConfigPath");

                        Assembly assembly;
                        // A 64-bit process uses configPath as the last path segment, while a
                        // 32-bit process uses pathPrefix.
                        if (Environment.Is64BitProcess)
                        {
                            assembly = Assembly.LoadFrom(Path.Combine(baseDirectory, Resolve(() => "ModuleName"), assemblyVersion, configPath));
                        }
                        else
                        {
                            assembly = Assembly.LoadFrom(Path.Combine(baseDirectory, Resolve(() => "ModuleName"), assemblyVersion, pathPrefix));
                        }

                        // The full type name is joined from three resolved strings. If
                        // CreateInstance returns null, loader stays null and the next call tries
                        // the load again.
                        loader = assembly.CreateInstance(string.Concat(Resolve(() => "LoaderTypeName"), assemblyVersion, Resolve(() => "LoaderMethodName")));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(lockObject);
                    }
                }
            }

            // Only public static methods are searched, so the loader instance passed as the target
            // has no effect on the call.
            return loader.GetType().GetMethod(methodName, BindingFlags.Static | BindingFlags.Public).Invoke(loader, args);
        }

        public static int InvokeWithThreeArgs(string inputFilePath, string outputFilePath, string inCoreVersion)
        {
            // The result is unboxed to int, so the target method must return an int.
            return (int)InvokeMethod(Resolve(() => "p7"), new object[] { inputFilePath, outputFilePath, inCoreVersion });
        }

        public static int InvokeWithInt(int value)
        {
            return (int)InvokeMethod(Resolve(() => "IntMethodName"), new object[] { value });
        }

        public static int InvokeDefault()
        {
            // Null is passed as the argument array for methods that take no parameters.
            return (int)InvokeMethod(Resolve(() => "p1"), null);
        }

        public static int InvokeFallback()
        {
            return (int)InvokeMethod(Resolve(() => "set_InputRequest"), null);
        }

        public static int InvokeAlternate()
        {
            return (int)InvokeMethod(Resolve(() => "RunBatch"), null);
        }

        public static int InvokeLegacy()
        {
            return (int)InvokeMethod(Resolve(() => "RunServer"), null);
        }

        public static int InvokeWithFlag(string value, bool flag)
        {
            return (int)InvokeMethod(Resolve(() => "RunServerInstance"), new object[] { value, flag });
        }

        public static int InvokeWithFlagAlt(string value, bool flag)
        {
            return (int)InvokeMethod(Resolve(() => "RunCalc"), new object[] { value, flag });
        }

        public static int InvokeWithFlagAndArg(string value, string argument, bool flag)
        {
            return (int)InvokeMethod(Resolve(() => "PrideZaWrapper"), new object[] { value, argument, flag });
        }

        /// <summary>
        /// Simply runs the delegate and returns its string; every method and type name used here
        /// passes through this.
        /// </summary>
        private static string Resolve(Func<string> getName)
        {
            return getName();
        }
    }
}
