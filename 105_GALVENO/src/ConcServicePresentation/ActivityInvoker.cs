using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SyneLin.WsBasicTypes.Data;

namespace GALVENO.ConcServicePresentation
{
	internal static class ActivityInvoker
	{
		/// <summary>
		/// Builds one version record from stored settings and appends it to the given list. When
		/// the list is null, a new list is created and returned.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static List<VersionData> DeployBookmark(List<VersionData> logCollection, string nextUserData = "")
		{
			VersionData versionData = PathAttribute.OpenSolution();
			DockingPaneEditor.OpenSolution(versionData, PageEditor.OpenSolution());
			ViewService.OpenSolution(versionData, nextUserData);
			PathLoader.OpenSolution(versionData, OptionsEventArgs.OpenSolution(CommandToken.OpenSolution(QueueStack.OpenSolution(ProjectSerializer.OpenSolution()))));
			VersionData versionData2 = versionData;
			object value;
			bool flag = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 868, out value);
			// Each setting is optional, and a missing or null value leaves that part of the record
			// unset. A present value must be of the cast type or the cast throws.
			if (value != null)
			{
				SyneLin.LTools.Data.LData lDatas = (SyneLin.LTools.Data.LData)value;
				PathSettings.OpenSolution(versionData2, MenuQueue.OpenSolution(lDatas));
			}
			bool flag2 = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 867, out var value2);
			if (value2 != null)
			{
				StubLoader.OpenSolution(versionData2, (string)value2);
			}
			bool flag3 = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 864, out object value3);
			if (value3 != null)
			{
				PathSettings.OpenSolution(versionData2, ResourceTree.OpenSolution(PcitureAttribute.OpenSolution(versionData2), (string)value3));
			}
			bool flag4 = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 877, out object value4);
			if (value4 != null)
			{
				CommandList.OpenSolution(versionData2, (string)value4);
			}
			bool flag5 = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 878, out object value5);
			if (value5 != null)
			{
				FileSerializer.OpenSolution(versionData2, (string)value5);
			}
			bool flag6 = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 879, out object value6);
			if (value6 != null)
			{
				MenuTable.OpenSolution(versionData2, (string)value6);
			}
			// Unlike the others, this setting is always applied, as false when it is missing or
			// null.
			bool flag7 = EditorContext.OpenSolution(ProcessCollection.OpenSolution(FileAttribute.OpenSolution()), 875, out object value7);
			ImageSet.OpenSolution(versionData2, value7 != null && (bool)value7);
			if (logCollection == null)
			{
				logCollection = VectorCollection.OpenSolution();
			}
			AspectQueue.OpenSolution(logCollection, versionData2);
			return logCollection;
		}
	}
}
