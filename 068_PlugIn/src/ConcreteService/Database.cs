using System.Collections.Generic;
using System.Security.Cryptography;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Builds one version record from the product details and appends it to a list.
	/// </summary>
	internal static class Database
	{
		/// <summary>
		/// If the list is null, a new one is created. Either way, the same list is returned with
		/// the record appended.
		/// </summary>
		internal static List<VersionData> CleanAspect(List<VersionData> uriHandle, string uriID = "")
		{
			VersionData versionData = FileSettings.SelectOptions();
			StubContext.SelectOptions(versionData, EditorTable.SelectOptions());
			ResourceSite.SelectOptions(versionData, uriID);
			OutlineDesigner.SelectOptions(versionData, TemplateService.SelectOptions(OutlineResolver.SelectOptions(ConnectionTable.SelectOptions(PageScope.SelectOptions()))));
			VersionData arg = versionData;
			object obj = null;
			// Each lookup fills its out value only when an entry exists. The record is changed
			// only when that value is not null.
			bool num = BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 868, ref obj);
			object obj2 = null;
			object obj3 = null;
			object obj4 = null;
			object obj5 = null;
			object obj6 = null;
			object obj7 = null;
			if (obj != null)
			{
				// This value is cast to LData, so the entry under this key must hold that type or
				// the cast throws.
				LData data = (LData)obj;
				EmulatorStream.SelectOptions(arg, DiskLoader.SelectOptions(data));
			}
			BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 867, ref obj2);
			if (obj2 != null)
			{
				ContextStack.SelectOptions(arg, (string)obj2);
			}
			bool flag = BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 864, ref obj3);
			if (obj3 != null)
			{
				EmulatorStream.SelectOptions(arg, DockingPaneOptions.SelectOptions(TemplateSerializer.SelectOptions(arg), (string)obj3));
			}
			bool flag2 = BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 877, ref obj4);
			if (obj4 != null)
			{
				ClientTree.SelectOptions(arg, (string)obj4);
			}
			bool flag3 = BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 878, ref obj5);
			if (obj5 != null)
			{
				AssemblyDesigner.SelectOptions(arg, (string)obj5);
			}
			bool flag4 = BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 879, ref obj6);
			if (obj6 != null)
			{
				AddinList.SelectOptions(arg, (string)obj6);
			}
			BookmarkResolver.SelectOptions(SymbolInvoker.SelectOptions(NetworkSettings.SelectOptions()), 875, ref obj7);
			// A missing entry counts as false.
			PaneAttribute.SelectOptions(arg, obj7 != null && (bool)obj7);
			// Callers may pass null to get a fresh list.
			if (uriHandle == null)
			{
				uriHandle = ProcessType.SelectOptions();
			}
			QueueHelper.SelectOptions(uriHandle, arg);
			return uriHandle;
		}
	}
}
