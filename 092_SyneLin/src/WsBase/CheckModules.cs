/*
 * Reports whether numbered modules are switched on by reading a dictionary with int keys that is
 * reached through reflection into an assembly next to this one. CheckLastRelease, Check and Set
 * each call GetDEInstance first, so every query resolves the dictionary again. All of them address
 * entries at 1000 plus the given key. A missing, null or zero entry counts as off.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace SyneLin.WsBase
{
    internal static class CheckModules
    {
        /// <summary>
        /// logger
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger( "mods" );
        
        internal static bool CheckLastRelease()
        {
            object dEInstance = GetDEInstance();
            if(dEInstance == null)
                return false;
            // If the resolved object is not an IDictionary<int, object>, this cast gives null and
            // the first ModuleCheck throws instead of returning false.
            IDictionary<int, object> dictionaryDE = dEInstance as IDictionary<int, object>;
             
            // The chain stops at the first key that is off, so true needs all ten of 8, 16, 19,
            // 33, 37, 41, 46, 48, 51 and 53 set; for example, key 8 is read at entry 1008.
            if (ModuleCheck(dictionaryDE, GetInt(() => 8)) && ModuleCheck(dictionaryDE, GetInt(() => 16))
                  && ModuleCheck(dictionaryDE, GetInt(() => 19)) &&
                ModuleCheck(dictionaryDE, GetInt(() => 33)) && ModuleCheck(dictionaryDE, GetInt(() => 37)) &&
                ModuleCheck(dictionaryDE, GetInt(() => 41)) && ModuleCheck(dictionaryDE, GetInt(() => 46))
                && ModuleCheck(dictionaryDE, GetInt(() => 48)) && ModuleCheck(dictionaryDE, GetInt(() => 51)) &&
                ModuleCheck(dictionaryDE, GetInt(() => 53)) )
                return true;
            return false;
            
        }

        internal static bool Check(int key)
        {
            object dEInstance = GetDEInstance();
            return dEInstance != null && ModuleCheck(dEInstance as IDictionary<int, object>, key);
        }

        internal static void Set(int key, object val)
        {
            IDictionary<int, object> dictionaryDE = GetDEInstance() as IDictionary<int, object>;
            // Removing first lets Add replace an existing value without a duplicate-key exception,
            // and Remove on an absent key just returns false. Store a boxed int, because
            // ModuleCheck casts the value to int.
            dictionaryDE.Remove(GetInt(() => 1000) + key);
            dictionaryDE.Add(GetInt(() => 1000) + key, val);
        }

        private static bool ModuleCheck(IDictionary<int, object> de, int key)
        {
            object outRes = null;
            de.TryGetValue(GetInt(() => 1000) + key, out outRes);
            // A non-null value that is not a boxed int makes this cast throw InvalidCastException.
            if (outRes == null || (int)outRes == 0)
            {
                return false;
            }
            return true;
        }
        
        internal static  object  GetDEInstance()
        {
            var enc = new SyneLin.WsBaseCore.ToolbarInfo();
            string p = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path;

            // The fragment is added back to the path because UriBuilder would split a '#' in the
            // assembly location off into Fragment.
            var fragment = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Fragment;

            
                var instance  = Assembly.LoadFrom(Path.GetDirectoryName(Uri.UnescapeDataString(p + fragment)) + GetStr(() =>
                    enc.SortPackage(() => new byte[]{84,9,73,11,69,13,32,15,83,17,125,19,121,21,123,23,119,25,116,27,50,29,122,31,76,33,78,35}, 8, '\0'))).GetType
                (
                    enc.SortPackage(() => new byte[]{79,13,71,15,62,17,81,19,123,21,123,23,117,25,117,27,114,29,48,31,100,33,103,35}, 12, '\0')
                    , true, true
                ).GetProperty(enc.SortPackage(() => new byte[]{86,32,79,34,80,36,81,38,70,40,71,42,72,44,72,46}, 31, '\0')).GetValue(null, null);
            var instanc1 =  instance.GetType().GetProperty(enc.SortPackage(() => new byte[]{91,32,64,34,87,36,68,38}, 31, '\0')).GetValue(instance);

            return instanc1;
        }
        
        private static string GetStr(Func<string> source)
        {
         
            return source();
        }
        
        private static int GetInt(Func<int> source)
        {
         
            return source();
        }

    }
}
