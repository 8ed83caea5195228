/*
 * Switches the single-check view model between its presentation states and fills the matching
 * views in the region manager's regions. Navigate is the entry point: it returns without a
 * project, optionally re-shows the dock regions, runs PreNavigate to reconcile action-stage edits
 * made on the previously selected section, clears the selection tag and property panel, stores the
 * new ControlerState, then dispatches to a state-specific Show method or a report check. Several
 * Show helpers reuse the ProjectItemsPresenter view as a host whose Content is replaced on each
 * call, while load and action-stage states use their own presenter views. CanNavigate and
 * CanReport decide whether navigation is allowed, and NewTestProject builds a benchmark project
 * and finishes by navigating to the Sections state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using CI.Common;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Concrete.Standards;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ServicePoint.Dialogs;
using Prism.Commands;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Concrete.ServicePresentation;
using GALVENO.Services.Concrete.ApiData;
using CI.BasicTypes;
using PrideZa.Diagnostics;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.Common.Extension;
using CI.ProjectData;
using CI.ProjectData;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.Protocol;
using Models.TimeAxis;
using GALVENO.ConcCalculationsEC2;
using GALVENO.ConcCalculationsSIA;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.ServicesPresent.Concrete;
using CI.Presentation2D;
using SyneLin.OpenModel.Settings;
using Prism.Mvvm;


namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel :
		   NotifyPropertyChangedImpl,
		   IServiceViewModel,
		   IDisposable
	{

		/// <summary>
		/// Does nothing while Project is null. Otherwise the order matters: PreNavigate must run
		/// while ControlerState still holds the state being left, and ControlerState is assigned
		/// only after that and before any state-specific view is built. Most cases end with
		/// UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false), so the property
		/// data follows the selected section.
		/// </summary>
		void Navigate(GALVENO.ConcServicePresentation.ConcServicePresentStateEnum? param)
		{
			if (Project == null)
			{
				return;
			}

			// A null parameter becomes None. None matches no case in the second switch, so
			// navigating with null still runs the common steps and sets ControlerState to None,
			// but builds no view.
			var state = param == null ? GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.None : param.Value;

			// With AutohideWindows on, both dock regions are shown first, and each case may hide
			// the data region again. Sections, ActionStages and the three "All" document states
			// never hide it, so they leave both regions visible.
			if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
			{
				(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Show();
				(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.PropertyRegion] as AvalonDockRegion).Show();
			}

			// The connection is created and enabled only when none of the three IsRCSFrom flags is
			// set and no instance exists yet. After that, only the DataFireResistance and
			// SectionLoad cases call Enable again on the existing instance.
			if (!IsRCSFromBLRPlugin && !IsRCSFromPlugin && !IsRCSFromTD && mySFLibInstance == null )
			{
                mySFLibInstance = new FrameModeler.ConnectionInfo("RCS");
				mySFLibInstance.Enable();
			}

			// Runs before ControlerState is reassigned, because PreNavigate checks whether the
			// state being left is ActionStages.
			PreNavigate();

			// Clears the previous selection marker and property panel, so the new view does not
			// start with state left over from the old one.
			DeleteSelectionTag();
			PresentProperties(null);

			// The three list-like states switch the report type to Layout. This is skipped when
			// ResultPresentationSetting is null, and every other state keeps the current report
			// type.
			switch (state)
			{
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Sections:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DesignMembers:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ReinforcedCrossSections:
					if (Project.ResultPresentationSetting != null)
						Project.ResultPresentationSetting.ActualReportType = GALVENO.UI.Services.Concrete.ReinforcedSection.ActualReportType.Layout;
					break;
				default:
					break;
			}

			// Set after PreNavigate has read the old value and before any state-specific view is
			// built below.
			ControlerState = state;

			switch (state)
			{
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DesignMember:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					// ShowDesignMember builds a fresh composite control on every call, so content
					// from an earlier visit is replaced rather than reused.
					ShowDesignMember();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DesignMembers:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					ShowDesignMembers();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					// Only the DesignMembers, Materials, ReinforcedCrossSections and Sections
					// cases raise the visibility notifications after switching.
					NotifyVisibilityChanged();

					break;
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Materials:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					ShowMaterials();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					NotifyVisibilityChanged();

					break;

				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ReinforcedCrossSections:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
						
					ShowReinforcedSections();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					NotifyVisibilityChanged();

					break;

				// Re-enables the existing connection before showing the fire-resistance view. If
				// the fire-resistance check is not available for the current operations, the
				// ProjectItemsPresenter host that ShowFireResistance just activated is deactivated
				// again.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DataFireResistance:
					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					if (mySFLibInstance != null)
					{
						mySFLibInstance.Enable();
					}
					ShowFireResistance();
					if (!viewModelOperations.IsCheckFireResistanceAvailable())
					{
						UserControl projectItems = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProjectItemsPresenter) as UserControl;
						if (projectItems != null)
						{
							RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Deactivate(projectItems);
						}
					}

					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				// Like DataFireResistance, this re-enables the existing connection before the load
				// view is built.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SectionLoad:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					if (mySFLibInstance != null)
					{
						mySFLibInstance.Enable();
					}
					ShowLoadsInSection();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					break;

				// Column and beam loads are handled entirely by viewModelOperations, and this view
				// model only manages the data region and refreshes properties.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ColumnLoads:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					ShowColumnLoads();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.BeamLoads:

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					ShowBeamLoads();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				// Activates two views: SectionPresenter in the main region and
				// SectionExtremePresenter in the data region. This is the only case that checks
				// SelectedSingleCheckSection for null before refreshing properties.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Sections:

					UserControl presenter = regionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.SectionPresenter) as UserControl;
					regionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(presenter);

					UserControl sectionExtremePresenter = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion].GetView(GALVENO.ServiceTypes.ParameterNames.SectionExtremePresenter) as UserControl;
					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion].Activate(sectionExtremePresenter);

					if (SelectedSingleCheckSection!=null)
                    {
						UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					}

					NotifyVisibilityChanged();
					break;

				// Runs the check for the single section in SelectedCheckSection, passing the state
				// boxed as object so DoSectionCheck can tell which document was requested. The
				// data region is hidden only after DoSectionCheck returns.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SummaryDocument:

					SectionSelection sectionsToCheck = new SectionSelection();
					sectionsToCheck.SelectedSections.Add(SelectedCheckSection);

					DoSectionCheck((object)state, sectionsToCheck);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					break;

				// Same flow as SummaryDocument, with the detailed document state passed to
				// DoSectionCheck.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DetailedDocument:
					SectionSelection selectionToCheck = new SectionSelection();
					selectionToCheck.SelectedSections.Add(SelectedCheckSection);

					DoSectionCheck((object)state, selectionToCheck);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					break;

				// Content and DataContext are set to null before the new values are assigned. In
				// WPF, assigning the same DataContext instance again raises no change, so
				// resetting first makes the bindings re-evaluate even if the same settings object
				// comes back.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ProtocolSetting:

					UserControl protocolSetting = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProtocolSettingPresenter) as UserControl;

					protocolSetting.Content = null;
					protocolSetting.DataContext = null;

					protocolSetting.Content = viewModelOperations.GetProtocolSettingsSectionControl(container);
					// The view binds to the section document settings of actualSection's report
					// setting, not to the view model returned above.
					protocolSetting.DataContext = actualSection.ReportSetting.SectionDocumentSettings;

					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(protocolSetting);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					break;

				// DataContext is reset to null first so the calculation-setup bindings refresh
				// even when GetViewModelCalculationSetup returns the same object.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CalcSetup:

					UserControl calcSetup = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.CalculationSetupPresenter) as UserControl;

					calcSetup.DataContext = null;				
					calcSetup.DataContext = viewModelOperations.GetViewModelCalculationSetup();

					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(calcSetup);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);

					break;

				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.MemberData:

					UserControl memberData = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.MemberDataPresenter) as UserControl;

					memberData.DataContext = null;
					memberData.DataContext = viewModelOperations.GetViewModelMemberData();

					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(memberData);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				// The view is activated for every member type, but gets a DataContext only when
				// the selected member's concrete data has MemberType BeamColumn. For any other
				// type it is shown unbound.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ColumnData:

					UserControl columnData = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ColumnDataPresenter) as UserControl;

					var md = ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
					columnData.DataContext = null;
					if (md.MemberType == GALVENO.StructModel.Structure.MemberType.BeamColumn)
					{
						columnData.DataContext = viewModelOperations.GetColumnData();
					}

					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(columnData);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}

					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.BeamData:

					UserControl beamData = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.BeamDataPresenter) as UserControl;

					beamData.DataContext = null;
					beamData.DataContext = viewModelOperations.GetBeamData();

					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(beamData);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				// A time-axis view model is built only when the section is staged or the fatigue
				// check is available, and the member carries IConcreteMemberData. In every other
				// case the view is activated with a null DataContext.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.TimeAxis:

					UserControl timeAxisData = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.TimeAxisDataPresenter) as UserControl;

					timeAxisData.DataContext = null;
					TimeAxisDataAdvanced timeAxisVm = null;
                    bool isStaged = SelectedSingleCheckSection is IStagedSection;
                    bool isFatigueAvailable = viewModelOperations.IsCheckFatigueAvailable();
                    if (isStaged || isFatigueAvailable)
					{
                        IConcreteMemberData data = ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
						if (data != null)
						{
							var canFix = CanFix2DRotation;
							// The time axis is taken at the section's DesignMemberTimeAxisIndex.
							// The same index is passed again as the last argument, together with
							// the reinforced section, member data, model factory and LCS rotation.
							timeAxisVm = new TimeAxisDataAdvanced(new TimeAxisControlVM(data.GetTimeAxis(SelectedSingleCheckSection.DesignMemberTimeAxisIndex), isStaged, isFatigueAvailable, canFix, Project.RcsModeler),
                                                                  Project.ResultPresentationSetting.TimeAxisSetup,                      
                                                                  SelectedSingleCheckSection.ReinfSection,
                                                                  data,                                                                  
                                                                  GetModelFactory(SelectedSingleCheckSection),
                                                                  SelectedSingleCheckSectionLcsRotation(),
                                                                  SelectedSingleCheckSection.DesignMemberTimeAxisIndex);
						}
					}

					timeAxisData.DataContext = timeAxisVm;
					RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(timeAxisData);

					if (GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.AutohideWindows)
					{
						(RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.DataRegion] as AvalonDockRegion).Hide();
					}
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				// For a staged section, ShowActionStagesInSection already calls
				// UpdateSectionDataProp itself, so in that case the properties are refreshed
				// twice.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ActionStages:

					ShowActionStagesInSection();
					UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
					break;

				// Every section in Project.Sections is added to the selection, so the check and
				// document cover the whole project. These states neither hide the data region nor
				// refresh section properties.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.BriefDocumentAll:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SummaryDocumentAll:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.DetailedDocumentAll:
					SectionSelection allSectionsToCheck = new SectionSelection();
					foreach (ISingleCheckSection item in Project.Sections)
					{
						allSectionsToCheck.SelectedSections.Add(item);
					}
					DoSectionCheck((object)state, allSectionsToCheck);					

					break;

				// These states do no state-specific work here. They still pass through the common
				// steps above, including the ControlerState update.
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CssShape:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CssReinforcement:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CssTendon:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ForcesToIdealCssGroupBox:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.BriefDocument:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.CheckAll:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.RebuildProject:
				case GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.SectionCheckDiagram:
					break;
			}
		}


		/// <summary>
		/// Compares against the section that was selected on the previous navigation. On the first
		/// call, previousSelectedSection is seeded with the current section. It is always
		/// overwritten with the current section at the end, so each call sees the section from the
		/// call before.
		/// </summary>
		void PreNavigate()
		{

			if (previousSelectedSection == null)
			{
				previousSelectedSection = SelectedCheckSection;
			}

			// Action-stage edits are reconciled only when the view being left is ActionStages, and
			// only when that section is a StagedSection.
			if (ControlerState == GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.ActionStages)
			{
				var staged = previousSelectedSection as StagedSection;
				if (staged != null)
				{
					// Warns when no permanent load has a non-zero InternalForce while the
					// prestress input is AdditionalPrestressForce and the initial determination is
					// UnknownPrestress. The warning only informs; navigation continues.
					if ((staged.ActionStages.PermanentLoad.FirstOrDefault(
							c => c.LoadImpulse is InternalForce && !(c.LoadImpulse as InternalForce).IsZero()) == null) &&
						(staged.ActionStages.PrestressInputType == PrestressInputType.AdditionalPrestressForce &&
						 staged.ActionStages.InitialDetermination == InitialDetermination.UnknownPrestress))
					{
						MessageBox.Show(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.PermanentLoadZero,
							GALVENO.UI.Concrete.ServicePoint.Properties.Resources.PermanentLoadZeroTitle, MessageBoxButton.OK,
							MessageBoxImage.Exclamation);
					}

					if (staged.ActionStages.PermanentLoadChanged)
					{
						// The flag is cleared before the question is asked, so the user is asked
						// once per change, whether the answer is Yes or No.
						staged.ActionStages.PermanentLoadChanged = false;
						// No is passed as the default result of the Yes/No box.
						var messageBoxResult = System.Windows.MessageBoxResult.No;
						messageBoxResult = MessageBox.Show(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.PermanentLoadUpdated,
							GALVENO.UI.Concrete.ServicePoint.Properties.Resources.PermanentLoadUpdatedTitle, MessageBoxButton.YesNo,
							MessageBoxImage.Question, messageBoxResult);

						if (messageBoxResult == MessageBoxResult.Yes)
						{
							// For each extreme, sums only the permanent loads whose time is at or
							// before the extreme's time. For example, with loads at times 1 and 3
							// and an extreme at time 2, only the load at time 1 is added.
							foreach (var extreme in staged.SectionExtremes)
							{
								var force = new InternalForce();
								foreach (var load in staged.ActionStages.PermanentLoad)
								{
									if (load.Time.IsLesserOrEqual(extreme.Time))
									{
										force.AddAssign(load.LoadImpulse as InternalForce);
									}
								}
								// Passes the result of force.Multiply(LoadCoeffULS) alongside
								// force for the extreme cast to StagedSectionExtreme.
								FillLoadedInternalForces(GALVENO.ServiceTypes.ParameterNames.LoadInternalForces,
									extreme as StagedSectionExtreme, force.Multiply(LoadCoeffULS), force);
							}
						}
					}
				}
			}
			previousSelectedSection = SelectedCheckSection;
		}

		/// <summary>
		/// Activates the shared ProjectItemsPresenter host and replaces its content with a new
		/// DesignMembersControl. A new DesignMembersControlVM is bound to this view model on every
		/// call.
		/// </summary>
		void ShowDesignMembers()
		{
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProjectItemsPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			ViewModel.DesignMembersControlVM dmVM = new ViewModel.DesignMembersControlVM(this);
			GALVENO.ConcServicePresentation.Presenters.DesignMembersControl dmControl = new GALVENO.ConcServicePresentation.Presenters.DesignMembersControl() { DataContext = dmVM };

			subUserControl.Content = dmControl;
		}

		/// <summary>
		/// Fills the shared host with a fire-resistance control. Only Ec2 operations provide a data
		/// object, so for any other operations type the control is shown with a null DataContext.
		/// </summary>
		void ShowFireResistance()
		{
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProjectItemsPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			GALVENO.ServiceTypes.Concrete.MemberData.Ec2.IFireResistanceDataEc2 vm = null;
			SingleCheckViewModelOperationsEc2 ec2vm = viewModelOperations as SingleCheckViewModelOperationsEc2;
			if (ec2vm != null)
			{
				vm = ec2vm.GetFireResistanceDataControl() as GALVENO.ServiceTypes.Concrete.MemberData.Ec2.IFireResistanceDataEc2;
			}

			GALVENO.ConcServicePresentation.Presenters.FireResistanceControl control = new GALVENO.ConcServicePresentation.Presenters.FireResistanceControl() { DataContext = vm };

			subUserControl.Content = control;

		}

		/// <summary>
		/// Assembles the member editor from the controls returned by viewModelOperations. Each
		/// optional part is made visible only when its control is non-null, and is collapsed
		/// otherwise.
		/// </summary>
		void ShowDesignMember()
		{
			CheckMemberInSectionControl control = new CheckMemberInSectionControl();

			control.memberData.Content = viewModelOperations.GetMemberDataControl();

			var columnData = viewModelOperations.GetColumnDataControl();
			if (columnData != null)
			{
				control.columnData.Visibility = Visibility.Visible;
				control.columnData.Content = columnData;
			}
			else
			{
				control.columnData.Visibility = Visibility.Collapsed;
			}

			var beamData = viewModelOperations.GetBeamDataControl();
			if (beamData != null)
			{
				control.beamData.Visibility = Visibility.Visible;
				control.beamData.Content = beamData;
			}
			else
			{
				control.beamData.Visibility = Visibility.Collapsed;
			}


			// Wall and slab parts are queried only when the project has FireResistanceCheck
			// enabled. Otherwise both are collapsed without asking viewModelOperations.
			if (this.project.ProjectData.FireResistanceCheck)
			{
				var wallData = viewModelOperations.GetWallDataControl();
				if (wallData != null)
				{
					control.wallData.Visibility = Visibility.Visible;
					control.wallData.Content = wallData;
				}
				else
				{
					control.wallData.Visibility = Visibility.Collapsed;
				}

				var slabData = viewModelOperations.GetSlabDataControl();
				if (slabData != null)
				{
					control.slabData.Visibility = Visibility.Visible;
					control.slabData.Content = slabData;
				}
				else
				{
					control.slabData.Visibility = Visibility.Collapsed;
				}
			}
			else
			{
				control.wallData.Visibility = Visibility.Collapsed;
				control.slabData.Visibility = Visibility.Collapsed;
			}


			TimeAxisControlAdvanced timeAxisControl = null;
            // Uses the same rule as the TimeAxis state: a staged section or an available fatigue
            // check, plus concrete member data on the member. Otherwise the time-axis part is
            // collapsed.
            bool isStaged = SelectedSingleCheckSection is IStagedSection;
            bool isFatigueAvailable = viewModelOperations.IsCheckFatigueAvailable();
            if(isStaged || isFatigueAvailable)
			{
                IConcreteMemberData data = ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
				
				if (data != null)
				{
                    TimeAxisDataAdvanced timeAxisData = new TimeAxisDataAdvanced(
                        new TimeAxisControlVM(data.GetTimeAxis(SelectedSingleCheckSection.DesignMemberTimeAxisIndex), isStaged, isFatigueAvailable, CanFix2DRotation, Project.RcsModeler),
                                                              Project.ResultPresentationSetting.TimeAxisSetup,
                                                              SelectedSingleCheckSection.ReinfSection,
                                                              data,                                                              
                                                              GetModelFactory(SelectedSingleCheckSection),
                                                              SelectedSingleCheckSectionLcsRotation(),
                                                              SelectedSingleCheckSection.DesignMemberTimeAxisIndex);

					timeAxisControl = new TimeAxisControlAdvanced() { DataContext = timeAxisData };
				}
			}
			if (timeAxisControl != null)
			{
				control.timeAxis.Visibility = Visibility.Visible;
				control.timeAxis.Content = timeAxisControl;
			}
			else
			{
				control.timeAxis.Visibility = Visibility.Collapsed;
			}

			GALVENO.UI.Concrete.ServicePoint.AddData.ConcreteMemberDataEc2Control memberDataControl = control.memberData.Content as GALVENO.UI.Concrete.ServicePoint.AddData.ConcreteMemberDataEc2Control;
			// Forwards member-type changes to the composite control only when the member data
			// control is the Ec2 variant. Because the control is created anew on each call, the
			// handler is attached to a fresh instance.
			if (memberDataControl != null)
			{
				memberDataControl.MemberTypeChanged += control.MemberTypeChanged;
			}

			// The host is activated and its content replaced only after the whole composite
			// control has been built.
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProjectItemsPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			subUserControl.Content = control;
		}

		/// <summary>
		/// Replaces the materialsVM field with a new MaterialsVM on every call, so the previous
		/// instance is no longer held by this field. This is the only Show helper that checks the
		/// host for null before setting its content.
		/// </summary>
		void ShowMaterials()
		{
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProjectItemsPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			materialsVM = new GALVENO.UI.Concrete.ServicePoint.Presenters.AddData.MaterialsVM(this, container);
			GALVENO.UI.Concrete.ServicePoint.Presenters.AddData.MaterialsControl materialsControl = new GALVENO.UI.Concrete.ServicePoint.Presenters.AddData.MaterialsControl(Project.RcsModeler)
			{
				DataContext = materialsVM
			};
			if (subUserControl != null)
			{
				subUserControl.Content = materialsControl;
			}
		}

		/// <summary>
		/// Fills the shared host with a new ReinforcedSectionsControl bound to a new
		/// ReinforcedSectionsControlVM built on this view model.
		/// </summary>
		void ShowReinforcedSections()
		{
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ProjectItemsPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			ViewModel.ReinforcedSectionsControlVM rsVM = new ViewModel.ReinforcedSectionsControlVM(this);
			GALVENO.ConcServicePresentation.Presenters.ReinforcedSectionsControl rsControl = new GALVENO.ConcServicePresentation.Presenters.ReinforcedSectionsControl() { DataContext = rsVM };

			subUserControl.Content = rsControl;
		}

		/// <summary>
		/// Does nothing without a selected section. StandardSlabExtreme is tested before
		/// StagedSectionExtreme, and only other section types get the basic load control in
		/// LoadDataPresenter.
		/// </summary>
		void ShowLoadsInSection()
		{
			if (SelectedSingleCheckSection == null)
				return;

			if (SelectedSingleCheckSection is StandardSlabExtreme)
			{
				ShowLoadsInTwoWaySlab();
				return;
			}
			if (SelectedSingleCheckSection is StagedSectionExtreme)
			{
				ShowLoadsInStagedSectionExtreme();
				return;
			}

			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.LoadDataPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			ObjectPresentationControl control = viewModelOperations.GetInputLoadBasicControl(SelectedSingleCheckSectionLcsRotation());

			subUserControl.Content = control;
		}

		/// <summary>
		/// Shows the two-way slab load control, then recalculates the dimensioning forces with
		/// false once the control is in place.
		/// </summary>
		void ShowLoadsInTwoWaySlab()
		{
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.TwoWaySlabLoadDataPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			ObjectPresentationControl control = viewModelOperations.GetInputLoadTwoWaySlabControl();

			subUserControl.Content = control;

			RecalculateDimForceTwoWaySlab(false);
		}


		/// <summary>
		/// Loads are updated and results refreshed before the control is created, so the staged
		/// load control reflects the current section. It reuses the TwoWaySlabLoadDataPresenter
		/// host.
		/// </summary>
		void ShowLoadsInStagedSectionExtreme()
		{
			viewModelOperations.UpdateLoads(SelectedCheckSection);
			SectionsViewModel.RefreshResults(SelectedCheckSection);
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.TwoWaySlabLoadDataPresenter) as UserControl;

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			ObjectPresentationControl control = viewModelOperations.GetInputLoadStagedControl(SelectedSingleCheckSectionLcsRotation());

			subUserControl.Content = control;
		}


		void ShowColumnLoads()
		{
			viewModelOperations.ShowColumnLoads();
		}

		void ShowBeamLoads()
		{
			viewModelOperations.ShowBeamLoads(container);
		}

		/// <summary>
		/// For a missing or non-staged section, the presenter's content is cleared but the view is
		/// still activated, so stale action-stage content is not shown.
		/// </summary>
		void ShowActionStagesInSection()
		{
			UserControl subUserControl = RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].GetView(GALVENO.ServiceTypes.ParameterNames.ActionStagesDataPresenter) as UserControl;

			if (SelectedSingleCheckSection == null || !(SelectedSingleCheckSection is IStagedSection))
			{
				subUserControl.Content = null;
				RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);
				return;
			}

			// Long-term losses are recalculated with false before the action-stages control is
			// requested.
			RecalculateLongTermLosses(false);

			subUserControl.Content = viewModelOperations.GetInputLoadActionStagesControl();

			RegionManager.Regions[GALVENO.ServiceTypes.ParameterNames.MainRegion].Activate(subUserControl);

			UpdateSectionDataProp(SelectedSingleCheckSection.ReinfSection, false);
		}

		/// <summary>
		/// Returns true for any argument.
		/// </summary>
		bool CanAddDataCreate(object arg)
		{
			return true;
		}


		/// <summary>
		/// The checks run in order: member-data availability, report availability, no calculation
		/// running, and the extra CalcSetup condition. The first check that fails returns false.
		/// The state is matched by its enum name as a string.
		/// </summary>
		bool CanNavigate(GALVENO.ConcServicePresentation.ConcServicePresentStateEnum? arg)
		{
			if (!CanMemberData(arg))
				return false;

			if (!CanReport(arg))
				return false;

			if (CurrentCalculationStatus == GALVENO.ServiceTypes.CalculationControl.CalculationStatus.Calculation)
				return false;

			// CalcSetup needs a selected section with a reinforced section. A 2D reinforced
			// section is enough by itself, while any other reinforced section must also have a
			// CrossSection. For example, a non-2D section whose CrossSection is null disables it.
			if (arg.ToString().Equals("CalcSetup"))
			{
				var enabled = (SelectedSingleCheckSection != null && SelectedSingleCheckSection.ReinfSection != null);
				if (enabled && !(SelectedSingleCheckSection.ReinfSection is GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D))
				{
					enabled = SelectedSingleCheckSection.ReinfSection.CrossSection != null;
				}
				if (!enabled)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Blocks only SummaryDocument and DetailedDocument while canRebuildProject is set. The
		/// comparison is on the exact name, so the "All" document variants are not blocked here.
		/// </summary>
		bool CanReport(object arg)
		{
			if (arg.ToString().Equals("SummaryDocument") || arg.ToString().Equals("DetailedDocument"))
			{
				if (canRebuildProject)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Drops the results of all sections of any open project before discarding it, then creates
		/// a new project and generates the benchmark content in it.
		/// </summary>
		void NewTestProject()
		{
			if (Project != null)
			{
				DeleteResultAllSection();
				Project = null;
			}

			NewProject(null);
			Project.GenerateBenchmarkProject();
			// Takes the first section from the generated project through a raw enumerator and
			// selects it by Id.
			var enumerator = ((System.Collections.IEnumerable)Project.Sections).GetEnumerator();
			enumerator.MoveNext();
			SectionsViewModel.SelectSection((enumerator.Current as GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection).Id);
			// Refreshes the reinforced-section, single-check-section and check-member containers
			// so their views pick up the generated items.
			Project.ContainerStorage.GetContainer<GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection>().Refresh(false);
			Project.ContainerStorage.GetContainer<ISingleCheckSection>().Refresh(false);
			Project.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.ICheckMember>().Refresh(false);

			base.OnPropertyChanged("Project");
			base.OnPropertyChanged("SelectedSingleCheckSection");

			// Records the selected section's member and reinforced section as the last ones,
			// before the bindings are set and Sections is shown.
			LastCheckMember = SelectedSingleCheckSection.CheckMember;
			LastReinforcedSection = SelectedSingleCheckSection.ReinfSection;

			SetSectionBinding();
			Navigate(GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.Sections);
			// The command is re-evaluated last because CanNavigate depends on the new project and
			// selection.
			NavigateCommand.RaiseCanExecuteChanged();
		}
	}
}
