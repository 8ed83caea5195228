/*
 * Builds the steel-check report sections into a WPF flow-document block collection. Each Add*
 * method first reads a flag in documentSettings and returns without adding anything when it is
 * off. Otherwise it appends a chapter, an offscreen 2D scene or a protocol control bound to a
 * rebuilt list. GetItemsGroup decides which members or design groups a report covers and returns,
 * through ref parameters, the selection type and whether the navigator's current item drives the
 * report; AddDesignGroupList and AddCSSList take exactly these values. AddDeformation and
 * AddInternalForces share one serviceProviderResults instance and re-prepare it before each use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using GALVENO.AppErrorHandler;
using CI.BasicTypes;
using GALVENO.CommonController;
using CI.CommonUI;
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.GeomItemPresentation;
using CI.GraphicModel;
using GALVENO.HandlerBase;
using GALVENO.BrileRex;
using GALVENO.LibrariesPresentation;
using GALVENO.ProjectController.Project;
using GALVENO.ProjectUI;
using GALVENO.Results;
using GALVENO.Services.Setup.Steel.ECEN;
using GALVENO.Services.Steel.EN;
using GALVENO.SketchClasses;
using GALVENO.SketchClasses.Entity;
using GALVENO.SketchClasses.PresenterScene;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Setup;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.SWCCCheckData;
using GALVENO.UI.CommonUI.Views;
using GALVENO.UI.Project.Services;
using GALVENO.UI.Services.ServiceOne.Properties;
using GALVENO.UI.ServicesPresentation.Messages;
using GALVENO.UI.StructModel;
using GALVENO.UIHelpers.Commands;
using CodeStorages;
using CodeStorages.Util;
using ImportWS;
using IRSWebServices.Util;
using ServiceDocMan;
using ServiceDocMan.ModelDescribingFormatting;
using ServiceDocMan.ModelDescribingFormatting.DrawingEntityCreators;
using ServiceDocMan.ModelDescribingFormatting.Measures;
using ServiceDocMan.ModelProperties.Format;
using ServiceDocMan.UserInterface;
using StructuralModelTools;
using CI.Geometry3D;
using GALVENO.ProjectController.CsToMem;
using GALVENO.Services.ServiceOneCalcCommon.Message;
using CI.Geometry2D;
using System.Windows.Controls;
using System.Windows.Media;
using StructModel.Converters.ResearchData;
using GALVENO.Graph2D;
using GALVENO.ProjectController.Project.IdeaDesignOptions;
using GALVENO.UI.ServicesPresentation.Tabs;
using GALVENO.Results.Infra;
using GALVENO.UI.Services.ServiceOne;
using GALVENO.UI.Services.ServiceOne.PresentationLayer.PresentationController;
using GALVENO.UI.Common;
using GALVENO.UI.Services.ServiceOne.Initialize;
using GALVENO.Services.Setup.Steel.SettingsMaterial;
using GALVENO.Graph2D.Services.ResultsPresenter;
using GALVENO.Utils;
using GALVENO.SketchClasses.Services;
using GALVENO.Results.ResultsCore;
using GALVENO.Results.ResultsServices.CSS;
using GALVENO.Results.ResultsServices.Member;
using GALVENO.Services.ServiceOne;
using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.UI.ProjectUI.Control;

namespace GALVENO.UI.Services.ServiceOne
{
	public partial class SteelServiceOneViewModel : IServiceViewModel, INotifyPropertyChanged, IHandlerController, IDisposable, IWeakEventListener
	{
		/// <summary>
		/// Tells whether any listed member has a deflection or stability check enabled. The two
		/// flags are only ever set to true, never cleared, so the caller must pass them in as
		/// false. Items with no steel design options, or with options that are not the EN kind, are
		/// skipped.
		/// </summary>
		private void ExStabilityDeflectionCheck(ISteelSetupECEN setup, IList<IModelItem> listmemb, ref bool exStability, ref bool exDeflection)
		{
			using (IEnumerator<IModelItem> enumerator = listmemb.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IModelItem memberItem = enumerator.Current;
					IDesignOptionSteelData designOptionSteelData = MemberDesignGroupTools.GetDesignOptionSteelData(this.Project.StructModel.ContainerStorage, memberItem as IMember1D);
					if (designOptionSteelData != null)
					{
						IDesignOptionsSteelDataEN iDesignOptionsSteelDataEN = designOptionSteelData as IDesignOptionsSteelDataEN;
						if (iDesignOptionsSteelDataEN != null)
						{
							// Both checks start enabled, and a member turns one off only through a
							// suppress setting, so a member with nothing suppressed counts for
							// both.
							bool checkDeflection = true;
							bool checkStability = true;
							// The project setup's suppress checkDeflection is used only when the member's
							// options say to take check settings from the project setup. Otherwise
							// the member's own checkDeflection decides.
							if (designOptionSteelData.UseCheckSettingsFromProjectSetup)
							{
								if (setup.SuppressDeflectionCheck)
								{
									checkDeflection = false;
								}
							}
							else if (iDesignOptionsSteelDataEN.SupressDeflectionCheck)
							{
								checkDeflection = false;
							}
							// The flags combine across members as an OR: one member with the check
							// active is enough.
							if (checkDeflection)
							{
								exDeflection = true;
							}
							// Stability follows the same rule as deflection: the project setup
							// decides only when the member defers to it.
							if (designOptionSteelData.UseCheckSettingsFromProjectSetup)
							{
								if (setup.SuppressStabilityCheck)
								{
									checkStability = false;
								}
							}
							else if (iDesignOptionsSteelDataEN.SuppressStabilityCheck)
							{
								checkStability = false;
							}
							if (checkStability)
							{
								exStability = true;
							}
							// Once both flags are true no later member can change the result, so
							// the scan stops early.
							if (exDeflection && exStability)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends a buckling-lengths chapter heading, then a picture of the system length that
		/// belongs to the given member. Nothing is added when the BucklingLengthsEx setting is off.
		/// </summary>
		private void AddPictureBucklingLengths(BlockCollection document, ServiceProviderResults serviceProviderResults, IMember1D mem)
		{
			if (!this.documentSettings.BucklingLengthsEx)
			{
				return;
			}
			ChapterBlock chapterBlock = new ChapterBlock
			{
				ChapterDescription = Properties.Resources.BucklingLenths
			};
			document.Add(chapterBlock);
			BucklingLengthPicture bucklingLengthPicture = new BucklingLengthPicture();
			// Finds the system-length object for this member; FillPicture below draws from it
			// together with the member.
			ISystemLength1D systemByMember1D = this.systemLengthProvider.GetSystemByMember1D(mem);
			SceneControl2D sceneControl2D = new SceneControl2D
			{
				Background = Brushes.White,
				MainCanvas = 
				{
					Background = new SolidColorBrush(Colors.White)
				},
				Width = 700.0,
				Height = 250.0
			};
			// The control is not hosted in a window, so Measure, Arrange and UpdateLayout run by
			// hand to give it a layout before FillPicture draws into it.
			Size desiredSize = new Size(800.0, 250.0);
			sceneControl2D.Measure(desiredSize);
			Size finalSize = new Size(800.0, 250.0);
			sceneControl2D.Arrange(new Rect(finalSize));
			new BlockUIContainer(sceneControl2D);
			// The negative left margin shifts the scene 80 units left in the page.
			sceneControl2D.Margin = new Thickness(-80.0, 0.0, 0.0, 0.0);
			sceneControl2D.HorizontalAlignment = HorizontalAlignment.Left;
			sceneControl2D.UpdateLayout();
			// Set to true here, while AddPictureResults sets the same property to false.
			sceneControl2D.PresenterScene.StopUserEvents = true;
			bucklingLengthPicture.FillPicture(sceneControl2D, this.StructModel.ContainerStorage, this.systemLengthProvider, systemByMember1D, mem);
			document.Add(FlowDocumentHelpers.GetSceneBlock(sceneControl2D, true, false));
		}

		/// <summary>
		/// Chooses the items a report covers and writes three outputs: outputSelectionType, whether
		/// the navigator drives the report (exNavigatorAction), and listMemberProperties. Summary
		/// and detailed reports follow the navigator's current member or design group. All other
		/// reports follow documentSettings.TypeLocationProtocol. If that setting is neither Member
		/// nor DesignGroup, outputSelectionType is left as passed in and an empty list comes back.
		/// </summary>
		private IList<IModelItem> GetItemsGroup(string typeOfDocument, ref ValueSelectionCheckType outputSelectionType, ref bool exNavigatorAction, ref IList<IModelItem> listMemberProperties)
		{
			List<IModelItem> items = new List<IModelItem>();
			// Report types arrive as strings, so they are compared against the enum member names.
			if (typeOfDocument == ServiceOneState.SummaryReport.ToString() || typeOfDocument == ServiceOneState.DetailedReport.ToString())
			{
				exNavigatorAction = true;
				if (this.TypeLocationNavigator == ValueSelectionCheckType.Member)
				{
					outputSelectionType = ValueSelectionCheckType.Member;
					IMember1D checkedMember = this.actualCheckMember.BeamCheck.Beam as IMember1D;
					items.Add(checkedMember);
					listMemberProperties = items;
					return items;
				}
				// In design-group mode at most one group is returned: the first whose design
				// options carry the same Id as the currently active options. If none matches, the
				// list is empty.
				outputSelectionType = ValueSelectionCheckType.DesignGroup;
				foreach (KeyValuePair<int, ICheckMember> checkMemberEntry in this.Project.StructModel.ContainerStorage.GetContainer<ICheckMember>().GetElements())
				{
					IDesignGroup designGroup = checkMemberEntry.Value as IDesignGroup;
					IDesignOptionSteelData attribute = (designGroup as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
					if (attribute != null && attribute.Id == ((IModelItem)this.ActualDesignOptionSteelSWCCData).Id)
					{
						items.Add(designGroup);
						listMemberProperties = items;
						return items;
					}
				}
				listMemberProperties = items;
				return items;
			}
			exNavigatorAction = false;
			switch (this.documentSettings.TypeLocationProtocol)
			{
			case ValueSelectionCheckType.Member:
				outputSelectionType = ValueSelectionCheckType.Member;
				// For a worst-overall protocol that is not a brief report, listMemberProperties
				// gets every member while the returned list holds only the first one enumerated.
				// With members 1, 2 and 3 that gives properties [1, 2, 3] and items [1].
				if (this.TypeExtremeProtocolMember == ResultsExtreme.WorstOverall && typeOfDocument != "BriefReport")
				{
					listMemberProperties = new List<IModelItem>();
					IContainer<IMember1D> container = this.StructModel.ContainerStorage.GetContainer<IMember1D>();
					foreach (KeyValuePair<int, IMember1D> memberEntry in container.GetElements())
					{
						IMember1D member = memberEntry.Value;
						listMemberProperties.Add(member);
					}
					// The loop returns on its first pass. It only falls through to the full
					// listing below when the container is empty, and then both lists end up empty.
					foreach (KeyValuePair<int, IMember1D> firstMemberEntry in container.GetElements())
					{
						IMember1D firstMember = firstMemberEntry.Value;
						items.Add(firstMember);
						return items;
					}
				}
				// Any other case lists every member in the model, steel or not; GetSelectedItems
				// filters by material later.
				foreach (KeyValuePair<int, IMember1D> memberPair in this.StructModel.ContainerStorage.GetContainer<IMember1D>().GetElements())
				{
					IMember1D listedMember = memberPair.Value;
					items.Add(listedMember);
				}
				break;
			case ValueSelectionCheckType.DesignGroup:
				outputSelectionType = ValueSelectionCheckType.DesignGroup;
				IContainer<ICheckMember> container2 = this.StructModel.ContainerStorage.GetContainer<ICheckMember>();
				if (this.TypeExtremeProtocolGroup == ResultsExtreme.WorstOverall && typeOfDocument != "BriefReport")
				{
					listMemberProperties = new List<IModelItem>();
					foreach (KeyValuePair<int, ICheckMember> groupEntry in container2.GetElements())
					{
						IDesignGroup listedGroup = groupEntry.Value as IDesignGroup;
						listMemberProperties.Add(listedGroup);
					}
					// Returns the first design group. If there are no check members, the loop
					// below returns the first model member instead, and listMemberProperties stays
					// as the empty list made above.
					foreach (KeyValuePair<int, ICheckMember> firstGroupEntry in container2.GetElements())
					{
						IDesignGroup firstGroup = firstGroupEntry.Value as IDesignGroup;
						items.Add(firstGroup);
						return items;
					}
					foreach (KeyValuePair<int, IMember1D> firstMemberPair in this.StructModel.ContainerStorage.GetContainer<IMember1D>().GetElements())
					{
						IMember1D firstModelMember = firstMemberPair.Value;
						items.Add(firstModelMember);
						return items;
					}
				}
				foreach (KeyValuePair<int, ICheckMember> checkEntry in container2.GetElements())
				{
					IDesignGroup listedDesignGroup = checkEntry.Value as IDesignGroup;
					items.Add(listedDesignGroup);
				}
				break;
			}
			// On every path that reaches here, listMemberProperties is the same list instance as
			// the returned items.
			listMemberProperties = items;
			return items;
		}

		/// <summary>
		/// Returns the steel members a report section is built for. A member counts as steel when
		/// the material of the first component of its first element's begin cross-section is
		/// IMatSteel.
		/// </summary>
		private IList<IModelItem> GetSelectedItems(string typeOfDocument, ValueSelectionCheckType sel, IModelItem act, ResultsExtreme ExtremeLocations)
		{
			IList<IModelItem> selectedItems = new List<IModelItem>();
			if (typeOfDocument == ServiceOneState.SummaryReport.ToString() || typeOfDocument == ServiceOneState.DetailedReport.ToString())
			{
				// For summary and detailed reports the navigator's mode decides: in group mode,
				// act is a design group and its members are gathered; otherwise act itself is
				// tested.
				if (this.TypeLocationNavigator == ValueSelectionCheckType.DesignGroup)
				{
					foreach (IModelItem groupMember in MemberDesignGroupTools.GetMembersForDesignGroup(this.StructModel.ContainerStorage, act.Id))
					{
						if (groupMember is IMember1D)
						{
							if ((groupMember as IMember1D).Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatSteel)
							{
								selectedItems.Add(groupMember);
							}
						}
					}
				}
				else if ((act as IMember1D).Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatSteel)
				{
					selectedItems.Add(act);
				}
			}
			else
			{
				// A worst-overall request ignores sel and act and returns every steel member in
				// the model.
				if (ExtremeLocations == ResultsExtreme.WorstOverall)
				{
					foreach (KeyValuePair<int, IMember1D> memberEntry in this.StructModel.ContainerStorage.GetContainer<IMember1D>().GetElements())
					{
						IMember1D member = memberEntry.Value;
						if (member.Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatSteel)
						{
							selectedItems.Add(member);
						}
					}
					return selectedItems;
				}
				switch (sel)
				{
				case ValueSelectionCheckType.Member:
					if ((act as IMember1D).Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatSteel)
					{
						selectedItems.Add(act);
					}
					break;
				case ValueSelectionCheckType.DesignGroup:
					// Members of the design group whose Id is act.Id; items that are not IMember1D
					// are skipped.
					foreach (IModelItem designGroupMember in MemberDesignGroupTools.GetMembersForDesignGroup(this.StructModel.ContainerStorage, act.Id))
					{
						if (designGroupMember is IMember1D)
						{
							if ((designGroupMember as IMember1D).Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatSteel)
							{
								selectedItems.Add(designGroupMember);
							}
						}
					}
					break;
				}
			}
			return selectedItems;
		}

		/// <summary>
		/// Adds the deformation section. Nothing is added when DeformationsEx is off.
		/// </summary>
		private void AddDeformation(BlockCollection document, string typeOfDocument, string selection, IList<IModelItem> listmemb)
		{
			if (!this.documentSettings.DeformationsEx)
			{
				return;
			}
			// Prepares the shared serviceProviderResults for the deformation action with this
			// selection and these members. PrezentPreview then writes from that prepared state, so
			// the two calls must stay in this order.
			this.PrepareServisDocManStartCheck("Member1DDeformationAction", this.serviceProviderResults, selection, listmemb);
			this.serviceProviderResults.PrezentPreview(document, null, false);
			// Only the two detailed report types also get the scene picture; other types get just
			// the preview.
			if (typeOfDocument == "DetailedReport" || typeOfDocument == "DetailedReportAll")
			{
				this.AddPictureResults(document, this.serviceProviderResults, false);
			}
		}

		/// <summary>
		/// Same pattern as AddDeformation, but for internal forces, gated by InternalForcesEx. It
		/// re-prepares the same shared provider, replacing whatever the deformation section left in
		/// it.
		/// </summary>
		private void AddInternalForces(BlockCollection document, string typeOfDocument, string selection, IList<IModelItem> listmemb)
		{
			if (!this.documentSettings.InternalForcesEx)
			{
				return;
			}
			this.PrepareServisDocManStartCheck("Member1DInternalForces", this.serviceProviderResults, selection, listmemb);
			this.serviceProviderResults.PrezentPreview(document, null, false);
			if (typeOfDocument == "DetailedReport" || typeOfDocument == "DetailedReportAll")
			{
				this.AddPictureResults(document, this.serviceProviderResults, false);
			}
		}

		/// <summary>
		/// Renders the given provider's 2D scene offscreen and appends it to the document as a
		/// block. The check flag makes it a short 200-unit picture; without it the picture is 650
		/// units tall.
		/// </summary>
		private void AddPictureResults(BlockCollection document, ServiceProviderBase serviceProvider, bool check)
		{
			SceneControl2D sceneControl2D = new SceneControl2D
			{
				Background = Brushes.White,
				MainCanvas = 
				{
					Background = new SolidColorBrush(Colors.White)
				},
				CoordinateShapeFlags = WpfPresenterScene2D.StatusCoordShape.None,
				Width = 700.0
			};
			if (check)
			{
				sceneControl2D.Height = 200.0;
			}
			else
			{
				sceneControl2D.Height = 650.0;
			}
			// The 1×1 sizes only trigger a layout pass. Because Width and Height are set
			// explicitly, WPF layout keeps those values instead of the passed size.
			Size desiredSize = new Size(1.0, 1.0);
			sceneControl2D.Measure(desiredSize);
			Size finalSize = new Size(1.0, 1.0);
			sceneControl2D.Arrange(new Rect(finalSize));
			new BlockUIContainer(sceneControl2D);
			sceneControl2D.Margin = new Thickness(-50.0, 0.0, 0.0, 0.0);
			sceneControl2D.HorizontalAlignment = HorizontalAlignment.Left;
			sceneControl2D.UpdateLayout();
			sceneControl2D.PresenterScene.StopUserEvents = false;
			serviceProvider.Prezent2DScene(sceneControl2D, null, null);
			// Runs after Prezent2DScene so the zoom fits the content just drawn.
			sceneControl2D.PresenterScene.ZoomAll(3);
			document.Add(FlowDocumentHelpers.GetSceneBlock(sceneControl2D, true, false));
		}

		/// <summary>
		/// Fills designGroupInProjectList with one row per design-option set and adds a brief
		/// protocol control bound to it. The global extreme setting and the navigator flag choose
		/// between listing every option set in the project and listing only those reached from ig.
		/// </summary>
		private void AddDesignGroupList(BlockCollection document, ValueSelectionCheckType outputSelectionType, bool exNavigatorAction, IList<IModelItem> ig)
		{
			if (!this.documentSettings.DesignGroupEx)
			{
				return;
			}
			if (this.designGroupInProjectList == null)
			{
				this.designGroupInProjectList = new List<ServiceOnePresentation.DesignGroupViewModel>();
			}
			// The field is reused across calls, so it is cleared first; otherwise rows from an
			// earlier report would stay in the table.
			this.designGroupInProjectList.Clear();
			ServiceOnePresentation.DesignGroupBriefProtocolControl designGroupBriefProtocolControl = new ServiceOnePresentation.DesignGroupBriefProtocolControl();
			IContainer<IDesignOptionSteelData> container = this.Project.StructModel.ContainerStorage.GetContainer<IDesignOptionSteelData>();
			IContainer<ICheckMember> container2 = this.Project.StructModel.ContainerStorage.GetContainer<ICheckMember>();
			IEnumerable<IDesignOptionSteelData> values = container.GetElements().Values;
			if (this.resultsSettingsGlobal.Extreme == ResultsExtreme.WorstOverall || this.resultsSettingsGlobal.Extreme == ResultsExtreme.WorstOverall1D)
			{
				// Under a worst-overall setting, navigator-driven reports still fall through to
				// the selection-based listing below.
				if (!exNavigatorAction)
				{
					foreach (IDesignOptionSteelData designOption in values)
					{
						// Pairs each option set with the first design group that carries it, or
						// with null when no group does; a row is added either way.
						IDesignGroup me = null;
						foreach (KeyValuePair<int, ICheckMember> checkMemberEntry in container2.GetElements())
						{
							IDesignGroup designGroup = checkMemberEntry.Value as IDesignGroup;
							IDesignOptionSteelData attribute = (designGroup as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
							if (attribute != null && designOption.Id == attribute.Id)
							{
								me = designGroup;
								break;
							}
						}
						ServiceOnePresentation.DesignGroupViewModel designGroupRow = new ServiceOnePresentation.DesignGroupViewModel(this.StructModel, designOption, me, this.membersInProjectList);
						this.designGroupInProjectList.Add(designGroupRow);
					}
					designGroupBriefProtocolControl.DataContext = this.designGroupInProjectList;
					document.Add(designGroupBriefProtocolControl);
					return;
				}
			}
			// Used as a set of option Ids already listed, so members that share an option set give
			// one row. For example, members A and B both using option set 7 produce a single row
			// for 7.
			IDictionary<int, int> listedOptionIds = new Dictionary<int, int>();
			switch (outputSelectionType)
			{
			case ValueSelectionCheckType.Member:
				foreach (IModelItem memberItem in ig)
				{
					IDesignOptionSteelData designOptionSteelData = MemberDesignGroupTools.GetDesignOptionSteelData(this.steelCheckProject.StructModel.ContainerStorage, memberItem as IMember1D);
					IDesignGroup me2 = null;
					if (designOptionSteelData != null)
					{
						// There is no break in this loop, so when several groups carry the same
						// option set, the last one enumerated is paired with the row.
						foreach (KeyValuePair<int, ICheckMember> groupEntry in container2.GetElements())
						{
							IDesignGroup designGroup2 = groupEntry.Value as IDesignGroup;
							IDesignOptionSteelData attribute2 = (designGroup2 as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
							if (attribute2 != null && designOptionSteelData.Id == attribute2.Id)
							{
								me2 = designGroup2;
							}
						}
						int num;
						// Members without design options were already skipped above, so every row
						// here has a non-null option set.
						if (!listedOptionIds.TryGetValue(designOptionSteelData.Id, out num))
						{
							listedOptionIds.Add(designOptionSteelData.Id, designOptionSteelData.Id);
							ServiceOnePresentation.DesignGroupViewModel memberRow = new ServiceOnePresentation.DesignGroupViewModel(this.StructModel, designOptionSteelData, me2, this.membersInProjectList);
							this.designGroupInProjectList.Add(memberRow);
						}
					}
				}
				break;
			case ValueSelectionCheckType.DesignGroup:
				foreach (IModelItem groupItem in ig)
				{
					IDesignGroup me3 = null;
					foreach (KeyValuePair<int, ICheckMember> checkEntry in container2.GetElements())
					{
						IDesignGroup designGroup3 = checkEntry.Value as IDesignGroup;
						IDesignOptionSteelData attribute3 = (designGroup3 as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
						// The group is matched by its own Id; its design-options attribute only
						// has to be present.
						if (attribute3 != null && groupItem.Id == designGroup3.Id)
						{
							me3 = designGroup3;
							break;
						}
					}
					// The options come from the listed item itself, so a group without them adds
					// no row even if a matching group was found.
					IDesignOptionSteelData attribute4 = (groupItem as IMemberAttributes).GetAttribute<IDesignOptionSteelData>();
					if (attribute4 != null)
					{
						ServiceOnePresentation.DesignGroupViewModel groupRow = new ServiceOnePresentation.DesignGroupViewModel(this.StructModel, attribute4, me3, this.membersInProjectList);
						this.designGroupInProjectList.Add(groupRow);
					}
				}
				break;
			}
			// If outputSelectionType is neither Member nor DesignGroup, the control is still
			// added, bound to an empty list.
			designGroupBriefProtocolControl.DataContext = this.designGroupInProjectList;
			document.Add(designGroupBriefProtocolControl);
		}

		/// <summary>
		/// Rebuilds listCSSInProjectViewModel with one row per steel cross-section and adds a brief
		/// protocol control bound to it. Without the navigator, every cross-section in the model
		/// whose first component is steel is listed. With the navigator, only sections used by the
		/// elements of the members in ig, or of the members of the design groups in ig, are listed.
		/// </summary>
		private void AddCSSList(BlockCollection document, ValueSelectionCheckType outputSelectionType, bool exNavigatorAction, IList<IModelItem> ig)
		{
			if (!this.documentSettings.ListCSSSummaryEx)
			{
				return;
			}
			ServiceOnePresentation.SteelCheckCSSBriefProtocol steelCheckCSSBriefProtocol = new ServiceOnePresentation.SteelCheckCSSBriefProtocol();
			if (this.listCSSInProjectViewModel == null)
			{
				this.listCSSInProjectViewModel = new List<CSSInProjectViewModel>();
			}
			// Cleared because the field is reused across calls.
			this.listCSSInProjectViewModel.Clear();
			if (!exNavigatorAction)
			{
				foreach (KeyValuePair<int, ICrossSection> sectionEntry in this.StructModel.ContainerStorage.GetContainer<ICrossSection>().GetElements())
				{
					if (sectionEntry.Value.Components.Items[0].Material is IMatSteel)
					{
						CSSInProjectViewModel sectionRow = new CSSInProjectViewModel(this.StructModel.ContainerStorage, sectionEntry.Value, this.membersInProjectList);
						this.listCSSInProjectViewModel.Add(sectionRow);
					}
				}
			}
			else
			{
				// Keyed by cross-section Id, so a section shared by several elements gets one row.
				// For example, elements with sections (4, 5) and (5, 6) give rows 4, 5 and 6.
				Dictionary<int, ICrossSection> listedSections = new Dictionary<int, ICrossSection>();
				switch (outputSelectionType)
				{
				case ValueSelectionCheckType.Member:
					foreach (IModelItem memberItem in ig)
					{
						foreach (IElement1D memberElement in (memberItem as IMember1D).Elements1D)
						{
							if (!listedSections.ContainsKey(memberElement.CrossSectionBegin.Id) && memberElement.CrossSectionBegin.Components.Items[0].Material is IMatSteel)
							{
								listedSections.Add(memberElement.CrossSectionBegin.Id, memberElement.CrossSectionBegin);
								CSSInProjectViewModel beginSectionRow = new CSSInProjectViewModel(this.StructModel.ContainerStorage, memberElement.CrossSectionBegin, this.membersInProjectList);
								this.listCSSInProjectViewModel.Add(beginSectionRow);
							}
							if (!listedSections.ContainsKey(memberElement.CrossSectionEnd.Id) && memberElement.CrossSectionBegin.Components.Items[0].Material is IMatSteel)
							{
								listedSections.Add(memberElement.CrossSectionEnd.Id, memberElement.CrossSectionEnd);
								CSSInProjectViewModel endSectionRow = new CSSInProjectViewModel(this.StructModel.ContainerStorage, memberElement.CrossSectionEnd, this.membersInProjectList);
								this.listCSSInProjectViewModel.Add(endSectionRow);
							}
						}
					}
					break;
				case ValueSelectionCheckType.DesignGroup:
					foreach (IModelItem groupItem in ig)
					{
						// Each item in ig is expected to be a design group here, and each of its
						// members an IMember1D, since both casts are dereferenced directly.
						foreach (IModelItem groupMember in MemberDesignGroupTools.GetMembersForDesignGroup(this.steelCheckProject.StructModel.ContainerStorage, (groupItem as IDesignGroup).Id))
						{
							foreach (IElement1D groupMemberElement in (groupMember as IMember1D).Elements1D)
							{
								if (!listedSections.ContainsKey(groupMemberElement.CrossSectionBegin.Id) && groupMemberElement.CrossSectionBegin.Components.Items[0].Material is IMatSteel)
								{
									listedSections.Add(groupMemberElement.CrossSectionBegin.Id, groupMemberElement.CrossSectionBegin);
									CSSInProjectViewModel groupBeginSectionRow = new CSSInProjectViewModel(this.StructModel.ContainerStorage, groupMemberElement.CrossSectionBegin, this.membersInProjectList);
									this.listCSSInProjectViewModel.Add(groupBeginSectionRow);
								}
								if (!listedSections.ContainsKey(groupMemberElement.CrossSectionEnd.Id) && groupMemberElement.CrossSectionBegin.Components.Items[0].Material is IMatSteel)
								{
									listedSections.Add(groupMemberElement.CrossSectionEnd.Id, groupMemberElement.CrossSectionEnd);
									CSSInProjectViewModel groupEndSectionRow = new CSSInProjectViewModel(this.StructModel.ContainerStorage, groupMemberElement.CrossSectionEnd, this.membersInProjectList);
									this.listCSSInProjectViewModel.Add(groupEndSectionRow);
								}
							}
						}
					}
					break;
				}
			}
			steelCheckCSSBriefProtocol.DataContext = this.listCSSInProjectViewModel;
			document.Add(steelCheckCSSBriefProtocol);
		}

		private void AddDetailedCssList(BlockCollection document, ValueSelectionCheckType outputSelectionType, IList<IModelItem> ig)
		{
		}
	}
}
