/*
 * Loads a type from an assembly on first use and calls its public static methods by name through
 * reflection. InvokeStatic builds the assembly path from a base directory plus name parts,
 * choosing one of two parts by a runtime condition. It keeps the resulting type in a static field,
 * guarded by double-checked locking. The public wrappers only resolve a method name, pack their
 * arguments and unbox the int result.
 */
using System;
using System.Diagnostics;
using System.Reflection;


namespace PrideZa.SMember
{
	internal static class MethodTree
	{
		/// <summary>
		/// Stays null until the first InvokeStatic call loads it, and every later call reuses it.
		/// </summary>
		private static object loadedType;

		private static readonly object syncRoot = ReferenceList.UpdateDirectory();

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static object InvokeStatic(string methodName, object[] args)
		{
			// The check runs once outside the lock, so later calls skip locking, and again inside
			// it, so only one thread performs the load.
			if (MethodTree.loadedType == null)
			{
				object syncObject = MethodTree.syncRoot;
				bool flag = false;
				try
				{
					// The enter call sets flag through its ref argument. The finally block
					// releases only when flag is true, so a failure before entry never releases a
					// lock that was not taken.
					PartitionContext.UpdateDirectory(syncObject, ref flag);
					if (MethodTree.loadedType == null)
					{
						UriBuilder uriBuilder = DeviceCollection.UpdateDirectory(IconToken.UpdateDirectory(SolutionScope.UpdateDirectory()));
						string basePath = ActivatorProvider.UpdateDirectory(NodeEditor.UpdateDirectory(ControlSerializer.UpdateDirectory(AssemblyTable.UpdateDirectory(uriBuilder), BookmarkAttribute.UpdateDirectory(uriBuilder))));
						string text = MethodTree.ResolveString(() => Page.UpdateDirectory(53972));
						string text2 = MethodTree.ResolveString(() => Page.UpdateDirectory(53987));
						string text3 = MethodTree.ResolveString(() => Page.UpdateDirectory(53994));
						Assembly assembly;
						// The condition chooses text3 or text as the final path part. The base
						// path, the name resolved from 54017 and text2 are the same in both
						// branches.
						if (NodeDesigner.UpdateDirectory())
						{
							assembly = PackageHelper.UpdateDirectory(AssistantSettings.UpdateDirectory(basePath, MethodTree.ResolveString(() => Page.UpdateDirectory(54017)), text2, text3));
						}
						else
						{
							assembly = PackageHelper.UpdateDirectory(AssistantSettings.UpdateDirectory(basePath, MethodTree.ResolveString(() => Page.UpdateDirectory(54017)), text2, text));
						}
						// The type name is assembled from three parts, and text2 is reused here as
						// it was in the path.
						MethodTree.loadedType = ComponentScope.UpdateDirectory(assembly, DialogQueue.UpdateDirectory(MethodTree.ResolveString(() => Page.UpdateDirectory(54032)), text2, MethodTree.ResolveString(() => Page.UpdateDirectory(54045))));
					}
				}
				finally
				{
					if (flag)
					{
						SelectionQueue.UpdateDirectory(syncObject);
					}
				}
			}
			// The public static method is looked up by name on the stored type and invoked with
			// args. Parameterless wrappers pass null for args.
			return ConfigConverter.UpdateDirectory(AspectSerializer.UpdateDirectory(DeploymentDesigner.UpdateDirectory(MethodTree.loadedType), methodName, BindingFlags.Static | BindingFlags.Public), MethodTree.loadedType, args);
		}

		/// <summary>
		/// Each wrapper forwards its parameters in order and unboxes the result as int, so a target
		/// that returns another type throws InvalidCastException.
		/// </summary>
		public static int DoInitialize(string product, string ver, string storage)
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54052)), new object[] { product, ver, storage });
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54077)), new object[] { arg });
		}

		public static int DoPhdl_StaCS()
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54098)), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54123)), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54148)), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54173)), null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54200)), new object[] { msg, overwrite });
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54223)), new object[] { msg, overwrite });
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)MethodTree.InvokeStatic(MethodTree.ResolveString(() => Page.UpdateDirectory(54248)), new object[] { msg, name, overwrite });
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static string ResolveString(Func<string> factory)
		{
			return GroupLayout.UpdateDirectory(factory);
		}
	}
}
