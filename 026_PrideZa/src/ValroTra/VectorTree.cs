/*
 * Creates one VersionData, fills it with the given text, a version string and values looked up by
 * int key, then appends it to the list and returns that list. Each key is fetched through a fresh
 * ImageTree.ToggleVector call, and a missing value skips its setter, except for key 875, which
 * always sets a flag.
 */
namespace ValroTra;

internal static class VectorTree
{
    /// <summary>
    /// text defaults to an empty string; callers must use the returned list, which is new when
    /// versions is null.
    /// </summary>
    internal static System.Collections.Generic.List<SyneLin.WsBasicTypes.Data.VersionData> AddVersionData(System.Collections.Generic.List<SyneLin.WsBasicTypes.Data.VersionData> versions, string text = "")
    {
        SyneLin.WsBasicTypes.Data.VersionData versionInfo = BuilderInvoker.ToggleVector();
        OutlineDictionary.ToggleVector(versionInfo, PageOptions.ToggleVector());
        DeviceDesigner.ToggleVector(versionInfo, text);
        SolutionSet.ToggleVector(versionInfo, EditorManager.ToggleVector(EmulatorAttribute.ToggleVector(CommandLoader.ToggleVector(ProjectQueue.ToggleVector()))));

        object licenceData = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 868, ref licenceData);
        if (licenceData != null)
        {
            // A key 868 value of any type other than LData makes this cast throw
            // InvalidCastException.
            SyneLin.LTools.Data.LData data = (SyneLin.LTools.Data.LData)licenceData;
            DeploymentCollection.ToggleVector(versionInfo, NetworkInvoker.ToggleVector(data));
        }

        object value867 = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 867, ref value867);
        if (value867 != null)
        {
            QueueEditor.ToggleVector(versionInfo, (string)value867);
        }

        object value864 = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 864, ref value864);
        if (value864 != null)
        {
            // Uses the same setter as the 868 branch but later, so when both keys have values, the
            // result combined from the current versionInfo field and the 864 string is what
            // remains.
            DeploymentCollection.ToggleVector(versionInfo, PaneManager.ToggleVector(NodeSet.ToggleVector(versionInfo), (string)value864));
        }

        object value877 = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 877, ref value877);
        if (value877 != null)
        {
            ServerTable.ToggleVector(versionInfo, (string)value877);
        }

        object value878 = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 878, ref value878);
        if (value878 != null)
        {
            AssemblyList.ToggleVector(versionInfo, (string)value878);
        }

        object value879 = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 879, ref value879);
        if (value879 != null)
        {
            ServerList.ToggleVector(versionInfo, (string)value879);
        }

        object value875 = null;
        ImageTree.ToggleVector(IconFactory.ToggleVector(PluginEventArgs.ToggleVector()), 875, ref value875);
        // A missing 875 value sets false; a value that is not a bool makes the unboxing throw
        // InvalidCastException.
        ProjectDictionary.ToggleVector(versionInfo, value875 != null && (bool)value875);

        if (versions == null)
        {
            // A null list is replaced by a new one, so the entry is never lost even when the
            // caller passes none.
            versions = CommandOptions.ToggleVector();
        }
        PathCollection.ToggleVector(versions, versionInfo);
        return versions;
    }
}
