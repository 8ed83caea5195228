using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results.Checks;
using GALVENO.Services.Prestress;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.SIA;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Class ensures all observers registrations via DependencyProperty bindings.
	/// </summary>
	internal class TendonDesignerObserver : FrameworkElement
	{
		#region Fields

		private TendonDesignerViewModel viewModel;

		/// <summary>
		/// Set while limiting values of tendons are refreshed after a setup change. 
		/// Tendon changes raised meanwhile should not refresh stages check and results.
		/// </summary>
		private bool limitationObserving;

		#endregion Fields

		#region Constructor

		public TendonDesignerObserver(TendonDesignerViewModel viewModel)
		{
			this.viewModel = viewModel;
			// The binding keeps SelectedBeam in step with the view model's ActualDesignMember, so
			// every change of the active member reaches SelectedBeamChanged and redraws with
			// zoom-all; the observer derives from FrameworkElement only so that it can hold this
			// dependency property.
			SetBinding(SelectedBeamProperty, new Binding() { Source = viewModel, Path = new PropertyPath("ActualDesignMember") });
		}

		#endregion Constructor

		#region Public methods

		/// <summary>
		/// Dependency property represents active/selected design member.
		/// </summary>
		public static readonly DependencyProperty SelectedBeamProperty =
			DependencyProperty.Register("SelectedBeam", typeof(CI.Common.CheckMember.IDesignMember),
			typeof(TendonDesignerObserver), new UIPropertyMetadata(null, new PropertyChangedCallback(SelectedBeamChanged)));

		/// <summary>
		/// Initialize observers after project loaded/setup for new tendon designer.
		/// </summary>
		/// <param name="project"></param>
		public void Initialize(TendonDesignerProject project)
		{
			SetProjectObservers(project);
		}

		/// <summary>
		/// Release observers before project changed in tendon designer.
		/// </summary>
		public void Release()
		{
			UnregisterProjectObservers();
		}

		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Method handle FrameworkElement.SelectedBeam property changed.
		/// </summary>
		private static void SelectedBeamChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TendonDesignerObserver).UpdateViewRegion(true);
		}

		/// <summary>
		/// Set observers for all containers in projects content.
		/// </summary>
		/// <param name="project">Project.</param>
		private void SetProjectObservers(TendonDesignerProject project)
		{
			// A null project registers nothing, and Release later does nothing, so calls may be
			// paired without checks.
			if (project == null)
			{
				return;
			}

			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<IBondedTendon>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<IPretensionedTendon>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<ITendonSourceGeometry>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<ITendonReferenceGeometry>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<IDesignMember>(), OnDesignMemberCollectionChanged, OnDesignMemberPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<IConstructionStage>(), OnConstructionStagesCollectionChanged, OnConstructionStagesPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<IMatPrestressSteel>(), OnPrestressingMaterialCollectionChanged, OnPrestressingMaterialPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<IStressingBed>(), OnStressingBedCollectionChanged, OnStressingBedPropertyChanged);
			ObservableItemsTools.RegisterContainerObservers(project.ContainerStorage.GetContainer<ICalculationSetup>(), OnCalculationSetupCollectionChanged, OnCalculationSetupPropertyChanged);
		}

		/// <summary>
		/// Method removes all registered observers from project and cleans the data.
		/// </summary>
		private void UnregisterProjectObservers()
		{
			// Detaching uses the view model's current project, so Release must run before the view
			// model's Project is replaced, or the old containers keep their handlers.
			TendonDesignerProject project = viewModel.Project;
			if (project == null)
			{
				return;
			}

			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<ICalculationSetup>(), OnCalculationSetupCollectionChanged, OnCalculationSetupPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<IStressingBed>(), OnStressingBedCollectionChanged, OnStressingBedPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<IMatPrestressSteel>(), OnPrestressingMaterialCollectionChanged, OnPrestressingMaterialPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<IConstructionStage>(), OnConstructionStagesCollectionChanged, OnConstructionStagesPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<IDesignMember>(), OnDesignMemberCollectionChanged, OnDesignMemberPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<ITendonReferenceGeometry>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<ITendonSourceGeometry>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<IPretensionedTendon>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
			ObservableItemsTools.DetachedContainerObservers(project.ContainerStorage.GetContainer<IBondedTendon>(), OnTendonCollectionChanged, OnTendonPropertyChanged);
		}

		/// <summary>
		/// Method reacts to the change in container collection of tendons.
		/// </summary>
		/// <param name="sender">Object that rised the event.</param>
		/// <param name="e">Collection changed event arguments.</param>
		private void OnTendonCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Attaches OnTendonPropertyChanged to items added to the container; the stage result
			// cache is cleared because it may no longer match the collection.
			ObservableItemsTools.RegisterObservers(sender, e, new PropertyChangedEventHandler(OnTendonPropertyChanged));
			// Clearing stage results of tendons - the collection can be unsync with new collection content.
			viewModel.TendonsStageResultProvider.Clear();
			List<ITendon> tnds = new List<ITendon>();
			// Clearing results for the collection of tendone corresponding to the load case, 
			// tendon data will be sen in the results view and display.
			if (e.NewItems != null)
			{
				// Both added and removed tendons lose their load case result flag, because the
				// load case now holds a different set of tendons.
				foreach (var item in e.NewItems)
				{
					if (item is ITendon)
					{
						viewModel.SetHasResult((item as ITendon).LoadCase, false);
					}
				}
				tnds.AddRange(e.NewItems.OfType<IPretensionedTendon>());
			}
			if (e.OldItems != null)
			{
				foreach (var item in e.OldItems)
				{
					if (item is ITendon)
					{
						viewModel.SetHasResult((item as ITendon).LoadCase, false);
					}
				}
				tnds.AddRange(e.OldItems.OfType<IPretensionedTendon>());
			}

			// Only pretensioned tendons are matched against members, because only they take part
			// in the stressing bed deformation calculation handled below.
			if (tnds.Any() && viewModel != null && viewModel.DesignMembers != null)
			{
				List<DesignMemberViewModel> changedMembers = new List<DesignMemberViewModel>();
				foreach (DesignMemberViewModel memVm in viewModel.DesignMembers)
				{
					// GetPrestressedAttribute may return null for a member without prestressing;
					// such members are skipped.
					IPrestressedAttribute pa = PrestressedDesignMemberTools.GetPrestressedAttribute(null, memVm.DesignMember);
					if (pa != null)
					{
						if (pa.Tendons.Any(t => tnds.Contains(t)))
						{
							changedMembers.Add(memVm);
						}
					}
				}

				foreach (DesignMemberViewModel memVm in changedMembers)
				{
					bool shouldDeleteResult = false;
					bool hasDefCalulation = false;
					if (memVm.StressingBed != null)
					{
						if (memVm.StressingBed is IStressingBedEc2)
						{
							hasDefCalulation = (memVm.StressingBed as IStressingBedEc2).DeformationCalculation && ((memVm.StressingBed as IStressingBedEc2).DefiningNumberOfUnits != TypeOfDefiningNumberOfUnits.None);
						}
						else if (memVm.StressingBed is IStressingBedSIA)
						{
							hasDefCalulation = (memVm.StressingBed as IStressingBedSIA).DeformationCalculation && ((memVm.StressingBed as IStressingBedSIA).DefiningNumberOfUnits != TypeOfDefiningNumberOfUnits.None);
						}
					}

					if (hasDefCalulation)
					{
						IPrestressedAttribute attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, memVm.DesignMember);
						if (attr != null)
						{
							foreach (IPretensionedTendon tnd in attr.Tendons.OfType<IPretensionedTendon>())
							{
								var ress = viewModel.TendonResults.GetLosses(tnd);
								if (ress != null)
								{
									ress.Clear();
									viewModel.SetHasResult(tnd.LoadCase, false);
								}
								ress = viewModel.TendonResults.GetLosses(tnd, null, true);
								if (ress != null)
								{
									ress.Clear();
									viewModel.SetHasResult(tnd.LoadCase, false);
								}

								shouldDeleteResult = true;
								var vtnd = viewModel.Tendons.FirstOrDefault(tvm => tvm.Tendon == tnd);
								if (vtnd != null)
								{
									vtnd.NotifyPropertyChanged("CheckValue");
								}
							}
						}

						if (shouldDeleteResult)
						{
							viewModel.DeleteResultsOnDesignMember(memVm);
						}
					}
				}
			}

			// ActualDesignMember is dereferenced without a null check, so this handler needs an
			// active design member to exist.
			viewModel.DeleteResultsOnDesignMember(viewModel.DesignMembers.ActualDesignMember);
			UpdateViewRegion(false);
			viewModel.DesignMembers.ActualDesignMember.ActualCss.NotifyAllProperties();
		}

		/// <summary>
		/// Method reacts to the change in container content in TENDONS, 
		/// update results if some changes was provided.
		///
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="arg">Property arguments.</param>
		private void OnTendonPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender is ITendon)
			{
				// These properties are outputs of checking rather than inputs, so they only
				// refresh the info panel and return early; letting them fall through would clear
				// the very results that just raised them.
				if (arg.PropertyName == "ResultAfterPrestressing" ||
					arg.PropertyName == "CheckValue" ||
					arg.PropertyName == "IsGeometryValid" ||
					arg.PropertyName == "ResultBeforePrestressing")
				{
					viewModel.RefreshInfo();
					return;
				}
				// The earlier block already calls viewModel.RefreshInfo, so this null check
				// protects only the code that follows it.
				if (viewModel == null)
				{
					return;
				}

				if(arg != null && arg.PropertyName == "LimitTendonStress")
				{
					viewModel.RefreshInfo();
					return;
				}

				// Set by OnCalculationSetupPropertyChanged while it refreshes limiting values;
				// changes raised during that refresh must not clear losses and stage results.
				if (limitationObserving)
				{
					return;
				}

				// arg has been dereferenced above, so it is not null here; every property outside
				// the early-return set therefore clears both loss sets of this tendon and all
				// stage results.
				if (arg == null || arg.PropertyName != "ResultAfterPrestressing")
				{
					if(viewModel.TendonResults != null)
					{
						var loss = viewModel.TendonResults.GetLosses(sender as ITendon);
						if (loss != null)
						{
							loss.Clear();
						}
						loss = viewModel.TendonResults.GetLosses(sender as ITendon, null, true);
						if (loss != null)
						{
							loss.Clear();
						}
					}

					viewModel.SetHasResult((sender as ITendon).LoadCase, false);
					viewModel.TendonsStageResultProvider.Clear();
				}

				// A change of total area in a pretensioned group affects the other tendons of the
				// same member when its stressing bed has deformation calculation turned on; their
				// losses are cleared and the member's results deleted. The sender itself was
				// cleared above.
				if (sender is IPretensionedTendonGroup && arg != null && (arg.PropertyName == "TotalArea") && viewModel.DesignMembers != null)
				{
					// def results are reseted in case of tendon change - effect on all cross sections.
					bool shouldDeleteResult = false;
					DesignMemberViewModel memVm = null;
					// search for proeper prestressed attr!
					foreach (var dm in viewModel.DesignMembers)
					{
						IPrestressedAttribute pr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, dm.DesignMember);
						if (pr != null && pr.Tendons.Contains(sender))
						{
							memVm = dm;
						}
					}
					if (memVm != null)
					{
						bool hasDefCalulation = false;
						if (memVm.StressingBed != null)
						{
							if (memVm.StressingBed is IStressingBedEc2)
							{
								hasDefCalulation = (memVm.StressingBed as IStressingBedEc2).DeformationCalculation && ((memVm.StressingBed as IStressingBedEc2).DefiningNumberOfUnits != TypeOfDefiningNumberOfUnits.None);
							}
							else if (memVm.StressingBed is IStressingBedSIA)
							{
								hasDefCalulation = (memVm.StressingBed as IStressingBedSIA).DeformationCalculation && ((memVm.StressingBed as IStressingBedSIA).DefiningNumberOfUnits != TypeOfDefiningNumberOfUnits.None);
							}
						}

						// Deformation calculation counts only when it is enabled and
						// DefiningNumberOfUnits is not None; any other stressing bed type, or no
						// bed, counts as off.
						if (hasDefCalulation)
						{
							IPrestressedAttribute attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, memVm.DesignMember);
							if (attr != null)
							{
								foreach (IPretensionedTendon tnd in attr.Tendons.OfType<IPretensionedTendon>())
								{
									if (tnd != sender)
									{
										var ress = viewModel.TendonResults.GetLosses(tnd);
										if (ress != null)
										{
											ress.Clear();
											viewModel.SetHasResult(tnd.LoadCase, false);
											viewModel.TendonsStageResultProvider.Clear();
										}
										ress = viewModel.TendonResults.GetLosses(tnd, null, true);
										if (ress != null)
										{
											ress.Clear();
											viewModel.SetHasResult(tnd.LoadCase, false);
											viewModel.TendonsStageResultProvider.Clear();
										}

										shouldDeleteResult = true;
										var vtnd = viewModel.Tendons.FirstOrDefault(tvm => tvm.Tendon == tnd);
										if (vtnd != null)
										{
											vtnd.NotifyPropertyChanged("CheckValue");
										}
									}
								}
							}

							if (shouldDeleteResult)
							{
								viewModel.DeleteResultsOnDesignMember(memVm);
							}
						}


					}
				}

				viewModel.UpdateTendonInScene(sender, arg);

				// Inputs that change tendon geometry or capacity: refresh the active tendon's
				// checks, redraw and mark the active member's data as changed.
				if (arg.PropertyName == "Geometry"
					|| arg.PropertyName == "Material"
					|| arg.PropertyName == "NumberOfStrand"
					|| arg.PropertyName == "Indication"
					|| arg.PropertyName == "StressingProcedure")
				{
					viewModel.RefreshInfo();
					if (viewModel.Tendons != null && viewModel.Tendons.ActualTendon != null)
					{
						viewModel.Tendons.ActualTendon.RefreshTendonCheck();
						viewModel.Tendons.ActualTendon.AdditionalCheck();
					}

					// after ActualTabActual tab has changed
					// triangles are resorted, resetting tab is unesessery
					if (viewModel.ActualTab != NavigatorCommands.BeamDefinition)
					{
						UpdateViewRegion(false);
						if (viewModel.DesignMembers != null)
						{
							viewModel.DesignMembers.ActualDesignMember.ActualCss.NotifyAllProperties();
						}

					}

					if (viewModel.DesignMembers != null && viewModel.DesignMembers.ActualDesignMember != null)
					{
						viewModel.DesignMembers.ActualDesignMember.DataChanged();
					}

					// A new material on a pretensioned group changes the strand diameter and area,
					// so the source geometry row must re-read both.
					if (arg.PropertyName == "Material" && sender is IPretensionedTendonGroup
						&& viewModel.Tendons != null)
					{
						var tnd = viewModel.Tendons.FirstOrDefault(tvm => tvm.Tendon == sender);
						if (tnd != null && tnd.SourceGeometry != null)
						{
							tnd.SourceGeometry.NotifyPropertyChanged("TendonDiameter");
							tnd.SourceGeometry.NotifyPropertyChanged("TendonArea");
						}
					}
				}
				else if (arg.PropertyName == "DuctDiameter")
				{
					UpdateViewRegion(false);
				}

				// An empty property name means all properties changed; the grid of the active
				// tendon is refreshed only when main refresh is allowed.
				if (String.IsNullOrEmpty(arg.PropertyName) && viewModel.AvailableMainRefresh)
				{
					if (viewModel.Tendons != null && viewModel.Tendons.ActualTendon != null)
					{
						viewModel.Tendons.ActualTendon.NotifyDataForGrid();
					}
				}
			}

			// This check runs for any sender, not only tendons, because the source and reference
			// geometry containers are also routed here.
			if (arg.PropertyName == "PointsSpanXY" ||
				arg.PropertyName == "PointsSpanXZ")
			{
				viewModel.SetTendonPointsBinding();
			}

			// Every property change reaching this handler deletes the results of the active design
			// member, including the check-output properties that return early? No, those return
			// first; all other paths end here.
			if (viewModel.DesignMembers != null)
			{
				viewModel.DeleteResultsOnDesignMember(viewModel.DesignMembers.ActualDesignMember);
			}
		}

		/// <summary>
		/// Method reacts to the change in container of elements DESIGN MEMBER.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Arguments.</param>
		private void OnDesignMemberCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ObservableItemsTools.RegisterObservers(sender, e, new PropertyChangedEventHandler(OnDesignMemberPropertyChanged));
			UpdateViewRegion(false);
		}

		/// <summary>
		/// Method reacts to the change of the element in container DESIGN MEMBER.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="arg">Arguments.</param>
		private void OnDesignMemberPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender is IDesignMember)
			{
				viewModel.UpdateDesignMemberInScene(sender, arg);
				if(arg.PropertyName != null && arg.PropertyName.Equals("DeleteResults"))
				{
					viewModel.DeleteResultsOnDesignMember(viewModel.DesignMembers.ActualDesignMember);
					UpdateViewRegion(false);
				}
				if (arg.PropertyName != null && arg.PropertyName.Equals("Positions"))
				{
					viewModel.ResetRcsProject();
					UpdateViewRegion(false);
				}
				if (arg.PropertyName != null && arg.PropertyName.Equals("Members"))
				{
					viewModel.TendonCommand.RaiseCanExecuteChanged();
					viewModel.SliceCommand.RaiseCanExecuteChanged();
					viewModel.RcsCommand.RaiseCanExecuteChanged();
					viewModel.DeflectionCommand.RaiseCanExecuteChanged();
					viewModel.StressCommand.RaiseCanExecuteChanged();
					viewModel.RefreshInfo();

					// Changing the member list alters the structure model, so the command states
					// and the redraw flag are refreshed before the view update.
					viewModel.RedrawStructureModeldata = true;
					UpdateViewRegion(false);
				}
				// A change of local stage time invalidates every section result, not only those of
				// the active member.
				if (arg.PropertyName != null && arg.PropertyName.Equals("LocalStageTime"))
				{
					viewModel.ResetRcsProject();
					viewModel.DeleteResultAllSections();
					viewModel.RedrawBeamConstrStages();
				}
			}
		}

		/// <summary>
		/// Method reacts to the change in container content in CONSTRUCTION STAGES. 
		/// Applicate content changes in each DESIGN MEMBER and 
		/// delete all results and notify CAPTIONED CSS.
		/// </summary>
		/// <param name="sender">Object that rised the event.</param>
		/// <param name="e">Collection changed event arguments.</param>
		private void OnConstructionStagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ObservableItemsTools.RegisterObservers(sender, e, new PropertyChangedEventHandler(OnConstructionStagesPropertyChanged));

			foreach (DesignMemberViewModel memVm in viewModel.DesignMembers)
			{
				List<IDesignMemberConstructionStage> actualStages;
				List<IDesignMemberConstructionStage> toAdd;
				// The per-member stage list mirrors the project's stage container: Add and Remove
				// apply the difference, while Replace and Reset rebuild it by keeping stages that
				// still exist, removing those that are gone and creating the rest. Move changes
				// nothing.
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						foreach (IConstructionStage i in e.NewItems)
						{
							if (i != null)
							{
								// PrestressedAttribute is used without a null check, so every
								// member in DesignMembers is expected to have one.
								memVm.PrestressedAttribute.ConstructionStages.Add(viewModel.Project.StructuralModel.CheckStructMemberFactory.CreateDesignMemberConstructionStage(i));
							}
						}
						break;

					case NotifyCollectionChangedAction.Remove:
						foreach (IConstructionStage i in e.OldItems)
						{
							if (i != null)
							{
								// ToList takes a copy so that items can be removed while looping;
								// every per-member entry pointing to the removed stage goes.
								foreach (var s in memVm.PrestressedAttribute.ConstructionStages.Where(s => s.Stage == i).ToList())
								{
									memVm.PrestressedAttribute.ConstructionStages.Remove(s);
								}
							}
						}
						break;

					case NotifyCollectionChangedAction.Replace:
					case NotifyCollectionChangedAction.Reset:

						actualStages = memVm.PrestressedAttribute.ConstructionStages.ToList();
						toAdd = new List<IDesignMemberConstructionStage>();
						foreach (IConstructionStage stage in viewModel.Project.ContainerStorage.GetContainer<IConstructionStage>())
						{
							var existing = actualStages.FirstOrDefault(s => s.Stage == stage);
							if (existing == null)
							{
								toAdd.Add(viewModel.Project.StructuralModel.CheckStructMemberFactory.CreateDesignMemberConstructionStage(stage));
							}
							else
							{
								actualStages.Remove(existing);
							}
						}

						foreach (IDesignMemberConstructionStage del in actualStages)
						{
							memVm.PrestressedAttribute.ConstructionStages.Remove(del);
						}
						foreach (var add in toAdd)
						{
							memVm.PrestressedAttribute.ConstructionStages.Add(add);
						}
						break;
				}
			}

			// each createion/deletation means growth of the container collection, refresh
			// results obviously needed!
			viewModel.ResetRcsProject();
			viewModel.DeleteResultAllSections();
			viewModel.ResetConstructionStages();
			UpdateViewRegion(true);
		}

		/// <summary>
		/// Method reacts to the change of the element in container CONSTRUCTION STAGES. 
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="arg">Arguments.</param>
		private void OnConstructionStagesPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender is IConstructionStage)
			{
				viewModel.ResetRcsProject();
				viewModel.DeleteResultAllSections();
				viewModel.ResetConstructionStages();
			}

			// A change of combinations does not redraw, though the stage results were still reset
			// above.
			if (arg.PropertyName != "Combinations")
			{
				UpdateViewRegion(false);
			}
		}

		/// <summary>
		/// Method reacts to the change in container content in MAT PREPSTRESS STEEL. 
		/// Applicate content changes in Prestressing Material Viewmodel.
		/// </summary>
		/// <param name="sender">Object that rised the event.</param>
		/// <param name="e">Collection changed event arguments.</param>
		private void OnPrestressingMaterialCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// New materials change the lists offered by every tendon, so each tendon view model
			// reloads its materials.
			ObservableItemsTools.RegisterObservers(sender, e, new PropertyChangedEventHandler(OnPrestressingMaterialPropertyChanged));

			if (viewModel != null && viewModel.Tendons != null)
			{
				foreach (TendonViewModel tnd in viewModel.Tendons)
				{
					tnd.MaterialsChanged();
				}
			}
		}

		/// <summary>
		/// Method reacts to the change of the element in container MAT PREPSTRESS STEEL.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="arg">Arguments.</param>
		private void OnPrestressingMaterialPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender is IMatPrestressSteel)
			{
				List<DesignMemberViewModel> changedMembers = new List<DesignMemberViewModel>();
				bool commonChanges = false;
				viewModel.TendonsStageResultProvider.Clear();

				IMatPrestressSteel mat = sender as IMatPrestressSteel;

				// all tendons containing changed material
				var tnds = viewModel.Project.ContainerStorage.GetContainer<IBondedTendon>().GetElements().Values.Where(tnd => tnd.Material == mat)
					.OfType<ITendon>().Concat(viewModel.Project.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Values.Where(tnd => tnd.Material == mat).OfType<ITendon>());

				// all load cases
				HashSet<ILoadCase> loadcases = new HashSet<ILoadCase>();
				IPrestressedAttribute actualMemberAttr = null;

				foreach (ITendon tnd in tnds)
				{
					viewModel.TendonResults.ClearResult(tnd);
					loadcases.Add(tnd.LoadCase);
					// notify - containers are updated directly, without notification - tendon children content has to be updated!
					viewModel.StructureDataModel.UpdateDataElement(tnd);

					var vtnd = viewModel.Tendons.FirstOrDefault(tvm => tvm.Tendon == tnd);
					if (vtnd != null)
					{
						if (viewModel.Tendons.ActualTendon == vtnd)
						{
							vtnd.RefreshTendonCheck();
							vtnd.AdditionalCheck();
						}

						vtnd.ResultBeforePrestressing = CheckResult.NotYetChecked;

						vtnd.NotifyDataForGridMaterialDepended();
					}
					else
					{
						// For a tendon with no view model the duct is adjusted in place: it is
						// enlarged to at least the tendon diameter, with tolerance 1e-05, and any
						// non-steel duct is set to rubber.
						if (tnd is IBondedTendon)
						{
							if (GALVENO.Extension.IsLesser((tnd as IBondedTendon).Duct.Diameter, tnd.Diameter, 1e-05))
							{
								(tnd as IBondedTendon).Duct.Diameter = tnd.Diameter;
							}
							if ((tnd as IBondedTendon).Duct.Material != GALVENO.Services.Concrete.ReinforcedSection.MaterialDuct.Steel)
							{
								(tnd as IBondedTendon).Duct.Material = GALVENO.Services.Concrete.ReinforcedSection.MaterialDuct.Rubber;
							}
						}
					}

					// Results of actual design member has to be deleted - results are shown and regenerated.
					actualMemberAttr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, viewModel.DesignMembers.ActualDesignMember.DesignMember);

					// If the active member holds the tendon, only it is recorded and the view is
					// refreshed once after the loop; otherwise every member holding the tendon is
					// collected.
					if (actualMemberAttr != null && actualMemberAttr.Tendons.Contains(tnd))
					{
						changedMembers.Add(viewModel.DesignMembers.ActualDesignMember);
						commonChanges = true;
					}
					else
					{
						// Search for all members accepted this tendon and delete - cross sections are affected!

						foreach (DesignMemberViewModel memVm in viewModel.DesignMembers)
						{
							actualMemberAttr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, memVm.DesignMember);
							if (actualMemberAttr != null && actualMemberAttr.Tendons.Contains(tnd))
							{
								changedMembers.Add(memVm);
							}
						}
					}
				}

				foreach (ILoadCase lc in loadcases)
				{
					viewModel.SetHasResult(lc, false);
				}

				if (commonChanges)
				{
					viewModel.RefreshInfo();
					UpdateViewRegion(false);
					viewModel.DesignMembers.ActualDesignMember.ActualCss.NotifyAllProperties();
				}

				// A member can be collected once per tendon, so duplicates are removed before
				// deleting results.
				changedMembers = changedMembers.Distinct().ToList();
				foreach (DesignMemberViewModel memVm in changedMembers)
				{
					viewModel.DeleteResultsOnDesignMember(memVm);
				}
			}
		}

		/// <summary>
		/// Method reacts to the change in container content in STRESSING BED. 
		/// Applicate content changes in Stressing bed Viewmodel.
		/// </summary>
		/// <param name="sender">Object that rised the event.</param>
		/// <param name="e">Collection changed event arguments.</param>
		private void OnStressingBedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ObservableItemsTools.RegisterObservers(sender, e, new PropertyChangedEventHandler(OnStressingBedPropertyChanged));
		}

		/// <summary>
		/// Method reacts to the change of the element in container STRESSING BED.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="arg">Arguments.</param>
		private void OnStressingBedPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender is IStressingBed)
			{
				// search all design members involved by stressing bed!
				List<DesignMemberViewModel> changedMembers = new List<DesignMemberViewModel>();
				bool commonChanges = false;

				IContainer<IDesignMember> containerMembers = viewModel.Project.ContainerStorage.GetContainer<IDesignMember>();
				List<IDesignMember> mems = new List<IDesignMember>();

				IPrestressedAttribute attr;
				// Get all design members containing given stressing bed.
				foreach (IDesignMember mem in containerMembers.GetElements().Values)
				{
					attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, mem);
					if (attr != null && attr.StressingBed == sender)
					{
						mems.Add(mem);
					}
				}

				// Processing design memeber cantaining given stressing bed.
				attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, viewModel.DesignMembers.ActualDesignMember.DesignMember);

				foreach (IDesignMember mem in mems)
				{
					IPrestressedAttribute attrInner = PrestressedDesignMemberTools.GetPrestressedAttribute(null, mem);
					if (attrInner != null)
					{
						foreach (IPretensionedTendon tnd in attrInner.Tendons.OfType<IPretensionedTendon>())
						{
							// Stage results are cleared for each tendon in the loop; clearing once
							// would be enough, but repeating does no harm.
							viewModel.TendonsStageResultProvider.Clear();
							
							var ress = viewModel.TendonResults.GetLosses(tnd);
							if (ress != null)
							{
								ress.Clear();
								viewModel.SetHasResult(tnd.LoadCase, false);
							}
							ress = viewModel.TendonResults.GetLosses(tnd, null, true);
							if (ress != null)
							{
								ress.Clear();
								viewModel.SetHasResult(tnd.LoadCase, false);
							}
							

							var vtnd = viewModel.Tendons.FirstOrDefault(tvm => tvm.Tendon == tnd);
							if (vtnd != null)
							{
								vtnd.RefreshTendonCheck();
								vtnd.AdditionalCheck();
								vtnd.NotifyDataForGrid();
							}

							// Results of actual design member has to be deleted - results are shown and regenerated.
							if (attr != null && attr.Tendons.Contains(tnd))
							{
								changedMembers.Add(viewModel.DesignMembers.ActualDesignMember);
								commonChanges = true;
							}
							else
							{
								// Search for all members accepted this tendon and delete - cross sections are affected!
								foreach (DesignMemberViewModel memVm in viewModel.DesignMembers)
								{
									IPrestressedAttribute anotherAttr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, memVm.DesignMember);
									if (anotherAttr != null && anotherAttr.Tendons.Contains(tnd))
									{
										changedMembers.Add(memVm);
									}
								}
							}
						}
					}
				}

				if (commonChanges)
				{
					viewModel.RefreshInfo();
					UpdateViewRegion(false);
					viewModel.DesignMembers.ActualDesignMember.ActualCss.NotifyAllProperties();
				}

				// Duplicates arise because one member can hold several tendons of the bed.
				changedMembers = changedMembers.Distinct().ToList();
				foreach (DesignMemberViewModel memVm in changedMembers)
				{
					viewModel.DeleteResultsOnDesignMember(memVm);
				}
			}
		}

		/// <summary>
		/// Method reacts to the change in container content in CALCULATION SETUP. 
		/// Applicate content changes in CALCULATION SETUP view model in data region branches.
		/// </summary>
		/// <param name="sender">Object that rised the event.</param>
		/// <param name="e">Collection changed event arguments.</param>
		private void OnCalculationSetupCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ObservableItemsTools.RegisterObservers(sender, e, new PropertyChangedEventHandler(OnCalculationSetupPropertyChanged));
		}

		/// <summary>
		/// Method reacts to the change of the element in container CALCULATION SETUP. 
		/// Refresh all limitating values and RcS .
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="arg">Arguments.</param>
		private void OnCalculationSetupPropertyChanged(object sender, PropertyChangedEventArgs arg)
		{
			if (sender is ICalculationSetup)
			{
				if (String.IsNullOrEmpty(arg.PropertyName))
				{
					return;
				}
				List<int> changeId = new List<int>();
				// The property name is read as "key:id;id;..." and only the ids after the first
				// colon are used; a name without a colon yields no ids, so nothing below is
				// refreshed. int.Parse throws on any id that is not an integer.
				var keyValues = arg.PropertyName.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				if (keyValues.Length > 1)
				{
					var ids = keyValues[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (var id in ids)
					{
						changeId.Add(int.Parse(id));
					}
				}

				List<int> limitValuesId = new List<int>();
				// Setup ids whose change alters tendon limiting values: 98 to 101 for the EC2
				// setup and 43, 44 for the SIA setup; a change to any other id leaves the tendon
				// limits untouched.
				if (sender is IConcSetupECEN)
				{
					// sigma tendon max, 0.75 pk
					limitValuesId.Add(98);
					limitValuesId.Add(99);
					// sigmaC allowable limitation
					limitValuesId.Add(100);
					limitValuesId.Add(101);
				}
				else if (sender is IConcSetupSIA)
				{
					// sigmaC allowable limitation
					limitValuesId.Add(43);
					limitValuesId.Add(44);
				}

				// While this flag is set, OnTendonPropertyChanged returns before clearing losses
				// and stage results, so notifications raised by NotifyLimitingValues or
				// RefreshTendonCheckLite do not wipe results; it must be reset after the loop, and
				// an exception inside the loop would leave it set.
				limitationObserving = true;
				foreach (TendonViewModel tnd in viewModel.Tendons)
				{
					// refresh all limitations in stages - especially for EC2 -> max value within loss checking
					if (changeId.Intersect(limitValuesId).Any())
					{
						tnd.NotifyLimitingValues();
						tnd.RefreshTendonCheckLite();
					}
				}
				limitationObserving = false;

				// !!! Refresh only if pretensioned tendon - bounded not needed!
				List<int> resultRefreshId = new List<int>();
				// Setup ids whose change invalidates pretensioned tendon losses: for EC2, 2 plus
				// either 20 or 24 depending on whether EN 1992-2 is selected in the project data;
				// for SIA, 9. When the project data is not EC2 data, 20 is used.
				if (sender is IConcSetupECEN)
				{
					bool codeEN1992_2 = false;
					var data = viewModel.Project.ProjectConcreteCalcData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2;
					if (data != null)
					{
						codeEN1992_2 = data.CodeEN1992_2;
					}

					if (!codeEN1992_2)
					{
						resultRefreshId.Add(20);
					}
					else
					{
						resultRefreshId.Add(24);
					}

					resultRefreshId.Add(2);
				}
				else if (sender is IConcSetupSIA)
				{
					resultRefreshId.Add(9);
				}

				// IsContainer is checked first so that GetContainer is not asked for a
				// pretensioned tendon container the project does not have.
				if (changeId.Intersect(resultRefreshId).Any() && viewModel.Project.ContainerStorage.IsContainer<IPretensionedTendon>())
				{
					List<DesignMemberViewModel> changedMembers = new List<DesignMemberViewModel>();
					foreach (IPretensionedTendon tnd in viewModel.Project.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Values)
					{
						var ress = viewModel.TendonResults.GetLosses(tnd);
						if (ress != null)
						{
							ress.Clear();
							viewModel.SetHasResult(tnd.LoadCase, false);
							viewModel.TendonsStageResultProvider.Clear();
							var vtnd = viewModel.Tendons.FirstOrDefault(tvm => tvm.Tendon == tnd);
							if (vtnd != null)
							{
								vtnd.NotifyPropertyChanged("CheckValue");
							}

							// add appropriate tendons to refresh lists!
							DesignMemberViewModel memVmForRefresh = null;
							// The loop keeps the last member whose prestressed attribute holds the
							// tendon, so when several members share it only that last one is
							// cleared here; changedMembers keeps one member from being cleared
							// twice.
							foreach (DesignMemberViewModel memVm in viewModel.DesignMembers)
							{
								IPrestressedAttribute attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, memVm.DesignMember);
								if (attr != null && attr.Tendons.Contains(tnd))
								{
									memVmForRefresh = memVm;
								}
							}

							if (memVmForRefresh != null && !changedMembers.Contains(memVmForRefresh))
							{
								viewModel.DeleteResultsOnDesignMember(memVmForRefresh);
								changedMembers.Add(memVmForRefresh);
							}
						}
						// Both loss sets are cleared, the normal one from GetLosses(tnd) and the
						// one from GetLosses(tnd, null, true), but only the first also resets the
						// load case result flag and the stage results.
						ress = viewModel.TendonResults.GetLosses(tnd, null, true);
						if (ress != null)
						{
							ress.Clear();
						}

					}
					viewModel.RefreshInfo();
				}
			}
		}

		/// <summary>
		/// Method calling update data or update view according to settings.
		/// </summary>
		/// <param name="zoomAll">Zoom All</param>
		private void UpdateViewRegion(bool zoomAll)
		{
			// The zoom flag is wrapped in an object array because UpdateView takes its parameters
			// that way.
			object[] parameters = { zoomAll };
			viewModel.UpdateView(parameters);
		}

		/// <summary>
		/// Method do not update anything when the observed item changes.
		/// </summary>
		private void UpdateDataRegion()
		{

		}
		#endregion Private methods
	}
}
