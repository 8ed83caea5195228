/*
 * Builds a text signature from a connection contract, covering each connection's beams and
 * operations plus a few contract-level values, and passes values derived from it into the
 * contract's state calls. The one-parameter UpdateDirectory merges the setting read under key 1030
 * into a contract flag. It then either hands off to the two-parameter overload or gives
 * ConditionHelper a stored value and one derived from a new signature.
 */
namespace PrideZa.SMember;

using System.Collections.Generic;
using CI.Common;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;

internal static class ImageConverter
{
	public static void UpdateISInfo_CurrentProject(ConDataContract data)
	{
		DE context = DiskStream.UpdateDirectory();
		// This dictionary is only a gate: the write below runs only when context, this dictionary
		// and data are all non-null.
		IDictionary<int, object> info = (context == null) ? null : TextFileService.ExitAddin(context);
		if (info != null && data != null)
		{
			// A second DiskStream.UpdateDirectory call supplies the target, and the flag read from
			// data is written boxed under key 875.
			ReferenceAttribute.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 875, (object)WindowEditorDirectorySerializer.UpdateDirectory(data));
		}
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	internal static void UpdateDirectory(ConDataContract contract, int overrideValue = 0)
	{
		object setting = null;
		// setting starts null, which the next line treats like 0. A non-null value must be a boxed
		// uint, because unboxing to uint needs that exact type.
		BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 1030, ref setting);
		// The written value is the contract's WindowEditorDirectorySerializer flag ORed with a
		// non-zero setting: false with setting 3 gives true, and false with null or 0 gives false.
		WindowQueueDirectorySerializer.UpdateDirectory(contract, WindowEditorDirectorySerializer.UpdateDirectory(contract) | (setting != null && (uint)setting != 0u));
		EditorServiceDirectorySerializer.UpdateDirectory(contract, EditorTokenDirectorySerializer.UpdateDirectory(200));
		// overrideValue reaches BuildStateSignature here, so a positive value replaces the
		// contract's own number inside this signature.
		PaneEventArgsDirectorySerializer.UpdateDirectory(contract, ProjectEditorDirectorySerializer.UpdateDirectory(BuildStateSignature(contract, overrideValue)));
		MemoryManagerDirectorySerializer.UpdateDirectory(contract);
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	internal static void UpdateDirectory(ConDataContract contract)
	{
		object setting = null;
		BuilderConverter.UpdateDirectory(TextFileService.UpdateDirectory(DiskStream.UpdateDirectory()), 1030, ref setting);
		WindowQueueDirectorySerializer.UpdateDirectory(contract, WindowEditorDirectorySerializer.UpdateDirectory(contract) | (setting != null && (uint)setting != 0u));
		if (setting != null && (uint)setting > 0u && !WindowEditorDirectorySerializer.UpdateDirectory(contract))
		{
			// Passing 0 explicitly binds to the two-parameter overload. A one-argument call would
			// bind back to this method, because C# prefers the candidate that needs no default
			// argument.
			UpdateDirectory(contract, 0);
			return;
		}
		// Passing 0 means this signature always uses the contract's own number.
		if (ConditionHelper.UpdateDirectory(DockingPaneTableDirectorySerializer.UpdateDirectory(contract), ProjectEditorDirectorySerializer.UpdateDirectory(BuildStateSignature(contract, 0))))
		{
			WindowQueueDirectorySerializer.UpdateDirectory(contract, true);
			UpdateDirectory(contract, 0);
			PluginEditorDirectorySerializer.UpdateDirectory(contract, GroupAttribute.UpdateDirectory(AspectDirectorySerializer.UpdateDirectory(contract), ""));
			return;
		}
		MemoryManagerDirectorySerializer.UpdateDirectory(contract);
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Diagnostics.DebuggerNonUserCode]
	internal static string BuildStateSignature(ConDataContract contract, int overrideValue = 0)
	{
		string text = "";
		// Text grows in dictionary enumeration order: for each connection, all its beams come
		// first, then all its operations.
		Dictionary<int, ConnData>.Enumerator connections = MenuListDirectorySerializer.UpdateDirectory(PartitionInfo.UpdateDirectory(contract));
		bool flag;
		try
		{
			// Dictionary enumerators are structs, so passing them by ref lets the move and current
			// calls work on this same local instance.
			while (ServerOptionsDirectorySerializer.UpdateDirectory(ref connections))
			{
				KeyValuePair<int, ConnData> connectionEntry = ImageLayoutDirectorySerializer.UpdateDirectory(ref connections);
				ConnData connection = PathInfoDirectorySerializer.UpdateDirectory(ref connectionEntry);
				Dictionary<int, BeamData>.Enumerator beams = DockingPaneScopeDirectorySerializer.UpdateDirectory(ConfigQueueXmlFileInvoker.UpdateDirectory(connection));
				try
				{
					while (DiskInvokerDirectorySerializer.UpdateDirectory(ref beams))
					{
						KeyValuePair<int, BeamData> beamEntry = AssistantSerializerDirectorySerializer.UpdateDirectory(ref beams);
						BeamData beam = PathSiteDirectorySerializer.UpdateDirectory(ref beamEntry);
						string beamText = ReferenceScopeDirectorySerializer.UpdateDirectory(beam);
						flag = SelectionSettingsDirectorySerializer.UpdateDirectory(beam);
						text = DialogQueue.UpdateDirectory(text, beamText, BitmapOptionsDirectorySerializer.UpdateDirectory(ref flag));
					}
				}
				finally
				{
					beams.Dispose();
				}
				Dictionary<int, OpCommandData>.Enumerator operations = ProcessDictionaryDirectorySerializer.UpdateDirectory(FormProvider.ExitAddin(connection));
				try
				{
					while (EditorTreeDirectorySerializer.UpdateDirectory(ref operations))
					{
						KeyValuePair<int, OpCommandData> operationEntry = ToolbarTokenDirectorySerializer.UpdateDirectory(ref operations);
						OpCommandData opCommandData = ControlEventArgsDirectorySerializer.UpdateDirectory(ref operationEntry);
						string operationText = ConditionStackDirectorySerializer.UpdateDirectory(opCommandData);
						flag = StubSiteDirectorySerializer.UpdateDirectory(opCommandData);
						text = DialogQueue.UpdateDirectory(text, operationText, BitmapOptionsDirectorySerializer.UpdateDirectory(ref flag));
					}
				}
				finally
				{
					operations.Dispose();
				}
			}
		}
		finally
		{
			connections.Dispose();
		}
		string currentPath = ClientEditorDirectorySerializer.UpdateDirectory(contract);
		flag = WindowEditorDirectorySerializer.UpdateDirectory(contract);
		string modifiedText = BitmapOptionsDirectorySerializer.UpdateDirectory(ref flag);
		// Only a positive override counts: 7 gives 7, while 0 or -3 falls back to the contract's
		// number.
		int value = (overrideValue > 0) ? overrideValue : ViewServiceDirectorySerializer.UpdateDirectory(contract);
		return AssistantSettings.UpdateDirectory(currentPath, modifiedText, PackageTable.UpdateDirectory(ref value), text);
	}
}
