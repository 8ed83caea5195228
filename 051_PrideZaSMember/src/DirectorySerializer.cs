using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace PrideZa.SMember
{
	internal static partial class DirectorySerializer
	{
		/// <summary>
		/// A shared logger, created once, whose name comes from the string table.
		/// </summary>
		private static PrideZa.Diagnostics.IIdeaLogger rootCategory = BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(2884), (PrideZa.Diagnostics.LoggerCreationOptions)1);

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static void UpdateDirectory()
		{
			// Checks the installed certificate file. Any failure is logged and reported to the
			// host; nothing is rethrown to the caller.
			XmlFileInvoker state = new XmlFileInvoker();
			state.enc = new AspectCollection();
			string filePath = null;
			string certificateInfo = null;
			try
			{
				string mprlserviceaddress = ActivatorProvider.UpdateDirectory(ClientProvider.UpdateDirectory(SolutionScope.UpdateDirectory()));
				AspectCollection enc = state.enc;
				Func<byte[]> func;
				if ((func = Cache.fileName) == null)
				{
					func = (Cache.fileName = Cache.instance.UpdateDirectory);
				}
				// The certificate file is looked for relative to a location taken from the entry
				// assembly.
				filePath = NodeSerializer.UpdateDirectory(mprlserviceaddress, enc.UpdateDirectory(func, 157, '\0'));
				X509Certificate certificate = NetworkOptions.UpdateDirectory(filePath);
				try
				{
					if (certificate == null)
					{
						throw ConnectionScope.UpdateDirectory(state.enc.UpdateDirectory(Cache.certificateMissing ?? (Cache.certificateMissing = Cache.instance.ExitAddin), 145, '\0'));
					}
					certificateInfo = TextFileHelper.UpdateDirectory(certificate);
					// The subject is compared with the expected name, ignoring case.
					if (!DriveSettings.UpdateDirectory(OutlineToken.UpdateDirectory(certificate), state.enc.UpdateDirectory(Cache.expectedName ?? (Cache.expectedName = Cache.instance.DisconnectSolution), 211, '\0'), StringComparison.InvariantCultureIgnoreCase))
					{
						throw ConfigEditor.UpdateDirectory(state.enc.UpdateDirectory(Cache.nameMismatch ?? (Cache.nameMismatch = Cache.instance.ToggleNode), 177, '\0'));
					}
				}
				finally
				{
					// The certificate is released in every case, including when either check
					// throws.
					if (certificate != null)
					{
						PageAttribute.UpdateDirectory(certificate);
					}
				}
				ResourceProvider resourceProvider = ToolbarDesigner.UpdateDirectory(filePath);
				// A nonzero verification result counts as a failure, and its code is included in
				// the message.
				if (resourceProvider != 0)
				{
					throw ConnectionScope.UpdateDirectory(OptionsOptions.UpdateDirectory(state.enc.UpdateDirectory(Cache.verificationFailed ?? (Cache.verificationFailed = Cache.instance.ExitDomain), 213, '\0'), (int)resourceProvider));
				}
			}
			catch (Exception ex)
			{
				DatabaseStream.UpdateDirectory(DirectorySerializer.rootCategory, ControlSerializer.UpdateDirectory(state.enc.UpdateDirectory(Cache.errorFormat ?? (Cache.errorFormat = Cache.instance.OrderImage), 213, '\0'), CommandDesigner.UpdateDirectory(ex)), null);
				// Certificate details are logged only if they were read before the failure.
				if (!MethodEventArgs.UpdateDirectory(certificateInfo))
				{
					DatabaseStream.UpdateDirectory(DirectorySerializer.rootCategory, certificateInfo, null);
				}
				// Stays 0 when there is no path, and becomes -1 if reading the file throws; this
				// value is what gets reported to the host.
				int windowHandle = 0;
				try
				{
					if (!MethodEventArgs.UpdateDirectory(filePath))
					{
						using (FileStream xmlFileStream = FileSet.UpdateDirectory(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							windowHandle = SelectionTree.UpdateDirectory(TextFileInfo.UpdateDirectory(new ToolbarSerializer(), xmlFileStream), 0);
						}
					}
				}
				catch (Exception ex2)
				{
					ConfigDesigner.UpdateDirectory(DirectorySerializer.rootCategory, state.enc.UpdateDirectory(Cache.readFailed ?? (Cache.readFailed = Cache.instance.UnregisterSymbol), 217, '\0'), ex2, null);
					windowHandle = -1;
				}
				try
				{
					UriBuilder uriBuilder = DeviceCollection.UpdateDirectory(ClientProvider.UpdateDirectory(SolutionScope.UpdateDirectory()));
					// Searches a type list, found by reflection, for a type whose name matches the
					// decoded name.
					IEnumerable<Type> source = from type in (IEnumerable<Type>)WindowInvoker.UpdateDirectory(PackageHelper.UpdateDirectory(DialogQueue.UpdateDirectory(ActivatorProvider.UpdateDirectory(NodeEditor.UpdateDirectory(ControlSerializer.UpdateDirectory(AssemblyTable.UpdateDirectory(uriBuilder), BookmarkAttribute.UpdateDirectory(uriBuilder)))), Page.UpdateDirectory(2881), state.enc.UpdateDirectory(Cache.assemblyName ?? (Cache.assemblyName = Cache.instance.CleanAction), 0, '\0'))))
						where state.UpdateDirectory(type)
						select type;
					// If no type matches, no report is sent.
					if (source.Any())
					{
						object obj = AddinLayout.UpdateDirectory(SolutionTable.UpdateDirectory(source.First(), UpdateDirectory(new Func<string>(state.UpdateDirectory))), null, null);
						IDictionary<int, object> dictionary = ActionOptions.UpdateDirectory(SolutionTable.UpdateDirectory(DeploymentDesigner.UpdateDirectory(obj), UpdateDirectory(new Func<string>(state.ExitAddin))), obj) as IDictionary<int, object>;
						Func<int> func2;
						if ((func2 = Cache.resultKey) == null)
						{
							func2 = (Cache.resultKey = Cache.instance.GetResultKey);
						}
						// Stores the value under key 876 in the dictionary returned by the host.
						ReferenceAttribute.UpdateDirectory(dictionary, UpdateDirectory(func2), windowHandle);
					}
				}
				catch (Exception ex3)
				{
					ConfigDesigner.UpdateDirectory(DirectorySerializer.rootCategory, state.enc.UpdateDirectory(Cache.reportFailed ?? (Cache.reportFailed = Cache.instance.CopyAddin), 217, '\0'), ex3, null);
				}
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int UpdateDirectory(Func<int> rootCategory)
		{
			return PcitureLayout.UpdateDirectory(rootCategory);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static string UpdateDirectory(Func<string> rootCategory)
		{
			return GroupLayout.UpdateDirectory(rootCategory);
		}

		[Serializable]
		internal sealed partial class Cache
		{
			public static readonly Cache instance = ConnectionSetDirectorySerializer.UpdateDirectory();

			public static Func<byte[]> fileName;

			public static Func<byte[]> certificateMissing;

			public static Func<byte[]> expectedName;

			public static Func<byte[]> nameMismatch;

			public static Func<byte[]> verificationFailed;

			public static Func<byte[]> errorFormat;

			public static Func<byte[]> readFailed;

			public static Func<byte[]> assemblyName;

			public static Func<byte[]> typeName;

			public static Func<byte[]> creatorName;

			public static Func<byte[]> memberName;

			public static Func<int> resultKey;

			public static Func<byte[]> reportFailed;

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int GetResultKey()
			{
				// The dictionary key under which the failure value is reported.
				return 876;
			}
		}

		/// <summary>
		/// Closure state shared by the lambdas above; enc decodes the cached byte delegates into
		/// strings.
		/// </summary>
		private sealed class XmlFileInvoker
		{
			public AspectCollection enc;

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal bool UpdateDirectory(Type rootCategory)
			{
				string text = PathQueueDirectorySerializer.UpdateDirectory(AssistantDesignerDirectorySerializer.UpdateDirectory(rootCategory));
				AspectCollection enc = this.enc;
				Func<byte[]> func;
				if ((func = DirectorySerializer.Cache.typeName) == null)
				{
					func = (DirectorySerializer.Cache.typeName = DirectorySerializer.Cache.instance.UpdateEmulator);
				}
				// The decoded name has three character substitutions applied before the
				// comparison.
				return SelectionHelperDirectorySerializer.UpdateDirectory(text, PathQueueDirectorySerializer.UpdateDirectory(ContextQueueDirectorySerializer.UpdateDirectory(ContextQueueDirectorySerializer.UpdateDirectory(ContextQueueDirectorySerializer.UpdateDirectory(enc.UpdateDirectory(func, 3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string UpdateDirectory()
			{
				AspectCollection enc = this.enc;
				Func<byte[]> func;
				if ((func = DirectorySerializer.Cache.creatorName) == null)
				{
					func = (DirectorySerializer.Cache.creatorName = DirectorySerializer.Cache.instance.DisableMenuItem);
				}
				return enc.UpdateDirectory(func, 1, '\0');
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string ExitAddin()
			{
				AspectCollection enc = this.enc;
				Func<byte[]> func;
				if ((func = DirectorySerializer.Cache.memberName) == null)
				{
					func = (DirectorySerializer.Cache.memberName = DirectorySerializer.Cache.instance.OpenBookmark);
				}
				return enc.UpdateDirectory(func, 1, '\0');
			}
		}
	}
}
