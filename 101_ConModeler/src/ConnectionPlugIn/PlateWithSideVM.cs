using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row that picks a plate from the command's filter, and the side of it
	/// (<see cref="PlateWithSideCmdProp.PlateSide"/>) the command works on.
	/// </summary>
	public class PlateWithSideVM : SelectPropertyVM<PlateWithSideCmdProp>
	{
		public PlateWithSideVM(DefineRec def, DataRec data, IUnityContainer container, string category, IDictionary<int, IUnitData> units, DataRec filter, Action<DataRec> onChanged)
			: base(def, data, container, category, filter, onChanged)
		{
		}

		/// <summary>The side of the plate chosen.</summary>
		public PlateSideCode PlateSide
		{
			get { return new DataWrapper<PlateWithSideCmdProp>(myData).Value.PlateSide; }
			set
			{
				var wr = new DataWrapper<PlateWithSideCmdProp>(myData);
				if (wr.Value.PlateSide == value)
				{
					return;
				}

				wr.Value.PlateSide = value;
				wr.UpdateData();
				OnPropertyChanged(nameof(PlateSide));
				myOnChangedData?.Invoke(myData);
			}
		}
	}
}
