/*
 * Checks a file's trust through WinVerifyTrust in wintrust.dll. SplitPath builds file information
 * from the file name, wraps it in trust data, fills the action GUID via StreamEditor and passes
 * all three to the native call with a window handle of -1. The call's result comes back as a
 * PluginSerializer. The finally block frees both helper objects even when a constructor or the
 * call throws.
 */
using System;
using System.Runtime.InteropServices;

namespace GALVENO.PrestressUI
{
    internal sealed class NodeProvider
    {
        private const string WinTrustActionGenericVerifyV2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
        private static readonly IntPtr invalidHandle = new IntPtr(-1);

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, EntryPoint = "WinVerifyTrust", ExactSpelling = true)]
        private static extern PluginSerializer SplitPath([In] IntPtr windowHandle, [In][MarshalAs(UnmanagedType.LPStruct)] Guid actionId, [In] ConnectionContext trustData);

        /// <summary>
        /// The private constructor leaves the static method as the only way in.
        /// </summary>
        private NodeProvider()
        {
        }

        internal static PluginSerializer SplitPath(string fileName)
        {
            AssistantEventArgs fileInfo = null;
            ConnectionContext trustData = null;
            Guid actionId = default(Guid);
            try
            {
                fileInfo = new AssistantEventArgs(fileName);
                trustData = new ConnectionContext(fileInfo);
                StreamEditor.FindConfig(ref actionId, PaneFactory.FindConfig(15));
                return SplitPath(invalidHandle, actionId, trustData);
            }
            finally
            {
                // The null checks cover a throw in a constructor, where the later objects were
                // never created.
                if (fileInfo != null)
                {
                    PluginHelper.FindConfig(fileInfo);
                    fileInfo = null;
                }
                if (trustData != null)
                {
                    StoreContext.FindConfig(trustData);
                    trustData = null;
                }
            }
        }
    }
}
