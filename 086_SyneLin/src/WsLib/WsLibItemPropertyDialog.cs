using System;

namespace SyneLin.WsLib
{
	/// <summary>
	/// The dialog of one library item under the name 101's BoltAssemblyPropertyVM opens it by: the
	/// library item dialog <see cref="WsLibItemDialog"/>.
	/// </summary>
	public class WsLibItemPropertyDialog : WsLibItemDialog
	{
		public WsLibItemPropertyDialog(WsLibItemVM item, Action<bool?> onResult)
			: base(item, onResult)
		{
		}
	}
}
