/*
 * Holds an INI file path and declares the kernel32 profile-string functions. Its two wrapper
 * methods pass the path, together with section, key and value, to DataProviderService helpers
 * rather than calling these declarations directly.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
using System.Diagnostics;

namespace SyneLin.LTools
{
	class IniFileRW
	{
		internal String path;

		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static extern Int64 WritePrivateProfileString(String section, String key, String val, String filePath);

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static extern Int32 GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, Int32 size, String filePath);

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal IniFileRW(String path)
		{
			this.path = path;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal void WritePrivateProfileString(String section, String key, String value)
		{
			// The Int64 result is dropped, so the caller learns nothing about whether the write
			// succeeded.
			Int64 result = ConModeler.DataProviderService.DirectoryAttribute.DisableConnection(section, key, value, path);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal String GetPrivateProfileString(String section, String key)
		{
			// Passes the arguments in the order of the GetPrivateProfileString declaration: an
			// empty default, a builder sized 255 and the stored path. The returned length goes
			// unused, and the string comes from WindowSet.DisableConnection applied to the
			// builder.
			StringBuilder stringBuilder = ConModeler.DataProviderService.StreamQueue.DisableConnection(255);
			Int32 length = ConModeler.DataProviderService.DriveList.DisableConnection(section, key, "", stringBuilder, 255, path);
			return ConModeler.DataProviderService.WindowSet.DisableConnection(stringBuilder);
		}
	}

}
