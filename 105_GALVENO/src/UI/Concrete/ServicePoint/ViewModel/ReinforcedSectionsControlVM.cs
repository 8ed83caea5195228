/*
 * Builds the list of reinforced sections shown on a single-check page, one item view model per
 * reinforced section, and draws the selected one into a 2D scene. Proxies are resolved to their
 * real subject throughout, so several proxies of one master collapse into a single item, and
 * single-check sections are matched to items through that master. Each item carries the joined
 * descriptions of the single-check sections using it and one summary check result taken from
 * project results. Choosing an item redraws the scene and then calls the zoom callback the view
 * supplies through SetZoomAllScene. Renaming an item calls back here so the selected-name binding
 * refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CI.Common;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.Tools;
using CI.DataModel;
using GALVENO.MainApplicationProject;
using CI.Math;
using GALVENO.Results;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel
{
	/// <summary>
	/// 
	/// </summary>
	internal class ReinforcedSectionsControlVM : NotifyPropertyChangedImpl
	{
		private SingleCheckViewModel singleCheckViewModel;
		private IList<ReinforcedSectionItemVM> containerReinforcedSections;
		private ReinforcedSectionItemVM selectedReinforcedSection;
		private Scene2D scene;
		private SetupPresenter setupPresenter;
		private ReinfSectDrawingSetup drawingSetup;
		/// <summary>
		/// Zoom callback supplied by the view; until SetZoomAllScene is called it is null and
		/// RefreshScene draws without zooming.
		/// </summary>
		private Func<bool> OnZoomAll;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="singleCheckViewModel"></param>
		public ReinforcedSectionsControlVM(SingleCheckViewModel singleCheckViewModel)
		{
			this.singleCheckViewModel = singleCheckViewModel;
			// FillVM assigns the fields directly rather than through SelectedReinforcedSection, so
			// nothing is drawn during construction; scene is still null here anyway, and
			// RefreshScene returns early while it is.
			FillVM(singleCheckViewModel);
			scene = new Scene2D();
			setupPresenter = new SetupPresenter();
			drawingSetup = new ReinfSectDrawingSetup();
		}


		/// <summary>
		/// 
		/// </summary>
		public IList<ReinforcedSectionItemVM> ContainerReinforcedSections
		{
			get
			{
				return containerReinforcedSections;
			}
			set
			{
				containerReinforcedSections = value;
				OnPropertyChanged("ContainerReinforcedSections");
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public ReinforcedSectionItemVM SelectedReinforcedSection
		{
			get
			{
				return selectedReinforcedSection;
			}
			set
			{
				// A null value is ignored, so the previous item stays selected and the name
				// properties below keep a source to read from.
				if (value != null)
				{
					selectedReinforcedSection = value;
					OnPropertyChanged("SelectedReinforcedSectionName");
					OnPropertyChanged("SelectedReinforcedSectionSections");
					RefreshScene();
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string SelectedReinforcedSectionName
		{
			get
			{
				// Throws when nothing is selected, which happens if FillVM or
				// RefreshReinfSectionList found no matching item.
				return selectedReinforcedSection.Name;
			}
			set
			{
				selectedReinforcedSection.Name = value;
				OnPropertyChanged("SelectedReinforcedSectionName");
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string SelectedReinforcedSectionSections
		{
			get
			{
				return selectedReinforcedSection.SectionNames;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public double SceneWidth { get; set; }

		/// <summary>
		/// 
		/// </summary>
		public double SceneHeight { get; set; }

		/// <summary>
		/// 
		/// </summary>
		public Scene2D Scene
		{
			get
			{
				return scene;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="width"></param>
		/// <param name="textHeight"></param>
		internal void SetSceneSize(double width, double textHeight)
		{
			// The height comes from the main region's "ProjectItemsPresenter" view, not from a
			// parameter; for example ActualHeight 600 and textHeight 40 give SceneHeight 560. If
			// that view is missing or not a UserControl, the cast yields null and the next line
			// throws.
			var projectItemsCont = singleCheckViewModel.RegionManager.Regions["MainRegion"].GetView("ProjectItemsPresenter") as UserControl;
			SceneWidth = width;
			SceneHeight = projectItemsCont.ActualHeight - textHeight;
			OnPropertyChanged("SceneWidth");
			OnPropertyChanged("SceneHeight");
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		internal double GetActualControlWidth()
		{
			// Uses the same view lookup as SetSceneSize, with the same need for that view to
			// exist.
			var projectItemsCont = singleCheckViewModel.RegionManager.Regions["MainRegion"].GetView("ProjectItemsPresenter") as UserControl;
			return projectItemsCont.ActualWidth;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="zoomAll"></param>
		internal void SetZoomAllScene(Func<bool> zoomAll)
		{
			OnZoomAll = zoomAll;
		}

		/// <summary>
		/// 
		/// </summary>
		internal void RefreshScene()
		{
			if (scene == null)
				return;

			// The previous drawing is cleared first, so each refresh redraws the scene from
			// scratch.
			Scene.ClearItems();

			// Rotation is set on the shared drawing setup before Present reads it.
			drawingSetup.LcsRotation = SelectedSingleCheckSectionLcsRotation();
			var selectedReinfSection = selectedReinforcedSection.ReinfSection;
			// A proxy is drawn through its real subject, matching how the list groups proxies by
			// master.
			if (selectedReinfSection is ReinfSectionProxy)
				selectedReinfSection = (selectedReinfSection as ReinfSectionProxy).RealSubject;

			// The placeholder explanation appears only when the section is neither a two-way slab
			// section nor has a cross-section; two-way slab sections are drawn even without one.
			if (!selectedReinfSection.TwoWaySlabSection() && selectedReinfSection.CrossSection == null)
			{
				ReinfSectionPresenter.PresentNoSectionExpl(scene, true);
			}
			else
			{
				ReinfSectionPresenter.Present(selectedReinfSection, null, scene, setupPresenter, string.Empty, null, drawingSetup, string.Empty, true);
			}

			// Raised although the Scene instance is unchanged, so bindings re-read its new items.
			OnPropertyChanged("Scene");

			// refreshing section drawing - including first refresh after model loading
			if (OnZoomAll != null)
				OnZoomAll();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private bool RefreshReinfSectionName()
		{
			// Handed to every item as its rename callback; it returns true only to fit Func<bool>.
			OnPropertyChanged("SelectedReinforcedSectionName");
			return true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private double SelectedSingleCheckSectionLcsRotation()
		{
			// The first single-check section whose stored ReinfSection equals the selected item's
			// one supplies the rotation from its presentation attribute. Proxies are not resolved
			// in this comparison. When no section or no attribute is found, the owner's rotation
			// for its own selected single-check section is used instead.
			ISingleCheckSection section = singleCheckViewModel.Project.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.Where(rs => rs.ReinfSection.Equals(selectedReinforcedSection.ReinfSection)).FirstOrDefault();
			if (section != null)
			{
				IPresentationAttribute presAttr = (section as IMemberAttributes).GetAttribute<IPresentationAttribute>();
				if (presAttr != null)
					return presAttr.CssRotation;
			}

			return singleCheckViewModel.SelectedSingleCheckSectionLcsRotation();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="singleCheckViewModel"></param>
		private void FillVM(SingleCheckViewModel singleCheckViewModel)
		{
			// The list must exist before the selection is looked up in it.
			containerReinforcedSections = FillReinfSections(singleCheckViewModel);

			var selectedReinfSection = singleCheckViewModel.SelectedSingleCheckSection.ReinfSection;
			// A proxy is matched by its master's id, because the list holds one item per master,
			// and that item may have been built from a different proxy.
			if (selectedReinfSection is ReinfSectionProxy)
			{
				var masterRF = (selectedReinfSection as ReinfSectionProxy).RealSubject;
				selectedReinforcedSection = containerReinforcedSections.FirstOrDefault(s => s.RealReinfSectionId == masterRF.Id);
			}
			else
			{
				// Left null when no item's section equals the selected one.
				selectedReinforcedSection = containerReinforcedSections.FirstOrDefault(s => s.ReinfSection.Equals(singleCheckViewModel.SelectedSingleCheckSection.ReinfSection));
			}
		}

		/// <summary>
		/// Fills the reinforced sections.
		/// </summary>
		/// <param name="singleCheckViewModel">The single check view model.</param>
		/// <returns></returns>
		private IList<ReinforcedSectionItemVM> FillReinfSections(SingleCheckViewModel singleCheckViewModel)
		{
			// Worked out once for all items: names are editable only when the modeler lists the
			// ReinfSectName functionality.
			var bEditReinfSecNameEnabled = singleCheckViewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.ReinfSectName);
			List<ReinforcedSectionItemVM> outReinfSections = new List<ReinforcedSectionItemVM>();
			foreach (var reinfSection in singleCheckViewModel.Project.ContainerStorage.GetContainer<IReinforcedSection>())
			{
				if (reinfSection is ReinfSectionProxy)
				{
					// Only the first proxy met for a master gets an item. For example, proxies P1
					// and P2 of master Id 7 yield one item, built from P1, with RealReinfSectionId
					// 7.
					var masterRF = (reinfSection as ReinfSectionProxy).RealSubject;
					// do not add if exists item created from this reinforced section in reinforced section (proxy) model
					if (!outReinfSections.Any(s => s.RealReinfSectionId == masterRF.Id))
						outReinfSections.Add(new ReinforcedSectionItemVM(reinfSection, RefreshReinfSectionName) { RealReinfSectionId = masterRF.Id, SectionNames = SectionNames(singleCheckViewModel, reinfSection), OverallResult = GetOverallResultInReinfSection(singleCheckViewModel, reinfSection), ReinfSectNameEnable = bEditReinfSecNameEnabled });
				}
				else
				{
					// Non-proxy items leave RealReinfSectionId at its default of 0, so matching by
					// id only finds proxy-built items.
					outReinfSections.Add(new ReinforcedSectionItemVM(reinfSection, RefreshReinfSectionName) { SectionNames = SectionNames(singleCheckViewModel, reinfSection), OverallResult = GetOverallResultInReinfSection(singleCheckViewModel, reinfSection), ReinfSectNameEnable = bEditReinfSecNameEnabled });
				}
			}
			return outReinfSections;
		}

		/// <summary>
		/// Updates the result in reinforced sections.
		/// </summary>
		/// <param name="singleCheckViewModel">The single check view model.</param>

		public void UpdateResultInReinfSections(SingleCheckViewModel singleCheckViewModel)
		{
			// Nothing to update before FillVM has built the list.
			if (containerReinforcedSections == null)
				return;

			foreach (var reinfSection in singleCheckViewModel.Project.ContainerStorage.GetContainer<IReinforcedSection>())
			{
				// Items are matched by Equals on the stored section, so a proxy skipped during
				// filling finds no item and is passed over.
				ReinforcedSectionItemVM itemVM = containerReinforcedSections.FirstOrDefault(s => s.ReinfSection.Equals(reinfSection));
				if (itemVM != null)
				{
					// refresh result
					itemVM.RefreshOverallResult(GetOverallResultInReinfSection(singleCheckViewModel, reinfSection));
				}
			}
		}

		/// <summary>
		/// Refreshes the reinfSection list.
		/// </summary>
		/// <param name="singleCheckViewModel">The single check view model.</param>
		public void RefreshReinfSectionList(SingleCheckViewModel singleCheckViewModel)
		{
			// The selection's section is kept before the list is replaced, so it can be found
			// again in the new items.
			var selSection = SelectedReinforcedSection != null ? SelectedReinforcedSection.ReinfSection : null;
			// Set through the property so the list change is raised to the view.
			ContainerReinforcedSections = FillReinfSections(singleCheckViewModel);
			if (selSection != null)
			{
				// The field is set directly, so the scene is not redrawn. The selection becomes
				// null if the section is gone. Only SelectedReinforcedSection is raised, not the
				// name and section-names properties.
				selectedReinforcedSection = containerReinforcedSections.FirstOrDefault(s => s.ReinfSection.Equals(selSection));
				OnPropertyChanged("SelectedReinforcedSection");
			}
		}

		/// <summary>
		/// Gets the overall result in reinfSection.
		/// </summary>
		/// <param name="singleCheckViewModel">The single check view model.</param>
		/// <param name="reinfSection">The reinfSection.</param>
		/// <returns></returns>
		private IResultCheckBase GetOverallResultInReinfSection(SingleCheckViewModel singleCheckViewModel, IReinforcedSection reinfSection)
		{
			// Gathers overall results over every extreme of every single-check section using this
			// reinforced section, skipping sections that are not ISectionBase. It returns null as
			// soon as one extreme has no result provider or an overall check is not fully
			// calculated. Otherwise it picks the highest CheckValue, but a passing pick gives way
			// to the first failure. For example, OK 0.9 and Failed 0.8 return Failed 0.8.
			var coorespSections = GetSections(singleCheckViewModel, reinfSection);
			// might be empty list
			if (coorespSections != null && coorespSections.Count > 0)
			{
				List<IResultCheckBase> overallResList = new List<IResultCheckBase>();
				foreach (var coorespSection in coorespSections)
				{
					ISectionBase calcSection = coorespSection as ISectionBase; // use survey - not staged
					if (calcSection == null)
						continue;


					var memberData = coorespSection.CheckMember.GetAttribute<IConcreteMemberData>();
					// Settings are built per section from its member's calculation setup and type,
					// the project data, whether the section is staged, and whether the reinforced
					// section has a tendon.
					ResultProviderSettings resultSet = new ResultProviderSettings(memberData.GetCalculationSetup(), singleCheckViewModel.Project.ProjectData, singleCheckViewModel.Project.ProjectDataConcrete, memberData.MemberType, coorespSection is IStagedSection, reinfSection.ExistTendon(), false, false);
					foreach (var sectExtreme in calcSection.SectionExtremes)
					{
						IResultInSectionProvider res = singleCheckViewModel.Project.ProjectResults.GetResultsInSection(sectExtreme, false);
						if (res == null)
							return null;

						var overallRes = res.GetOverallResult(resultSet, true);
						// overall result might be empty (e.g. comb not included in res cases)
						if (overallRes != null)
						{
							if (overallRes is GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck && !(overallRes as GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck).IsAllCalculated)
								return null;

							overallResList.Add(overallRes);
						}
					}
				}
				// Null when no extreme produced a result, such as when every combination was left
				// out of the result cases.
				var outRes = overallResList.Count > 0 ? overallResList.MaxBy(c => c.CheckValue) : null;
				if (outRes != null && (outRes.Result == CheckResult.OK || outRes.Result == CheckResult.OKWarning) &&
					overallResList.Any(c => c.Result == CheckResult.Failed || c.Result == CheckResult.FailedWarning))
					outRes = overallResList.FirstOrDefault(c => c.Result == CheckResult.Failed || c.Result == CheckResult.FailedWarning);

				return outRes;
			}
			return null;
		}

		/// <summary>
		/// Sections the names.
		/// </summary>
		/// <param name="singleCheckViewModel">The single check view model.</param>
		/// <param name="reinfSection">The reinf section.</param>
		/// <returns></returns>
		private string SectionNames(SingleCheckViewModel singleCheckViewModel, IReinforcedSection reinfSection)
		{
			// Descriptions are joined with ", " in container order, so "S1" and "S2" give "S1, S2"
			// and no sections give an empty string. An empty first description means the next one
			// starts the text without a comma.
			string outString = string.Empty;
			var coorespSections = GetSections(singleCheckViewModel, reinfSection);
			if (coorespSections != null)
			{
				foreach (var coorespSection in coorespSections)
				{
					outString = string.IsNullOrEmpty(outString) ? coorespSection.Description : string.Format("{0}, {1}", outString, coorespSection.Description);
				}
			}
			return outString;
		}

		/// <summary>
		/// Gets the sections.
		/// </summary>
		/// <param name="singleCheckViewModel">The single check view model.</param>
		/// <param name="reinfSection">The reinf section.</param>
		/// <returns></returns>
		private IList<ISingleCheckSection> GetSections(SingleCheckViewModel singleCheckViewModel, IReinforcedSection reinfSection)
		{
			// Proxies are resolved on both sides and compared by reference, so every single-check
			// section sharing a master is found, whichever proxy it holds. Null entries are
			// skipped, and the container is copied with ToList before it is walked.
			List<ISingleCheckSection> outSections = new List<ISingleCheckSection>();
			IReinforcedSection reinfSect = reinfSection;
			if (reinfSection is ReinfSectionProxy)
				reinfSect = (reinfSection as ReinfSectionProxy).RealSubject;

			foreach (var section in singleCheckViewModel.Project.ContainerStorage.GetContainer<ISingleCheckSection>().ToList())
			{
				if (section != null)
				{
					IReinforcedSection rf = section.ReinfSection;
					if (section.ReinfSection is ReinfSectionProxy)
						rf = (section.ReinfSection as ReinfSectionProxy).RealSubject;

					if (rf == reinfSect)
						outSections.Add(section);
				}
			}
			return outSections;
		}
	}

	/// <summary>
	/// 
	/// </summary>
	internal class ReinforcedSectionItemVM : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// 
		/// </summary>
		private Func<bool> OnRefreshReinfSectionName;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="reinfSection"></param>
		internal ReinforcedSectionItemVM(IReinforcedSection reinfSection, Func<bool> refreshReinfSectionName)
		{
			ReinfSection = reinfSection; // value is required before setting property Name
			OnRefreshReinfSectionName = refreshReinfSectionName;
		}

		/// <summary>
		/// 
		/// </summary>
		public string Name
		{
			get
			{
				// Reads straight through to the wrapped section, so for a proxy item this is the
				// proxy's own Name.
				return ReinfSection.Name;
			}
			set
			{
				// Renames the underlying section and marks it modified before raising the change,
				// then asks the owner to refresh the selected name.
				ReinfSection.Name = value;
				ReinfSection.Modify();
				OnPropertyChanged("Name");

				// when is changed ReinfSection name, immediatelly refresh corresponding section item names in reinforced section overview page
				if (OnRefreshReinfSectionName != null)
					OnRefreshReinfSectionName();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string SectionNames { get; set; }

		/// <summary>
		/// 
		/// </summary>
		public IReinforcedSection ReinfSection { get; private set; }

		/// <summary>
		/// Id of reinforced section associated with reinforced section item.
		/// For reinforced section created by this reinforced section id is ReinfSection.Id.
		/// </summary>
		public int RealReinfSectionId { get; set; }

		/// <summary>
		/// 
		/// </summary>
		public IResultCheckBase OverallResult { get; set; }

		/// <summary>
		/// 
		/// </summary>
		public double CheckValue { get { return OverallResult == null ? 0 : OverallResult.CheckValue; } }

		/// <summary>
		/// 
		/// </summary>
		public CheckResult Result { get { return OverallResult == null ? CheckResult.Nothing : OverallResult.Result; } }

		/// <summary>
		/// 
		/// </summary>
		public bool ReinfSectNameEnable { get; set; }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="res"></param>
		public void RefreshOverallResult(IResultCheckBase res)
		{
			// The OverallResult setter raises nothing, so this method raises CheckValue and
			// Result, both read through OverallResult, after replacing it.
			OverallResult = res;
			OnPropertyChanged("CheckValue");
			OnPropertyChanged("Result");
		}
	}
}
