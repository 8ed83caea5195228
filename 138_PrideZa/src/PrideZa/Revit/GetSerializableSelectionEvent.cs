using Autodesk.Revit.UI;
using PrideZa.CADCommon;
using RvtDwgAddon;

namespace PrideZa.Revit
{
	/// <summary>
	/// External event wrapper for a selection as it is stored: its objects read from the steel
	/// fabrication model.
	/// </summary>
	public class GetSerializableSelectionEvent : RevitEventWrapper<SelectionDescriptorRevit, SelectionDescriptorSerializable>
	{
		public override SelectionDescriptorSerializable Execute(UIApplication app, SelectionDescriptorRevit args)
		{
			using (new FabricationTransaction(app.ActiveUIDocument.Document, false, "Serialize selection"))
			{
				return args.GetForSerialize();
			}
		}
	}
}
