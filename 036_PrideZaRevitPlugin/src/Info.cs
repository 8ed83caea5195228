/*
 * A Revit external command that does nothing and always reports success.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrideZa.RevitPlugin
{
	/// <summary>
	/// In manual transaction mode, Revit opens no transaction for this command.
	/// </summary>
	[Regeneration(RegenerationOption.Manual)]
	[Transaction(TransactionMode.Manual)]
	public class Info : IExternalCommand
	{
		[System.STAThread]
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			return Result.Succeeded;
		}
	}
}
