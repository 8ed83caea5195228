/*
 * Forwards each public Do method to a static method of a type resolved at run time, passing the
 * method's arguments as an object array and casting the returned object to int. Each wrapper first
 * turns a numeric key into a method name through the single-argument CCall, then hands that name
 * to the two-argument CCall. The first call resolves the type under a lock and stores it in
 * componentType, and later calls reuse it.
 */
using System;

namespace SyneLin.WsBase {
	/// <summary>Tools for resolving components</summary>
	internal static class ComponentResolver {
		public static int DoInitialize(string product, string ver, string storage) {
			// The arguments go in the order product, ver, storage, which the resolved method's
			// parameters must follow.
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(375)), new object[]{product, ver, storage});
		}
		public static int DoPhdl_SAC(int arg) {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(400)), new object[]{arg});
		}
		public static int DoPhdl_StaCS() {
			// A null argument array is passed for methods that take no parameters.
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(421)), null);
		}
		public static int DoPhdl_StoCS() {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(446)), null);
		}
		
		#region DiscussionOrderType
		
		public static int DoPhdl_SDOTF() {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(471)), null);
		}
		public static int DoPhdl_SDOTFA() {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(496)), null);
		}
		
		#endregion
		
		#region RPLIW
		
		public static int DoPhdl_RAIW(string msg, bool overwrite) {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(523)), new object[]{msg, overwrite});
		}
		public static int DoPhdl_RVLIW(string msg, bool overwrite) {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(546)), new object[]{msg, overwrite});
		}
		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite) {
			return (int)CCall(CCall(() => NetworkContext.ClearConfig(571)), new object[]{msg, name, overwrite});
		}
		
		#endregion
		
		/// <summary>
		/// Stays null until the first call completes resolution and is never reset in this class,
		/// so a resolution that throws is retried on the next call.
		/// </summary>
		private static object componentType;
		private static readonly object syncRoot = VectorStack.ClearConfig();
		
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static object CCall(string methodName, object[] args) {
			// The unlocked test skips the lock once the type is stored, and the second test inside
			// the lock keeps two threads that both saw null from resolving it twice.
			if (componentType == null) {
				object lockObject = syncRoot;
				bool lockTaken = false;
				try {
					ActivatorSerializer.ClearConfig(lockObject, ref lockTaken);
					if (componentType == null) {
						System.UriBuilder location = DriveStack.ClearConfig(CommandEditor.ClearConfig(VectorEditor.ClearConfig()));
						// Every assembly path built below starts from this directory, which is
						// derived from the location.
						string directory = TextFileSettings.ClearConfig(IconInvoker.ClearConfig(OptionsType.ClearConfig(DriveEventArgs.ClearConfig(location), ReferenceList.ClearConfig(location))));
						string namePart1 = CCall(() => NetworkContext.ClearConfig(295));
						string namePart2 = CCall(() => NetworkContext.ClearConfig(310));
						string namePart3 = CCall(() => NetworkContext.ClearConfig(317));
						System.Reflection.Assembly assembly;
						// The condition picks the last name part of the path: namePart3 when true,
						// namePart1 otherwise, while the key 340 name and namePart2 are shared by
						// both branches.
						if (AspectType.ClearConfig()) {
							assembly = DirectoryHelper.ClearConfig(RegistryAttribute.ClearConfig(directory, CCall(() => NetworkContext.ClearConfig(340)), namePart2, namePart3));
						} else {
							assembly = DirectoryHelper.ClearConfig(RegistryAttribute.ClearConfig(directory, CCall(() => NetworkContext.ClearConfig(340)), namePart2, namePart1));
						}
						componentType = ImageEditor.ClearConfig(assembly, OptionsInfo.ClearConfig(CCall(() => NetworkContext.ClearConfig(355)), namePart2, CCall(() => NetworkContext.ClearConfig(368))));
					}
				} finally {
					// Releases only when lockTaken was set, so an exception before acquisition
					// never releases a lock this thread does not hold.
					if (lockTaken) {
						AssistantList.ClearConfig(lockObject);
					}
				}
			}
			// Searches for methodName among members matching Static | Public and passes
			// componentType and args on to the call.
			return TemplateFactory.ClearConfig(AddinOptions.ClearConfig(BuilderProvider.ClearConfig(componentType), methodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), componentType, args);
		}
		
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static string CCall(System.Func<string> nameProvider) {
			return PackageManager.ClearConfig(nameProvider);
		}
	}
}
