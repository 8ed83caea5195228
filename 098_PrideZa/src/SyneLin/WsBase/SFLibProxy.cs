/*
 * Forwards calls to public static methods of a class in a separate assembly, loaded by reflection
 * from this assembly's folder. The first call loads the 32- or 64-bit file that matches the
 * process and creates an instance for later calls to reuse. Each wrapper passes its own name and
 * boxed arguments to InvokeMethod and casts the result to int.
 */
namespace SyneLin.WsBase
{
    using System;
    using System.IO;
    using System.Reflection;

    internal static class SFLibProxy
    {
        /// <summary>
        /// Guards the one-time load so that concurrent first calls create only one instance.
        /// </summary>
        private static readonly object padlock = new object();

        /// <summary>
        /// instance of Lib class
        /// </summary>
        private static object mySubject;

        /// <summary>
        /// invokes public static method of the Lib class
        /// </summary>
        /// <param name="method">method name</param>
        /// <param name="args">args</param>
        /// <returns>method result</returns>
        private static object InvokeMethod(string method, object[] args)
        {
            // The outer test skips the lock once the instance exists; the inner test stops a
            // thread that waited on the lock from loading again.
            if (mySubject == null)
            {
                lock (padlock)
                {
                    if (mySubject == null)
                    {
                        var url = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                        // Joining Path and Fragment and then unescaping keeps a folder name
                        // containing "#" or escaped characters whole, since UriBuilder would
                        // otherwise move the part after "#" into Fragment.
                        var err_path = Path.GetDirectoryName(Uri.UnescapeDataString(url.Path + url.Fragment));//dll location caller
                        string lib_32 = GetStr(() => "Lib.dll");
                        string sfx = GetStr(() => ".SF");
                        string lib_64 = GetStr(() => "Lib_x64.dll");
                        Assembly a;
                        // A process can only load the build that matches its bitness. For example,
                        // a 64-bit process loads <folder>\SyneLin.SFLib_x64.dll.
                        if (Environment.Is64BitProcess)
                        {
                            a = Assembly.LoadFrom(err_path + GetStr(() => "\\SyneLin") + sfx + lib_64);
                        }
                        else
                        {
                            a = Assembly.LoadFrom(err_path + GetStr(() => "\\SyneLin") + sfx + lib_32);
                        }

                        // The type name is SyneLin.SFLib; the instance only supplies its type,
                        // because the methods called are static.
                        mySubject = a.CreateInstance(GetStr(() => "SyneLin") + sfx + GetStr(() => "Lib"));
                    }
                }
            }

            // The method is looked up by name on every call. An unknown name fails here at run
            // time, and exceptions thrown by the target arrive wrapped in
            // TargetInvocationException.
            return mySubject.GetType().GetMethod(method, BindingFlags.Static | BindingFlags.Public).Invoke(mySubject, args);
        }

        /// <summary>
        /// DoInitialize
        /// </summary>
        /// <param name="product">product</param>
        /// <param name="ver">app version</param>
        /// <param name="storage">storage path</param>
        /// <returns>result</returns>
        public static int DoInitialize(string product, string ver, string storage)
        {
            // Arguments are matched by position, so their order and types must match the target
            // method.
            return (int)InvokeMethod(nameof(DoInitialize), new object[] { product, ver, storage });
        }

        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeMethod(nameof(DoPhdl_SAC), new object[] { arg });
        }

        /// <summary>
        /// DoPhdl_StaCS
        /// </summary>
        public static int DoPhdl_StaCS()
        {
            return (int)InvokeMethod(nameof(DoPhdl_StaCS), null);
        }

        /// <summary>
        /// DoPhdl_StoCS
        /// </summary>
        public static int DoPhdl_StoCS()
        {
            return (int)InvokeMethod(nameof(DoPhdl_StoCS), null);
        }

        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeMethod(nameof(DoPhdl_SDOTF), null);
        }

        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeMethod(nameof(DoPhdl_SDOTFA), null);
        }

        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(nameof(DoPhdl_RAIW), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeMethod(nameof(DoPhdl_RVLIW), new object[] { msg, overwrite });
        }

        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeMethod(nameof(DoPhdl_RPLIW), new object[] { msg, name, overwrite });
        }

        /// <summary>
        /// Returns whatever string its delegate yields; the load path and the type name are built
        /// from these pieces.
        /// </summary>
        private static string GetStr(Func<string> source)
        {
            return source();
        }
    }
}
