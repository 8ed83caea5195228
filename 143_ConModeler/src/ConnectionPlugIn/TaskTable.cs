/*
 * Builds transaction ids through TaskTableHelper and splits them back into a TaskIdent and a name,
 * and also lists the transaction names the editor tells apart.
 */
using System;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	public static class TaskTable
	{
		public static string TransactionID(object task, string name)
		{
			return TaskTableHelper.TransactionID(task, name);
		}

		/// <summary>
		/// Needs exactly one '|': "connGeometry|Plate" gives (connGeometry, "Plate"), while "a|b|c"
		/// or a string with no separator fails. Enum.TryParse also accepts numeric text, so "5|x"
		/// yields (TaskIdent)5. On failure, decoded holds connGeometry and a null name. A null
		/// transID throws.
		/// </summary>
		public static bool TryDecodeTransaction(string transID, out Tuple<TaskIdent, string> decoded)
		{
			string[] parts = transID.Split('|');
			if (parts.Length != 2)
			{
				decoded = new Tuple<TaskIdent, string>(TaskIdent.connGeometry, null);
				return false;
			}

			TaskIdent task;
			if (!Enum.TryParse(parts[0], out task))
			{
				decoded = new Tuple<TaskIdent, string>(TaskIdent.connGeometry, null);
				return false;
			}

			decoded = new Tuple<TaskIdent, string>(task, parts[1]);
			return true;
		}

		// The transaction names that the editor item tells apart (ConnEditorItem.SelfModif).
		public const string PreDesign = "PreDesign";
		public const string ApplyTemplate = "ApplyTemplate";
		public const string ApplySimpleTemplate = "ApplySimpleTemplate";
		public const string SetParamToModel = "SetParamToModel";
		public const string DeleteAllLoading = "DeleteAllLoading";
		public const string UpdateLoading = "UpdateLoading";
		public const string AddConnection = "AddConnection";
		public const string SetMemberLenght = "SetMemberLenght";
		public const string ApplyConnectionDesign = "ApplyConnectionDesign";
	}
}
