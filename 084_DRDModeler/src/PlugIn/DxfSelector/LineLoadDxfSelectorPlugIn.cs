/*
 * Plug-in that pairs LineLoadDxfSelectorDAL with LineLoadDxfSelectorVM through the generic
 * DxfSelectorPlugIn, sets up each view model it creates, and offers a static entry point that
 * opens the selector as a dialog.
 */
using DRDModeler.Properties;
using SyneLin.Prestress.DataContract;
using SyneLin.DxfSelector;
using Unity;
using System;
using System.Windows.Controls;
using PrideZa.Imageating;

namespace DRDModeler.PlugIn.DxfSelector
{
	public class LineLoadDxfSelectorPlugIn : DxfSelectorPlugIn<LineLoadDxfSelectorDAL, LineLoadDxfSelectorVM>
	{
		public LineLoadDxfSelectorPlugIn(IUnityContainer container)
			: base(container)
		{
		}

		protected override void InitializeVMController(LineLoadDxfSelectorVM myVMController)
		{
			// The controller is first linked to this plug-in and only then passed to
			// Builder.QuotePlugin.
			TextFileDictionary.QuotePlugin(this, myVMController);
			Builder.QuotePlugin(myVMController);
		}

		public static void GoDialog(IUnityContainer container, Action<TendonResultData> callback, ContentControl owner)
		{
			var im = OutlineTree.QuotePlugin(19504);
			var iv = ResourceStack.QuotePlugin(null);
			// A null dialog result still calls the callback, with null, so callers always hear
			// back. Any other result goes to QueueTokenPcitureEditor.QuotePlugin with the
			// callback.
			GoDialog<LineLoadDxfSelectorPlugIn>(container, im, iv,
							s => { if (s == null) PluginEventArgsPcitureEditor.QuotePlugin(callback, null); else QueueTokenPcitureEditor.QuotePlugin(s, callback); }, owner);
		}
	}
}
