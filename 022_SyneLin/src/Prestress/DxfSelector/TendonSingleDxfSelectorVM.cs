/*
 * Tendon selector view model that switches its service to single selection, which the
 * single-selection plug-in calls after base initialization.
 */
using SyneLin.Common.PlugIn;
using Unity;

namespace SyneLin.Prestress.DxfSelector
{
	public class TendonSingleDxfSelectorVM : TendonDxfSelectorVM
	{
		public TendonSingleDxfSelectorVM(IUnityContainer container, IPlugIn owner)
			: base(container, owner)
		{
		}

		public void SetSingleSelection()
		{
			TendonDxfSelectorDAL dxfSelectorDAL = base.Service;
			dxfSelectorDAL.SetSingleSelection(false, null);
		}
	}
}
