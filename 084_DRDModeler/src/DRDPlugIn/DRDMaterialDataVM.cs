/*
 * View model over a DRDMaterialDataWr that exposes a lazily built material library item. Reading
 * LibItem creates the item on first access. CloseLibItem and LibItemRefresh drop it, and the
 * Markup call makes the grid read LibItem again, which rebuilds it. Refresh also drops the item
 * once its actual data no longer equals the wrapper's LibData.
 */
using System;
using System.Collections.Generic;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.Common;
using DRDModeler.ModelViewModels;
using SyneLin.WsBasicTypes;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class DRDMaterialDataVM : DiViewModel<DRDMaterialDataWr>, IPGViewModel
	{
		public DRDMaterialDataVM(IUnityContainer container) : base(container)
		{
		}

		#region IPGViewModel implementation

		void InitializeLibItem()
		{
			if (myLibItem != null)
				return;
			myLibItem = CreateLibItem(() => Markup(MarkType.AdditionalDataChanged));
			// Caps the item's history at 300 entries.
			myLibItem.ItemHistoryMaxCount = 300;
		}
		WsLibMultiItemVM myLibItem;

		public WsLibMultiItemVM CreateLibItem(Action callback)
		{
			var libService = myWrValue.Container.Resolve<IDalWsLibMulti>(myWorkSpaceLibName);
			// Non-null results chosen in the item are stored back into the wrapper.
			var ret = new DRDMaterialItemVM(libService, myWrValue.WorkSpaceNameDir, myWrValue.Materials, OnWorkspaceChanged,  (r) => {
					if (r != null)
						myWrValue.SetLibData(r);
				});
			// After the item loads, any actual data that has no filter, or that the wrapper has no
			// LibData for, gets an IntParam filter built from MaterialId. It is then stored as the
			// wrapper's LibData, and the callback raises AdditionalDataChanged.
			ret.Refresh(b => {
				if (myWrValue.LibData == null && ret.ActualData != null)
				{
					var newitem = ret.ActualData;
					var param = new IntParam();
					param.Values = MaterialId;
					newitem.Filter = param.ToDataRec();
					myWrValue.LibData = ret.ActualData;
				}
				if (ret.ActualData != null)
				{
					if (ret.ActualData.Filter == null)
					{
						var newitem = ret.ActualData;
						var param = new IntParam();
						param.Values = MaterialId;
						newitem.Filter = param.ToDataRec();
						myWrValue.LibData = ret.ActualData;
					}
				}
				callback();
			}, myWrValue.LibData);
			return ret;
		}

		public void CloseLibItem()
		{
			if (myLibItem != null)
			{
				myLibItem.CloseUC();
				myLibItem = null;
			}
		}

		public void Refresh()
		{
			if (myLibItem != null)
			{
				// This is a reference comparison, so replacing the wrapper's LibData with any
				// other object discards the item.
				if (myLibItem.ActualData != myWrValue.LibData)
				{
					myLibItem.CloseUC();
					myLibItem = null;
					Markup(nameof(LibItem));
				}
			}
		}

		public List<int> MaterialId =>
			myWrValue.MaterialId;

		public WsLibMultiItemVM LibItem
		{
			get { InitializeLibItem(); return myLibItem; }
		}

		public void LibItemRefresh()
		{
			CloseLibItem();
			Markup(nameof(LibItem));
		}

		public IEnumerable<IPropertyGridItem> PropertyCollection =>
				PropertyGrid.PropertyCollection;
		#endregion IPGViewModel implementation

		public override void AfterDelete()
		{
			Refresh();
		}

	}
}
