/*
 * Loads a wrapper assembly by reflection on first use and sends every public call to a public
 * static method of it, found by name. Invoke resolves the wrapper type once, under a lock, from a
 * folder below the one that holds this assembly. It picks the x64 file in a 64-bit process and the
 * other file otherwise. Each public method packs its arguments into an object array and casts the
 * returned value to int.
 */
using System;
using System.IO;
using System.Reflection;

namespace GALVENO.ConcServicePresentation
{
	internal static class CouplerInterface
	{
		private const string WrapperDirectory = "Couplers";
		private const string WrapperName = "KGCoupler";
		private const string WrapperFile32 = "SDO_KGCoupler_InterfaceCS_Wrapper.dll";
		private const string WrapperFile64 = "SDO_KGCoupler_InterfaceCS_Wrapper_x64.dll";
		private const string TypeNamePrefix = "SDO_";
		private const string TypeNameSuffix = "_InterfaceCS.Wrapper";

		private static readonly object SyncRoot = new object();
		private static Type wrapperType;

		private static object Invoke(string methodName, object[] args)
		{
			if (wrapperType == null)
			{
				lock (SyncRoot)
				{
					// Checked again inside the lock because another thread may have finished the
					// load while this one waited, so the assembly is loaded only once.
					if (wrapperType == null)
					{
						UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
						// Path and fragment are joined again because a '#' in a folder name would
						// be split off as a URI fragment; unescaping turns sequences such as %20
						// back into characters.
						string directory = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path + uri.Fragment));

						Assembly assembly;
						if (Environment.Is64BitProcess)
						{
							assembly = Assembly.LoadFrom(Path.Combine(directory, WrapperDirectory, WrapperName, WrapperFile64));
						}
						else
						{
							assembly = Assembly.LoadFrom(Path.Combine(directory, WrapperDirectory, WrapperName, WrapperFile32));
						}

						// The concatenated name is SDO_KGCoupler_InterfaceCS.Wrapper.
						wrapperType = assembly.GetType(string.Concat(TypeNamePrefix, WrapperName, TypeNameSuffix));
					}
				}
			}

			// The method is looked up again on every call, and a null args array suits
			// parameterless targets. The target must return a boxed int, because each caller casts
			// the result straight to int and the cast throws for any other type.
			return wrapperType.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public).Invoke(null, args);
		}

		public static int DoInitialize(string product, string ver, string storage)
		{
			return (int)Invoke("INITIALIZE", new object[] { product, ver, storage });
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)Invoke("SET_STAND_AWAY_PHDL", new object[] { arg });
		}

		public static int DoPhdl_StaCS()
		{
			return (int)Invoke("SET_STAFF_PHDL", null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)Invoke("SET_STORAGE_PHDL", null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)Invoke("SHOW_DEFAULT_OPTIONS_TO_FILE", null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)Invoke("SHOW_DEFAUTLT_OPTIONS_TO_FILE_AND_CLOSE", null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)Invoke("SET_REPORT_INPUT_PHDLD", new object[] { msg, overwrite });
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)Invoke("SET_REPORT_REACTIONS_PHDLD", new object[] { msg, overwrite });
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)Invoke("SET_REPORT_PROFILE_PHDL", new object[] { msg, name, overwrite });
		}
	}
}
