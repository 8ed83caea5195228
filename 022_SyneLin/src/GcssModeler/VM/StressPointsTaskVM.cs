/*
 * Keeps the stress point (fibre) list of a cross-section editor task in step with the shared table
 * collection, and swaps in this task's drawing setup while the task is active. Fibres are added,
 * updated or removed through the StressPoint table collection, and the view list is reset or
 * refreshed from it. Activated must run before Leaved, because Leaved restores the setup that
 * Activated stored in hold. Deletions wait on a background thread until no calculation is running,
 * then run on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using CI.CrossSection;

using SyneLin.WsLibCssClient;
using SyneLin.WsBase;
using SyneLin.WsLibCssService.Gcss;
using SyneLin.WsLibCssService.Gcss.DataContract;
using SyneLin.Common;
using SyneLin.GcssModeler.Wrapper;
using SyneLin.GcssModeler.Utils;
using Telerik.Windows.Controls.GridView;
using Prism.Commands;
using Unity;

namespace SyneLin.GcssModeler.VM
{
	public class StressPointsTaskVM : GcssEditorTaskVMBase
	{
		private DiViewModelList<StressPointDataItemVM> stressPoints;
		/// <summary>
		/// Drawing setup used while this task is active; Leaved overwrites it with whatever setup
		/// the parent holds at that moment, so changes made during the task carry over to the next
		/// activation.
		/// </summary>
		private GcssDrawingSetup myViewSetting;
		private GcssDrawingSetup hold;
		/// <summary>
		/// TaskID that hold had before Activated overwrote it, so Leaved can put it back.
		/// </summary>
		private TaskID holdTaskID;

		public DelegateCommand<string> ActionCommand { get; private set; }

		public StressPointsTaskVM(GcssEditorVM mainVM, IUnityContainer container,
			IGcssEditorDAL service) : base(mainVM, container, service)
		{
			stressPoints = new DiViewModelList<StressPointDataItemVM>(this, mainVM.TableIdentifiers.GetTableIdentifier(DataType.StressPoint.ToString()));

			stressPoints.OnChangedActualId += stressPoints_OnChangedActualId;
			this.stressPoints.OnChangedActualItem += stressPoints_OnChangedActualItem;

			ActionCommand = new DelegateCommand<string>(OnAction, CanAction);

			//Setup
			myViewSetting = new GcssDrawingSetup()
			{
				CollisionSetting = CollisionSetting.ConsiderCollisionInObjectAssignment,
				ColorBy = ColorBy.Fibre,
				CalculateResInCenter = true,
				TaskID = TaskID.PointsInSection,
				UseTransparency = false,
				VisualizeSolids = true
			};
		}

		#region VM

		public override void InitializeVM()
		{
			stressPoints.Reset(null);
		}


		public override void CleanVM()
		{
			stressPoints.Clear();
		}

		#endregion

		#region TopoChanges

		public override void Activated()
		{
			// Stores the parent's current setup so Leaved can restore it.
			hold = mainVM.ParentVM.DrawingSetup;

			// The kept setup also gets this task's TaskID until it is restored.
			holdTaskID = hold.TaskID;
			hold.TaskID = TaskID.PointsInSection;

			// Fallback for when no setup of this task's own exists: it takes the parent's setup
			// object itself and sets this task's display options on it.
			if (myViewSetting == null)
			{
				myViewSetting = mainVM.ParentVM.DrawingSetup;

				myViewSetting.CollisionSetting = CollisionSetting.ConsiderCollisionInObjectAssignment;
				myViewSetting.ColorBy = ColorBy.Fibre;
				myViewSetting.CalculateResInCenter = true;
				myViewSetting.TaskID = TaskID.PointsInSection;
				myViewSetting.UseTransparency = false;
				myViewSetting.VisualizeSolids = true;
			}

			mainVM.ParentVM.DrawingSetup = myViewSetting;
		}

		public override void Leaved()
		{
			myViewSetting = mainVM.ParentVM.DrawingSetup;

			// Depends on Activated having run first; otherwise hold is null.
			hold.TaskID = holdTaskID;
			mainVM.ParentVM.DrawingSetup = hold;
		}

		public override void Dispose()
		{
			stressPoints.Clear();
			base.Dispose();
		}

		#endregion

		public DiViewModelList<StressPointDataItemVM> StressPoints {
			get { return stressPoints;  }
		}

		public void AddGcssFibres(List<IGcssFibre> newFibres)
		{
			IDiWrapperCollection ddd = mainVM.TableIdentifiers.GetTableIdentifier(DataType.StressPoint.ToString());

			foreach (IGcssFibre f in newFibres)
			{
				StressPointDataItemWrapper x = new StressPointDataItemWrapper();
				// Each new fibre gets its own wrapper and is added to the shared StressPoint
				// collection; the list is reset once, after all fibres are added, rather than
				// after each one.
				x.Update(f, 0, null, false);
				int id = ddd.AddSimple(x);
			}

			stressPoints.Reset(null);
		}

		public void RemovePredefinedFibresOfComponent(int cssComponentId)
		{
			// Matches are gathered first and removed in a second loop, so stressPoints.Items is
			// not changed while it is being enumerated.
			List<StressPointDataItemVM> items = new List<StressPointDataItemVM>();
			foreach (StressPointDataItemVM p in stressPoints.Items)
			{
				if (p.CssComponent.Key == cssComponentId)
				{
					if(!p.IsUserDefined)
					{
						items.Add(p);
					}
				}
			}
			foreach (StressPointDataItemVM x in items)
			{
				bool result = stressPoints.Collection.RemoveSimple(x.Wrapper);
			}
		}

		public void RemoveAllFibresOfComponent(int cssComponentId)
		{
			List<StressPointDataItemVM> items = new List<StressPointDataItemVM>();
			foreach (StressPointDataItemVM p in stressPoints.Items)
			{
				if (p.CssComponent.Key == cssComponentId)
				{
					items.Add(p);
				}
			}
			foreach (StressPointDataItemVM x in items)
			{
				bool result = stressPoints.Collection.RemoveSimple(x.Wrapper);
			}
		}

		public void UpdatePredefinedFibresOfComponent(List<IGcssFibre> fibres, int cssComponentId)
		{
			// Predefined (not user-defined) points of the component are candidates for removal;
			// each one a fibre matches is updated and dropped from the list, and whatever remains
			// is removed.
			List<StressPointDataItemVM> items = new List<StressPointDataItemVM>();
			foreach (StressPointDataItemVM p in stressPoints.Items)
			{
				if (p.CssComponent.Key == cssComponentId && !p.IsUserDefined)
				{
					items.Add(p);
				}
			}

			foreach (IGcssFibre fibre in fibres)
			{
				// Matches by Id only when the fibre's Id is positive. A fibre with Id 0 or -1
				// matches nothing, and a fibre with no matching point is not added here.
				StressPointDataItemVM item= items.FirstOrDefault(x => (fibre.Id > 0 ? fibre.Id == x.Id : false));
				if(item!=null)
				{
					item.Wrapper.StressPoint = fibre as StressPointDataItem;
					bool result = items.Remove(item);
				}
			}

			foreach (StressPointDataItemVM x in items)
			{
				bool result = stressPoints.Collection.RemoveSimple(x.Wrapper);
			}
		}

		public void RefreshFibreStressCoefficients(Action callback)
		{
			// The reply comes back asynchronously, so this method returns before any point is
			// updated.
			service.GetCoresForFibres(mainVM.ProjectId, retval =>
			{
				StressPointDataItem[] asdf = retval.Data;
				for (int i = 0; i < asdf.Length; i++)
				{
					// Points are matched by Id, so a returned record with no matching point is
					// ignored.
					var item = stressPoints.Items.FirstOrDefault(x => x.Id == asdf[i].Id);
					if (item != null)
					{
						item.Wrapper.StressPoint = asdf[i];
					}
				}
				// A given callback takes over the work of the final list reset; the list is reset
				// only when no callback is given.
				if (callback != null)
					callback();
				else
					stressPoints.Reset(null);
			});
		}

		//Used from footer button

		void AddEmptyFibre()
		{
			// Uses the selected component when its id is positive, otherwise the first component.
			// CanAction enables the footer add only when components exist, so Items is not empty
			// here.
			int CSS_Component_Id = mainVM.CurrentCrossSection.Components.ActualId > 0 ? mainVM.CurrentCrossSection.Components.ActualId : mainVM.CurrentCrossSection.Components.Items.FirstOrDefault().Id;
			IDiWrapperCollection collection = mainVM.TableIdentifiers.GetTableIdentifier(DataType.StressPoint.ToString());
			StressPointDataItem sp = new StressPointDataItem();
			sp.CssComponentId = CSS_Component_Id;
			// Creates a user-defined point at (0, 0) with Id -1 and a zero result.
			sp.Id = -1;
			sp.Type = StressPointType.UserDefined;
			sp.Y = 0.0;
			sp.Z = 0.0;
			sp.Result = 0.0;
			sp.FyInCenter = true;
			StressPointDataItem d = sp;
			StressPointDataItemWrapper w = new StressPointDataItemWrapper();
			w.Update(d, 0, null, false);
			int id = collection.AddSimple(w);
		}

		public void DeleteFibre(object arg)
		{
			if (arg == null)
				return;

			StressPointDataItemVM deletedPoint = arg as StressPointDataItemVM;

			if (deletedPoint == null)
				return;

			// Runs off the UI thread and returns at once. It polls every 100 ms, sleeping at least
			// once, until CalculationRunning is false, then removes the point on the dispatcher.
			Task task = Task.Factory.StartNew(() =>
			{
				do
				{
					System.Threading.Thread.Sleep(100);
				}
				while (mainVM.CalculationRunning);

				DispatcherHelper.Invoke(() =>
				{
					stressPoints.Collection.RemoveSimple(deletedPoint.Wrapper);
				}, true);
			});	
		}



		private void OnAction(string arg)
		{
			switch (arg)
			{
				case FooterCommandNames.ADD_NEW_ITEM:
					this.AddEmptyFibre();
					break;
				default:
					break;
			}
		}

		private bool CanAction(string arg)
		{
			switch (arg)
			{
				case FooterCommandNames.ADD_NEW_ITEM:
					// Keeps ADD_NEW_ITEM disabled while the cross-section has no components, which
					// guards the FirstOrDefault in AddEmptyFibre.
					return mainVM.CurrentCrossSection.Components.Items.Count > 0;
				default:
					return true;
			}
		}

		private void stressPoints_OnChangedActualItem(StressPointDataItemVM arg1, StressPointDataItemVM arg2)
		{
			// Redraws when the selected item changes, so the drawing follows the selection.
			mainVM.Redraw();
		}

		private void stressPoints_OnChangedActualId(IDiWrapperCollection arg1, int arg2, int arg3)
		{
			// Uses the third argument as the id of the item whose tables are shown.
			mainVM.ParentVM.ShowTablesForSelectedItem(arg3);
		}
	}
}
