using System.Diagnostics; 
using SyneLin.WsBasicTypes; 
using SyneLin.WsBasicTypes.Data; 
namespace GALVENO.ConcServicePresentation 
{
	internal static class ComponentSite
	{
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static System.Collections.Generic.List<VersionData> ShowFile(System.Collections.Generic.List<VersionData> cancelCollection, string lineID = "")
		{
			VersionData versionData = TextFileProvider.DisconnectReference(); 
			PaneLayout.DisconnectReference(versionData, ControlCollection.DisconnectReference()); 
			ConditionService.DisconnectReference(versionData, lineID); 
			TextFileTree.DisconnectReference(versionData, PluginList.DisconnectReference(FunctionAttribute.DisconnectReference(ProjectScope.DisconnectReference(MenuDictionary.DisconnectReference())))); 
			VersionData outputFile = versionData;
			object thirdResult = null; 
			// Each setting is read by its own id. A null result means the setting is absent and
			// its step is skipped.
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 868, ref thirdResult);
			if (thirdResult != null)
			{ 
				// A present setting 868 must hold an LData, otherwise the cast throws.
				SyneLin.LTools.Data.LData lData = (SyneLin.LTools.Data.LData)thirdResult; 
				ViewCollection.DisconnectReference(outputFile, ToolboxLayout.DisconnectReference(lData)); 
			} 
			object previousDescription = null; 
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 867, ref previousDescription);
			if (previousDescription != null)
			{ 
				TextFileSet.DisconnectReference(outputFile, (string)previousDescription); 
			} 
			object previousSetting = null; 
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 864, ref previousSetting);
			if (previousSetting != null)
			{ 
				// This combines the setting with a value read back from the record, so it depends
				// on the steps before it.
				ViewCollection.DisconnectReference(outputFile, BuilderStack.DisconnectReference(FileInfo.DisconnectReference(outputFile), (string)previousSetting)); 
			} 
			object previousReason = null; 
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 877, ref previousReason);
			if (previousReason != null)
			{ 
				ImageStream.DisconnectReference(outputFile, (string)previousReason); 
			} 
			object previousEvidence = null; 
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 878, ref previousEvidence);
			if (previousEvidence != null)
			{ 
				TemplateEventArgs.DisconnectReference(outputFile, (string)previousEvidence); 
			} 
			object previousData = null; 
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 879, ref previousData);
			if (previousData != null)
			{ 
				TemplateQueue.DisconnectReference(outputFile, (string)previousData); 
			} 
			object antecedentData = null; 
			DatabaseInvoker.DisconnectReference(VectorSite.DisconnectReference(PageDesigner.DisconnectReference()), 875, ref antecedentData); 
			// A missing setting 875 counts as false, and a non-bool value throws.
			DiskOptions.DisconnectReference(outputFile, antecedentData != null && (bool)antecedentData); 
			if (cancelCollection == null) { 
				cancelCollection = DirectoryLayout.DisconnectReference(); 
			} 
			// The record is fully populated before it is added.
			Pciture.DisconnectReference(cancelCollection, outputFile); 
			return cancelCollection; 
		} 
	} 
}
