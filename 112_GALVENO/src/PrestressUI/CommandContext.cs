/*
 * Builds one VersionData entry from a new instance, fills it from a series of numbered settings
 * read through LineSettings, and hands it with the target list to OptionsLayout. Each setting is
 * read by number into a ref object, and a null result means the setting is absent, so its setter
 * is skipped.
 */
using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;
using System.Collections.Generic;

namespace GALVENO.PrestressUI
{
  internal static class CommandContext
  {
    internal static List<VersionData> ListBuilder(
      List<VersionData> versions,
      string text = "")
    {
      // Every later call writes into this single instance before it is handed over at the end.
      VersionData versionData = ActivatorConverter.ReplaceMenuItem();
      BuilderList.ReplaceMenuItem(versionData, ViewType.ReplaceMenuItem());
      FormEditor.ReplaceMenuItem(versionData, text);
      QueueCollection.ReplaceMenuItem(versionData, ProcessFactory.ReplaceMenuItem(DomainService.ReplaceMenuItem(AddinFactory.ReplaceMenuItem(ResourceOptions.ReplaceMenuItem()))));
      object value868 = null;
      // The number selects which setting fills the ref variable. The value is later cast, to LData
      // here and to string below, so a stored value of another type throws InvalidCastException.
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 868, ref value868);
      object value867 = null;
      object value864 = null;
      object value877 = null;
      object value878 = null;
      object value879 = null;
      object value875 = null;
      if (value868 != null)
      {
        LData json = (LData) value868;
        AssistantConverter.ReplaceMenuItem(versionData, ConditionInfo.ReplaceMenuItem(json));
      }
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 867, ref value867);
      if (value867 != null)
      {
        MenuLoader.ReplaceMenuItem(versionData, (string) value867);
      }
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 864, ref value864);
      if (value864 != null)
      {
        // This reads versionData as it stands after the earlier setters, so moving this step could
        // change its input.
        AssistantConverter.ReplaceMenuItem(versionData, DiskTree.ReplaceMenuItem(TemplateAttribute.ReplaceMenuItem(versionData), (string) value864));
      }
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 877, ref value877);
      if (value877 != null)
      {
        Store.ReplaceMenuItem(versionData, (string) value877);
      }
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 878, ref value878);
      if (value878 != null)
      {
        MenuItemConverter.ReplaceMenuItem(versionData, (string) value878);
      }
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 879, ref value879);
      if (value879 != null)
      {
        QueueSettings.ReplaceMenuItem(versionData, (string) value879);
      }
      LineSettings.ReplaceMenuItem(DeploymentEditor.ReplaceMenuItem(PathSerializer.ReplaceMenuItem()), 875, ref value875);
      // A missing flag counts as false, and any non-null value must be a boxed bool.
      ClientCollection.ReplaceMenuItem(versionData, value875 != null && (bool) value875);
      // A caller passing null gets a list from DriveList; a list that is passed in is used in
      // place and returned.
      if (versions == null)
        versions = DriveList.ReplaceMenuItem();
      OptionsLayout.ReplaceMenuItem(versions, versionData);
      return versions;
    }
  }
}
