/*
 * Builds one VersionData that describes the running product and appends it to the caller's list,
 * creating the list when it is null. It first fills fixed fields: a value from OutlineQueue, the
 * label, and the executing assembly's version. It then fetches numbered values through
 * TextFileDesigner.JoinAssistant from the object obtained via ClientContext and VectorEditor, and
 * copies each value that is present into versionData.
 */
using System.Collections.Generic;
using System.Reflection;
#nullable enable

using SyneLin.LTools.Data;
using SyneLin.WsBasicTypes.Data;

namespace SyneLin.WsBaseCore
{
	internal static class PartitionDictionary
	{
		internal static List<VersionData> ReduceBuilder(List<VersionData>? versions, string label = "")
		{
			VersionData versionData = new VersionData();
			SymbolInvoker.JoinAssistant(versionData, OutlineQueue.JoinAssistant());
			ContextInfo.JoinAssistant(versionData, label);
			DriveLoader.JoinAssistant(versionData, Assembly.GetExecutingAssembly().GetName().Version.ToString());

			object? licenseData = null;
			// Each lookup passes a numeric key and receives its value by ref. A null result skips
			// the setter, so that field keeps whatever it already holds.
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 868, ref licenseData);
			if (licenseData != null)
			{
				// The value for key 868 is cast directly to LData, so a value of any other type
				// throws InvalidCastException.
				LData data = (LData)licenseData;
				VectorFactory.JoinAssistant(versionData, FunctionConverter.JoinAssistant(data));
			}

			object? value867 = null;
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 867, ref value867);
			if (value867 != null)
			{
				MenuConverter.JoinAssistant(versionData, (string)value867);
			}

			object? value864 = null;
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 864, ref value864);
			if (value864 != null)
			{
				// Both this block and the key 868 block pass their result to
				// VectorFactory.JoinAssistant, so when both keys are present this call runs last.
				VectorFactory.JoinAssistant(versionData, string.Concat(AspectInvoker.JoinAssistant(versionData), (string)value864));
			}

			object? value877 = null;
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 877, ref value877);
			if (value877 != null)
			{
				RegistryEventArgs.JoinAssistant(versionData, (string)value877);
			}

			object? value878 = null;
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 878, ref value878);
			if (value878 != null)
			{
				TreeNodeEventArgs.JoinAssistant(versionData, (string)value878);
			}

			object? value879 = null;
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 879, ref value879);
			if (value879 != null)
			{
				AssemblyEventArgs.JoinAssistant(versionData, (string)value879);
			}

			object? value875 = null;
			TextFileDesigner.JoinAssistant(VectorEditor.JoinAssistant(ClientContext.JoinAssistant()), 875, ref value875);
			// Unlike the string keys, key 875 always sets its flag. A missing value gives false,
			// and a present value is unboxed as bool.
			DiskEditor.JoinAssistant(versionData, value875 != null && (bool)value875);

			// A null list yields a new one-element list. Otherwise the caller's own list is
			// changed and returned, so the caller sees the added entry.
			if (versions == null)
			{
				versions = new List<VersionData>();
			}
			versions.Add(versionData);
			return versions;
		}
	}
}
