/*
 * Builds one VersionData record from several settings sources and passes it to
 * ActionManager.CloneVector with a list, creating the list when none is given. The record is first
 * filled from fixed sources and addressList. Then seven numbered entries are read from the same
 * store through TemplateStack.CloneVector. A null entry is skipped and leaves that part of the
 * record unchanged, except the last, which is always written as a bool.
 */
using CI.PrestressCalculations.Element;
using GALVENO.Services.Presentation.PluginInterface;
using SyneLin.LTools.Data;
using SyneLin.TemplateFileManager;
using SyneLin.WsBasicTypes.Data;
using RcsModule.Data;
using System.Collections.Generic;
using System.Diagnostics;

namespace GALVENO.PrestressUI
{
	internal static class GroupFactory
	{
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static List<VersionData> ReplaceConfig(List<VersionData> pathMap, string addressList = "")
		{
			VersionData versionData = StoreStack.CloneVector();
			AssistantManager.CloneVector(versionData, DeploymentFactory.CloneVector());
			ImageSite.CloneVector(versionData, addressList);
			ActivityTable.CloneVector(versionData, PcitureLoader.CloneVector(ImageLoader.CloneVector(DriveHelper.CloneVector(WindowScope.CloneVector()))));
			// versionData2 is the same object as versionData, so every setter below fills the
			// record that is returned.
			VersionData versionData2 = versionData;
			object when = default(object);
			// Each lookup fetches the store again through the same chain and returns the entry in
			// the ref variable; the code below branches only on whether that variable is null.
			bool flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 868, ref when);
			object nameWhen = default(object);
			object fileWhen = default(object);
			object firstTextWhen = default(object);
			object secondTextWhen = default(object);
			object thirdTextWhen = default(object);
			object flagWhen = default(object);
			if (when != null)
			{
				// A non-null entry here must be an LData or the cast throws InvalidCastException;
				// the string entries below fail the same way on a wrong type.
				LData pfLData = (LData)when;
				EmulatorService.CloneVector(versionData2, DeviceSite.CloneVector(pfLData));
			}
			flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 867, ref nameWhen);
			if (nameWhen != null)
			{
				NetworkSet.CloneVector(versionData2, (string)nameWhen);
			}
			flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 864, ref fileWhen);
			if (fileWhen != null)
			{
				// This entry is combined with a value read back from the record, so it depends on
				// the earlier steps having filled versionData2.
				EmulatorService.CloneVector(versionData2, PageSite.CloneVector(ActivatorSerializer.CloneVector(versionData2), (string)fileWhen));
			}
			flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 877, ref firstTextWhen);
			if (firstTextWhen != null)
			{
				NodeStack.CloneVector(versionData2, (string)firstTextWhen);
			}
			flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 878, ref secondTextWhen);
			if (secondTextWhen != null)
			{
				LineSet.CloneVector(versionData2, (string)secondTextWhen);
			}
			flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 879, ref thirdTextWhen);
			if (thirdTextWhen != null)
			{
				FileCollection.CloneVector(versionData2, (string)thirdTextWhen);
			}
			flag = TemplateStack.CloneVector(MethodDictionary.CloneVector(OutlineSerializer.CloneVector()), 875, ref flagWhen);
			// A missing entry counts as false; a present non-bool value throws on the unboxing
			// cast.
			SelectionDesigner.CloneVector(versionData2, flagWhen != null && (bool)flagWhen);
			// A null pathMap gives a fresh list from ProcessCollection.CloneVector; otherwise the
			// caller's own list is used and returned.
			if (pathMap == null)
			{
				pathMap = ProcessCollection.CloneVector();
			}
			ActionManager.CloneVector(pathMap, versionData2);
			return pathMap;
		}
	}
}
