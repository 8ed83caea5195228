/*
 * Forwards a set of public static calls to members of a target that is loaded on first use. The
 * first call builds the target under a guard. It derives a directory from WindowScope and chooses
 * between two sets of name parts, depending on PackageHelper.CloneVector(). It then obtains an
 * assembly from these and stores the resolved object in pathMap. Each Do method fetches a member
 * name through a cached NameCache delegate, looks up a public static member of that name, invokes
 * it with boxed arguments and unboxes the result as int.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace GALVENO.PrestressUI
{
	internal static class SelectionType
	{
		[Serializable]
		internal sealed class NameCache
		{
			/// <summary>
			/// Each field is bound to a NameCache.Instance method on first use and then reused;
			/// each method returns WindowFactory.CloneVector for its own number.
			/// </summary>
			public static Func<string> replaceConfigFunc;

			public static Func<string> cloneVectorFunc;

			public static Func<string> removeDatabaseFunc;

			public static Func<string> toggleControlFunc;

			public static Func<string> extractServerFunc;

			public static Func<string> changeCommandFunc;

			public static Func<string> copyComponentFunc;

			public static Func<string> loadAssemblyFunc;

			public static Func<string> batchBuildPluginFunc;

			public static Func<string> processTemplateFunc;

			public static Func<string> registerDockingPaneFunc;

			public static Func<string> closeToolboxFunc;

			public static Func<string> findDriveFunc;

			public static Func<string> formatProcessFunc;

			public static Func<string> loadStoreFunc;

			public static Func<string> viewMemoryFunc;

			public static readonly NameCache Instance = OutlineResolver.CloneVector();

			public NameCache()
			{
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string ReplaceConfig()
			{
				return WindowFactory.CloneVector(245);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string CloneVector()
			{
				return WindowFactory.CloneVector(260);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string RemoveDatabase()
			{
				return WindowFactory.CloneVector(267);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string ToggleControl()
			{
				return WindowFactory.CloneVector(290);
			}

			/// <summary>
			/// This returns the same value as ToggleControl, so the branch in ReplaceConfig differs
			/// only in its last part, alternatePart or defaultPart.
			/// </summary>
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string ExtractServer()
			{
				return WindowFactory.CloneVector(290);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string ChangeCommand()
			{
				return WindowFactory.CloneVector(305);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string CopyComponent()
			{
				return WindowFactory.CloneVector(318);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string LoadAssembly()
			{
				return WindowFactory.CloneVector(325);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string BatchBuildPlugin()
			{
				return WindowFactory.CloneVector(350);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string ProcessTemplate()
			{
				return WindowFactory.CloneVector(371);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string RegisterDockingPane()
			{
				return WindowFactory.CloneVector(396);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string CloseToolbox()
			{
				return WindowFactory.CloneVector(421);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FindDrive()
			{
				return WindowFactory.CloneVector(446);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FormatProcess()
			{
				return WindowFactory.CloneVector(473);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string LoadStore()
			{
				return WindowFactory.CloneVector(496);
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string ViewMemory()
			{
				return WindowFactory.CloneVector(521);
			}
		}

		/// <summary>
		/// Loaded target; it stays null until the first successful load and is read by every call.
		/// </summary>
		private static object pathMap;

		/// <summary>
		/// Guard object passed to the acquire and release calls that surround the load.
		/// </summary>
		private static readonly object addressList = MethodContext.CloneVector();

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static object ReplaceConfig(string pathMap, object[] addressList)
		{
			// pathMap is checked once without the guard and again inside it, so once the target is
			// loaded, later calls skip the guard entirely.
			if (SelectionType.pathMap == null)
			{
				object obj = SelectionType.addressList;
				bool flag = false;
				try
				{
					// flag records whether the acquire took effect, and the finally releases only
					// in that case.
					DiskCollection.CloneVector(obj, ref flag);
					if (SelectionType.pathMap == null)
					{
						UriBuilder uriBuilder = DockingPaneTree.CloneVector(PaneTree.CloneVector(WindowScope.CloneVector()));
						string directory = DockingPaneResolver.CloneVector(DeploymentSite.CloneVector(PageSite.CloneVector(ResourceOptions.CloneVector(uriBuilder), SolutionAttribute.CloneVector(uriBuilder))));
						// sharedPart is used both in the assembly path and in the lookup at the
						// end; defaultPart and alternatePart are the two candidates for the last
						// path part.
						string defaultPart = ReplaceConfig(NameCache.replaceConfigFunc ?? (NameCache.replaceConfigFunc = NameCache.Instance.ReplaceConfig));
						string sharedPart = ReplaceConfig(NameCache.cloneVectorFunc ?? (NameCache.cloneVectorFunc = NameCache.Instance.CloneVector));
						string alternatePart = ReplaceConfig(NameCache.removeDatabaseFunc ?? (NameCache.removeDatabaseFunc = NameCache.Instance.RemoveDatabase));
						Assembly assembly;
						if (PackageHelper.CloneVector())
						{
							assembly = ReferenceDesigner.CloneVector(SelectionQueue.CloneVector(directory, ReplaceConfig(NameCache.toggleControlFunc ?? (NameCache.toggleControlFunc = NameCache.Instance.ToggleControl)), sharedPart, alternatePart));
						}
						else
						{
							assembly = ReferenceDesigner.CloneVector(SelectionQueue.CloneVector(directory, ReplaceConfig(NameCache.extractServerFunc ?? (NameCache.extractServerFunc = NameCache.Instance.ExtractServer)), sharedPart, defaultPart));
						}
						// pathMap is assigned only after every step succeeds, so an exception
						// leaves it null and the next call tries the load again.
						SelectionType.pathMap = NodeQueue.CloneVector(assembly, OptionsToken.CloneVector(ReplaceConfig(NameCache.changeCommandFunc ?? (NameCache.changeCommandFunc = NameCache.Instance.ChangeCommand)), sharedPart, ReplaceConfig(NameCache.copyComponentFunc ?? (NameCache.copyComponentFunc = NameCache.Instance.CopyComponent))));
					}
				}
				finally
				{
					if (flag)
					{
						MenuItemResolver.CloneVector(obj);
					}
				}
			}
			// The parameter pathMap is the member name and shadows the field, which is written as
			// SelectionType.pathMap; the Do methods pass null for addressList when the member
			// takes no arguments.
			return DriveScope.CloneVector(ComponentTree.CloneVector(DeviceCollection.CloneVector(SelectionType.pathMap), pathMap, BindingFlags.Static | BindingFlags.Public), SelectionType.pathMap, addressList);
		}

		public static int DoInitialize(string product, string ver, string storage)
		{
			// Arguments are boxed in declaration order; the result is unboxed as int, so a null or
			// non-int return from the loaded member throws.
			return (int)ReplaceConfig(ReplaceConfig(NameCache.loadAssemblyFunc ?? (NameCache.loadAssemblyFunc = NameCache.Instance.LoadAssembly)), new object[3] { product, ver, storage });
		}

		public static int DoPhdl_SAC(int arg)
		{
			// arg is boxed into a one-element array.
			return (int)ReplaceConfig(ReplaceConfig(NameCache.batchBuildPluginFunc ?? (NameCache.batchBuildPluginFunc = NameCache.Instance.BatchBuildPlugin)), new object[1] { arg });
		}

		public static int DoPhdl_StaCS()
		{
			return (int)ReplaceConfig(ReplaceConfig(NameCache.processTemplateFunc ?? (NameCache.processTemplateFunc = NameCache.Instance.ProcessTemplate)), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)ReplaceConfig(ReplaceConfig(NameCache.registerDockingPaneFunc ?? (NameCache.registerDockingPaneFunc = NameCache.Instance.RegisterDockingPane)), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)ReplaceConfig(ReplaceConfig(NameCache.closeToolboxFunc ?? (NameCache.closeToolboxFunc = NameCache.Instance.CloseToolbox)), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)ReplaceConfig(ReplaceConfig(NameCache.findDriveFunc ?? (NameCache.findDriveFunc = NameCache.Instance.FindDrive)), null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)ReplaceConfig(ReplaceConfig(NameCache.formatProcessFunc ?? (NameCache.formatProcessFunc = NameCache.Instance.FormatProcess)), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)ReplaceConfig(ReplaceConfig(NameCache.loadStoreFunc ?? (NameCache.loadStoreFunc = NameCache.Instance.LoadStore)), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			// Three arguments are passed in the order msg, name, overwrite, which must match the
			// loaded member's parameters.
			return (int)ReplaceConfig(ReplaceConfig(NameCache.viewMemoryFunc ?? (NameCache.viewMemoryFunc = NameCache.Instance.ViewMemory)), new object[3] { msg, name, overwrite });
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static string ReplaceConfig(Func<string> pathMap)
		{
			// Hands the delegate to ResourceScope.CloneVector and returns the resulting string,
			// which callers use as a path part or member name.
			return ResourceScope.CloneVector(pathMap);
		}
	}
}
