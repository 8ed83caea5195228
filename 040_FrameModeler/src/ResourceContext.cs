using SyneLin.Common;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FrameModeler
{
	/// <summary>
	/// Static gateway that loads the reporting assembly once and forwards each named call to it by
	/// reflection.
	/// </summary>
	internal static class ResourceContext
	{
		// Fields
		private static object instance;
		private static readonly object syncRoot = GroupTree.SelectDisk();

		// Methods
		private static object Invoke(string methodName, object[] args)
		{
			// Double-checked locking: the first check skips the lock once the instance exists, and
			// the second check stops two threads from both loading it.
			if (ResourceContext.instance == null)
			{
				object lockObject = ResourceContext.syncRoot;
				bool flag = false;
				try
				{
					// The flag is set only if the lock was actually taken, so the finally block
					// releases only a lock that is held.
					ImageDictionary.SelectDisk(lockObject, ref flag);
					if (ResourceContext.instance == null)
					{
						// The assembly path is built from a location found at run time, not fixed
						// in the code.
						UriBuilder builder = ContextEventArgs.SelectDisk(ViewToken.SelectDisk(ConnectionLoader.SelectDisk()));
						string str2 = MenuSerializer.SelectDisk(ConditionDictionary.SelectDisk(
							ActionStack.SelectDisk(ResourceFactory.SelectDisk(builder), AddinCollection.SelectDisk(builder))));
						string str3 = Evaluate(() => ToolboxService.SelectDisk(142));
						string str4 = Evaluate(() => ToolboxService.SelectDisk(157));
						string str5 = Evaluate(() => ToolboxService.SelectDisk(164));
						// Picks one of two file names according to a runtime condition; the other
						// parts of the path are the same.
						Assembly assembly = DiskEditor.SelectDisk() ? 
							SymbolTree.SelectDisk(MenuManager.SelectDisk(str2, 
							Evaluate(() => ToolboxService.SelectDisk(187)), str4, str5)) 
							: 
							SymbolTree.SelectDisk(MenuManager.SelectDisk(str2, 
							Evaluate(() => ToolboxService.SelectDisk(187)), str4, str3));

						// Assigned only once the assembly and instance are ready, so other threads
						// never see a half-built value.
						ResourceContext.instance = BuilderDesigner.SelectDisk(assembly, 
							NetworkInfo.SelectDisk(Evaluate(() => ToolboxService.SelectDisk(202)), str4, 
							Evaluate(() => ToolboxService.SelectDisk(215))));
					}
				}
				finally
				{
					if (flag)
					{
						ViewSite.SelectDisk(lockObject);
					}
				}
			}
			// Every call looks up a static public method by name on the instance's type and passes
			// the instance and the arguments.
			return StreamList.SelectDisk(
				AddinResolver.SelectDisk(PluginSite.SelectDisk(ResourceContext.instance), methodName, BindingFlags.Static | BindingFlags.Public),
				ResourceContext.instance, args);
		}
		private static string Evaluate(Func<string> value)
		{
			return AssemblyProvider.SelectDisk(value);
		}

		/// <summary>
		/// Each wrapper casts the result to int, so a method that returns something else throws
		/// InvalidCastException.
		/// </summary>
		public static int DoInitialize(string product, string ver, string storage) =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(222)), new object[] { product, ver, storage });
		public static int DoPhdl_SAC(int arg) =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(247)), new object[] { arg });
		public static int DoPhdl_StaCS() =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(268)), null);
		public static int DoPhdl_StoCS() =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(293)), null);
		public static int DoPhdl_SDOTF() =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(318)), null);
		public static int DoPhdl_SDOTFA() =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(343)), null);
		/// <summary>
		/// The overwrite flag is passed through unchanged to the loaded library.
		/// </summary>
		public static int DoPhdl_RAIW(string msg, bool overwrite) =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(370)), new object[] { msg, overwrite });
		public static int DoPhdl_RVLIW(string msg, bool overwrite) =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(393)), new object[] { msg, overwrite });
		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite) =>
			(int)Invoke(Evaluate(() => ToolboxService.SelectDisk(418)), new object[] { msg, name, overwrite });
	}
}
