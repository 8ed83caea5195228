/*
 * Code-behind for a WPF user control that lists a project's load cases and, for the load case
 * currently chosen in the model, shows grids of internal and end forces, point, line and surface
 * loads and general loads, each paired with a property grid. Loaded points the load-case grid at
 * the view model's model and subscribes to its current-case change. Each change detaches the other
 * grids from the previous case's attributes and attaches them to the new case's through
 * UpdateLoadImpulsesGrid. When a grid source's current item changes, PropertyChanged subscriptions
 * move to the new item and the matching property grid is rebound to its data. The shared state is
 * the grids' sources, bLoaded and the view model's SwitchTab, which picks the grid whose
 * evaluation item is replayed; Unloaded removes the subscriptions that Loaded and later changes
 * created, and the pasting handlers add rows so a pasted block fits.
 */
using SyneLin.WsBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SyneLin.DRDesign;
using Telerik.Windows.Controls;
using SyneLin.Controls;
using System.ComponentModel;
using Telerik.Windows.Controls.GridView;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for LoadsView.xaml
	/// </summary>
	public partial class LoadsView : UserControl
	{
		/// <summary>
		/// True between a completed Loaded and the next Unloaded, so setup and teardown each run
		/// once per load cycle; TabControl_SelectionChanged also does nothing while it is false.
		/// </summary>
		private bool bLoaded;

		/// <summary>
		/// Typed view of DataContext. It is null if DataContext is null and throws an
		/// InvalidCastException if DataContext holds another type, so every use depends on the
		/// constructor's assignment staying in place.
		/// </summary>
		private TaskLoadsVM myVM
		{
			get { return (TaskLoadsVM)DataContext; }
		}


		/// <summary>
		/// DataContext must be set before any myVM access below, because myVM reads it. Every grid
		/// source and property-grid menu starts as null, so nothing is shown until
		/// UserControl_Loaded attaches the model.
		/// </summary>
		public LoadsView(TaskLoadsVM inputVM)
		{
			InitializeComponent();
			DataContext = inputVM;
			this.loadCasesGrid.MyMTN = null;
			this.calCasePropertyGrid.MyMenu = null;
			this.internalForcesGrid.MyMTN = null;
			this.endForcesGrid.MyMTN = null;
			this.pointLoadsGrid.CPs = null;
			this.pointLoadsPropertyGrid.MyMenu = null;
			this.lineLoadsGrid.CPs = null;
			this.lineLoadsPropertyGrid.MyMenu = null;
			this.surfaceLoadsGrid.CPs = null;
			this.surfaceLoadsPropertyGrid.MyMenu = null;
			this.loadsGrid.CPs = null;
			this.loadsPropertyGrid.MyMenu = null;
			// The load-case header can neither add nor delete; its rows come only from the model.
			this.headerLoadCases.AddButton.ShowButton = false;
			this.headerLoadCases.DeleteButton.ShowButton = false;
			// All header buttons share the view model's HeaderCommand, and the string parameter
			// tells it which action to run; the delete parameters are the add parameters with the
			// suffix "_Ex".
			this.headerPointLoads.AddButton.Command = myVM.HeaderCommand;
			this.headerPointLoads.AddButton.CommandParameter = "CI_RCS_LOADS_POINT_LOADS_VM";
			this.headerPointLoads.DeleteButton.ShowButton = true;
			this.headerPointLoads.DeleteButton.Command = myVM.HeaderCommand;
			this.headerPointLoads.DeleteButton.CommandParameter = "CI_RCS_LOADS_POINT_LOADS_VM_Ex";
			this.headerPointLoads.CollapseButton.Command = myVM.HeaderCommand;
			// Collapse and expand send the same parameter, so HeaderCommand receives a single
			// request string for both directions.
			this.headerPointLoads.CollapseButton.CommandParameter = "command_collapseHeader";
			this.headerPointLoads.ExpandButton.Command = myVM.HeaderCommand;
			this.headerPointLoads.ExpandButton.CommandParameter = "command_collapseHeader";
			this.headerLineLoads.AddButton.Command = myVM.HeaderCommand;
			this.headerLineLoads.AddButton.CommandParameter = "CI_RCS_LOADS_LINE_LOADS_VM";
			this.headerLineLoads.DeleteButton.ShowButton = true;
			this.headerLineLoads.DeleteButton.Command = myVM.HeaderCommand;
			this.headerLineLoads.DeleteButton.CommandParameter = "CI_RCS_LOADS_LINE_LOADS_VM_Ex";
			this.headerLineLoads.CollapseButton.Command = myVM.HeaderCommand;
			this.headerLineLoads.CollapseButton.CommandParameter = "command_collapseHeader";
			this.headerLineLoads.ExpandButton.Command = myVM.HeaderCommand;
			this.headerLineLoads.ExpandButton.CommandParameter = "command_collapseHeader";
			this.headerSurfaceLoads.AddButton.Command = myVM.HeaderCommand;
			this.headerSurfaceLoads.AddButton.CommandParameter = "CI_RCS_LOADS_SURFACE_LOADS_VM";
			this.headerSurfaceLoads.DeleteButton.ShowButton = true;
			this.headerSurfaceLoads.DeleteButton.Command = myVM.HeaderCommand;
			this.headerSurfaceLoads.DeleteButton.CommandParameter = "CI_RCS_LOADS_SURFACE_LOADS_VM_Ex";
			this.headerLoads.AddButton.Command = myVM.HeaderCommand;
			this.headerLoads.AddButton.CommandParameter = "CI_RCS_LOADS_LOADS_VM";
			this.headerLoads.DeleteButton.Command = myVM.HeaderCommand;
			this.headerLoads.DeleteButton.CommandParameter = "CI_RCS_LOADS_LOADS_VM_Ex";
			this.headerLoads.CollapseButton.Command = myVM.HeaderCommand;
			this.headerLoads.CollapseButton.CommandParameter = "command_collapseHeader";
			this.headerLoads.ExpandButton.Command = myVM.HeaderCommand;
			this.headerLoads.ExpandButton.CommandParameter = "command_collapseHeader";
			// Columns come from the XAML, so this must follow InitializeComponent.
			SetColumnsVisibility();
		}

		/// <summary>
		/// Removes end-force columns by index, and the order matters. When IntelCore is false,
		/// original column 3 goes first, so the lower indices still refer to their original
		/// columns. Column 0 is then removed if the project holds more than one CreateMember1D
		/// command, and column 1 otherwise. When IntelCore is true, only column 1 is removed.
		/// </summary>
		private void SetColumnsVisibility()
		{
			if (!myVM.IntelCore)
				this.endForcesGrid.Columns.RemoveAt(3);
			int visi = 1;
			if (!myVM.IntelCore)
			{
				// Counts the project's commands whose action Guid equals
				// CreateMember1DCommandGuid; a count of 2 or more selects column 0.
				if (myVM.MyProject.MtnCommands.Commands.Count(g => g.MyAction.Guid.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0) > 1)
					visi = 0;
			}
			this.endForcesGrid.Columns.RemoveAt(visi);
		}

		/// <summary>
		/// Runs the first-time attachment for each load cycle: it points the load-case grid at the
		/// model, trims columns, subscribes to the model's current-case change and attaches the
		/// other grids to a case that is already current.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (!bLoaded)
			{
				this.loadCasesGrid.MyMTN = myVM.MyModel;
				//for DRD hide columns
				if (this.loadCasesGrid.Columns.Count > 4)
				{
					// For Cracking and Ultimate tasks, column 3 is removed before column 2, so
					// index 2 still names the original column 2.
					if (myVM.MyProject.ActualTask == DRDType.Cracking || myVM.MyProject.ActualTask == DRDType.Ultimate)
					{
						//HIDE
						this.loadCasesGrid.Columns.RemoveAt(3);
					}
					// The column-count guards let a later Loaded remove columns again only if
					// enough columns remain after earlier removals.
					this.loadCasesGrid.Columns.RemoveAt(2);
				}
				//for DRD fix columns
				if (this.internalForcesGrid.Columns.Count > 5)
				{
					// Original column 2 is made read-only before the removals. Removing 7, then 6,
					// then 1 in descending order keeps each index on its original column, and
					// original column 2 ends up at index 1.
					this.internalForcesGrid.Columns[2].IsReadOnly = true;
					//Hide
					this.internalForcesGrid.Columns.RemoveAt(7);
					this.internalForcesGrid.Columns.RemoveAt(6);
					this.internalForcesGrid.Columns.RemoveAt(1);
				}
				//for DRD init LoadCasesVM
				// The subscription is made even when no actual load case exists, so a case
				// chosen later attaches the grids through the change event.
				this.myVM.MyModel.OnChangedActualItem += new Action<CalcCaseDataVM, CalcCaseDataVM>(Loads_OnChangedActualItem);
				// loadCasesGrid.MyMTN was just set to myVM.MyModel, so both checks test the
				// model's current case. The handler is replayed with a null old item so the grids
				// attach without waiting for a change.
				if (this.loadCasesGrid.MyMTN.ActualLoadCase != null)
				{
					if (this.myVM.MyModel.ActualLoadCase != null)
					{
						Loads_OnChangedActualItem(null, this.myVM.MyModel.ActualLoadCase);
					}
				}
				// The grids now have sources, so the header and project commands re-evaluate
				// whether they can run.
				this.myVM.HeaderCommand.RaiseCanExecuteChanged();
				this.myVM.MyProject.ProjectCommand.RaiseCanExecuteChanged();
				bLoaded = true;
			}
		}

		/// <summary>
		/// Reverses the subscriptions made by Loaded and by later current-item changes. Grid
		/// sources are left assigned, and bLoaded is cleared so the next Loaded repeats the setup.
		/// </summary>
		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			if (bLoaded)
			{
				// unregister paragraph of LoadCasesGrid
				this.myVM.MyModel.OnChangedActualItem -= new Action<CalcCaseDataVM, CalcCaseDataVM>(Loads_OnChangedActualItem);
				// unregister paragraph of InternalAndEndForcesGrid
				if (this.internalForcesGrid.MyMTN != null)
				{
					// C# removes a delegate by matching target and method, so a newly created
					// Action here removes the one added earlier.
					this.internalForcesGrid.MyMTN.OnChangedActualItem -= new Action<InternalForcesDataVM, InternalForcesDataVM>(InternalForces_OnChangedActualItem);
				}
				if (this.endForcesGrid.MyMTN != null)
				{
					this.endForcesGrid.MyMTN.OnChangedActualItem -= new Action<InternalForcesDataVM, InternalForcesDataVM>(EndsForces_OnChangedActualItem);
				}
				// unregister paragraph of PointLoadsImpulsesGrid
				if (this.pointLoadsGrid.CPs != null)
				{
					this.pointLoadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(PointLoadImpulse_OnChangedActualItem);
				}
				// unregister paragraph of LineLoadsImpulsesGrid
				if (this.lineLoadsGrid.CPs != null)
				{
					this.lineLoadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(LineLoadImpulse_OnChangedActualItem);
				}
				// unregister paragraph of SurfaceLoadsImpulsesGrid
				if (this.surfaceLoadsGrid.CPs != null)
				{
					this.surfaceLoadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(SurfaceLoadImpulse_OnChangedActualItem);
				}
				// unregister paragraph of LoadsImpulsesGrid
				if (this.loadsGrid.CPs != null)
				{
					this.loadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(LoadImpulse_OnChangedActualItem);
				}
				// The selected load case loses its rebinding handler and is unregistered, as
				// Loads_OnChangedActualItem does for a replaced case.
				CalcCaseDataVM matrix = this.loadCasesGrid.SelectedItem as CalcCaseDataVM;
				if (matrix != null)
				{
					matrix.PropertyChanged -= new PropertyChangedEventHandler(_new_CalcCasePropertyChanged);
					matrix.Unregister();
				}
				// For the internal-forces selection only the PropertyChanged handler is detached;
				// no Unregister call is made.
				InternalForcesDataVM InternalForces = this.internalForcesGrid.SelectedItem as InternalForcesDataVM;
				if (InternalForces != null)
				{
					InternalForces.PropertyChanged -= new PropertyChangedEventHandler(_new_PropertyChanged);
				}
				// The point, line and surface selections are only unregistered, while the loads
				// selection also loses its PropertyChanged handler; one variable is reused for all
				// four.
				LoadImpulseDataVM PointLoadsImpulses = this.pointLoadsGrid.SelectedItem as LoadImpulseDataVM;
				if (PointLoadsImpulses != null)
				{
					PointLoadsImpulses.Unregister();
				}
				PointLoadsImpulses = this.lineLoadsGrid.SelectedItem as LoadImpulseDataVM;
				if (PointLoadsImpulses != null)
				{
					PointLoadsImpulses.Unregister();
				}
				PointLoadsImpulses = this.surfaceLoadsGrid.SelectedItem as LoadImpulseDataVM;
				if (PointLoadsImpulses != null)
				{
					PointLoadsImpulses.Unregister();
				}
				PointLoadsImpulses = this.loadsGrid.SelectedItem as LoadImpulseDataVM;
				if (PointLoadsImpulses != null)
				{
					PointLoadsImpulses.PropertyChanged -= new PropertyChangedEventHandler(_new_PropertyChanged);
					PointLoadsImpulses.Unregister();
				}
				bLoaded = false;
			}
		}

		/// <summary>
		/// Handles a change of the model's current load case. The old case loses its handler and is
		/// unregistered. The new case's MyData becomes the one-way source of the load-case property
		/// grid through the path "CI_RCS_LOADS_CASE_PARAMETERS". The dependent grids are then
		/// re-pointed whether the new case is null or not.
		/// </summary>
		private void Loads_OnChangedActualItem(CalcCaseDataVM _old, CalcCaseDataVM _new)
		{
			if (_old != null)
			{
				_old.PropertyChanged -= new PropertyChangedEventHandler(_new_CalcCasePropertyChanged);
				_old.Unregister();
			}
			if (_new != null)
			{
				LibDataItemVM sourceData = _new.MyData;
				Binding binding = new Binding("CI_RCS_LOADS_CASE_PARAMETERS");
				binding.Source = sourceData;
				binding.Mode = BindingMode.OneWay;
				BindingExpressionBase boundExpression = this.calCasePropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
				_new.PropertyChanged += new PropertyChangedEventHandler(_new_CalcCasePropertyChanged);
			}
			else
			{
				// With no current case only the property grid's menu is cleared; the ItemsSource
				// binding is not changed.
				this.calCasePropertyGrid.MyMenu = null;
			}
			UpdateLoadImpulsesGrid(_new);
		}

		/// <summary>
		/// A change reported as "MyData.Children.Name" triggers a new binding, which makes the
		/// property grid read the case parameters again. The sender is cast to CalcCaseDataVM,
		/// which holds because this handler is attached only to load cases.
		/// </summary>
		private void _new_CalcCasePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "MyData.Children.Name")
			{
				Binding binding = new Binding("CI_RCS_LOADS_CASE_PARAMETERS");
				binding.Source = (sender as CalcCaseDataVM).MyData;
				binding.Mode = BindingMode.OneWay;
				BindingExpressionBase boundExpression = this.calCasePropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
			}
		}

		/// <summary>
		/// Moves the PropertyChanged subscription from the old internal-forces item to the new one
		/// and mirrors the new item into the view model's InternalForces selection.
		/// </summary>
		private void InternalForces_OnChangedActualItem(InternalForcesDataVM _old, InternalForcesDataVM _new)
		{
			if (_old != null)
			{
				_old.PropertyChanged -= new PropertyChangedEventHandler(_new_PropertyChanged);
			}
			if (_new != null)
			{
				InternalForcesDataVM vm = _new as InternalForcesDataVM;
				_new.PropertyChanged += new PropertyChangedEventHandler(_new_PropertyChanged);
				this.myVM.InternalForces.SelectedItem = vm;
			}
			else
			{
				this.internalForcesGrid.MyMenu = null;
			}
		}

		/// <summary>
		/// End forces share the internal-forces source (both grids get MyInternalForcesAttr), so
		/// this handler also writes the view model's InternalForces selection.
		/// </summary>
		private void EndsForces_OnChangedActualItem(InternalForcesDataVM _old, InternalForcesDataVM _new)
		{
			if (_old != null)
			{
				_old.PropertyChanged -= new PropertyChangedEventHandler(_new_PropertyChanged);
			}
			if (_new != null)
			{
				InternalForcesDataVM vm = _new as InternalForcesDataVM;
				_new.PropertyChanged += new PropertyChangedEventHandler(_new_PropertyChanged);
				this.myVM.InternalForces.SelectedItem = vm;
			}
			else
			{
				this.endForcesGrid.MyMenu = null;
			}
		}

		private void PointLoadImpulse_OnChangedActualItem(LoadImpulseDataVM _old, LoadImpulseDataVM _new)
		{
		}

		private void LineLoadImpulse_OnChangedActualItem(LoadImpulseDataVM _old, LoadImpulseDataVM _new)
		{
		}

		private void SurfaceLoadImpulse_OnChangedActualItem(LoadImpulseDataVM _old, LoadImpulseDataVM _new)
		{
		}

		/// <summary>
		/// For the general loads grid, the old item loses its handler and is unregistered. The new
		/// item is bound into the property grids, subscribed and mirrored into the view model's
		/// Loads selection.
		/// </summary>
		private void LoadImpulse_OnChangedActualItem(LoadImpulseDataVM _old, LoadImpulseDataVM _new)
		{
			if (_old != null)
			{
				_old.PropertyChanged -= new PropertyChangedEventHandler(_new_PropertyChanged);
				_old.Unregister();
			}
			if (_new != null)
			{
				LoadImpulseDataVM vm = _new as LoadImpulseDataVM;
				bool bError = SetBinding(vm);
				_new.PropertyChanged += new PropertyChangedEventHandler(_new_PropertyChanged);
				this.myVM.Loads.SelectedItem = vm;
			}
			else
			{
				this.loadsPropertyGrid.MyMenu = null;
			}
		}

		/// <summary>
		/// This handler is shared by several item types, but only LoadImpulseDataVM senders
		/// reporting "MyData.Children.Name" cause a rebind, and that rebind reaches only the loads
		/// property grid.
		/// </summary>
		private void _new_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

			if (e.PropertyName == "MyData.Children.Name")
			{
				LoadImpulseDataVM vm = sender as LoadImpulseDataVM;
				if (vm != null)
				{
					SetBinding2(vm);
				}
			}
		}

		/// <summary>
		/// Always binds the loads property grid. It then also binds the property grid of the item's
		/// own kind, chosen by its action Guid, and returns true. The same sealed Binding instance
		/// serves both targets. For example, a line-load item binds loadsPropertyGrid and
		/// lineLoadsPropertyGrid and returns true; an item whose Guid matches none of the three
		/// binds only loadsPropertyGrid and returns false.
		/// </summary>
		private bool SetBinding(LoadImpulseDataVM vm)
		{
			Binding binding = new Binding("CI_RCS_LOADS_CASE_PARAMETERS");
			binding.Source = vm.MyData;
			binding.Mode = BindingMode.OneWay;
			BindingExpressionBase boundExpression = this.loadsPropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
			// for Ex grids
			if (vm.MyAction.Guid.CompareTo(DRDesignCmdTypes.CreatePointLoadCommandGuid) == 0)
			{
				BindingExpressionBase boundExpression2 = this.pointLoadsPropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
				return true;
			}
			if (vm.MyAction.Guid.CompareTo(DRDesignCmdTypes.CreateLineLoadCommandGuid) == 0)
			{
				this.lineLoadsPropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
				return true;
			}
			if (vm.MyAction.Guid.CompareTo(DRDesignCmdTypes.CreateSurfaceLoadCommandGuid) == 0)
			{
				BindingExpressionBase boundExpression3 = this.surfaceLoadsPropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Rebinds only the loads property grid, with the same path and mode as SetBinding, and
		/// always returns true.
		/// </summary>
		private bool SetBinding2(LoadImpulseDataVM vm)
		{
			Binding binding = new Binding("CI_RCS_LOADS_CASE_PARAMETERS");
			binding.Source = vm.MyData;
			binding.Mode = BindingMode.OneWay;
			BindingExpressionBase boundExpression = this.loadsPropertyGrid.SetBinding(SyneLin.Controls.PropertyGrid.PropertyGrid.ItemsSourceProperty, binding);
			return true;
		}

		/// <summary>
		/// Re-points the dependent grids at the attributes of currentMatrix. The internal/end-force
		/// grids and the loads grid are detached and reattached only when their source data differs
		/// from the new case's. The point, line and surface grids are always detached and
		/// reattached. If currentMatrix is null, both flags stay true, every grid with a source is
		/// detached and nothing is attached.
		/// </summary>
		private void UpdateLoadImpulsesGrid(CalcCaseDataVM currentMatrix)
		{
			// attach InternalForcesGrid to DataAttribute of new matrix
			bool bModelResult = true;
			if (currentMatrix != null)
			{
				if (currentMatrix.MyInternalForcesAttr != null && this.internalForcesGrid != null)
				{
					if (this.internalForcesGrid.MyMTN != null)
					{
						// bModelResult becomes false only when the new case's internal-forces data
						// compares equal with == to the grid's current data, so the same source is
						// kept with its subscription.
						bModelResult = !(currentMatrix.MyInternalForcesAttr.MyData == this.internalForcesGrid.MyMTN.MyData);
					}
				}
			}
			bool bLoadResult = true;
			if (currentMatrix != null)
			{
				if (currentMatrix.MyLoadingAttr != null && this.loadsGrid != null && this.loadsGrid.CPs != null)
				{
					// The loads grid follows the same rule, using MyLoadingAttr; when it has no
					// source yet, the flag stays true.
					bLoadResult = !(currentMatrix.MyLoadingAttr.MyData == this.loadsGrid.CPs.MyData);
				}
			}
			// Each detach unsubscribes before nulling the source, because once the source is null
			// the handler could no longer be reached for removal.
			if (bModelResult)
			{
				if (this.internalForcesGrid.MyMTN != null)
				{
					this.internalForcesGrid.MyMTN.OnChangedActualItem -= new Action<InternalForcesDataVM, InternalForcesDataVM>(InternalForces_OnChangedActualItem);
					this.internalForcesGrid.MyMTN = null;
				}
			}
			if (bModelResult)
			{
				if (this.endForcesGrid.MyMTN != null)
				{
					this.endForcesGrid.MyMTN.OnChangedActualItem -= new Action<InternalForcesDataVM, InternalForcesDataVM>(EndsForces_OnChangedActualItem);
					this.endForcesGrid.MyMTN = null;
				}
			}
			// detach PointLoadImpulsesGrid from ImpulseAttributes of old matrix
			if (this.pointLoadsGrid.CPs != null)
			{
				this.pointLoadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(PointLoadImpulse_OnChangedActualItem);
				this.pointLoadsGrid.CPs = null;
				this.pointLoadsPropertyGrid.MyMenu = null;
			}
			// detach LineLoadImpulsesGrid from ImpulseAttributes of old matrix
			if (this.lineLoadsGrid.CPs != null)
			{
				this.lineLoadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(LineLoadImpulse_OnChangedActualItem);
				this.lineLoadsGrid.CPs = null;
				this.lineLoadsPropertyGrid.MyMenu = null;
			}
			// detach SurfaceLoadImpulsesGrid from ImpulseAttributes of old matrix
			if (this.surfaceLoadsGrid.CPs != null)
			{
				this.surfaceLoadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(SurfaceLoadImpulse_OnChangedActualItem);
				this.surfaceLoadsGrid.CPs = null;
				this.surfaceLoadsPropertyGrid.MyMenu = null;
			}
			// detach LoadsImpulsesGrid from ImpulseAttributes of old matrix
			if (bLoadResult)
			{
				if (this.loadsGrid.CPs != null)
				{
					this.loadsGrid.CPs.OnChangedActualItem -= new Action<LoadImpulseDataVM, LoadImpulseDataVM>(LoadImpulse_OnChangedActualItem);
					this.loadsGrid.CPs = null;
					this.loadsPropertyGrid.MyMenu = null;
				}
			}
			if (currentMatrix != null)
			{
				// attach InternalForcesGrid to new matrix
				if (bModelResult)
				{
					// SwitchTab selects which grid replays its evaluation item through its change
					// handler: 1 for internal and end forces, 2 point, 3 line, 4 surface and 5
					// general loads.
					this.internalForcesGrid.MyMTN = currentMatrix.MyInternalForcesAttr;
					this.internalForcesGrid.MyMTN.OnChangedActualItem += new Action<InternalForcesDataVM, InternalForcesDataVM>(InternalForces_OnChangedActualItem);
					if (this.internalForcesGrid.MyMTN.MyEvaluationAttr != null)
					{
						if (this.myVM.SwitchTab == 1)
						{
							this.InternalForces_OnChangedActualItem(null, this.internalForcesGrid.MyMTN.MyEvaluationAttr);
						}
					}
					// The end-force grid gets the same MyInternalForcesAttr as the internal-forces
					// grid, with its own handler.
					this.endForcesGrid.MyMTN = currentMatrix.MyInternalForcesAttr;
					this.endForcesGrid.MyMTN.OnChangedActualItem += new Action<InternalForcesDataVM, InternalForcesDataVM>(EndsForces_OnChangedActualItem);
					if (this.endForcesGrid.MyMTN.MyEvaluationAttr != null)
					{
						if (this.myVM.SwitchTab == 1)
						{
							this.EndsForces_OnChangedActualItem(null, this.endForcesGrid.MyMTN.MyEvaluationAttr);
						}
					}
				}
				// attach PointLoadImpulsesGrid to ImpulseAttributes of new matrix
				this.pointLoadsGrid.CPs = currentMatrix.MyImpulseAttr;
				this.pointLoadsGrid.CPs.OnChangedActualItem += new Action<LoadImpulseDataVM, LoadImpulseDataVM>(PointLoadImpulse_OnChangedActualItem);
				if (this.pointLoadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 2)
					{
						this.PointLoadImpulse_OnChangedActualItem(null, this.pointLoadsGrid.CPs.MyEvaluationAttr);
					}
				}
				// attach LineLoadImpulsesGrid to ImpulseAttributes of new matrix
				this.lineLoadsGrid.CPs = currentMatrix.MySpaceImpulseAttr;
				this.lineLoadsGrid.CPs.OnChangedActualItem += new Action<LoadImpulseDataVM, LoadImpulseDataVM>(LineLoadImpulse_OnChangedActualItem);
				if (this.lineLoadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 3)
					{
						this.LineLoadImpulse_OnChangedActualItem(null, this.lineLoadsGrid.CPs.MyEvaluationAttr);
					}
				}
				// attach SurfaceLoadImpulsesGrid to ImpulseAttributes of new matrix
				this.surfaceLoadsGrid.CPs = currentMatrix.MyPlaneImpulseAttr;
				this.surfaceLoadsGrid.CPs.OnChangedActualItem += new Action<LoadImpulseDataVM, LoadImpulseDataVM>(SurfaceLoadImpulse_OnChangedActualItem);
				if (this.surfaceLoadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 4)
					{
						this.SurfaceLoadImpulse_OnChangedActualItem(null, this.surfaceLoadsGrid.CPs.MyEvaluationAttr);
					}
				}
				// attach LoadsImpulsesGrid to ImpulseAttributes of new matrix
				if (bLoadResult)
				{
					// The loads grid is reattached only when bLoadResult is true; otherwise it
					// keeps its source and its subscription.
					this.loadsGrid.CPs = currentMatrix.MyLoadingAttr;
					this.loadsGrid.CPs.OnChangedActualItem += new Action<LoadImpulseDataVM, LoadImpulseDataVM>(LoadImpulse_OnChangedActualItem);
					if (this.loadsGrid.CPs.MyEvaluationAttr != null)
					{
						if (this.myVM.SwitchTab == 5)
						{
							this.LoadImpulse_OnChangedActualItem(null, this.loadsGrid.CPs.MyEvaluationAttr);
						}
					}
				}
			}
		}

		/// <summary>
		/// Restores the load-case grid if it lost its source and then fills any grid whose source
		/// is null from the current case. Only the grid matching the view model's SwitchTab replays
		/// its evaluation item. Unlike Loaded, it subscribes to the model's change event only when
		/// a case is already current.
		/// </summary>
		private void TabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
		{
			if (bLoaded)
			{
				if (this.loadCasesGrid.MyMTN == null)
				{
					this.loadCasesGrid.MyMTN = this.myVM.MyModel;
					if (this.loadCasesGrid.MyMTN.ActualLoadCase != null)
					{
						this.myVM.MyModel.OnChangedActualItem += new Action<CalcCaseDataVM, CalcCaseDataVM>(Loads_OnChangedActualItem);
						if (this.myVM.MyModel.ActualLoadCase != null)
						{
							this.Loads_OnChangedActualItem(null, this.myVM.MyModel.ActualLoadCase);
						}
					}
				}
				// SwitchLoadTab runs before the SwitchTab checks below, so those checks read the
				// value it leaves.
				this.myVM.SwitchLoadTab();
				// Without a current case there is nothing to fill the other grids from, so the
				// method returns here.
				if (this.loadCasesGrid.MyMTN.ActualLoadCase == null)
				{
					return;
				}
				if (this.internalForcesGrid.MyMTN == null)
				{
					// Sources filled here get no OnChangedActualItem subscription; only
					// UpdateLoadImpulsesGrid adds those.
					this.internalForcesGrid.MyMTN = this.loadCasesGrid.MyMTN.ActualLoadCase.MyInternalForcesAttr;
				}
				if (this.internalForcesGrid.MyMTN.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 1)
					{
						this.InternalForces_OnChangedActualItem(null, this.internalForcesGrid.MyMTN.MyEvaluationAttr);
					}
				}
				if (this.endForcesGrid.MyMTN == null)
				{
					this.endForcesGrid.MyMTN = this.loadCasesGrid.MyMTN.ActualLoadCase.MyInternalForcesAttr;
				}
				if (this.endForcesGrid.MyMTN.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 1)
					{
						this.EndsForces_OnChangedActualItem(null, this.endForcesGrid.MyMTN.MyEvaluationAttr);
					}
				}
				if (this.pointLoadsGrid.CPs == null)
				{
					this.pointLoadsGrid.CPs = this.loadCasesGrid.MyMTN.ActualLoadCase.MyImpulseAttr;
				}
				if (this.pointLoadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 2)
					{
						this.PointLoadImpulse_OnChangedActualItem(null, this.pointLoadsGrid.CPs.MyEvaluationAttr);
					}
				}
				if (this.lineLoadsGrid.CPs == null)
				{
					this.lineLoadsGrid.CPs = this.loadCasesGrid.MyMTN.ActualLoadCase.MySpaceImpulseAttr;
				}
				if (this.lineLoadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 3)
					{
						this.LineLoadImpulse_OnChangedActualItem(null, this.lineLoadsGrid.CPs.MyEvaluationAttr);
					}
				}
				if (this.surfaceLoadsGrid.CPs == null)
				{
					this.surfaceLoadsGrid.CPs = this.loadCasesGrid.MyMTN.ActualLoadCase.MyPlaneImpulseAttr;
				}
				if (this.surfaceLoadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 4)
					{
						this.SurfaceLoadImpulse_OnChangedActualItem(null, this.surfaceLoadsGrid.CPs.MyEvaluationAttr);
					}
				}
				if (this.loadsGrid.CPs == null)
				{
					this.loadsGrid.CPs = this.loadCasesGrid.MyMTN.ActualLoadCase.MyLoadingAttr;
				}
				if (this.loadsGrid.CPs.MyEvaluationAttr != null)
				{
					if (this.myVM.SwitchTab == 5)
					{
						this.LoadImpulse_OnChangedActualItem(null, this.loadsGrid.CPs.MyEvaluationAttr);
					}
				}
			}
		}

		/// <summary>
		/// Marks the paste handled and makes sure enough internal-force rows exist for the
		/// clipboard block that starts at the selected row. An unselected or missing row gives
		/// IndexOf -1, which Math.Max turns into 0. For example, with 3 items, the selection at
		/// index 2 and 4 clipboard rows, 2+4-3 = 3 rows are added, giving 6.
		/// </summary>
		private void InternalForcesGrid_Pasting(object sender, GridViewClipboardEventArgs e)
		{
			e.Handled = true;
			if (this.myVM != null)
			{
				if (this.internalForcesGrid.MyMTN != null)
				{
					InternalForcesDataVM edited_item = this.internalForcesGrid.SelectedItem as InternalForcesDataVM;
					int nOrg = Math.Max(this.internalForcesGrid.MyMTN.Items.IndexOf(edited_item), 0);
					List<string[]> sstr = ClipboardHelper.GetTargetTable();
					int nPaste = (sstr != null ? sstr.Count() : 0);
					// When start plus block exactly equals the item count, the outer test passes
					// but newRowAmount is 0 and no row is added.
					if (nOrg + nPaste >= this.internalForcesGrid.MyMTN.Items.Count)
					{
						int newRowAmount = nOrg + nPaste - this.internalForcesGrid.MyMTN.Items.Count;
						if (newRowAmount > 0)
						{
							for (int i = 0; i < newRowAmount; i++)
							{
								this.myVM.AddInternalForcesClick(null);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same row-growing rule as for internal forces, applied to point loads through
		/// AddPointLoadClick.
		/// </summary>
		private void PointLoadsGrid_Pasting(object sender, GridViewClipboardEventArgs e)
		{
			e.Handled = true;
			if (this.myVM != null)
			{
				if (this.pointLoadsGrid.CPs != null)
				{
					LoadImpulseDataVM edited_item = this.pointLoadsGrid.SelectedItem as LoadImpulseDataVM;
					int nOrg = Math.Max(this.pointLoadsGrid.CPs.Items.IndexOf(edited_item), 0);
					List<string[]> sstr = ClipboardHelper.GetTargetTable();
					int nPaste = (sstr != null ? sstr.Count() : 0);
					if (nOrg + nPaste >= this.pointLoadsGrid.CPs.Items.Count)
					{
						int newRowAmount = nOrg + nPaste - this.pointLoadsGrid.CPs.Items.Count;
						if (newRowAmount > 0)
						{
							for (int i = 0; i < newRowAmount; i++)
							{
								this.myVM.AddPointLoadClick();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same row-growing rule, applied to line loads through AddLineLoadClick.
		/// </summary>
		private void LineLoadsGrid_Pasting(object sender, GridViewClipboardEventArgs e)
		{
			e.Handled = true;
			if (this.myVM != null)
			{
				if (this.lineLoadsGrid.CPs != null)
				{
					LoadImpulseDataVM edited_item = this.lineLoadsGrid.SelectedItem as LoadImpulseDataVM;
					int nOrg = Math.Max(this.lineLoadsGrid.CPs.Items.IndexOf(edited_item), 0);
					List<string[]> sstr = ClipboardHelper.GetTargetTable();
					int nPaste = (sstr != null ? sstr.Count() : 0);
					if (nOrg + nPaste >= this.lineLoadsGrid.CPs.Items.Count)
					{
						int newRowAmount = nOrg + nPaste - this.lineLoadsGrid.CPs.Items.Count;
						if (newRowAmount > 0)
						{
							for (int i = 0; i < newRowAmount; i++)
							{
								this.myVM.AddLineLoadClick();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same row-growing rule, applied to surface loads through AddSurfaceLoadClick.
		/// </summary>
		private void SurfaceLoadsGrid_Pasting(object sender, GridViewClipboardEventArgs e)
		{
			e.Handled = true;
			if (this.myVM != null)
			{
				if (this.surfaceLoadsGrid.CPs != null)
				{
					LoadImpulseDataVM edited_item = this.surfaceLoadsGrid.SelectedItem as LoadImpulseDataVM;
					int nOrg = Math.Max(this.surfaceLoadsGrid.CPs.Items.IndexOf(edited_item), 0);
					List<string[]> sstr = ClipboardHelper.GetTargetTable();
					int nPaste = (sstr != null ? sstr.Count() : 0);
					if (nOrg + nPaste >= this.surfaceLoadsGrid.CPs.Items.Count)
					{
						int newRowAmount = nOrg + nPaste - this.surfaceLoadsGrid.CPs.Items.Count;
						if (newRowAmount > 0)
						{
							for (int i = 0; i < newRowAmount; i++)
							{
								this.myVM.AddSurfaceLoadClick();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks the routed Pasted event handled, so handlers further up the tree that were not
		/// registered for handled events do not see it.
		/// </summary>
		private void DataGrid_Pasted(object sender, Telerik.Windows.RadRoutedEventArgs e)
		{
			e.Handled = true;
		}

		/// <summary>
		/// Resolves the clicked row's view model from the clicked element's DataContext. It adds
		/// internal forces to the evaluation item's data and then selects the first item whose
		/// Count exceeds the clicked row's. For example, clicking a row with Count 3 selects the
		/// first item with Count 4 or more, or null if there is none.
		/// </summary>
		private void OnAddIntForcesButtonClick(object sender, RoutedEventArgs e)
		{
			if (this.myVM != null)
			{
				var vmDi = (BaseTableGridPage._getFrameworkElement(e as RoutedEventArgs) as FrameworkElement).DataContext as IDiViewModel;
				if (vmDi != null)
				{
					this.myVM.AddInternalForces(this.myVM.InternalForces.MyEvaluationAttr.MyData);
					this.internalForcesGrid.MyMTN.SelectedItem = this.internalForcesGrid.MyMTN.Items.FirstOrDefault(i => i.Count > vmDi.Count);
				}
			}
		}

		/// <summary>
		/// The resolved row view model is only a guard here; the deletion acts on the evaluation
		/// item's data, not on the clicked row.
		/// </summary>
		private void OnDeleteIntForcesButtonClick(object sender, RoutedEventArgs e)
		{
			if (this.myVM != null)
			{
				var vmDi = (BaseTableGridPage._getFrameworkElement(e as RoutedEventArgs) as FrameworkElement).DataContext as IDiViewModel;
				if (vmDi != null)
				{
					this.myVM.DeleteInternalForces(this.myVM.InternalForces.MyEvaluationAttr.MyData);
				}
			}
		}
	}
}
