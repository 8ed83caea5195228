using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The library item of a DRD task's code setup (the editor item's <c>CodeSetupItem</c>): the
	/// properties of the design code's setup, moved into the task's setup (<see cref="ToSM"/>) and
	/// back (<see cref="FromSM"/>), as the editor item does with the stored code setup.
	/// </summary>
	public abstract class CodeSetupItem : WsLibItem
	{
		protected CodeSetupItem(IUnitsProvider units = null)
			: base(units)
		{
		}

		/// <summary>Writes the stored properties into the task's setup.</summary>
		public abstract void ToSM(IDRDSetup setup, LibItemData data);

		/// <summary>Writes the task's setup back into the stored properties.</summary>
		public abstract void FromSM(LibItemData data, IDRDSetup setup);
	}
}
