/*
 * Plug-in that opens the tendon DXF selector in single-selection mode. After base initialization
 * of the view model, the service is switched to single selection. GoDialog accepts an optional
 * header and passes the caller the service's tendon result, or null when no service comes back.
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
	public class TendonSingleDxfSelectorPlugIn : DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonSingleDxfSelectorVM>
	{
		public TendonSingleDxfSelectorPlugIn(IUnityContainer container)
			: base(container)
		{
		}

		protected override void InitializeVMController(TendonSingleDxfSelectorVM myVMController)
		{
			// The base setup runs first so that the view model's service exists before the mode is
			// set.
			base.InitializeVMController(myVMController);
			myVMController.SetSingleSelection();
		}

		public static void GoDialog(IUnityContainer container, Action<TendonResultData> callback, ContentControl owner, string header = null)
		{
			MemoryStream bytes = DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonSingleDxfSelectorVM>.LoadDxfStream(null);
			IUnityContainer unityContainer = container;
			string header2;
			// A null header falls back to the shared tendon selector header, and any other value
			// is used as given.
			if (header != null)
			{
				header2 = header;
			}
			else
			{
				header2 = Resources.TendonDxfSelectorHeader;
			}
			DxfSelectorPlugIn<TendonDxfSelectorDAL, TendonSingleDxfSelectorVM>.GoDialog<TendonSingleDxfSelectorPlugIn>(unityContainer, header2, bytes, service =>
			{
				// A missing service is reported as a null result rather than skipping the
				// callback.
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
