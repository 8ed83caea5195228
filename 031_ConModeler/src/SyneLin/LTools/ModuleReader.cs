/*
 * Returns a constant empty string as the configuration file path.
 */
using System;

using System.Diagnostics;

namespace SyneLin.LTools
{
	internal static class ModuleReader
	{
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static String GetConfigFilePath()
		{
			return string.Empty;
		}
	}

}
