/*
 * Tendon selector view model that switches its service to reference-line selection, which the
 * reference-line plug-in calls after base initialization.
 */
using SyneLin.Common.PlugIn;
using Unity;

namespace SyneLin.Prestress.DxfSelector
{
	public class TendonRefLineDxfSelectorVM : TendonDxfSelectorVM
	{
		public TendonRefLineDxfSelectorVM(IUnityContainer container, IPlugIn owner)
			: base(container, owner)
		{
		}

		public void SetReferenceLineSelection()
		{
			TendonDxfSelectorDAL dxfSelectorDAL = base.Service;
			dxfSelectorDAL.SetReferenceLineSelection(false, null);
		}
	}
}
