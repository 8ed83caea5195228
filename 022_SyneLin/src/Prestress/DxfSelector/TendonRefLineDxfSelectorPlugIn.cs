/*
 * Plug-in that opens the tendon DXF selector in reference-line mode. After the base initializes
 * the view model, the service is switched to reference-line selection. GoDialog opens the dialog
 * with a fixed header and passes the caller either the service's tendon result or null.
 */
using System;
using System.IO;
using System.Windows.Controls;
using SyneLin.DxfSelector;
using SyneLin.Prestress.DataContract;
using SyneLin.Strings;
using Unity;

namespace SyneLin.Prestress.DxfSelector
{
	public class TendonRefLineDxfSelectorPlugIn : DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonRefLineDxfSelectorVM>
	{
		public TendonRefLineDxfSelectorPlugIn(IUnityContainer container)
			: base(container)
		{
		}

		protected override void InitializeVMController(TendonRefLineDxfSelectorVM myVMController)
		{
			// The base setup must run first so that the view model's service exists before the
			// mode is set.
			base.InitializeVMController(myVMController);
			myVMController.SetReferenceLineSelection();
		}

		public static void GoDialog(IUnityContainer container, Action<TendonResultData> callback, ContentControl owner)
		{
			MemoryStream memoryStream = DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonRefLineDxfSelectorVM>.LoadDxfStream(null);
			IUnityContainer unityContainer = container;
			DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonRefLineDxfSelectorVM>.GoDialog<TendonRefLineDxfSelectorPlugIn>(unityContainer, Resources.TendonDxfSelectorHeader, memoryStream, service =>
			{
				// A null service reaches the caller as a null result, so the callback runs in both
				// cases.
				if (service == null)
				{
					callback(null);
					return;
				}
				service.GetResult(callback);
			}, owner);
		}
	}
}
