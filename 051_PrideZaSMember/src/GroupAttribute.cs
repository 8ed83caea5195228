/*
 * Builds one VersionData record, fills it from values looked up by numeric key, and then appends
 * it to a list that is created if the caller passed none. Each key has its own setter, and each
 * setter runs only when its lookup produced a value. The one exception is key 875, which always
 * sets a boolean. The item is first created and given its base values, including the caller's
 * text, before any keyed lookup runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;


namespace PrideZa.SMember
{
	internal static class GroupAttribute
	{
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static List<VersionData> UpdateDirectory(List<VersionData> versions, string text = "")
		{
			VersionData item = ActivityLoader.UpdateDirectory();
			DriveFactory.UpdateDirectory(item, TemplateTree.UpdateDirectory());
			ActionLoader.UpdateDirectory(item, text);
			ClientInvoker.UpdateDirectory(item, TextFileHelper.UpdateDirectory(NodeResolver.UpdateDirectory(AssistantQueue.UpdateDirectory(SolutionScope.UpdateDirectory()))));
			VersionData version = item;
			object data = null;
			// Each lookup builds the same source chain, passes a numeric key, and returns its
			// result through the ref argument. A null result means the key has no value, and the
			// matching setter is skipped.
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 868, ref data);
			object value867 = null;
			object value864 = null;
			object value877 = null;
			object value878 = null;
			object value879 = null;
			object value875 = null;
			if (data != null)
			{
				// The cast assumes the value for key 868 is LData. Any other type throws
				// InvalidCastException, and the same holds for the string casts below.
				LData dgmdata = (LData)data;
				EmulatorResolver.UpdateDirectory(version, ToolbarInvoker.UpdateDirectory(dgmdata));
			}
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 867, ref value867);
			if (value867 != null)
			{
				XmlFileProvider.UpdateDirectory(version, (string)value867);
			}
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 864, ref value864);
			if (value864 != null)
			{
				EmulatorResolver.UpdateDirectory(version, ControlSerializer.UpdateDirectory(Component.UpdateDirectory(version), (string)value864));
			}
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 877, ref value877);
			if (value877 != null)
			{
				ServerLoader.UpdateDirectory(version, (string)value877);
			}
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 878, ref value878);
			if (value878 != null)
			{
				AssistantFactory.UpdateDirectory(version, (string)value878);
			}
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 879, ref value879);
			if (value879 != null)
			{
				MemoryConverter.UpdateDirectory(version, (string)value879);
			}
			BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 875, ref value875);
			// Key 875 is always applied: a missing value becomes false, and a non-bool value
			// throws when it is unboxed.
			MenuInfo.UpdateDirectory(version, value875 != null && (bool)value875);
			// A null list is replaced with one from MenuItemDictionary, so the caller gets back
			// either its own list instance or the new one.
			if (versions == null)
			{
				versions = MenuItemDictionary.UpdateDirectory();
			}
			ResourceService.UpdateDirectory(versions, version);
			return versions;
		}
	}
}
