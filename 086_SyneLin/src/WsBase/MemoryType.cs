using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SyneLin.WsBase
{
	internal static partial class MemoryType
	{
		/// <summary>
		/// Holds the single ToolbarSettings shared by the filter and member-name callbacks below.
		/// </summary>
		private sealed class LookupContext
		{
			public ToolbarSettings settings;

			/// <summary>
			/// A filter passed to Where. It compares a value derived from the type with a string
			/// after three character substitutions.
			/// </summary>
			internal bool IsMatchingType(Type type)
			{
				return ActivatorSerializer.CopyPath(AssistantSerializer.CopyPath(EmulatorConverter.CopyPath(type)), StubProvider.CopyPath(StubProvider.CopyPath(StubProvider.CopyPath(this.settings.ResolveView(MemoryType.k.se ?? (MemoryType.k.se = MemoryType.k.rz.TestServer), 3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm'));
			}

			internal string GetInstanceMemberName()
			{
				return this.settings.ResolveView(MemoryType.k.sf ?? (MemoryType.k.sf = MemoryType.k.rz.RegisterDockingPane), 1, '\0');
			}

			internal string GetValuesMemberName()
			{
				return this.settings.ResolveView(MemoryType.k.sg ?? (MemoryType.k.sg = MemoryType.k.rz.ClearImage), 1, '\0');
			}
		}

		[Serializable]
		internal sealed partial class k
		{
			public static Func<byte[]> sa;

			public static Func<int> sb;

			public static Func<byte[]> sd;

			public static Func<byte[]> se;

			public static Func<byte[]> sf;

			public static Func<byte[]> sg;

			public static readonly MemoryType.k rz = AssistantScope.CopyPath();

			internal int azl()
			{
				return -(int)(AspectSettings.CopyPath(94.0, 4.0) + AspectSettings.CopyPath(85.0, 3.0) * 2210.0 + AspectSettings.CopyPath(39.0, 5.0) * 4.0 - AspectSettings.CopyPath(304.0, 3.0) * 7.0 - AspectSettings.CopyPath(12.0, 6.0) * 19.0 + AspectSettings.CopyPath(282.0, 2.0) * 12.0 - 1514.0);
			}
		}

		/// <summary>
		/// Hashes a file into an int checksum. A missing file skips everything. The stream is
		/// released in finally, even when hashing throws.
		/// </summary>
		internal static void ResolveView()
		{
			LookupContext context = new LookupContext();
			context.settings = new ToolbarSettings();
			string folder = TextFileService.CopyPath(ActivatorSettings.CopyPath(ServerLoader.CopyPath()));
			string path = DomainList.CopyPath(folder, context.settings.ResolveView(MemoryType.k.sa ?? (MemoryType.k.sa = MemoryType.k.rz.ResolveView), 31, '\0'));
			AssemblyAttribute hasher = new AssemblyAttribute();
			int checksum = 0;
			if (OptionsSet.CopyPath(path))
			{
				FileStream fileStream = DriveService.CopyPath(path, FileMode.Open, FileAccess.Read, FileShare.Read);
				try
				{
					checksum = SolutionLayout.CopyPath(XmlFileStack.CopyPath(hasher, fileStream), 0);
					ConfigStream.CopyPath(fileStream);
				}
				finally
				{
					if (fileStream != null)
					{
						NodeManager.CopyPath(fileStream);
					}
				}
				// The lookup and dictionary update run only when TextFileDesigner returns 8 and
				// the checksum differs from the expected value.
				if (TextFileDesigner.CopyPath() == 8)
				{
					if (checksum != ResolveView(MemoryType.k.sb ?? (MemoryType.k.sb = MemoryType.k.rz.azl)))
					{
						UriBuilder uriBuilder = NodeSite.CopyPath(SelectionHelper.CopyPath(ServerLoader.CopyPath()));
						IEnumerable<Type> types = ClientService.CopyPath(PackageProvider.CopyPath(PluginDictionary.CopyPath(TextFileService.CopyPath(ToolbarTree.CopyPath(DomainList.CopyPath(ActivatorSet.CopyPath(uriBuilder), GroupToken.CopyPath(uriBuilder)))), ConnectionStream.CopyPath(1), context.settings.ResolveView(MemoryType.k.sd ?? (MemoryType.k.sd = MemoryType.k.rz.CopyPath), 0, '\0'))))
							.Where(context.IsMatchingType);
						// When no type matches, nothing is written.
						if (types.Any())
						{
							object instance = MemoryLayout.CopyPath(StubConverter.CopyPath(types.First(), ResolveView(new Func<string>(context.GetInstanceMemberName))), null, null);
							IDictionary<int, object> dictionary = NodeEventArgs.CopyPath(StubConverter.CopyPath(PaneResolver.TestServer(instance), ResolveView(new Func<string>(context.GetValuesMemberName))), instance) as IDictionary<int, object>;
							// Key 876 goes first to TreeNodeSettings and then to DatabaseOptions
							// with the checksum, in that order.
							TreeNodeSettings.CopyPath(dictionary, 876);
							DatabaseOptions.CopyPath(dictionary, 876, checksum);
						}
					}
				}
			}
		}

		private static int ResolveView(Func<int> provider)
		{
			return provider();
		}

		private static string ResolveView(Func<string> provider)
		{
			return provider();
		}
	}
}
