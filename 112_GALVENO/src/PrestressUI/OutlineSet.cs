/*
 * Reads and writes numbered true/false entries in a dictionary that is reached by reflection. axn
 * obtains an Assembly, resolves a type and a member with names produced by TemplateInvoker, and
 * returns an object that callers treat as IDictionary<int, object>. Each key is a base from an
 * OffsetCache method plus an offset, and both come through Func<int> fields bound to
 * OffsetCache.Instance on first use. The parameterless ReplaceConfig passes only when ten fixed
 * offsets all read true. ReplaceConfig(int) tests one offset, and ReplaceConfig(int, object)
 * writes a value under one offset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using PrideZa.Diagnostics;

namespace GALVENO.PrestressUI
{
	internal static partial class OutlineSet
	{
		[Serializable]
		internal sealed partial class OffsetCache
		{
			/// <summary>
			/// Each delegate field stays null until a caller assigns it with ??= to a method bound
			/// to Instance; after that the same delegate is reused.
			/// </summary>
			public static Func<int> replaceConfigFunc;

			public static Func<int> cloneVectorFunc;

			public static Func<int> removeDatabaseFunc;

			public static Func<int> toggleControlFunc;

			public static Func<int> extractServerFunc;

			public static Func<int> changeCommandFunc;

			public static Func<int> copyComponentFunc;

			public static Func<int> loadAssemblyFunc;

			public static Func<int> batchBuildPluginFunc;

			public static Func<int> processTemplateFunc;

			public static Func<int> registerDockingPaneFunc;

			public static Func<int> closeToolboxFunc;

			public static Func<int> findDriveFunc;

			/// <summary>
			/// These byte sources are handed to TemplateInvoker.ReplaceConfig to produce the
			/// assembly, type and member names used by axn; they are bound to Instance's axq, axr,
			/// axs and axt on first use.
			/// </summary>
			public static Func<byte[]> assemblyNameSource;

			public static Func<byte[]> typeNameSource;

			public static Func<byte[]> memberNameSource;

			public static Func<byte[]> valueMemberSource;

			/// <summary>
			/// Shared instance that every cached delegate in this class is bound to.
			/// </summary>
			public static readonly OffsetCache Instance = ViewHelper.CloneVector();

			public OffsetCache()
			{
			}

			/// <summary>
			/// The ten methods from here through ProcessTemplate give the offsets that the
			/// parameterless OutlineSet.ReplaceConfig checks in order. FindDrive returns 1000, so
			/// if the delegate results pass through unchanged, this 8 means key 1008.
			/// </summary>
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int ReplaceConfig()
			{
				return 8;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int CloneVector()
			{
				return 16;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int RemoveDatabase()
			{
				return 19;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int ToggleControl()
			{
				return 33;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int ExtractServer()
			{
				return 37;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int ChangeCommand()
			{
				return 41;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int CopyComponent()
			{
				return 46;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int LoadAssembly()
			{
				return 48;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int BatchBuildPlugin()
			{
				return 51;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int ProcessTemplate()
			{
				return 53;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int RegisterDockingPane()
			{
				// RegisterDockingPane, CloseToolbox and FindDrive return the same base, so the
				// write path and the read path address the same key for the same offset; changing
				// one alone would split them.
				return 1000;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int CloseToolbox()
			{
				return 1000;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int FindDrive()
			{
				return 1000;
			}
		}

		/// <summary>
		/// Holds a TemplateInvoker so that its ReplaceConfig can be passed as a parameterless
		/// Func&lt;string&gt; yielding the assembly name from assemblyNameSource with arguments 8
		/// and '\0'.
		/// </summary>
		private sealed class VectorSet
		{
			public TemplateInvoker enc;

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal string ReplaceConfig()
			{
				TemplateInvoker templateInvoker = enc;
				Func<byte[]> func = OffsetCache.assemblyNameSource;
				if (func == null)
				{
					func = (OffsetCache.assemblyNameSource = OffsetCache.Instance.axq);
				}
				return templateInvoker.ReplaceConfig(func, 8, '\0');
			}
		}

		/// <summary>
		/// Created once at type initialization from WindowFactory.CloneVector(95) and default
		/// LoggerCreationOptions.
		/// </summary>
		private static IIdeaLogger pathMap = ConfigSerializer.CloneVector(WindowFactory.CloneVector(95), default(LoggerCreationOptions));

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static bool ReplaceConfig()
		{
			// The dictionary is fetched once and reused for all ten checks; if axn returns null,
			// nothing is checked and the result is false.
			object obj = axn();
			if (obj == null)
			{
				return false;
			}
			IDictionary<int, object> cache = obj as IDictionary<int, object>;
			// Checking stops at the first offset whose entry is missing or false, so later keys
			// are not read.
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.replaceConfigFunc ?? (OffsetCache.replaceConfigFunc = OffsetCache.Instance.ReplaceConfig))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.cloneVectorFunc ?? (OffsetCache.cloneVectorFunc = OffsetCache.Instance.CloneVector))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.removeDatabaseFunc ?? (OffsetCache.removeDatabaseFunc = OffsetCache.Instance.RemoveDatabase))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.toggleControlFunc ?? (OffsetCache.toggleControlFunc = OffsetCache.Instance.ToggleControl))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.extractServerFunc ?? (OffsetCache.extractServerFunc = OffsetCache.Instance.ExtractServer))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.changeCommandFunc ?? (OffsetCache.changeCommandFunc = OffsetCache.Instance.ChangeCommand))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.copyComponentFunc ?? (OffsetCache.copyComponentFunc = OffsetCache.Instance.CopyComponent))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.loadAssemblyFunc ?? (OffsetCache.loadAssemblyFunc = OffsetCache.Instance.LoadAssembly))))
			{
				return false;
			}
			if (!ReplaceConfig(cache, ReplaceConfig(OffsetCache.batchBuildPluginFunc ?? (OffsetCache.batchBuildPluginFunc = OffsetCache.Instance.BatchBuildPlugin))))
			{
				return false;
			}
			return ReplaceConfig(cache, ReplaceConfig(OffsetCache.processTemplateFunc ?? (OffsetCache.processTemplateFunc = OffsetCache.Instance.ProcessTemplate)));
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static bool ReplaceConfig(int pathMap)
		{
			object obj = axn();
			if (obj == null)
			{
				return false;
			}
			// If axn returns an object that is not an IDictionary<int, object>, the as cast yields
			// null, and that null is what the lookup receives.
			return ReplaceConfig(obj as IDictionary<int, object>, pathMap);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static void ReplaceConfig(int pathMap, object addressList)
		{
			IDictionary<int, object> cache = axn() as IDictionary<int, object>;
			// Both calls use the key base plus pathMap: LineLoader.CloneVector receives the key
			// alone first, then TreeNodeAttribute.CloneVector receives the key with addressList.
			LineLoader.CloneVector(cache, ReplaceConfig(OffsetCache.registerDockingPaneFunc ?? (OffsetCache.registerDockingPaneFunc = OffsetCache.Instance.RegisterDockingPane)) + pathMap);
			TreeNodeAttribute.CloneVector(cache, ReplaceConfig(OffsetCache.closeToolboxFunc ?? (OffsetCache.closeToolboxFunc = OffsetCache.Instance.CloseToolbox)) + pathMap, addressList);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static bool ReplaceConfig(IDictionary<int, object> pathMap, int addressList)
		{
			object when = null;
			// The key read is FindDrive's base plus addressList; for addressList 8 and a base of
			// 1000, that is key 1008.
			TemplateStack.CloneVector(pathMap, ReplaceConfig(OffsetCache.findDriveFunc ?? (OffsetCache.findDriveFunc = OffsetCache.Instance.FindDrive)) + addressList, ref when);
			// A missing entry and false both count as failure; an entry holding a non-bool value
			// throws on the unboxing cast.
			if (when == null || !(bool)when)
			{
				return false;
			}
			return true;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static object axn()
		{
			VectorSet vectorCollection = new VectorSet();
			vectorCollection.enc = new TemplateInvoker();
			// The assembly comes from a location built from WindowScope.CloneVector() and the name
			// produced by VectorSet.ReplaceConfig.
			Assembly assembly = ReferenceDesigner.CloneVector(PageSite.CloneVector(DockingPaneResolver.CloneVector(DeploymentSite.CloneVector(PageSite.CloneVector(ResourceOptions.CloneVector(DockingPaneTree.CloneVector(PaneTree.CloneVector(WindowScope.CloneVector()))), SolutionAttribute.CloneVector(DockingPaneTree.CloneVector(PaneTree.CloneVector(WindowScope.CloneVector())))))), ReplaceConfig(vectorCollection.ReplaceConfig)));
			// A type name (typeNameSource, 12) and a member name (memberNameSource, 31) select
			// what is called with two null arguments; the object obtained is then used with a
			// third name from valueMemberSource to produce the return value.
			object obj = ReferenceSite.CloneVector(ImageFactory.CloneVector(LineFactory.CloneVector(assembly, vectorCollection.enc.ReplaceConfig(OffsetCache.typeNameSource ?? (OffsetCache.typeNameSource = OffsetCache.Instance.axr), 12, '\0'), true, true), vectorCollection.enc.ReplaceConfig(OffsetCache.memberNameSource ?? (OffsetCache.memberNameSource = OffsetCache.Instance.axs), 31, '\0')), null, null);
			return DiskEditor.CloneVector(ImageFactory.CloneVector(DeviceCollection.CloneVector(obj), vectorCollection.enc.ReplaceConfig(OffsetCache.valueMemberSource ?? (OffsetCache.valueMemberSource = OffsetCache.Instance.axt), 31, '\0')), obj);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static string ReplaceConfig(Func<string> pathMap)
		{
			return ResourceScope.CloneVector(pathMap);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int ReplaceConfig(Func<int> pathMap)
		{
			// Passes the cached delegate to PageOptions.CloneVector and returns its int, which
			// callers add to an offset.
			return PageOptions.CloneVector(pathMap);
		}
	}
}
