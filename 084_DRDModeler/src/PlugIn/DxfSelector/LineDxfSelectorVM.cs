/*
 * View model for selecting lines from a DXF drawing, built on DxfSelectorVM. It resolves a
 * LineLoadDxfSelectorDAL from the Unity container when the base asks for a service, adds its own
 * ribbon group bound to itself, and turns three action strings into calls on that service. Other
 * actions, and enabling for all but the first, are handed to helpers that take this.
 */
using SyneLin.DxfSelector;
using Unity;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PrideZa.Imageating;

namespace DRDModeler.PlugIn.DxfSelector
{
	public class LineDxfSelectorVM : DxfSelectorVM
	{
		/// <summary>
		/// Set only in CreateService, and every service call below reads it, so CreateService must
		/// have run before any action or scene request.
		/// </summary>
		private LineLoadDxfSelectorDAL myService;

		public LineDxfSelectorVM(IUnityContainer container, SyneLin.Common.PlugIn.IPlugIn owner)
			: base(container, owner)
		{
			// The constructor passes Visibility.Collapsed for this view model to
			// ImageCollection.QuotePlugin.
			ImageCollection.QuotePlugin(this, Visibility.Collapsed);
		}

		protected LineLoadDxfSelectorDAL Service
		{
			get { return myService; }
		}

		/// <summary>
		/// The same resolved instance is kept in myService and returned to the base, so the Service
		/// property and the base class share one DAL.
		/// </summary>
		protected override IDxfSelectorDAL CreateService(IUnityContainer container)
		{
			myService = container.Resolve<LineLoadDxfSelectorDAL>();
			return myService;
		}

		/// <summary>
		/// A new ribbon group is created on each call, given this view model through
		/// ControlService.QuotePlugin, and appended to the list.
		/// </summary>
		protected override void AddingRibbonControls(List<Control> listRibbon)
		{
			var g = ProcessStream.QuotePlugin();
			ControlService.QuotePlugin(g, this);
			FunctionHelper.QuotePlugin(listRibbon, g);
		}

		protected override void OnAction(string arg)
		{
			// The first action passes the service the same key it was matched on plus a delegate
			// that sends any returned string to DialogInvoker.QuotePlugin.
			// DirectorySet.QuotePlugin runs right after the call is issued, not from a completion
			// callback.
			if (RegistrySet.QuotePlugin(arg, OutlineTree.QuotePlugin(19354)))
			{
				GroupTable.QuotePlugin(myService, OutlineTree.QuotePlugin(19354), delegate(string s) { DialogInvoker.QuotePlugin(this, s); });
				DirectorySet.QuotePlugin(this);
				return;
			}
			else if (RegistrySet.QuotePlugin(arg, OutlineTree.QuotePlugin(19367)))
			{
				// In this branch and the next, DirectorySet.QuotePlugin runs only from the
				// callback, after the service reports completion.
				NodeSite.QuotePlugin(myService, () => { DirectorySet.QuotePlugin(this); });
				return;
			}
			else if (RegistrySet.QuotePlugin(arg, OutlineTree.QuotePlugin(19388)))
			{
				OptionsStack.QuotePlugin(myService, () => { DirectorySet.QuotePlugin(this); });
				return;
			}

			else
				StreamContext.QuotePlugin(this, arg);
		}

		protected override bool CanAction(string arg)
		{
			// The first action is enabled only when the count-like value is above zero, so a
			// result of 0 disables it.
			if (RegistrySet.QuotePlugin(arg, OutlineTree.QuotePlugin(19354)))
				return ReferenceType.QuotePlugin(BitmapHelper.QuotePlugin(this)) > 0;
			return ViewInvoker.QuotePlugin(this, arg);
		}

		protected override void DetailSceneProvider(System.Action<CI.SceneDrw2D.Scene2D> callback)
		{
			// The service builds the scene, and the lambda forwards it to the caller's callback.
			ComponentScope.QuotePlugin(myService, (sc) => DeploymentResolverPcitureEditor.QuotePlugin(callback, sc));
		}

		private void DisplayErrorMessage(string s)
		{
			AssistantCollection.QuotePlugin(s);
		}
	}
}
