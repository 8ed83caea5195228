/*
 * Builds one VersionData record, fills it from several sources and appends it to a list. Most
 * fields come from values read out of one source object by numeric key, and each field is set only
 * when its read produced a non-null value.
 */
using SyneLin.OpenModel.Geometry2D;
using SyneLin.Selection;
using SyneLin.ServicesInterfaces;
using SyneLin.WsBase.Model;
using System;
using System.Collections.Generic;

namespace ConModeler
{
    internal static class ServerConverter
    {
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static List<SyneLin.WsBasicTypes.Data.VersionData> AppendVersionData(List<SyneLin.WsBasicTypes.Data.VersionData> versions, string note = "")
		{
			SyneLin.WsBasicTypes.Data.VersionData versionData = PartitionSettings.UnregisterDisk();
			Activator.UnregisterDisk(versionData, IconEditor.UnregisterDisk());
			NodeSerializer.UnregisterDisk(versionData, note);
			Device.UnregisterDisk(versionData, DriveAttribute.UnregisterDisk(PackageProvider.UnregisterDisk(ToolboxInfo.UnregisterDisk(TextFileAttribute.UnregisterDisk()))));
			SyneLin.WsBasicTypes.Data.VersionData versionData2 = versionData;
			object dataValue = null;
			// Each read fetches the source object anew and passes a null local by ref with its
			// key. The following cast throws if the stored value has a different type.
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 868, ref dataValue);
			if (dataValue != null)
			{
				XmlFileAttribute.UnregisterDisk(versionData2, BuilderLoader.UnregisterDisk((SyneLin.LTools.Data.LData)dataValue));
			}
			object firstText = null;
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 867, ref firstText);
			if (firstText != null)
			{
				SymbolToken.UnregisterDisk(versionData2, (string)firstText);
			}
			object secondText = null;
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 864, ref secondText);
			if (secondText != null)
			{
				// Unlike the other steps, this one reads a value back from versionData2 and
				// combines it with the text before setting it, so it has to follow the step above
				// that may set the same field.
				XmlFileAttribute.UnregisterDisk(versionData2, NetworkHelper.UnregisterDisk(ActivatorCollection.UnregisterDisk(versionData2), (string)secondText));
			}
			object thirdText = null;
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 877, ref thirdText);
			if (thirdText != null)
			{
				FileTree.UnregisterDisk(versionData2, (string)thirdText);
			}
			object fourthText = null;
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 878, ref fourthText);
			if (fourthText != null)
			{
				DeploymentToken.UnregisterDisk(versionData2, (string)fourthText);
			}
			object fifthText = null;
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 879, ref fifthText);
			if (fifthText != null)
			{
				ToolbarDesigner.UnregisterDisk(versionData2, (string)fifthText);
			}
			object flagValue = null;
			MenuItemSite.UnregisterDisk(FileConverter.UnregisterDisk(PageSite.UnregisterDisk()), 875, ref flagValue);
			// A missing value leaves the flag false, and a stored non-bool value makes the cast
			// throw.
			IconSet.UnregisterDisk(versionData2, flagValue != null && (bool)flagValue);
			// When the caller supplies a list, the record is appended to that same instance and
			// that list is returned; only a null list causes a new one to be created.
			if (versions == null)
			{
				versions = DomainDesigner.UnregisterDisk();
			}
			StubStack.UnregisterDisk(versions, versionData2);
			return versions;
		}
	}
}
