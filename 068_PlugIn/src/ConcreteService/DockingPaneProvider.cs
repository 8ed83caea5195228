/*
 * Asks the Windows WinVerifyTrust API whether a file is trusted. RemoveOutline wraps the path in a
 * ToolboxTree, builds an EditorToken from it and fills an action GUID from a resolved string. It
 * then calls the API with a -1 window handle and returns its result. A finally block releases
 * whichever wrapper objects were created, even when construction or the call throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PlugIn.ConcreteService
{
    /// <summary>
    /// Verifies the trust of a file through the Windows trust provider
    /// </summary>
    internal sealed class DockingPaneProvider
    {
        private const string uriID = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        /// <summary>
        /// -1 is INVALID_HANDLE_VALUE, which tells WinVerifyTrust not to show any user interface.
        /// </summary>
        private static readonly IntPtr uriHandle = new IntPtr(-1);

        /// <summary>
        /// ExactSpelling stops a search for A/W name variants, and LPStruct passes the Guid by
        /// pointer as the API expects.
        /// </summary>
        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode)]
        [DebuggerNonUserCode, DebuggerStepThrough]
        private static extern ControlSet DeployForm([In] IntPtr uriHandle, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid uriID,
            [In] EditorToken currentLine);

        [DebuggerNonUserCode, DebuggerStepThrough]
        private DockingPaneProvider()
        {
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static ControlSet RemoveOutline(string uriHandle)
        {
            ToolboxTree menuItem = null;
            EditorToken coreObjectType = null;
            Guid handlerID = default(Guid);
            try
            {
                menuItem = new ToolboxTree(uriHandle);
                coreObjectType = new EditorToken(menuItem);
                // The GUID starts empty and is filled from the resolved string before the call.
                ProcessResolver.SelectOptions(ref handlerID, DomainResolver.SelectOptions(15));
                return DeployForm(DockingPaneProvider.uriHandle, handlerID, coreObjectType);
            }
            finally
            {
                // The null checks let cleanup run safely when a failure happens before either
                // object exists.
                if (menuItem != null)
                {
                    MenuCollection.SelectOptions(menuItem);
                    menuItem = null;
                }
                if (coreObjectType != null)
                {
                    NodeContext.SelectOptions(coreObjectType);
                    coreObjectType = null;
                }
            }
        }
    }
}
