/*
 * Reads a dictionary reached by reflection from an assembly loaded next to this one and tests
 * whether its entries hold nonzero uint values. Every key is offset by 1000: ModuleCheck and Check
 * read entry 1000+key, and Set overwrites that entry. CheckLastRelease passes only if all ten
 * listed keys pass. GetDEInstance repeats the reflection lookup on every call.
 */
using SyneLin.LTools;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace SyneLin.WsBase
{
    internal static class CheckModules
    {
        static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("mods", LoggerCreationOptions.MergeOnFirstEntry);

        internal static bool CheckLastRelease()
        {
            var obj = GetDEInstance();
            // If the dictionary cannot be obtained, the release check fails.
            if (obj == null)
                return false;
            var de = obj as IDictionary<int, object>;
            // The chain of && stops at the first key that fails, so later keys are not read.
            bool ret = ModuleCheck(de, GetInt(() => 8)) &&
                       ModuleCheck(de, GetInt(() => 16)) &&
                       ModuleCheck(de, GetInt(() => 19)) &&
                       ModuleCheck(de, GetInt(() => 33)) &&
                       ModuleCheck(de, GetInt(() => 37)) &&
                       ModuleCheck(de, GetInt(() => 41)) &&
                       ModuleCheck(de, GetInt(() => 46)) &&
                       ModuleCheck(de, GetInt(() => 48)) &&
                       ModuleCheck(de, GetInt(() => 51)) &&
                       ModuleCheck(de, GetInt(() => 53));

            return ret;
        }

        internal static bool Check(int key)
        {
            object obj = GetDEInstance();
            return obj == null ? false : ModuleCheck(obj as IDictionary<int, object>, key);
        }

        internal static void Set(int key, object val)
        {
            var de = GetDEInstance() as IDictionary<int, object>;
            // Removing first and then adding makes this an overwrite, since Remove on a missing
            // key does nothing. For example, Set(6, v) writes entry 1006, the one CheckModule
            // reads directly.
            de.Remove(GetInt(() => 1000) + key);
            de.Add(GetInt(() => 1000) + key, val);
        }

        private static bool ModuleCheck(IDictionary<int, object> de, int key)
        {
            object val = null;
            de.TryGetValue(GetInt(() => 1000) + key, out val);
            // An absent key leaves val null and fails the check. A boxed value that is not a uint
            // throws InvalidCastException.
            if (val == null || (uint)val == 0)
                return false;
            else
                return true;
        }

        internal static object GetDEInstance()
        {
            var enc = new StringEncoder();

            // Rebuilds the path from Path plus Fragment, unescaped, so that a directory name
            // containing '#' or escaped characters survives.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            var iCommon = Assembly.LoadFrom(Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path + uri.Fragment)) + GetStr(() =>
                enc.Decrypt(new Func<byte[]>(() => new byte[] { 84, 9, 73, 11, 69, 13, 32, 15, 83, 17, 125, 19, 121, 21, 123, 23, 119, 25, 116, 27, 50, 29, 122, 31, 76, 33, 78, 35 }), 8)));
            // The type name is decoded first. GetType here throws if the type is missing and
            // ignores case.
            var type = iCommon.GetType(enc.Decrypt(new Func<byte[]>(() => new byte[] { 79, 13, 71, 15, 62, 17, 81, 19, 123, 21, 123, 23, 117, 25, 117, 27, 114, 29, 48, 31, 100, 33, 103, 35 }), 12), true, true);
            
            // Reads a static property on that type, then an instance property on its value. Both
            // property names are stored encoded.
            var instance = type.GetProperty(enc.Decrypt(new Func<byte[]>(() => new byte[] { 86, 32, 79, 34, 80, 36, 81, 38, 70, 40, 71, 42, 72, 44, 72, 46 }), 31)).GetValue(null);
            return instance.GetType().GetProperty(enc.Decrypt(new Func<byte[]>(() => new byte[] { 91, 32, 64, 34, 87, 36, 68, 38 }), 31)).GetValue(instance);
        }

        private static string GetStr(Func<string> source)
        {
            // Simply calls the delegate, so GetStr(() => s) gives s and GetInt(() => 8) gives 8.
            return source();
        }

        private static int GetInt(Func<int> source)
        {
            return source();
        }
    }
}
