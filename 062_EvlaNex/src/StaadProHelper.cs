/*
 * Finds running COM automation objects registered under the "StaadPro.OpenSTAAD" ProgID by walking
 * the Windows Running Object Table and keeping each entry whose moniker display name contains that
 * ProgID's CLSID. Callers can ask whether any such object is running, or get the one whose open
 * file path matches a given name. Paths are compared case-insensitively by upper-casing both
 * sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace EvlaNex
{
    class StaadProHelper
    {
        /// <summary>
        /// Resolved once, on first use; the value is null when the ProgID is not registered, and
        /// GetOpenSTAADObjects then returns an empty list.
        /// </summary>
        static readonly Lazy<Type> OpenSTAADType = new Lazy<Type>(() =>
        {
            return Type.GetTypeFromProgID("StaadPro.OpenSTAAD");
        });

        [DllImport("ole32.dll")]
        static extern int GetRunningObjectTable(int reserved, out System.Runtime.InteropServices.ComTypes.IRunningObjectTable prot);
        [DllImport("ole32.dll")]
        static extern int CreateBindCtx(int reserved, out System.Runtime.InteropServices.ComTypes.IBindCtx ppbc);

        public static object GetInstanceByFileName(string filename)
        {
            filename = filename.ToUpper();
            var list = GetOpenSTAADObjects();
            // Queries each running instance for its file path and returns null when none matches.
            return list.Where(x => GetSTAADFile(x).ToUpper() == filename).FirstOrDefault();
        }

        private static string GetSTAADFile(object inst)
        {
            // The call is late-bound through dynamic, so a missing method fails only at run time.
            string path = default(string);
            ((dynamic)inst).GetSTAADFile(out path, true);
            return path;
        }

        public static bool AnySTAADInstanceRunning()
        {
            return GetOpenSTAADObjects().Any();
        }

        private static List<object> GetOpenSTAADObjects()
        {
            List<object> returnList = new List<object>();

            IntPtr numFetchedMonikers = default(IntPtr);
            System.Runtime.InteropServices.ComTypes.IBindCtx bindCtx;
            CreateBindCtx(default(int), out bindCtx);
            bindCtx.GetRunningObjectTable(out System.Runtime.InteropServices.ComTypes.IRunningObjectTable runningObjectTable);
            runningObjectTable.EnumRunning(out System.Runtime.InteropServices.ComTypes.IEnumMoniker enumMonikers);
            System.Runtime.InteropServices.ComTypes.IMoniker[] monikers = new System.Runtime.InteropServices.ComTypes.IMoniker[1];

            if (OpenSTAADType.Value == null)
                return returnList;
            // The "B" format wraps the GUID in braces; it is lower-cased to match the lower-cased
            // display name.
            string idGUID = OpenSTAADType.Value.GUID.ToString("B").ToLower();
            // Next returns 0 (S_OK) only when it fetched the one requested moniker, which ends the
            // loop once the table is exhausted.
            while (enumMonikers.Next(1, monikers, numFetchedMonikers) == 0)
            {
                monikers[0].GetDisplayName(bindCtx, null, out string displayName);
                if (displayName.ToLower().Contains(idGUID))
                {
                    runningObjectTable.GetObject(monikers[0], out object staadInst);
                    returnList.Add(staadInst);
                }
            }

            return returnList;
        }
    }
}
