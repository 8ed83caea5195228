/*
 * Checks a provider file against an X509 certificate it yields, and on any failure logs the error
 * and reports a checksum of that file to a type found by reflection. SearchDevice locates the file
 * and reads its certificate. It compares a value taken from the certificate, ignoring case, with
 * an expected string, then accepts a status of zero or UntrustedRoot. Message and member names
 * come from XmlFileService.ExitQueue with keys on the shared ae.qx instance. CheckContext carries
 * that service into the delegates used to match types and look up members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using PrideZa.Diagnostics;

namespace PlugIn.ConcreteService {
	static partial class GroupSettings {
		/// <summary>
		/// Created when the type is initialised, using a name from the DialogAttribute string table
		/// at offset 4.
		/// </summary>
		static IIdeaLogger logger=DomainStream.SearchDevice(DialogAttribute.SearchDevice(4), LoggerCreationOptions.NoLogger);
		[DebuggerStepThrough, DebuggerNonUserCode]
		internal static void SearchDevice() {
			CheckContext context=new CheckContext();
			context.enc=new XmlFileService();
			string providerPath=null;
			string certificateName=null;


			// Look for the provider protect
			try {
				
				
				// Every exception in this block, including the ones thrown below, ends in the
				// catch that logs the failure and reports the checksum.
				providerPath=GroupService.SearchDevice(XmlFileFactory.SearchDevice(Partition.SearchDevice(RegistryInfo.SearchDevice())), context.enc.ExitQueue(ae.qx.ExitQueue, (byte)157, '\0'));
				X509Certificate certificate=ControlInvoker.SearchDevice(providerPath);
				try {
					if(certificate==null) {
 throw MemoryScope.SearchDevice(context.enc.ExitQueue(ae.qx.SearchDevice, (byte)145, '\0'));
}
					certificateName=StreamSerializer.SearchDevice(certificate, true);
					if(!PartitionContext.SearchDevice(PageService.SearchDevice(certificate), context.enc.ExitQueue(ae.qx.RebuildRegistry, (byte)211, '\0'), StringComparison.InvariantCultureIgnoreCase))
						throw ControlScope.SearchDevice(context.enc.ExitQueue(ae.qx.ReduceMenuItem, (byte)177, '\0'));
				}
				finally {
					if(certificate!=null) {
						SymbolTree.SearchDevice(certificate);
					}
				}
				FormSite status=ToolboxDesigner.ReduceMenuItem(providerPath);
				// Zero and UntrustedRoot count as acceptable; any other status is raised with both
				// its number and its name.
				if((uint)status!= 0&&status!=FormSite.UntrustedRoot) {
					throw MemoryScope.SearchDevice(NodeSite.SearchDevice(context.enc.ExitQueue(ae.qx.ExitNetwork, (byte)213, '\0'), (object)(int)status, status.ToString()));
				}

			}
			catch(Exception ex) {
				// providerPath may still be null if locating the file failed, and RebuildRegistry
				// then returns -1 as the checksum.
				int checksum=RebuildRegistry(providerPath);
				BuilderAttribute.SearchDevice(logger, context.enc.ExitQueue(ae.qx.CloseMenu, (byte)213, '\0'), new object[]{NetworkSettings.SearchDevice(ex), checksum, AssistantConverter.SearchDevice(certificateName)?string.Empty:certificateName});
				try {
					UriBuilder location=MemoryLayout.SearchDevice(Partition.SearchDevice(RegistryInfo.SearchDevice()));
					// Candidate types are filtered by context.IsTargetType, and only the first
					// match is used.
					IEnumerable<Type> types=ProjectResolver.SearchDevice(SolutionScope.SearchDevice(StubSettings.SearchDevice(XmlFileFactory.SearchDevice(ImageConverter.SearchDevice(NetworkProvider.SearchDevice(PaneEditor.SearchDevice(location), FormConverter.SearchDevice(location)))), DialogAttribute.SearchDevice(1), context.enc.ExitQueue(ae.qx.ChangeMenuItem, (byte)0, '\0'))))
						.Where(new Func<Type, bool>(context.IsTargetType));
					if(types.Any()) {
						// An instance is built through the member named by GetCreatorName, and a
						// dictionary is read through the member named by GetValuesName. The
						// checksum is then passed along with the value from the 876 delegate.
						object instance=StoreStack.SearchDevice(ToolbarSettings.SearchDevice(types.First(), InvokeStringFunc(context.GetCreatorName)), null, null);
						IDictionary<int, object> values=ToolboxCollection.SearchDevice(ToolbarSettings.SearchDevice(OptionsStack.SearchDevice(instance), InvokeStringFunc(context.GetValuesName)), instance) as IDictionary<int, object>;
						ActivatorHelper.SearchDevice(values, InvokeIntFunc(() => 876), checksum);
					}
				}
				catch(Exception innerEx) {
					// A failure while reporting is logged here and is not rethrown.
					BuilderEditor.SearchDevice(logger, context.enc.ExitQueue(ae.qx.ConnectAspect, (byte)217, '\0'), innerEx, null);
				}
			}
		}
		#region kodovani XML souboru
		[DebuggerNonUserCode, DebuggerStepThrough]
		internal static int RebuildRegistry(string ptrPathToProtectFile) {
			XmlFileService stringService=new XmlFileService();
			try {
				if(!AssistantConverter.SearchDevice(ptrPathToProtectFile)) {
					// FileShare.ReadWrite allows the file to be opened even while another process
					// has it open for writing.
					using(FileStream stream=StoreOptions.SearchDevice(ptrPathToProtectFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
 return QueueAttribute.SearchDevice(ContextStream.SearchDevice(new FunctionHelper(), stream), 0);
}
				}
			}
			catch(Exception ex) {
				BuilderEditor.SearchDevice(GroupSettings.logger, stringService.ExitQueue(ae.qx.ReplaceFunction, (byte)217, '\0'), ex, null);
			}
			return (-1);
		}

		#region Delegate wrappers
		[DebuggerStepThrough, DebuggerNonUserCode]
		private static int InvokeIntFunc(Func<int> func) {
			return DirectoryAttribute.SearchDevice(func);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private static string InvokeStringFunc(Func<string> func) {
			return BitmapCollection.SearchDevice(func);
		}

		[Serializable]
		internal sealed partial class ae
		{
			/// <summary>
			/// One shared instance supplies the string keys used throughout this class.
			/// </summary>
			public static readonly ae qx=XmlFileQueue.SearchDevice();
		}

		private sealed class CheckContext
		{
			public XmlFileService enc;

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal bool IsTargetType(Type type)
			{
				// Matches when the type's name, passed through a helper, equals a name built from
				// a stored string by three character-pair helper calls.
				string typeName=ContextQueue.SearchDevice(DatabaseSettings.SearchDevice(type));
				return MethodResolver.SearchDevice(typeName, ContextQueue.SearchDevice(BitmapType.SearchDevice(BitmapType.SearchDevice(BitmapType.SearchDevice(enc.ExitQueue(ae.qx.JoinDatabase, (byte)3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string GetCreatorName()
			{
				return enc.ExitQueue(ae.qx.EnableSymbol, (byte)1, '\0');
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string GetValuesName()
			{
				return enc.ExitQueue(ae.qx.IncreaseMenuItem, (byte)1, '\0');
			}
		}
		#endregion
		#endregion
	} // GroupSettings
} // PlugIn.ConcreteService
