/*
 * Opens the plate editor for a plate entity. It finds the owning operation in the Connection
 * task's view model and picks which PlateEditorData record to edit before starting the editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn.Commands;

internal static class PlateEditor
{
	public static void Execute(PlateEditorArg arg)
	{
        TaskDesignVM child = arg.MainVM.GetChild<TaskDesignVM>(TaskIdent.Connection.ToString());
		// An operation with the plate's OperationID must be in the list, because selectedOp is
		// used without a null check.
		OpCommandVM selectedOp = child.OpCommands.List.FirstOrDefault((OpCommandVM op) => op.Id == arg.Plate.OperationID);
		List<Tuple<PartType, DataRec>> list = new List<Tuple<PartType, DataRec>>();
		foreach (DataRec value in selectedOp.Wrapper.Data.Data.Values)
		{
			if (value.Type == "PlateEditorData")
			{
				DataWrapper<PlateEditorData> dataWrapper = new DataWrapper<PlateEditorData>(value);
				list.Add(new Tuple<PartType, DataRec>(dataWrapper.Value.PartType, value));
			}
		}
		if (list.Any())
		{
			child.SelectedPlateEditorData = list.First();
			// With several records, the one whose part type matches the plate's, compared by
			// string form, replaces the first; with no match, the first stays selected.
			if (list.Count > 1)
			{
				foreach (Tuple<PartType, DataRec> item in list)
				{
					if (arg.Plate.PartType.ToString() == item.Item1.ToString())
					{
						child.SelectedPlateEditorData = item;
						break;
					}
				}
			}
		}
		// Runs even when no PlateEditorData record exists, leaving SelectedPlateEditorData
		// unchanged.
		child.StartPlateEditor(selectedOp);
	}
}
