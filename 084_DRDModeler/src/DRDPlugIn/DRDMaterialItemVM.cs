/*
 * Material library item that forwards changes of its actual data to a stored callback. It also
 * builds custom property-grid items for three definition names and throws NotSupportedException
 * for any other name.
 */
using System;
using System.Collections.Generic;
using DRDModeler.ModelViewModels;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.IdeaProject;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsBasicTypes;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class DRDMaterialItemVM : WsLibMultiItemVM
	{
		private Action<LibItemData> myOnResult;
		private IUnityContainer myContainer;

		public override void OnChangedActualData(LibItemData newData)
		{
			if (myOnResult != null)
				myOnResult(newData);
		}

		public override IPropertyGridItem CreateUnknownObject(DefineRec item, DataRec data, String cat, DataRec filter,
				IDictionary<int, IUnitData> units, Action<DataRec> action)
		{
			// Both thin-walled names produce the same ThinWalledPGItem type, and only the
			// definition passed in differs.
			switch (item.Name)
			{
				case "Allowable alt. stresses":
					return new AllowableAltStressesPGItem(item, data, cat, units, myContainer, action);
				case "Thin-walled effect":
					return new ThinWalledPGItem(item, data, cat, units, myContainer, action);
				case "Thin-walled effect (other)":
					return new ThinWalledPGItem(item, data, cat, units, myContainer, action);

				default:
					throw new NotSupportedException();
			}
		}
	}
}
