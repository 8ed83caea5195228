/*
 * Forwards licensing calls by name to an assembly loaded at run time. The first call loads it from
 * this assembly's folder, picking the 64-bit file in a 64-bit process, and creates one instance of
 * its library type. Later calls reuse that instance. Each public wrapper passes its arguments to
 * the public static method of the same name and casts the result to Int32. GetStr only returns the
 * string its lambda yields.
 */
using System;
using System.Reflection;
using System.IO;

using PrideZa.Diagnostics;

namespace SyneLin.WsBase {
    internal static class SFLibProxy {
        private static Object mySubject;
        private static readonly object padlock = new object();

        private static Object InvokeMethod(String method, Object[] args) {
            // Double-checked locking makes sure the assembly is loaded and the instance created
            // only once, even when several threads make their first call at the same time.
            if (mySubject == null) {
                lock (padlock) {
                    if (mySubject == null) {
                        UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                        // Adding the fragment back before unescaping keeps a folder name that
                        // contains '#' whole, because UriBuilder splits the CodeBase at that
                        // character.
                        var dllLoc = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path + uri.Fragment));
                        String nameBase = GetStr(() => { return "Lib.dll"; });
                        String nameMid = GetStr(() => { return ".SF"; });
                        String name64 = GetStr(() => { return "Lib_x64.dll"; });
                        Assembly libDll;
                        if (Environment.Is64BitProcess) {
                            libDll = Assembly.LoadFrom(dllLoc + GetStr(() => { return "\\SyneLin"; }) + nameMid + name64);
                        } else {
                            libDll = Assembly.LoadFrom(dllLoc + GetStr(() => { return "\\SyneLin"; }) + nameMid + nameBase);
                        }
                        // If the type is not found, CreateInstance gives null, mySubject stays
                        // null, the call fails at GetType, and the next call tries the load again.
                        mySubject = libDll.CreateInstance(GetStr(() => { return "SyneLin"; }) + nameMid + GetStr(() => { return "Lib"; }));
                    }
                }
            }
            // Only public static methods are searched. An unknown name makes GetMethod return null
            // and the call throw NullReferenceException, and exceptions from the target come back
            // wrapped in TargetInvocationException.
            return mySubject.GetType().GetMethod(method, BindingFlags.Static | BindingFlags.Public)
                .Invoke(mySubject, args);
        }

        public static Int32 DoInitialize(String product, String ver, String storage) {
            return (Int32)InvokeMethod(GetStr(() => { return "DoInitialize"; }), new Object[] {product,ver,storage});
        }

        public static Int32 DoPhdl_SAC(Int32 arg) {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_SAC"; }), new Object[] { arg });
        }

        public static Int32 DoPhdl_StaCS() {
            // Null means no arguments, which fits only a parameterless target method.
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_StaCS"; }), null);
        }

        public static Int32 DoPhdl_StoCS() {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_StoCS"; }), null);
        }

        public static Int32 DoPhdl_SDOTF() {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_SDOTF"; }), null);
        }
        public static Int32 DoPhdl_SDOTFA() {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_SDOTFA"; }), null);
        }

        public static Int32 DoPhdl_RAIW(String msg, Boolean overwrite) {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_RAIW"; }), new Object[] { msg,overwrite });
        }

        public static Int32 DoPhdl_RVLIW(String msg, Boolean overwrite) {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_RVLIW"; }), new Object[] { msg, overwrite });
        }

        public static Int32 DoPhdl_RPLIW(String msg, String name, Boolean overwrite) {
            return (Int32)InvokeMethod(GetStr(() => { return "DoPhdl_RPLIW"; }), new Object[] { msg,name,overwrite });
        }

        private static String GetStr(Func<String> source) {
            return source();
        }
    }
}
