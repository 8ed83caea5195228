using System;
using System.Reflection;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Forwards calls to a separately loaded component, chosen by process bitness, and looks up
	/// each target method by name.
	/// </summary>
	internal static class ControlStream
	{
		/// <summary>
		/// Loads the component once, then calls the public static method named by the first
		/// argument with the given argument array.
		/// </summary>
		private static object DeployForm(string uriHandle, object[] uriID)
		{
			// The first check skips taking the lock once the component has been resolved.
			if (ControlStream.uriHandle == null)
			{
				object obj = ControlStream.uriID;
				// This is set only when the lock is actually taken, so the finally block releases
				// only a lock that is held.
				bool flag = false;
				try
				{
					ToolboxSettings.SelectOptions(obj, ref flag);
					// This is checked again under the lock, so that two threads racing past the
					// outer check load the component only once.
					if (ControlStream.uriHandle == null)
					{
						UriBuilder urlHandle = BuilderInvoker.SelectOptions(PathSettings.SelectOptions(PageScope.SelectOptions()));
						string path = ResourceList.SelectOptions(AddinSettings.SelectOptions(DockingPaneOptions.SelectOptions(AssistantSerializer.SelectOptions(urlHandle), TreeNode.SelectOptions(urlHandle))));
						string name = ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(304));
						string name2 = ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(319));
						string name3 = ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(326));
						Assembly uriDefault;
						// Selects between two file names by the result of this check. Both
						// branches share the same directory and prefix, and only the last name
						// part differs.
						if (WindowStream.SelectOptions())
						{
							uriDefault = ContextInfo.SelectOptions(LineProvider.SelectOptions(path, ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(349)), name2, name3));
						}
						else
						{
							uriDefault = ContextInfo.SelectOptions(LineProvider.SelectOptions(path, ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(349)), name2, name));
						}
						// The cached value is assigned only after a load succeeds. If any step
						// throws, it stays null and the next call tries again.
						ControlStream.uriHandle = AspectSerializer.SelectOptions(uriDefault, MenuItemCollection.SelectOptions(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(364)), name2, ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(377))));
					}
				}
				finally
				{
					if (flag)
					{
						ConditionInfo.SelectOptions(obj);
					}
				}
			}
			// Only public static members are searched. If no method matches the name, the lookup
			// result is passed on as is.
			return ReferenceEventArgs.SelectOptions(AssemblyTree.SelectOptions(PaneStream.SelectOptions(ControlStream.uriHandle), uriHandle, BindingFlags.Static | BindingFlags.Public), ControlStream.uriHandle, uriID);
		}

		/// <summary>
		/// Initialisation entry point. The return value is the component's integer result, unboxed,
		/// so the target method must return int.
		/// </summary>
		public static int DoInitialize(string product, string ver, string storage)
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(384)), new object[]
			{
				product,
				ver,
				storage
			});
		}

		/// <summary>
		/// Passes one int argument. The target method's signature must accept exactly this argument
		/// array.
		/// </summary>
		public static int DoPhdl_SAC(int arg)
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(409)), new object[]
			{
				arg
			});
		}

		/// <summary>
		/// A null argument array is passed for parameterless targets.
		/// </summary>
		public static int DoPhdl_StaCS()
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(430)), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(455)), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(480)), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(505)), null);
		}

		/// <summary>
		/// Argument order must match the target method's parameter order: message, then overwrite.
		/// </summary>
		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(532)), new object[]
			{
				msg,
				overwrite
			});
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(555)), new object[]
			{
				msg,
				overwrite
			});
		}

		/// <summary>
		/// Argument order is message, name, overwrite.
		/// </summary>
		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)ControlStream.DeployForm(ControlStream.RemoveOutline(() => DomainResolver.SelectOptions(580)), new object[]
			{
				msg,
				name,
				overwrite
			});
		}

		/// <summary>
		/// Resolves a name string through a delegate, so each call site supplies its own lookup.
		/// </summary>
		private static string RemoveOutline(Func<string> uriHandle)
		{
			return PcitureQueue.SelectOptions(uriHandle);
		}

		/// <summary>
		/// Stays null until the first successful load. Every entry point shares this value.
		/// </summary>
		private static object uriHandle;

		/// <summary>
		/// Lock object for the one-time load. It is readonly, so every thread locks the same
		/// instance.
		/// </summary>
		private static readonly object uriID = BookmarkProvider.SelectOptions();
	}
}
