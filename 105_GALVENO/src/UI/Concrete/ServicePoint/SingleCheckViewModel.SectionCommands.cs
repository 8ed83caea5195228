/*
 * Handles the section commands of the single-check view model: stepping through the extremes of
 * the selected section, binding the section list and its extra columns to region views, reacting
 * to section selection, and adding standard, staged and slab sections, extremes and reinforced
 * sections. Each Add method fills a new object from the last-used check member, reinforcement and
 * document settings and shows it in a modal PropEditDialog. Only when the dialog is not cancelled
 * does it register the object through SingleCheckFactory, refresh the container, remember the
 * choices and select the new row. Views are looked up by name in the MainRegion and DataRegion of
 * the Prism region manager, so those views must be registered before these methods run.
 * SetSectionBinding subscribes OnSelectedSectionChanged, which rebinds the extreme list and
 * rebuilds the per-section state each time the selection changes.
 */
using CI.Common.DesignStrings;
using CI.Common.UI;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.AddData;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructModel.Analyse;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using PrideZa.Diagnostics;
using Microsoft.CSharp.RuntimeBinder;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using CI.Common;
using GALVENO.Services.Concrete.Constants;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SectionExtremeResults;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SectionResults;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.ReinforcedSection;
using GALVENO.Services.ConcreteProject;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.Results;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.SectionExtremeResults;
using PrideZa.Sentry;
using Window = System.Windows.Window;
using Control = System.Windows.Controls.Control;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
	{
		/// <summary>
		/// Moves the selected extreme of the selected section forward or backward and wraps at
		/// either end. Any other argument does nothing, as does a selection that is not a
		/// SectionViewModel or has no extremes. Example with three extremes: NextExtreme from index
		/// 2 wraps to 0, and PreviousExtreme from 0 wraps to 2. When the current extreme is not
		/// found (index -1), Next goes to the first and Previous to the last.
		/// </summary>
		private void ChangeSelectedSectionExtreme(ConcServicePresentStateEnum? arg)
		{
			SectionViewModel sectionViewModel = this.SectionsViewModel.SelectedSection as SectionViewModel;
			if (sectionViewModel == null)
			{
				return;
			}
			if (arg == ConcServicePresentStateEnum.NextExtreme)
			{
				int count = sectionViewModel.Count;
				if (count == 0)
				{
					return;
				}
				int i = -1;
				// Linear scan for the position of the current extreme; it stops at the first
				// match.
				for (int j = 0; j < count; j++)
				{
					if (sectionViewModel[j] == sectionViewModel.SelectedSectionExtreme)
					{
						i = j;
						break;
					}
				}
				if (i == -1 || i == count - 1)
				{
					sectionViewModel.SelectedSectionExtreme = sectionViewModel[0];
				}
				else
				{
					i++;
					sectionViewModel.SelectedSectionExtreme = sectionViewModel[i];
				}
			}
			else
			{
				if (arg == ConcServicePresentStateEnum.PreviousExtreme)
				{
					int count2 = sectionViewModel.Count;
					if (count2 == 0)
					{
						return;
					}
					int l = -1;
					for (int k = 0; k < count2; k++)
					{
						if (sectionViewModel[k] == sectionViewModel.SelectedSectionExtreme)
						{
							l = k;
							break;
						}
					}
					if (l == -1 || l == 0)
					{
						sectionViewModel.SelectedSectionExtreme = sectionViewModel[sectionViewModel.Count - 1];
					}
					else
					{
						l--;
						sectionViewModel.SelectedSectionExtreme = sectionViewModel[l];
					}
				}
			}
		}

		/// <summary>
		/// The extreme-navigation command is enabled whenever the calculation status is anything
		/// other than Calculated; the argument is not used.
		/// </summary>
		private bool CanChangeSelectedSectionExtreme(ConcServicePresentStateEnum? arg)
		{
			return this.CurrentCalculationStatus != CalculationStatus.Calculated;
		}

		/// <summary>
		/// Replaces the sections view model. The old one is unsubscribed before it is disposed so
		/// its SelectionChanged no longer reaches this object. A new one is then created from the
		/// project and bound as ItemsSource and SelectedItem of the section list in MainRegion.
		/// </summary>
		private void SetSectionBinding()
		{
			// SectionPresenter must be registered in MainRegion as a UserControl whose content is
			// a SectionListView, because the results of the casts below are used without null
			// tests.
			UserControl sectionListRegion = this.RegionManager.Regions["MainRegion"].GetView("SectionPresenter") as UserControl;
			if (this.SectionsViewModel != null)
			{
				this.SectionsViewModel.SelectionChanged -= this.OnSelectedSectionChanged;
				this.SectionsViewModel.Dispose();
				this.SectionsViewModel = null;
			}
			this.SectionsViewModel = SectionsInProjectViewModel.CreateInstance(this.Project, this);
			this.SectionsViewModel.SelectionChanged += this.OnSelectedSectionChanged;
			// A binding without a path binds to the source object itself, so the list shows the
			// items of the sections view model.
			Binding binding = new Binding();
			binding.Source = this.SectionsViewModel;
			(sectionListRegion.Content as Control).SetBinding(ItemsControl.ItemsSourceProperty, binding);
			Binding binding2 = new Binding("SelectedSection");
			binding2.Source = this.SectionsViewModel;
			(sectionListRegion.Content as Control).SetBinding(Selector.SelectedItemProperty, binding2);
			GridView gridView = (sectionListRegion.Content as SectionListView).View as GridView;
			// Columns 6, 7 and 8 are set up only when the grid has that many columns. Each gets an
			// initial visibility and then a binding to the matching Show property of this view
			// model, so later changes to that property show or hide the column.
			if (gridView != null && gridView.Columns.Count > 6)
			{
				(gridView.Columns[6] as GridViewColumnExt).IsVisible = this.ShowStatusColumn;
				// The header text comes from Position and the tooltip from PositionToolTip, with a
				// minimum width of 100 so short header text still gives a usable column.
				TextBlock textBlock = new TextBlock
				{
					Text = this.Position,
					MinWidth = 100.0,
					TextAlignment = TextAlignment.Center
				};
				(gridView.Columns[6].Header as GridViewColumnHeader).Content = textBlock;
				(gridView.Columns[6].Header as GridViewColumnHeader).ToolTip = this.PositionToolTip;
				Binding binding3 = new Binding("ShowStatusColumn");
				binding3.Source = this;
				BindingOperations.SetBinding(gridView.Columns[6], GridViewColumnExt.IsVisibleProperty, binding3);
			}
			if (gridView != null && gridView.Columns.Count > 7)
			{
				(gridView.Columns[7] as GridViewColumnExt).IsVisible = this.ShowCoefficientNN_2_1;
				// The header for column 7 is built the same way from the CoefficientNN_2_1 header
				// and tooltip properties.
				TextBlock textBlock2 = new TextBlock
				{
					Text = this.CoefficientNN_2_1Header,
					MinWidth = 100.0,
					TextAlignment = TextAlignment.Center
				};
				(gridView.Columns[7].Header as GridViewColumnHeader).Content = textBlock2;
				(gridView.Columns[7].Header as GridViewColumnHeader).ToolTip = this.CoefficientNN_2_1ToolTip;
				Binding binding4 = new Binding("ShowCoefficientNN_2_1");
				binding4.Source = this;
				BindingOperations.SetBinding(gridView.Columns[7], GridViewColumnExt.IsVisibleProperty, binding4);
			}
			// Column 8 keeps its existing header; only its visibility is bound.
			if (gridView != null && gridView.Columns.Count > 8)
			{
				(gridView.Columns[8] as GridViewColumnExt).IsVisible = this.ShowFireResistancePosition;
				Binding binding5 = new Binding("ShowFireResistancePosition");
				binding5.Source = this;
				BindingOperations.SetBinding(gridView.Columns[8], GridViewColumnExt.IsVisibleProperty, binding5);
			}
		}

		/// <summary>
		/// Runs on every selection change in the section list. It rebinds the extreme list in
		/// DataRegion to the newly selected section, disposes the cached section data view model
		/// and recomputes actualSection and actualSectionExtreme. The setup and member-data events
		/// are disconnected before these fields change and reconnected after
		/// InitViewModelOperations, so the handlers are attached against the new selection.
		/// </summary>
		private void OnSelectedSectionChanged(object sender, ISectionViewModel section)
		{
			UserControl sectionExtremeListRegion = this.RegionManager.Regions["DataRegion"].GetView("SectionExtremePresenter") as UserControl;
			Binding binding = new Binding();
			binding.Source = this.SectionsViewModel.SelectedSection;
			(sectionExtremeListRegion.Content as Control).SetBinding(ItemsControl.ItemsSourceProperty, binding);
			Binding binding2 = new Binding("SelectedSectionExtreme");
			binding2.Source = this.SectionsViewModel.SelectedSection;
			(sectionExtremeListRegion.Content as Control).SetBinding(Selector.SelectedItemProperty, binding2);
			this.DisconnectEventOnSetup();
			this.DisconnectEventOnMemberData();
			// A null section also clears previousSelectedSection, which the non-null branch leaves
			// unchanged.
			if (section == null)
			{
				if (this.sectDataPropVM != null)
				{
					this.sectDataPropVM.Dispose();
					this.sectDataPropVM = null;
				}
				this.previousSelectedSection = null;
				this.actualSection = null;
				this.actualSectionExtreme = null;
			}
			else
			{
				if (this.sectDataPropVM != null)
				{
					this.sectDataPropVM.Dispose();
					this.sectDataPropVM = null;
				}
				this.actualSection = section.Section;
				// Only SectionViewModel entries supply a selected extreme; any other
				// ISectionViewModel leaves actualSectionExtreme null.
				if (section is SectionViewModel)
				{
					if (section.SelectedSectionExtreme == null)
					{
						this.actualSectionExtreme = null;
					}
					else
					{
						this.actualSectionExtreme = section.SelectedSectionExtreme.Section;
					}
				}
				else
				{
					this.actualSectionExtreme = null;
				}
			}
			// The limit value provider and the view-model operations for the project code are
			// refreshed for SelectedSingleCheckSection, which may be null when nothing is
			// selected.
			this.limitValueProvider.Section = this.SelectedSingleCheckSection;
			this.InitViewModelOperations(this.Project.ProjectData.Code);
			this.ConnectEventOnMemberData();
			this.ConnectEventOnSetup();
			// The selection tag and the view are refreshed only when a section is selected. The
			// toolbar, the data region and both navigation commands are refreshed in every case.
			if (this.SelectedSingleCheckSection != null)
			{
				this.DeleteSelectionTag();
				this.UpdateView(null);
			}
			this.RefreshToolbarView();
			this.InvalidateDataRegion();
			this.NavigateCommand.RaiseCanExecuteChanged();
			this.NavigateChecksCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Shows EmptyView in DataRegion unless the current state keeps its own data view. States
		/// Sections through DesignMembers return early, as do SectionLoad with a
		/// StandardSlabExtreme selected, FireResciStandSecDt2Flex and the enum value right after
		/// it. MemberData, ColumnData, BeamData, TimeAxis and all other states fall through to the
		/// empty view.
		/// </summary>
		private void InvalidateDataRegion()
		{
			ConcServicePresentStateEnum controlerState = this.ControlerState;
			switch (controlerState)
			{
			case ConcServicePresentStateEnum.Sections:
			case ConcServicePresentStateEnum.CssShape:
			case ConcServicePresentStateEnum.CssReinforcement:
			case ConcServicePresentStateEnum.CssTendon:
			case ConcServicePresentStateEnum.ActionStages:
			case ConcServicePresentStateEnum.ColumnLoads:
			case ConcServicePresentStateEnum.BeamLoads:
			case ConcServicePresentStateEnum.DesignMembers:
				return;

			case ConcServicePresentStateEnum.SectionLoad:
				if (this.SelectedSingleCheckSection is StandardSlabExtreme)
				{
					return;
				}
				break;

			case ConcServicePresentStateEnum.MemberData:
			case ConcServicePresentStateEnum.ColumnData:
			case ConcServicePresentStateEnum.BeamData:
			case ConcServicePresentStateEnum.TimeAxis:
				break;

			default:
				// The enum value one above FireResciStandSecDt2Flex is matched by arithmetic, so
				// it depends on the numeric order of the enum.
				if (controlerState == ConcServicePresentStateEnum.FireResciStandSecDt2Flex || controlerState == ConcServicePresentStateEnum.FireResciStandSecDt2Flex + 1)
				{
					return;
				}
				break;
			}
			object emptyView = this.RegionManager.Regions["DataRegion"].GetView("EmptyView");
			this.RegionManager.Regions["DataRegion"].Activate(emptyView);
		}

		/// <summary>
		/// Creates a StandardSection named "S n", where n is the section count plus one; with three
		/// sections present the name is "S 4". The name is not checked against existing ones.
		/// Returns false only when the dialog result is explicitly false; a null result counts as
		/// accepted.
		/// </summary>
		private bool AddStandardSection()
		{
			IContainer<ISingleCheckSection> contSections = this.Project.ContainerStorage.GetContainer<ISingleCheckSection>();
			IContainer<ISectionDocumentSetting> contSectionDocumentSetting = this.Project.ContainerStorage.GetContainer<ISectionDocumentSetting>();
			string sectionName = "S " + (contSections.Count + 1).ToString();
			ICheckMember checkMemeber = this.LastCheckMember;
			// The last-used check member is kept once any IStandardSection exists. Before that,
			// the member comes from the last non-staged section, or, when there is none or it is a
			// StandardSlab, from the last check member that is not a slab or is calculated as a
			// slab.
			if (!contSections.Any((ISingleCheckSection sec) => sec is IStandardSection))
			{
				ISingleCheckSection lastSection = contSections.LastOrDefault((ISingleCheckSection sec) => !(sec is StagedSection));
				if (lastSection == null || lastSection is StandardSlab)
				{
					IContainer<ICheckMember> chkCont = this.Project.ContainerStorage.GetContainer<ICheckMember>();
					checkMemeber = chkCont.LastOrDefault((ICheckMember s) => (!(s.IsSlab())) || s.IsCalculatedAsSlab());
				}
				else
				{
					checkMemeber = lastSection.CheckMember;
				}
			}
			ISectionBase sectionBase = new StandardSection
			{
				CheckMember = checkMemeber,
				ReinfSection = this.LastReinforcedSection,
				Description = sectionName
			};
			sectionBase.ReportSetting.SectionDocumentSettings = this.LastSectionDocumentSettings;
			// The first extreme of the section is created before the dialog opens.
			sectionBase.CreateSectionExtreme();
			// When no member was found, a new beam member is created, and the last element of the
			// member container is taken as that member.
			if (sectionBase.CheckMember == null)
			{
				this.CreateCheckMember(MemberType.Beam);
				IContainer<ICheckMember> contMbr = this.Project.ContainerStorage.GetContainer<ICheckMember>();
				sectionBase.CheckMember = contMbr.GetElements().Values.Last<ICheckMember>();
			}
			SectionMemberDataVM vm = new SectionMemberDataVM(this.Project, this.container, sectionBase);
			Window dialog = new PropEditDialog(this.Project.ContainerStorage, this.container, vm, false, this.limitValueProvider, Application.Current.MainWindow);
			dialog.ShowDialog();
			bool? dialogResult = dialog.DialogResult;
			bool isCancelled = dialogResult.GetValueOrDefault() == false && dialogResult != null;
			bool result;
			if (isCancelled)
			{
				result = false;
			}
			else
			{
				// The section is registered and the container refreshed before navigating and
				// selecting, so the new row is present in the list that SetNewSectionAsActual
				// searches.
				this.Project.SingleCheckFactory.AddSingleCheckSection(sectionBase);
				contSections.Refresh(false);
				this.LastCheckMember = sectionBase.CheckMember;
				this.LastReinforcedSection = sectionBase.ReinfSection;
				this.LastSectionDocumentSettings = sectionBase.ReportSetting.SectionDocumentSettings;
				this.Navigate(new ConcServicePresentStateEnum?(ConcServicePresentStateEnum.Sections));
				this.SetNewSectionAsActual(sectionBase);
				this.UpdateNavigatorVisibility();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Same flow as AddStandardSection but for a StagedSection, with its own rule for the
		/// default check member.
		/// </summary>
		private bool AddStagedSection()
		{
			IContainer<ISingleCheckSection> contSections = this.Project.ContainerStorage.GetContainer<ISingleCheckSection>();
			IContainer<ISectionDocumentSetting> contSectionDocumentSetting = this.Project.ContainerStorage.GetContainer<ISectionDocumentSetting>();
			string sectionName = "S " + (contSections.Count + 1).ToString();
			ICheckMember checkMemeber = this.LastCheckMember;
			// When no staged section exists, the predicate accepts a non-slab member only if the
			// currently selected section's member has concrete data of type Beam or Column.
			if (!contSections.Any((ISingleCheckSection sec) => sec is StagedSection))
			{
				ISingleCheckSection lastSection = contSections.LastOrDefault((ISingleCheckSection sec) => sec is StagedSection);
				if (lastSection == null)
				{
					IContainer<ICheckMember> chkCont = this.Project.ContainerStorage.GetContainer<ICheckMember>();
					checkMemeber = chkCont.LastOrDefault(delegate(ICheckMember s)
					{
						bool result = !s.IsSlab();
						if (result)
						{
							IConcreteMemberData memberAttributes = null;
							if (this.SelectedSingleCheckSection != null && this.SelectedSingleCheckSection.CheckMember.GetAttribute(out memberAttributes))
							{
								if (memberAttributes.MemberType == MemberType.Beam || memberAttributes.MemberType == MemberType.Column)
								{
									result = true;
								}
								else
								{
									result = false;
								}
							}
							else
							{
								result = false;
							}
						}
						return result;
					});
					// Requires SelectedSingleCheckSection on this path. The chosen member is
					// cleared unless the selected section's member data is a beam or column, which
					// leads to a new beam member below.
					if (checkMemeber != null)
					{
						IConcreteMemberData selectedAttributes;
						if (this.SelectedSingleCheckSection.CheckMember.GetAttribute(out selectedAttributes))
						{
							if (selectedAttributes.MemberType != MemberType.Beam && selectedAttributes.MemberType != MemberType.Column)
							{
								checkMemeber = null;
							}
						}
						else
						{
							checkMemeber = null;
						}
					}
				}
				else
				{
					checkMemeber = lastSection.CheckMember;
				}
			}
			ISectionBase sectionBase = new StagedSection
			{
				CheckMember = checkMemeber,
				ReinfSection = this.LastReinforcedSection,
				Description = sectionName
			};
			sectionBase.ReportSetting.SectionDocumentSettings = this.LastSectionDocumentSettings;
			sectionBase.CreateSectionExtreme();
			if (sectionBase.CheckMember == null)
			{
				this.CreateCheckMember(MemberType.Beam);
				IContainer<ICheckMember> contMbr = this.Project.ContainerStorage.GetContainer<ICheckMember>();
				sectionBase.CheckMember = contMbr.GetElements().Values.Last<ICheckMember>();
			}
			SectionMemberDataVM vm = new SectionMemberDataVM(this.Project, this.container, sectionBase);
			Window dialog = new PropEditDialog(this.Project.ContainerStorage, this.container, vm, false, this.limitValueProvider, Application.Current.MainWindow);
			dialog.ShowDialog();
			bool? dialogResult = dialog.DialogResult;
			bool isCancelled = dialogResult.GetValueOrDefault() == false && dialogResult != null;
			bool result;
			if (isCancelled)
			{
				result = false;
			}
			else
			{
				this.Project.SingleCheckFactory.AddSingleCheckSection(sectionBase);
				contSections.Refresh(false);
				this.LastCheckMember = sectionBase.CheckMember;
				this.LastReinforcedSection = sectionBase.ReinfSection;
				this.LastSectionDocumentSettings = sectionBase.ReportSetting.SectionDocumentSettings;
				this.Navigate(new ConcServicePresentStateEnum?(ConcServicePresentStateEnum.Sections));
				this.SetNewSectionAsActual(sectionBase);
				this.UpdateNavigatorVisibility();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Creates a StandardSlab from the slab-specific last member and reinforcement, which are
		/// kept apart from the beam and column defaults. No search for an existing member is made
		/// here.
		/// </summary>
		private bool AddSingleSlab()
		{
			IContainer<ISingleCheckSection> contSections = this.Project.ContainerStorage.GetContainer<ISingleCheckSection>();
			string sectionName = "S " + (contSections.Count + 1).ToString();
			ISectionBase sectionBase = new StandardSlab
			{
				CheckMember = this.LastCheckMemberSlab,
				ReinfSection = this.LastReinforcedSlab,
				Description = sectionName
			};
			sectionBase.ReportSetting.SectionDocumentSettings = this.LastSectionDocumentSettings;
			sectionBase.CreateSectionExtreme();
			if (sectionBase.CheckMember == null)
			{
				this.CreateCheckMember(MemberType.Slab);
				IContainer<ICheckMember> contMbr = this.Project.ContainerStorage.GetContainer<ICheckMember>();
				sectionBase.CheckMember = contMbr.GetElements().Values.Last<ICheckMember>();
				// Only for a newly created slab member: when the value stored under key 1007 in
				// the shared data dictionary is nonzero, the member's two-way slab type is set to
				// NoTwoWay.
				object obj;
				((IDictionary<int, object>)DE.Instance.Data).TryGetValue(1007, out obj);
				if (obj != null && (uint)obj > 0u)
				{
					IConcreteMemberData IcmShow = sectionBase.CheckMember.GetAttribute<IConcreteMemberData>();
					if (IcmShow != null)
					{
						IcmShow.TwoWaySlabType = TwoWaySlabType.NoTwoWay;
					}
				}
			}
			SectionMemberDataVM vm = new SectionMemberDataVM(this.Project, this.container, sectionBase);
			Window dialog = new PropEditDialog(this.Project.ContainerStorage, this.container, vm, false, this.limitValueProvider, Application.Current.MainWindow);
			dialog.ShowDialog();
			bool? dialogResult = dialog.DialogResult;
			bool isCancelled = dialogResult.GetValueOrDefault() == false && dialogResult != null;
			bool result;
			if (isCancelled)
			{
				result = false;
			}
			else
			{
				this.Project.SingleCheckFactory.AddSingleCheckSection(sectionBase);
				contSections.Refresh(false);
				// Only the slab defaults and document settings are updated; LastCheckMember and
				// LastReinforcedSection are left unchanged.
				this.LastCheckMemberSlab = sectionBase.CheckMember;
				this.LastReinforcedSlab = sectionBase.ReinfSection;
				this.LastSectionDocumentSettings = sectionBase.ReportSetting.SectionDocumentSettings;
				this.Navigate(new ConcServicePresentStateEnum?(ConcServicePresentStateEnum.Sections));
				this.SetNewSectionAsActual(sectionBase);
				this.UpdateNavigatorVisibility();
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Generates extremes from a table through the operations object that matches the kind of
		/// the selected section, then updates the extreme descriptions. Any other selection does
		/// nothing.
		/// </summary>
		private void CreateExtremesFromTable()
		{
			if (this.SelectedSingleCheckSection is StandardSectionExtreme)
			{
				this.viewModelOperations.CreateStandardSectionExtremesFromTable(this.container);
				this.UpdateExtremeDescription();
			}
			else
			{
				if (this.SelectedSingleCheckSection is StandardSlabExtreme)
				{
					this.viewModelOperations.CreateStandardSlabExtremesFromTable(this.container);
					this.UpdateExtremeDescription();
				}
			}
		}

		/// <summary>
		/// Uses the same standard-section table routine as CreateExtremesFromTable, without the
		/// type check or the description update.
		/// </summary>
		private void AddSlabsFromLoads()
		{
			this.viewModelOperations.CreateStandardSectionExtremesFromTable(this.container);
		}

		/// <summary>
		/// Requires SelectedCheckSection to be an ISectionBase. The new extreme is created, the
		/// results are refreshed so its row exists, and then it is selected.
		/// </summary>
		private void AddSectionExtreme()
		{
			ISingleCheckSection actual = (this.SelectedCheckSection as ISectionBase).CreateSectionExtreme() as ISingleCheckSection;
			this.SectionsViewModel.RefreshResults(this.SelectedCheckSection);
			this.SetNewExtremeAsActual(actual);
		}

		/// <summary>
		/// Sorts the section list by Section.Id ascending and selects the row whose Section is the
		/// given object by reference. If no row matches, the last row is selected, for example
		/// index 4 in a list of five.
		/// </summary>
		private void SetNewSectionAsActual(ISingleCheckSection section)
		{
			SectionListView sectionListView = (this.RegionManager.Regions["MainRegion"].GetView("SectionPresenter") as UserControl).Content as SectionListView;
			ItemCollection items = sectionListView.Items;
			items.SortDescriptions.Clear();
			items.SortDescriptions.Add(new SortDescription("Section.Id", ListSortDirection.Ascending));
			sectionListView.RemoveAdoners();
			ISectionViewModel newSection = (items.SourceCollection as IEnumerable<ISectionViewModel>).FirstOrDefault((ISectionViewModel t) => object.ReferenceEquals(t.Section, section));
			int newSectionIndex = items.Count - 1;
			if (newSection != null)
			{
				newSectionIndex = items.IndexOf(newSection);
			}
			sectionListView.SelectedIndex = newSectionIndex;
		}

		/// <summary>
		/// Same selection logic as SetNewSectionAsActual, applied to the extreme list in
		/// DataRegion.
		/// </summary>
		private void SetNewExtremeAsActual(ISingleCheckSection section)
		{
			SectionExtremeListView sectionListView = (this.RegionManager.Regions["DataRegion"].GetView("SectionExtremePresenter") as UserControl).Content as SectionExtremeListView;
			ItemCollection items = sectionListView.Items;
			items.SortDescriptions.Clear();
			items.SortDescriptions.Add(new SortDescription("Section.Id", ListSortDirection.Ascending));
			sectionListView.RemoveAdoners();
			ISectionViewModel newSection = (sectionListView.Items.SourceCollection as IEnumerable<ISectionViewModel>).FirstOrDefault((ISectionViewModel t) => object.ReferenceEquals(t.Section, section));
			int newSectionIndex = sectionListView.Items.Count - 1;
			if (newSection != null)
			{
				newSectionIndex = sectionListView.Items.IndexOf(newSection);
			}
			sectionListView.SelectedIndex = newSectionIndex;
		}

		/// <summary>
		/// Creates a 2D reinforced section using the project's default concrete material, or a
		/// plain ReinfSection, named "R n". If that name is taken, numbering continues upward until
		/// a free name is found.
		/// </summary>
		private void AddReinforcedSection(bool section2D)
		{
			IContainer<IReinforcedSection> contRein = this.Project.ContainerStorage.GetContainer<IReinforcedSection>();
			string reinfName = "R " + (contRein.Count + 1).ToString();
			if (contRein.Any((IReinforcedSection t) => t.Name == reinfName))
			{
				int reinfNumber = contRein.Count + 1;
				do
				{
					// The counter is increased before the name is built, so the first retry is
					// count plus two. Example: with three entries and "R 4" taken, "R 5" is tried
					// next.
					reinfNumber++;
					reinfName = "R " + reinfNumber.ToString();
				}
				while (contRein.Any((IReinforcedSection t) => t.Name == reinfName));
			}
			IReinforcedSection reinforcedSection;
			if (section2D)
			{
				reinforcedSection = new ReinfSection2D(this.Project.ProjectDataConcrete.DefaultConcreteMaterial);
			}
			else
			{
				reinforcedSection = new ReinfSection();
			}
			reinforcedSection.Name = reinfName;
			Window dialog = new PropEditDialog(this.Project.ContainerStorage, this.container, reinforcedSection, false, this.limitValueProvider, Application.Current.MainWindow);
			dialog.ShowDialog();
			bool? dialogResult = dialog.DialogResult;
			// As with sections, only an explicit false result cancels; on cancel the new object is
			// not registered.
			bool isCancelled = dialogResult.GetValueOrDefault() == false && dialogResult != null;
			if (!isCancelled)
			{
				this.Project.SingleCheckFactory.AddReinforcedSection(reinforcedSection);
				contRein.Refresh(false);
				this.RefreshReinforcedSectionsList();
			}
		}

		/// <summary>
		/// Refreshes the reinforced-section list only while the ReinforcedCrossSections state is
		/// shown. Each lookup step is null-checked, so a missing view, other content or another
		/// data context just skips the refresh.
		/// </summary>
		private void RefreshReinforcedSectionsList()
		{
			if (this.ControlerState == ConcServicePresentStateEnum.ReinforcedCrossSections)
			{
				UserControl userControl = this.RegionManager.Regions["MainRegion"].GetView("ProjectItemsPresenter") as UserControl;
				if (userControl != null)
				{
					ReinforcedSectionsControl reinforcedSectionsControl = userControl.Content as ReinforcedSectionsControl;
					if (reinforcedSectionsControl != null)
					{
						ReinforcedSectionsControlVM reinforcedSectionsControlVM = reinforcedSectionsControl.DataContext as ReinforcedSectionsControlVM;
						if (reinforcedSectionsControlVM != null)
						{
							reinforcedSectionsControlVM.RefreshReinfSectionList(this);
						}
					}
				}
			}
		}
	}
}
