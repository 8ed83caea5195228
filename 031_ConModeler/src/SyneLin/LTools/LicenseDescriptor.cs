/*
 * Reports license data as constants, an empty description and -1 remaining days, without reading
 * any state.
 */
using System;

using System.Diagnostics;

namespace SyneLin.LTools
{
    internal static class LicenseDescriptor
    {
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal static String GetLicenseDescription()
        {
            return string.Empty;
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal static Int32 GetRemainigDays()
        {
            return -1;
        }
    }

}
