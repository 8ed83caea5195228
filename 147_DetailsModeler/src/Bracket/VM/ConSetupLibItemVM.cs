/*
 * Relays each change of actual library item data to an optional stored callback.
 */
using SyneLin.WsLib;
using System;

namespace DetailsModeler.Bracket.VM
{
	public class ConSetupLibItemVM : WsLibItemVM
	{
		private Action<LibItemData> myOnResult;

		public override void OnChangedActualData(LibItemData newData)
		{
			// With no callback set, the new data is dropped.
			if (myOnResult != null)
			{
				myOnResult(newData);
			}
		}
	}
}
