/*
 * Client for a remote service reached through ITendonDxfSelector. Each public method names a
 * remote operation by a key string, packs its arguments into an object array, and runs the
 * caller's callback when the reply comes. Every callback is checked for null, so passing null
 * sends the request and drops the result.
 */
using SyneLin.Common;
using SyneLin.DxfSelector;
using SyneLin.Prestress.DataContract;
using SyneLin.Prestress.DxfSelector;
using SyneLin.WsLib;
using CI.SceneDrw2D;
using System;
using PrideZa.Imageating;

namespace DRDModeler.PlugIn.DxfSelector
{
	public class LineLoadDxfSelectorDAL : DxfSelectorDAL<ITendonDxfSelector>
	{
		public LineLoadDxfSelectorDAL(IWsPipe wsDal)
			: base(wsDal)
    { }

		/// <summary>
		/// The interface is resolved before a Scene2D is built from it, so the scene reflects the
		/// resolved remote object.
		/// </summary>
		public void DetailScene2D(Action<Scene2D> callback)
		{
			myService.ResolveInterface<ITendonDxfSelector>(i => { Scene2D sc = DiskInfoPcitureEditor.QuotePlugin(i); if(callback != null) DeploymentResolverPcitureEditor.QuotePlugin(callback, sc); });
		}

		public void ResultData(Action<TendonResultData> callback)
		{
			// No arguments are sent, and the TendonResultData reply goes to the callback
			// unchanged.
			myService.Invoke<ITendonDxfSelector, TendonResultData>(null,
									OutlineTree.QuotePlugin(19417),
									new object[0],
									(ret) => { if (callback != null)PluginEventArgsPcitureEditor.QuotePlugin(callback, ret); });
		}

		public void Select(string action, Action<string> callback)
		{
			// The action text is wrapped in a parameter object and sent together with a second
			// value derived from this DAL. The reply is converted by
			// ConfigManagerPcitureEditor.QuotePlugin before it reaches the callback.
			var actionParam = SymbolManager.QuotePlugin();
			AddinHelper.QuotePlugin(actionParam, action);
			myService.Invoke<ITendonDxfSelector, StringParam>(null,
									OutlineTree.QuotePlugin(19354),
									new object[] { actionParam, ActionTree.QuotePlugin(ActivatorOptions.QuotePlugin(this)) },
									(ret) => { if (callback != null)ImageLayoutResourceContext.QuotePlugin(callback, ConfigManagerPcitureEditor.QuotePlugin(ret)); });
		}

		public void RemoveLast(Action callback)
		{
			// RemoveLast and ClearSelection send no arguments and differ only in the operation
			// key.
			myService.Invoke<ITendonDxfSelector>(null, OutlineTree.QuotePlugin(19367), new object[0], () => { if (callback != null)DriveAttribute.QuotePlugin(callback); });
		}

		public void ClearSelection(Action callback)
		{
			myService.Invoke<ITendonDxfSelector>(null, OutlineTree.QuotePlugin(19388), new object[0], () => { if (callback != null)DriveAttribute.QuotePlugin(callback); });
		}

		public void MultiSelection(bool multi, Action callback)
		{
			// The bool is wrapped in a parameter object instead of being sent bare;
			// TransformedPreview does the same with its own key.
			var multiParam = LineInfo.QuotePlugin();
			NetworkResolver.QuotePlugin(multiParam, multi);
			myService.Invoke<ITendonDxfSelector>(null, OutlineTree.QuotePlugin(19438), new object[] { multiParam }, () => { if (callback != null)DriveAttribute.QuotePlugin(callback); });
		}

		public void TransformedPreview(bool transform, Action callback)
		{
			var transformParam = LineInfo.QuotePlugin();
			NetworkResolver.QuotePlugin(transformParam, transform);
			myService.Invoke<ITendonDxfSelector>(null, OutlineTree.QuotePlugin(19467), new object[] { transformParam }, () => { if (callback != null)DriveAttribute.QuotePlugin(callback); });
		}
	}
}
