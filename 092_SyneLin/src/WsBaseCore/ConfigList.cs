/*
 * Calls public static methods, chosen by name, on an object created from an assembly that is
 * loaded at run time from a folder below the executing assembly's directory. The first call to
 * InvokeStatic loads that assembly and creates the instance while holding a lock, and later calls
 * reuse the cached instance. Each Do method gets its target method name from
 * DatabaseToken.JoinAssistant, passes its arguments in order, and casts the result to int. The
 * file that is loaded depends on whether the process is 64-bit.
 */
using System;
using System.IO;
using System.Reflection;
#nullable enable

namespace SyneLin.WsBaseCore
{
	internal static class ConfigList
	{
		/// <summary>
		/// Holds the cached instance. It stays null until a load inside InvokeStatic produces an
		/// object, and it is only assigned while syncRoot is held.
		/// </summary>
		static object? licenseInstance;
		static readonly object syncRoot = new object();
		private static object InvokeStatic(string methodName, object[]? args)
		{
			// Uses double-checked locking. The outer test skips the lock once the instance exists,
			// and the inner test stops two racing threads from both loading the assembly.
			if (ConfigList.licenseInstance == null)
			{
				object lockTemp = ConfigList.syncRoot;
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(lockTemp, ref lockTaken);
					if (ConfigList.licenseInstance == null)
					{
						// CodeBase is a URI. Joining Path with Fragment and then unescaping gives
						// back a real file path even when the path contains '#' or escaped
						// characters.
						UriBuilder uriBuilder = new(Assembly.GetExecutingAssembly().CodeBase);
						string text = Path.GetDirectoryName(Uri.UnescapeDataString(string.Concat(uriBuilder.Path, uriBuilder.Fragment)))!;
						string fileName32 = GetText(() => DatabaseToken.JoinAssistant(303));
						string folder = GetText(() => DatabaseToken.JoinAssistant(318));
						string fileName64 = GetText(() => DatabaseToken.JoinAssistant(325));
						Assembly assembly;
						// The two branches differ only in the file name, so the loaded file
						// matches the bitness of the current process.
						if (Environment.Is64BitProcess)
						{
							assembly = Assembly.LoadFrom(Path.Combine(text, GetText(() => DatabaseToken.JoinAssistant(348)), folder, fileName64));
						}
						else
						{
							assembly = Assembly.LoadFrom(Path.Combine(text, GetText(() => DatabaseToken.JoinAssistant(348)), folder, fileName32));
						}
						// If CreateInstance returns null, the field stays null and the next call
						// tries to load again.
						ConfigList.licenseInstance = assembly.CreateInstance(string.Concat(GetText(() => DatabaseToken.JoinAssistant(363)), folder, GetText(() => DatabaseToken.JoinAssistant(376))));
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(lockTemp);
					}
				}
			}
			// The method is looked up as static, so Invoke ignores the instance passed as target.
			// A missing method name throws here, and a null return makes the int cast in the
			// callers throw.
			return ConfigList.licenseInstance!.GetType().GetMethod(methodName, BindingFlags.Static | BindingFlags.Public)!.Invoke(ConfigList.licenseInstance, args)!;
		}

		public static int DoInitialize(string product, string ver, string storage)
		{
			// Arguments are matched by position, so this order must match the parameter list of
			// the target method.
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(383)), new object[]
			{
				product,
				ver,
				storage
			});
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(408)), new object[]
			{
				arg
			});
		}

		public static int DoPhdl_StaCS()
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(429)), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(454)), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(479)), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(504)), null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(531)), new object[]
			{
				msg,
				overwrite
			});
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(554)), new object[]
			{
				msg,
				overwrite
			});
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)InvokeStatic(GetText(() => DatabaseToken.JoinAssistant(579)), new object[]
			{
				msg,
				name,
				overwrite
			});
		}

		/// <summary>
		/// Runs the delegate on every call, so no text is cached between calls.
		/// </summary>
		private static string GetText(System.Func<string> textSource)
		{
			return textSource();
		}
	}
}
