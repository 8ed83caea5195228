using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row that picks an entity and first the kind of part it is (beam, plate, work
	/// plane ...). The kinds offered are the definition's setup (<see cref="RequiredPartTypeDescritionArray"/>);
	/// a new kind is written to the data and handed on, and the command's validation gives the
	/// list of entities of that kind.
	/// </summary>
	public class SelectEntityByPartTypeVM : SelectPropertyVM<SelectOpCmdWithFilterSwitchProp>
	{
		public SelectEntityByPartTypeVM(DefineRec def, DataRec data, IUnityContainer container, string category, DataRec filter, Action<DataRec> onChanged)
			: base(def, data, container, category, filter, onChanged)
		{
			var kinds = def.Setup == null ? null : DataSerializer.ReadBIN(def.Setup, typeof(RequiredPartTypeDescritionArray)) as RequiredPartTypeDescritionArray;
			PartTypes = kinds?.Items ?? new RequiredPartTypeDescrition[0];
		}

		/// <summary>The kinds of part the user can choose from.</summary>
		public IList<RequiredPartTypeDescrition> PartTypes { get; }

		/// <summary>The kind of part chosen.</summary>
		public RequiredPartType PartType
		{
			get { return new DataWrapper<SelectOpCmdWithFilterSwitchProp>(myData).Value.PartType; }
			set
			{
				var wr = new DataWrapper<SelectOpCmdWithFilterSwitchProp>(myData);
				if (wr.Value.PartType == value)
				{
					return;
				}

				wr.Value.PartType = value;
				wr.UpdateData();
				OnPropertyChanged(nameof(PartType));
				myOnChangedData?.Invoke(myData);
			}
		}
	}
}
