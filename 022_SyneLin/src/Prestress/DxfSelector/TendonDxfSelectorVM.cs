/*
 * View model for the tendon DXF selection screen, built on the shared DXF selector base. myService
 * is set only in the CreateService override, so it is null until that override has run. Ribbon
 * actions are routed by name to the service, and the command states are refreshed after each one.
 * Confirmation is allowed only while some geometry is selected, and anything not handled here
 * falls through to the base.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using CI.SceneDrw2D;
using SyneLin.Common.PlugIn;
using SyneLin.DxfSelector;
using Unity;

namespace SyneLin.Prestress.DxfSelector
{
	public class TendonDxfSelectorVM : DxfSelectorVM
	{
		private TendonDxfSelectorDAL myService;

		protected TendonDxfSelectorDAL Service => myService;

		public TendonDxfSelectorVM(IUnityContainer container, IPlugIn owner)
			: base(container, owner)
		{
		}

		protected override IDxfSelectorDAL CreateService(IUnityContainer container)
		{
			// The resolved service is kept in the field used by every other member and by
			// subclasses, and it is also returned to the base.
			myService = container.Resolve<TendonDxfSelectorDAL>();
			return myService;
		}

		protected override void AddingRibbonControls(List<Control> listRibbon)
		{
			List<Control> list = listRibbon;
			TendonDxfSelectionRibbonGroup tendonDxfSelectionRibbonGroup = new TendonDxfSelectionRibbonGroup();
			// The ribbon group binds to this view model.
			tendonDxfSelectionRibbonGroup.DataContext = this;
			list.Add(tendonDxfSelectionRibbonGroup);
		}

		protected override void OnAction(string arg)
		{
			if (arg == DxfSelectionRibbonGroup.confirmationAction)
			{
				// Confirm and clear pass their action name and an error callback, then refresh
				// command states at once.
				myService.ConfirmSelection(DxfSelectionRibbonGroup.confirmationAction, s => DisplayErrorMessage(s));
				RaiseCanExecuteChanged();
			}
			else if (arg == DxfSelectionRibbonGroup.selectionClear)
			{
				myService.ClearSelection(DxfSelectionRibbonGroup.selectionClear, s => DisplayErrorMessage(s));
				RaiseCanExecuteChanged();
			}
			else if (arg == DxfSelectionRibbonGroup.selectStraightLines)
			{
				// Line selections refresh command states from the service's callback instead of
				// immediately.
				myService.SelectStraightLines(() => RaiseCanExecuteChanged());
			}
			else if (arg == DxfSelectionRibbonGroup.selectSectionLines)
			{
				myService.SelectSectionLines(() => RaiseCanExecuteChanged());
			}
			else
			{
				base.OnAction(arg);
			}
		}

		protected override bool CanAction(string arg)
		{
			if (arg == DxfSelectionRibbonGroup.confirmationAction)
			{
				// For example, an empty selection gives Count 0, which disables confirmation.
				List<int> ids = ExtractSelectedGeometry();
				return ids.Count > 0;
			}
			return base.CanAction(arg);
		}

		protected override void DetailSceneProvider(Action<Scene2D> callback)
		{
			// Forwards the scene produced by the service to the caller's callback.
			myService.GetSceneSizeDrawing(sc => callback(sc));
		}

		private void DisplayErrorMessage(string s)
		{
			// Errors are only written to console output, not shown in the interface.
			Console.WriteLine(s);
		}
	}
}
