/*
 * Loads a licensing assembly from disk on first use and forwards calls to its public static
 * methods by name. The first call works out the path from this assembly's own location and picks
 * one of two files by process bitness. It then creates one object of a named type and caches it in
 * a shared field under a lock. Each wrapper passes its arguments in order and unboxes the result
 * as an int.
 */
using System;
using System.IO;
using System.Reflection;

namespace Licensing
{
	internal static class DynamicInvoker
	{
		private static object instance;

		private static readonly object syncRoot = new object();

		private static object CallMethod(string methodName, object[] args)
		{
			// The unlocked test skips the lock once loading is done. The test inside the lock
			// stops two threads that both saw null from loading twice.
			if (instance == null)
			{
				lock (syncRoot)
				{
					if (instance == null)
					{
						// Joining Host and Path keeps the server part of a network share path.
						// Unescaping turns encoded characters such as %20 back into spaces.
						UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
						string directory = Path.GetDirectoryName(Uri.UnescapeDataString(string.Concat(uri.Host, uri.Path)));
						string fallbackFile = GetText(() => ResourceStrings.DecodeString(15850));
						string folderName = GetText(() => ResourceStrings.DecodeString(15865));
						string primaryFile = GetText(() => ResourceStrings.DecodeString(15872));
						Assembly assembly;
						// A 64-bit process loads primaryFile, and any other process loads
						// fallbackFile, from the same subfolder.
						if (Environment.Is64BitProcess)
						{
							assembly = Assembly.LoadFrom(Path.Combine(directory, GetText(() => ResourceStrings.DecodeString(15895)), folderName, primaryFile));
						}
						else
						{
							assembly = Assembly.LoadFrom(Path.Combine(directory, GetText(() => ResourceStrings.DecodeString(15895)), folderName, fallbackFile));
						}
						// If no such type exists, CreateInstance returns null and instance stays
						// null, so the next call repeats the load.
						instance = assembly.CreateInstance(string.Concat(GetText(() => ResourceStrings.DecodeString(15910)), folderName, GetText(() => ResourceStrings.DecodeString(15923))));
					}
				}
			}
			// A name with no public static method makes GetMethod return null and this line throw.
			return instance.GetType().GetMethod(methodName, BindingFlags.Static | BindingFlags.Public).Invoke(instance, args);
		}

		public static int RunTriple(string licServer, string userUid, string desiredLicenses)
		{
			// The cast needs the called method to return an int, or it throws.
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(15930)), new object[] { licServer, userUid, desiredLicenses });
		}

		public static int RunIntArg(int pid)
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(15955)), new object[] { pid });
		}

		public static int RunProbeOne()
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(15976)), null);
		}

		public static int RunProbeTwo()
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(16001)), null);
		}

		public static int RunProbeThree()
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(16026)), null);
		}

		public static int RunProbeFour()
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(16051)), null);
		}

		public static int RunFlag(string moduleName, bool isDecoupled)
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(16078)), new object[] { moduleName, isDecoupled });
		}

		public static int RunFlagOnly(string moduleName, bool isDecoupled)
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(16101)), new object[] { moduleName, isDecoupled });
		}

		public static int RunTripleFlag(string moduleName, string argument, bool isDecoupled)
		{
			return (int)CallMethod(GetText(() => ResourceStrings.DecodeString(16126)), new object[] { moduleName, argument, isDecoupled });
		}

		private static string GetText(Func<string> source)
		{
			return source();
		}
	}
}
