using System.Runtime.InteropServices;

namespace SyneLin.WsBase
{
    internal sealed class OptionsType
    {
        private static readonly System.IntPtr invalidHandleValue = new System.IntPtr(-1);

        private OptionsType()
        {
        }

        internal static FunctionLayout ExitEmulator(string filePath)
        {
            CommandDictionary cd = null;
            WindowOptions wd = null;
            System.Guid action = System.Guid.Empty;
            try
            {
                cd = new CommandDictionary(filePath);
                wd = new WindowOptions(cd);
                Line.EditConfig(ref action, PageContext.EditConfig(15));
                // Both the trust data and the command dictionary must stay alive until
                // WinVerifyTrust returns, since the native call reads them through pointers.
                return ExitEmulator(OptionsType.invalidHandleValue, action, wd);
            }
            finally
            {
                if (cd != null)
                    ImageService.EditConfig(cd);
                if (wd != null)
                    ComponentScope.EditConfig(wd);
            }
        }

        /// <summary>
        /// WinVerifyTrust returns its status directly instead of through the last-error value,
        /// which is why SetLastError is off.
        /// </summary>
        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
        private static extern FunctionLayout ExitEmulator([In] System.IntPtr windowHandle, [In][MarshalAs(UnmanagedType.LPStruct)] System.Guid actionId,[In] WindowOptions trustData);

    }
}
