/*
 * Builds one VersionData record, fills it from settings read by numeric key, and appends it to the
 * caller's list, supplying a list when none is given. Each setting is read into an object through
 * a ref parameter and applied only when non-null, except key 875, whose result is always assigned.
 * The list that is returned is the one passed in whenever one was passed, so the caller's list is
 * changed in place.
 */
using System.Collections.Generic;

namespace SyneLin.WsBase {
	internal static class DeploymentContext {
		[System.Diagnostics.DebuggerNonUserCode, System.Diagnostics.DebuggerStepThrough]
		internal static List<SyneLin.WsBasicTypes.Data.VersionData> ReduceStub(List<SyneLin.WsBasicTypes.Data.VersionData> versions, string text = "") {
			SyneLin.WsBasicTypes.Data.VersionData field = TreeNodeSite.ClearConfig();
			ActionLoader.ClearConfig(field, BookmarkResolver.ClearConfig());
			// text defaults to empty and is stored on the record as given.
			OptionsFactory.ClearConfig(field, text);
			ConditionTree.ClearConfig(field, MemoryInvoker.ClearConfig(MenuSettings.ClearConfig(AssemblyDesigner.ClearConfig(VectorEditor.ClearConfig()))));
			SyneLin.WsBasicTypes.Data.VersionData versionData = field;
			object licenseData = null;
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 868, ref licenseData);
			object setting867 = null, setting864 = null, setting877 = null, setting878 = null, setting879 = null, setting875 = null;
			if (licenseData != null) {
				// A non-null key 868 value of another type throws InvalidCastException here.
				SyneLin.LTools.Data.LData license = (SyneLin.LTools.Data.LData)licenseData;
				DriveSettings.ClearConfig(versionData, BuilderStream.ClearConfig(license));
			}
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 867, ref setting867);
			if (setting867 != null) {
				ServerStack.ClearConfig(versionData, (string)setting867);
			}
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 864, ref setting864);
			if (setting864 != null) {
				// Uses the same setter as the license branch but combines the key 864 string with
				// the value currently on the record, so anything stored from the license feeds
				// into the result.
				DriveSettings.ClearConfig(versionData, OptionsType.ClearConfig(FunctionDictionary.ClearConfig(versionData), (string)setting864));
			}
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 877, ref setting877);
			if (setting877 != null) {
				EditorService.ClearConfig(versionData, (string)setting877);
			}
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 878, ref setting878);
			if (setting878 != null) {
				ToolbarEditor.ClearConfig(versionData, (string)setting878);
			}
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 879, ref setting879);
			if (setting879 != null) {
				PageSettings.ClearConfig(versionData, (string)setting879);
			}
			NetworkLayout.ClearConfig(ActivatorQueue.ClearConfig(DomainSerializer.ClearConfig()), 875, ref setting875);
			// A missing key 875 gives false, while a non-null value that is not bool throws on the
			// cast.
			ConditionAttribute.ClearConfig(versionData, setting875 != null && (bool)setting875);
			// A null list is replaced so the record always has a list to join and the method never
			// returns null.
			if (versions == null) {
				versions = RegistryLayout.ClearConfig();
			}
			MenuItemOptions.ClearConfig(versions, versionData);
			return versions;
		}
	}
}
