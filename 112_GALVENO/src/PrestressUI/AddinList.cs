using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System.Collections.Generic;

namespace GALVENO.PrestressUI
{
	internal static class AddinList
	{
		/// <summary>
		/// Builds one VersionData entry and appends it to nameHandle, creating the list when
		/// nameHandle is null. cancelPosition defaults to empty and is stored on the entry as
		/// given.
		/// </summary>
		internal static List<VersionData> ProcessSolution(List<VersionData> nameHandle, string cancelPosition = "")
		{
			VersionData timerSet = ActionCollection.DeployResource();
			ProcessEditor.DeployResource(timerSet, WindowHelper.DeployResource());
			ToolboxLayout.DeployResource(timerSet, cancelPosition);
			DriveSet.DeployResource(timerSet, GroupTree.DeployResource(DialogManager.DeployResource(ActionScope.DeployResource(Image.DeployResource()))));
			VersionData version = timerSet;
			object obj = null;
			// Each lookup fills obj only when the value exists. Every optional field below is set
			// only when the value it depends on is non-null, so a missing value leaves that field
			// at its default.
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 868, ref obj);
			object addressCount = null;
			object previousWrapper = null;
			object currentUrl = null;
			object parentGenerator = null;
			object propStoreInstance = null;
			object activeLock2 = null;

			if (obj != null)
			{
				// The value stored under 868 is assumed to be LData. Any other type throws
				// InvalidCastException here.
				LData project = (LData)obj;
				DriveQueue.DeployResource(version, MethodStack.DeployResource(project));
			}
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 867, ref addressCount);

			if (addressCount != null)
			{
				MethodHelper.DeployResource(version, (string)addressCount);
			}
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 864, ref previousWrapper);

			if (previousWrapper != null)
			{
				DriveQueue.DeployResource(version, FunctionAttribute.DeployResource(IconContext.DeployResource(version), (string)previousWrapper));
			}
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 877, ref currentUrl);

			if (currentUrl != null)
			{
				DriveStream.DeployResource(version, (string)currentUrl);
			}
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 878, ref parentGenerator);

			if (parentGenerator != null)
			{
				ViewToken.DeployResource(version, (string)parentGenerator);
			}
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 879, ref propStoreInstance);

			if (propStoreInstance != null)
			{
				BuilderAttribute.DeployResource(version, (string)propStoreInstance);
			}
			DeviceSite.DeployResource(PcitureEditor.DeployResource(MenuItemConverter.DeployResource()), 875, ref activeLock2);
			// A missing flag counts as false. A present but non-bool value throws on the unboxing
			// cast.
			ComponentSerializer.DeployResource(version, activeLock2 != null && (bool)activeLock2);

			// A null list is replaced by a new one, so the caller must use the returned list
			// rather than its own reference.
			if (nameHandle == null)
			{
				nameHandle = LineOptions.DeployResource();
			}
			ClientSettings.DeployResource(nameHandle, version);
			return nameHandle;
		}
	}
}
