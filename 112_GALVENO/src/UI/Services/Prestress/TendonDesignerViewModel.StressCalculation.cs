/*
 * Supplies the tendon designer view-model's selection lists and current choices, and runs and
 * presents the member stress calculation. The load items, load-balancing load, construction
 * stages, extreme type and result classes are exposed as bindable properties. Most setters raise a
 * change notification and then call DoActionMainView to redraw. The stress path runs in this
 * order: StressCommand, gated by CanStressAction, calls CalculateStress. CalculateStress builds
 * the input through GetServiceinputParmaForStressCalculation, picks a calculator by design code
 * and runs it on a background Task. StressesCalculationTask then posts completion back to the
 * dispatcher, while DoStressCalculation and DocumentStressCalculation show the stored results as a
 * 2D scene and as an HTML file.
 */
using Prism.Commands;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Common;
using CI.DataModel;
using GALVENO.Results;
using CI.Common;
using CI.Common.CalculationControl;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Common;
using GALVENO.Services.CheckResults;
using CI.ControlLibraryWpf;
using CI.SceneDrw2D;
using GALVENO.ConcServicePresentation.Presenters;
using SyneLin.StructModel.Libraries.ConstructionStage;
using PrideZa.License.Seat;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
  {
    /// <summary>
    /// Rebuilt on every read as pairs of model item and display text "Name - Description", with all
    /// load cases listed before all combination inputs. For example, load case "LC1" with
    /// description "Dead" shows as "LC1 - Dead", and with an empty description as just "LC1".
    /// Returns null when the model has no container storage.
    /// </summary>
    public IEnumerable ListLoadItem
    {
      get
      {
        if (this.Project.StructuralModel.ContainerStorage == null)
          return (IEnumerable) null;
        IList<KeyValuePair<IModelItem, string>> keyValuePairList = (IList<KeyValuePair<IModelItem, string>>) new List<KeyValuePair<IModelItem, string>>();
        foreach (ILoadCase loadCase in (IEnumerable<ILoadCase>) this.Project.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values)
        {
          // Prestress load cases are left out of the list; combination inputs are not filtered.
          if (loadCase.LoadType != LoadCaseType.PrestressLoadType)
          {
            string str = string.Format("{0}{1}{2}", (object) loadCase.Name, string.IsNullOrEmpty(loadCase.Description) ? (object) "" : (object) " - ", (object) loadCase.Description);
            keyValuePairList.Add(new KeyValuePair<IModelItem, string>((IModelItem) loadCase, str));
          }
        }
        foreach (ICombiInput combiInput in (IEnumerable<ICombiInput>) this.Project.StructuralModel.ContainerStorage.GetContainer<ICombiInput>().GetElements().Values)
        {
          string str = string.Format("{0}{1}{2}", (object) combiInput.Name, string.IsNullOrEmpty(combiInput.Description) ? (object) "" : (object) " - ", (object) combiInput.Description);
          keyValuePairList.Add(new KeyValuePair<IModelItem, string>((IModelItem) combiInput, str));
        }
        return (IEnumerable) keyValuePairList;
      }
    }

    /// <summary>
    /// When the project stores no load-balancing load, the getter falls back to the first load case
    /// in the container, or null if there is none. That fallback is not written back to the project
    /// attribute.
    /// </summary>
    public IModelItem ActualLoadBalancingLoad
    {
      get
      {
        IModelItem lbl = this.Project.ProjectAttribute.LoadBalancingLoad;
        if (lbl == null)
          lbl = (IModelItem) Enumerable.FirstOrDefault<ILoadCase>((IEnumerable<ILoadCase>) this.Project.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values);
        return lbl;
      }
      set
      {
        // The comparison is against the stored value, not the fallback. Choosing the displayed
        // fallback while nothing is stored therefore still stores it and redraws.
        if (this.Project.ProjectAttribute.LoadBalancingLoad == value)
          return;
        this.Project.ProjectAttribute.LoadBalancingLoad = value;
        this.OnPropertyChanged("ActualLoadBalancingLoad");
        this.DoActionMainView(new object[] { true });
      }
    }

        /// <summary>
        /// Built lazily and cached in constructionStages until ResetConstructionStages clears it.
        /// Stages are sorted with ConstructionStageComparer, the first one in that order is
        /// dropped, and the no-filter placeholder is appended last. For example, sorted stages A,
        /// B, C give the list B, C, no-filter. An empty container gives a list holding only the
        /// placeholder.
        /// </summary>
        public IList<IConstructionStage> ListConstructionStages
        {
            get
            {
                if (constructionStages is null)
                {
                    var collectionStage =
                        Project.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>();

                    constructionStages = collectionStage.GetElements().Values.OrderBy(cs => cs, new ConstructionStageComparer()).ToList();
                    if (constructionStages.Any())
                        constructionStages.RemoveAt(0);

                    constructionStages.Add(GetNoFilterForStages());

                    // The rebuild also reconciles an existing selection so that the selected stage
                    // stays one of the listed entries.
                    if (actualConstructionStage is not null)
                    {
                        // Any selected stage with Id -1 maps to the last entry, which is the
                        // no-filter placeholder. This includes the all-stages object, because both
                        // placeholders carry that Id.
                        if (actualConstructionStage.Id == -1)
                        {
                            actualConstructionStage = constructionStages.LastOrDefault();
                            OnPropertyChanged("ActualConstructionStage");
                        }
                        else if (!constructionStages.Contains(actualConstructionStage))
                        {
                            actualConstructionStage = constructionStages.FirstOrDefault();
                            OnPropertyChanged("ActualConstructionStage");
                        }
                    }
                }
                return constructionStages;
            }
        }

        /// <summary>
        /// Clears the cache so the next read of ListConstructionStages rebuilds it. It then
        /// notifies bound controls and makes the Rcs and Deflection commands re-query whether they
        /// can run.
        /// </summary>
        public void ResetConstructionStages()
        {
            constructionStages = null;
            OnPropertyChanged("ListConstructionStages");
            RcsCommand.RaiseCanExecuteChanged();
            DeflectionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The getter defaults lazily to the last list entry, which is the no-filter placeholder.
        /// Reading it therefore also builds the stage cache.
        /// </summary>
        public IConstructionStage ActualConstructionStage
    {
      get
      {
        if (this.actualConstructionStage == null)
        {
          this.actualConstructionStage = this.ListConstructionStages.LastOrDefault<IConstructionStage>();
          if (this.actualConstructionStage != null)
            this.OnPropertyChanged("ActualConstructionStage");
        }
        return this.actualConstructionStage;
      }
      set
      {
        if (value == this.actualConstructionStage)
          return;
        this.actualConstructionStage = value;
        this.OnPropertyChanged("ActualConstructionStage");
        // Clearing the selection to null only notifies; a redraw happens only when a real stage is
        // chosen.
        if (value == null)
          return;
        this.DoActionMainView(new object[] { true });
      }
    }

    /// <summary>
    /// Stored in the global results settings rather than on the project, and changing it redraws
    /// the main view.
    /// </summary>
    public ResultsExtreme ResultTypeExtreme
    {
      get
      {
        return this.resultsSettingsGlobal.Extreme;
      }
      set
      {
        if (this.resultsSettingsGlobal.Extreme == value)
          return;
        this.resultsSettingsGlobal.Extreme = value;
        this.OnPropertyChanged("ResultTypeExtreme");
        this.DoActionMainView(new object[] { true });
      }
    }

        /// <summary>
        /// Creates, once per view-model, a stand-alone stage named from the resources with Id -1.
        /// The Id marks it as "no specific stage" for the stage list and for
        /// CreateResultClassForStage.
        /// </summary>
        private IConstructionStage GetAllStages()
        {
            if (this.allStages == null)
            {
                this.allStages = this.Project.StructuralModel.ConstructionStageFactory.CreateStandAloneConstructionStage();
                this.allStages.Name = Resources.AllStages;
                this.allStages.Id = -1;
            }
            return this.allStages;
        }

        /// <summary>
        /// Same lazy pattern as GetAllStages, and it returns the same instance on every call.
        /// ListConstructionStages can therefore add it again after each reset and still match the
        /// previous selection by identity.
        /// </summary>
        private IConstructionStage GetNoFilterForStages()
        {
            if (this.noFilterForStages == null)
            {
                this.noFilterForStages = this.Project.StructuralModel.ConstructionStageFactory.CreateStandAloneConstructionStage();
                this.noFilterForStages.Name = Resources.NoFilterForStages;
                this.noFilterForStages.Id = -1;
            }
            return this.noFilterForStages;
        }

        /// <summary>
        /// Lets the provider edit the current result class of the given type and returns false,
        /// without committing, when the provider reports no change. On success it commits the
        /// model, refreshes the list, and raises the general notifications plus the three
        /// notifications for that check type. Types outside the switch, such as
        /// SelectionLoadingType, get only the general ones.
        /// </summary>
        private bool EditResultsClass(TypeResultsClass typeClass)
        {
            bool allowToDelete = true;
            // In composite-structure mode, deletion is refused when the current class of this type
            // is one of the project's default result classes. Without that mode, or with no
            // current class, deletion is allowed.
            if (Project.Modeler.GetFunctionality().Contains(TDFunction.CompositeStructure))
            {
                var state = resultClassProvider.GetResultsClass(typeClass, false);
                if (state is not null)
                    allowToDelete = !Project.ProjectAttribute.GetDefaultResultClassIds().Contains(state.Id);
            }
            if (!this.resultClassProvider.EditResultsClass(typeClass, allowToDelete))
                return false;
            Project.StructuralModel.Commit();
            this.ListResultsClass.Refresh(false);
            this.UpdateSettingForResultPrestress();
            this.OnPropertyChanged("ListResultsClass");
            this.OnPropertyChanged("ActualResultClassULS");
            switch (typeClass)
            {
                case TypeResultsClass.ULSCheckResult:
                    this.OnPropertyChanged("ListResultsClassCheckULS");
                    this.OnPropertyChanged("ActualCheckClassULS");
                    this.OnPropertyChanged("VisibilityActualCheckClassULS");
                    break;
                case TypeResultsClass.UlsAccidental:
                    this.OnPropertyChanged("ListResultsClassCheckULSAcc");
                    this.OnPropertyChanged("ActualCheckClassULSAcc");
                    this.OnPropertyChanged("VisibilityActualCheckClassULSAcc");
                    break;
                case TypeResultsClass.UlsFatigue:
                    this.OnPropertyChanged("ListResultsClassCheckULSFat");
                    this.OnPropertyChanged("ActualCheckClassULSFat");
                    this.OnPropertyChanged("VisibilityActualCheckClassULSFat");
                    break;
                case TypeResultsClass.SLSFrequent:
                    this.OnPropertyChanged("ListResultsClassCheckSLSFrequent");
                    this.OnPropertyChanged("ActualCheckClassSLSFrequent");
                    this.OnPropertyChanged("VisibilityActualCheckClassSLSFrequent");
                    break;
                case TypeResultsClass.SLSQuasiPermanent:
                    this.OnPropertyChanged("ListResultsClassCheckSLSQuasiPermanent");
                    this.OnPropertyChanged("ActualCheckClassSLSQuasiPermanent");
                    this.OnPropertyChanged("VisibilityActualCheckClassSLSQuasiPermanent");
                    break;
                case TypeResultsClass.SLSCharacteristics:
                    this.OnPropertyChanged("ListResultsClassCheckSLSCharacteristics");
                    this.OnPropertyChanged("ActualCheckClassSLSCharacteristics");
                    this.OnPropertyChanged("VisibilityActualCheckClassSLSCharacteristics");
                    break;
            }
            this.CreateCommand.RaiseCanExecuteChanged();
            return true;
        }

        /// <summary>
        /// Opens the result-class manager for SelectionLoadingType. In composite-structure mode the
        /// project's default result class Ids are passed as excluded. Every list and visibility
        /// property is notified up front. Then, for each Id the manager returns, the properties of
        /// the check type whose current class has that Id are notified.
        /// </summary>
        private void ManagerResultsClass(bool setActualULS, bool doAction)
        {
            TypeResultsClass typeResaultClass = TypeResultsClass.SelectionLoadingType;
            IList<int> resultClassId = null;
            IList<int> excludingId;

            if (Project.Modeler.GetFunctionality().Contains(TDFunction.CompositeStructure))
            {
                excludingId = Project.ProjectAttribute.GetDefaultResultClassIds().ToList();
            }
            else
            {
                excludingId = new List<int>();
            }
            this.resultClassProvider.ManagerResultsClass(typeResaultClass, out resultClassId, MainWindow, excludingId);
            this.ListResultsClass.Refresh(false);
            this.OnPropertyChanged("ListResultsClass");
            this.OnPropertyChanged("ActualResultClassULS");
            this.OnPropertyChanged("ListResultsClassCheckULS");
            this.OnPropertyChanged("ListResultsClassCheckULSAcc");
            this.OnPropertyChanged("ListResultsClassCheckULSFat");
            this.OnPropertyChanged("ListResultsClassCheckSLSFrequent");
            this.OnPropertyChanged("ListResultsClassCheckSLSQuasiPermanent");
            this.OnPropertyChanged("ListResultsClassCheckSLSCharacteristics");
            this.OnPropertyChanged("VisibilityActualCheckClassULS");
            this.OnPropertyChanged("VisibilityActualCheckClassULSAcc");
            this.OnPropertyChanged("VisibilityActualCheckClassULSFat");
            this.OnPropertyChanged("VisibilityActualCheckClassSLSFrequent");
            this.OnPropertyChanged("VisibilityActualCheckClassSLSQuasiPermanent");
            this.OnPropertyChanged("VisibilityActualCheckClassSLSCharacteristics");
            this.UpdateSettingForResultPrestress();
            // The current class of each type is read once before the loop. This lets every
            // returned Id be compared against them without querying the provider again.
            IResultClass resultClass1 = this.resultClassProvider.GetResultsClass(TypeResultsClass.ULSCheckResult, false);
            IResultClass resultClass2 = this.resultClassProvider.GetResultsClass(TypeResultsClass.UlsAccidental, false);
            IResultClass resultClass3 = this.resultClassProvider.GetResultsClass(TypeResultsClass.UlsFatigue, false);
            IResultClass resultClass4 = this.resultClassProvider.GetResultsClass(TypeResultsClass.SLSFrequent, false);
            IResultClass resultClass5 = this.resultClassProvider.GetResultsClass(TypeResultsClass.SLSQuasiPermanent, false);
            IResultClass resultClass6 = this.resultClassProvider.GetResultsClass(TypeResultsClass.SLSCharacteristics, false);
            IResultClass resultClass7 = this.resultClassProvider.GetResultsClass(TypeResultsClass.SelectionLoadingType, false);
            foreach (int num in resultClassId)
            {
                int id = num;
                // The if-else chain stops at the first match. An Id that is current for several
                // types therefore notifies only the earliest type in this order, and an Id
                // matching none is ignored.
                if (resultClass1 != null && id == resultClass1.Id)
                {
                    this.OnPropertyChanged("ListResultsClassCheckULS");
                    this.OnPropertyChanged("ActualCheckClassULS");
                }
                else if (resultClass2 != null && id == resultClass2.Id)
                {
                    this.OnPropertyChanged("ListResultsClassCheckULSAcc");
                    this.OnPropertyChanged("ActualCheckClassULSAcc");
                }
                else if (resultClass3 != null && id == resultClass3.Id)
                {
                    this.OnPropertyChanged("ListResultsClassCheckULSFat");
                    this.OnPropertyChanged("ActualCheckClassULSFat");
                }
                else if (resultClass4 != null && id == resultClass4.Id)
                {
                    this.OnPropertyChanged("ListResultsClassCheckSLSFrequent");
                    this.OnPropertyChanged("ActualCheckClassSLSFrequent");
                }
                else if (resultClass5 != null && id == resultClass5.Id)
                {
                    this.OnPropertyChanged("ListResultsClassCheckSLSQuasiPermanent");
                    this.OnPropertyChanged("ActualCheckClassSLSQuasiPermanent");
                }
                else if (resultClass6 != null && id == resultClass6.Id)
                {
                    this.OnPropertyChanged("ListResultsClassCheckSLSCharacteristics");
                    this.OnPropertyChanged("ActualCheckClassSLSCharacteristics");
                }
                else if (resultClass7 != null && id == resultClass7.Id)
                {
                    this.OnPropertyChanged("ListResultsClassULS");
                    // With doAction set, the selection-loading class is assigned through the
                    // ActualResultClassULS setter instead of only being announced.
                    if (doAction)
                        this.ActualResultClassULS = resultClass7;
                    else
                        this.OnPropertyChanged("ActualResultClassULS");
                }
            }
            // The refresh, notification and prestress-settings update run again after the loop.
            // Listeners thus see the state after ActualResultClassULS may have been reassigned.
            this.CreateCommand.RaiseCanExecuteChanged();
            this.ListResultsClass.Refresh(false);
            this.OnPropertyChanged("ListResultsClass");
            this.UpdateSettingForResultPrestress();
        }

        /// <summary>
        /// Returns the input unchanged when it is null or when the current stage selection is null
        /// or a placeholder with a negative Id. Otherwise it builds a stand-alone class with Id -1,
        /// named "class-stage", that keeps only combination-input items belonging to the stage. For
        /// example, class "ULS" with items C1 (in the stage), C2 (not in the stage) and load case
        /// LC1, filtered for stage "S2", gives "ULS-S2" holding only C1.
        /// </summary>
        private IResultClass CreateResultClassForStage(IResultClass resultClass, IConstructionStage stage)
        {
            if (resultClass == null)
                return null;
            // The early-return test uses the current selection, while the name and the filtering
            // use the stage argument.
            if (this.actualConstructionStage == null || this.actualConstructionStage.Id < 0)
                return resultClass;
            IResultClass resultClass1 = this.Project.StructuralModel.LoadingFactory.CreateStandAloneResultClass();
            resultClass1.Name = resultClass.Name + "-" + stage.Name;
            resultClass1.Description = resultClass.Description;
            resultClass1.TypeResultClass = resultClass.TypeResultClass;
            resultClass1.Id = -1;
            foreach (ISelectionItemForResults selectionItemForResults in (IEnumerable<ISelectionItemForResults>) resultClass.Items)
            {
                if (selectionItemForResults.LoadItem is ICombiInput && stage.Combinations.Contains<ILibraryItem>(selectionItemForResults.LoadItem))
                    resultClass1.Items.Add((ISelectionItemForResults) selectionItemForResults);
            }
            return resultClass1;
        }

        /// <summary>
        /// Returns true only for the six ActualCheckClass property names. In that case the stored
        /// results of every design member are discarded and DocumentCheck is re-announced. Any
        /// other name returns false with no side effect.
        /// </summary>
        private bool NotifyPropertyChangedClass(string info)
    {
      if (!(info.Equals("ActualCheckClassULS") ? true : (info.Equals("ActualCheckClassULSAcc") ? true : (info.Equals("ActualCheckClassULSFat") ? true : (info.Equals("ActualCheckClassSLSFrequent") ? true : (info.Equals("ActualCheckClassSLSQuasiPermanent") ? true : info.Equals("ActualCheckClassSLSCharacteristics")))))))
        return false;
      this.DeleteResultAllSections();
      this.OnPropertyChanged("DocumentCheck");
      return true;
    }

    /// <summary>
    /// Same contract as NotifyPropertyChangedClass, but it reacts only to "ExtremeStrategy".
    /// </summary>
    private bool NotifyPropertyChangedExtremeType(string info)
    {
      if (!info.Equals("ExtremeStrategy"))
        return false;
      this.DeleteResultAllSections();
      this.OnPropertyChanged("DocumentCheck");
      return true;
    }

    /// <summary>
    /// Does nothing for null. Otherwise it clears the member's check positions and removes only the
    /// one-dimensional results whose check type is the member-stress GUID. Check results of other
    /// types stay in storage. It then resets the RCS project, empties the member's entry in
    /// DesignMembersResult and re-announces the member's result properties.
    /// </summary>
    public void DeleteResultsOnDesignMember(DesignMemberViewModel designMemberVM)
    {
      if (designMemberVM == null)
        return;
      foreach (CheckPositionViewModel checkPosition in designMemberVM.CheckPositions)
        checkPosition.DeleteResultsCheckPosition();
      var resultInBegin = this.Project.CheckResultStorage.QueryWithElement((IModelItem) designMemberVM.DesignMember).OfType<GALVENO.Services.CheckResults.ICheckResult1DKey>();
      this.Project.CheckResultStorage.Remove((IEnumerable) Enumerable.Where<GALVENO.Services.CheckResults.ICheckResult1DKey>(resultInBegin, (Func<GALVENO.Services.CheckResults.ICheckResult1DKey, bool>)(it => it.CheckType == GALVENO.ConcServicePresentation.Presenters.LinearElasticMemberStress.MemberStressGUID)).ToList());
      this.ResetRcsProject();
      this.Project.DesignMembersResult[designMemberVM.DesignMember].Clear();
      designMemberVM.NotifyPropertyChanged("CheckValue");
      designMemberVM.NotifyPropertyChanged("Result");
      designMemberVM.NotifyPropertyChanged("CheckResults");
      designMemberVM.NotifyPropertyChanged("ImportStatus");
    }

    /// <summary>
    /// Does nothing when DesignMembers is null and otherwise repeats the per-member deletion for
    /// every design member.
    /// </summary>
    public void DeleteResultAllSections()
    {
      if (this.DesignMembers == null) return;
      foreach (DesignMemberViewModel dm in this.DesignMembers)
          DeleteResultsOnDesignMember(dm);
    }

        /// <summary>
        /// Executed with a string parameter; only "RunActual" is acted on by StressAction and
        /// enabled by CanStressAction.
        /// </summary>
        public DelegateCommand<object> StressCommand { set; get; }

        private void StressConstructor()
        {
            StressCommand = new DelegateCommand<object>(StressAction,  CanStressAction);   
        }

        /// <summary>
        /// Re-queries the command state first. If the FEM results are not all calculated, it clears
        /// the 2D scene, shows a message through MessageToScene2D, activates the stress data view
        /// and stops there. Otherwise it draws the stress results, or the uncoiled equivalent-load
        /// view when no tendon is selected, and re-announces the protocol document.
        /// </summary>
        private void DoStressCalculation(object[] p)
        {
            StressCommand.RaiseCanExecuteChanged();
            if (!Project.FemCalcManager.IsAllCalculated)
            {
                GetViewSetting().ViewMode = PresenterSetup.Settings.ViewMode.Mode2D;
                var view = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
                // When the presenter has no scene yet, a new empty Scene2D is used so that
                // ClearItems and drawing always have a target.
                Scene2D mainScene2D = view.PresenterScene.Scene == null ? new Scene2D() : view.PresenterScene.Scene;
                mainScene2D.ClearItems();
                MessageToScene2D();
                var stresses = GetDataView("StressCalculation") as UserControl;
                if (stresses != null)
                {
                    var cont = stresses.Content;
                    regionManager.Regions["DataRegion"].Activate(stresses);
                    OnPropertyChanged("DocumentStressCalculation");
                }
                return;
            }
            GetViewSetting().ViewMode = PresenterSetup.Settings.ViewMode.Mode2D;
            var mainView = regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
            Scene2D mainScene1 = mainView.PresenterScene.Scene == null ? new Scene2D() : mainView.PresenterScene.Scene;
            mainScene1.ClearItems();
            if (ActualTendon != null)
            {
                // The stress presentation is built from all check results stored for the current
                // design member, using the current extreme type and drawing settings.
                var lta = new LinearElasticMemberStress(project.CheckResultStorage.QueryWithElement(DesignMembers.ActualDesignMember.DesignMember), PresentationSettings.DrawStressSettings,
                    this.ResultTypeExtreme, true);
                // Falls back to a height of 500 when the presenter or its canvas is not available
                // yet.
                double canvasH = mainView.PresenterScene != null && mainView.PresenterScene.Canvas != null
                    ? mainView.PresenterScene.Canvas.ActualHeight
                    : 500;
                this.PresentLinearElasticStress(mainScene1, lta, canvasH);
            }
            else
            {
                this.PresentUncoiledViewForEquivalentLoad(mainScene1);
            }
            // Activates the 2D view only when it is not already active, then rewrites the scene,
            // updates it and zooms to fit with factor 10.
            if(!regionManager.Regions["MainRegion"].ActiveViews.Contains(mainView))
              regionManager.Regions["MainRegion"].Activate(mainView);
            mainView.PresenterScene.RewriteScene(mainScene1, true);
            var zoomFactor = 10;
            mainView.UpdateScene(mainScene1, true);
            mainView.PresenterScene.ZoomAll(zoomFactor);
            var dataView = GetDataView("StressCalculation") as UserControl;
            if (dataView != null)
            {
                var cont = dataView.Content;
                regionManager.Regions["DataRegion"].Activate(dataView);
                // Raising DocumentStressCalculation makes bound viewers read the getter, which
                // regenerates the HTML file.
                OnPropertyChanged("DocumentStressCalculation");
            }
        }

        /// <summary>
        /// Each read regenerates the protocol and overwrites StressCalculation.html in the
        /// project's HTML output directory, then returns that path. The content comes from the same
        /// member-stress presentation used for drawing. Returns an empty string when there is no
        /// current design member, and no file is written in that case.
        /// </summary>
        public string DocumentStressCalculation
        {
            get
            {
                if (DesignMembers == null || DesignMembers.ActualDesignMember == null)
                    return string.Empty;
                var sbProtocol = new StringBuilder();
                StartGenerateHtmlDocument(sbProtocol, false);
                sbProtocol.AppendLine("</body>");
                sbProtocol.Append(GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteEndHtml());

                var baseProtocolChapter = new HtmlProtocolChapter();
                var designMemberResults = project.CheckResultStorage.QueryWithElement(DesignMembers.ActualDesignMember.DesignMember);

                sbProtocol = ProtocolTendons.StressDocument(baseProtocolChapter, new LinearElasticMemberStress(designMemberResults, PresentationSettings.DrawStressSettings, ResultTypeExtreme, true)).AddChapterToStringBuilder(sbProtocol);
                string directory = Project.GetOutputHtmlDirectory();
                string fileName = directory + "\\StressCalculation.html";

                // CopyFiles runs before the write so the output directory holds its support files
                // when the HTML is saved.
                GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.CopyFiles(directory, false);

                File.WriteAllText(fileName, sbProtocol.ToString());
                sbProtocol.Clear();
                return fileName;
            }
        }

        /// <summary>
        /// Starts the calculation only for the "RunActual" parameter; any other value is ignored.
        /// </summary>
        private void StressAction(object obj)
        {
            if (obj.ToString() == "RunActual")
            {
                CalculateStress();
            }
        }

        /// Stress
        private bool CanStressAction(object arg)
        {
            // Enabled only when the parameter is non-null, all FEM results are calculated, the
            // parameter is "RunActual", the current design member exists and is valid for
            // checking, and its stresses are not yet calculated. The last test builds a full
            // service input on each query and may create directories and the result storage as a
            // side effect.
            if (arg == null) return false;
            if (!this.Project.FemCalcManager.IsAllCalculated)
                return false;
            if (arg.ToString().Equals(@"RunActual"))
            {
                return DesignMembers != null && DesignMembers.ActualDesignMember != null && DesignMembers.ActualDesignMember.IsValidForCheck && IsStressCalculated() == false;
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh service input for the current member on each call and asks MemberStress
        /// whether results already exist for it.
        /// </summary>
        private bool IsStressCalculated()
        {
            return SyneLin.Services.Concrete.ServiceOne.MemberStress.IsCalculated(GetServiceinputParmaForStressCalculation());
        }

        /// <summary>
        /// Requires DesignMembers.ActualDesignMember to be set. The structural model is wrapped in
        /// a proxy over the container storage. The service input is a copy of the project's service
        /// input with that proxy and with only the current member's check object selected.
        /// </summary>
        GALVENO.Services.Common.IServiceInputParam GetServiceinputParmaForStressCalculation()
        {
            StructuralModelProxy proxy = new StructuralModelProxy(new RcsContainerStorageProxy(Project.StructuralModel.ContainerStorage, true, false), this.Project.StructuralModel);

            // create results storage
            if (this.Project.ServiceInputParam.CheckResultStorage == null)
            {
                // create analysis model directory
                string bimDir = CI.Common.DefaultFileNames.GetAnalysisModelDir( this.Project.ServiceInputParam.StructModelWorkingDirectory);
                if (!Directory.Exists(bimDir))
                    Directory.CreateDirectory(bimDir);
                // create check results directory
                string resultsDir = CI.Common.DefaultFileNames.GetCheckResultsDirectory(this.Project.ServiceInputParam.StructModelWorkingDirectory);
                if (!Directory.Exists(resultsDir))
                {
                    Directory.CreateDirectory(resultsDir);
                }
                string localPath = CI.Common.DefaultFileNames.GetCheckResultsPath(this.Project.ServiceInputParam.StructModelWorkingDirectory);
                this.Project.ServiceInputParam.CheckResultStorage = CheckResultStorageFactory.GetCheckResultStorage(localPath);
            }

            var serviceinputParam = new ServiceInputData(this.Project.ServiceInputParam)
            {
                StructuralModel = proxy
            };            

            serviceinputParam.SelectedItems = new List<IModelItem>() { (IModelItem)DesignMembers.ActualDesignMember.CheckMember };            
            return serviceinputParam;            
        }

        /// <summary>
        /// Does nothing without a current design member. Two status objects share one cancellation
        /// source. The calculator reports to the lazily created shared status (total 1). The second
        /// status (total 1000000) feeds the status-bar item through the progress callback in
        /// StressesCalculationTask.
        /// </summary>
        private void CalculateStress()
        {
            if (DesignMembers != null && DesignMembers.ActualDesignMember != null)
            {
                GALVENO.Services.Common.IServiceInputParam serviceinputParam = GetServiceinputParmaForStressCalculation();
                CountryCode designCode = serviceinputParam.StructuralModel.DesignCode;
                var structModelFactoriesEN = new GALVENO.StructModel.EN.StructModelFactoriesEN(null, null); 

                CalulationStatusImpl calculationStatus = this.lazycalcStatus.Value;
                calculationStatus.Reset();
                calculationStatus.Total = 1;
                var cancellationToken = calculationStatus.Cancellation.Token;
                Control ctrl = regionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
                CalcProgressStatusItem item = CommonUIHelper.FindChild<CalcProgressStatusItem>(ctrl as DependencyObject, "CalcStatusBarItem");
                var cs = new CalulationStatusImpl(calculationStatus.Cancellation);

                cs.Reset();
                cs.Total = 1000000;
                item.ObservedCalculation = cs;
                CommonUIHelper.FindChild<TextBlock>(ctrl, "statusBarTxt").Text = "Stresses calculation";
                MainWindow.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;

                SyneLin.Services.Concrete.ServiceOne.MemberStress stresses = null;
                // The system-length provider is created once with fixed options, and later runs
                // reuse it.
                if (systemLengthProvider == null)
                {
                    GALVENO.Services.Common.ServiceOne.SystemLengthProviderData dataSystemLength = new GALVENO.Services.Common.ServiceOne.SystemLengthProviderData();
                    dataSystemLength.UseLTBForZZandYZ = false;
                    dataSystemLength.SupressBucklingInvestigation = false;
                    dataSystemLength.SwayZZ = false;
                    dataSystemLength.SwayYY = false;
                    dataSystemLength.MaxRatioBucklingLength = 10;
                    systemLengthProvider = new GALVENO.Services.Common.ServiceOne.SystemLengthProvider(Project.ServiceInputParam, dataSystemLength);
                }
                // The UI culture is captured here and applied inside the task, because thread-pool
                // threads do not take the calling thread's culture.
                CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

                // A calculator is created only for the EN 1992 generic and SIA 2052016 generic
                // design codes.
                switch (designCode)
                {
                    case CountryCode.EN1992_Generic:
                        stresses = new SyneLin.Services.Concrete.ServiceOne.MemberStressEc2(serviceinputParam, calculationStatus, this.systemLengthProvider);
                        break;
                    case CountryCode.SIA2052016_Generic:
                        {
                            stresses = new SyneLin.Services.Concrete.ServiceOne.MemberStressSIA(serviceinputParam, calculationStatus, this.systemLengthProvider);
				            break;
                        }
                }

                CurrentCalculationStatus = CalculationStatus.Running;

                MainWindow.TaskbarItemInfo.ProgressValue = 0.1;

                // The task is created before the seat reservation and started only after
                // EnsureSeatReserved returns. If that call throws, no calculation runs, although
                // the status was already set to Running.
                Task task = new Task(() =>
                {
                    Thread.CurrentThread.CurrentUICulture = currentCulture;
                    StressesCalculationTask(stresses, cancellationToken, cs);
                });
                PrideZa.License.Tools.LicenseObjectFactory.CreateInstance<ISeatStatusProvider>().EnsureSeatReserved(null);
                task.Start();
            }
        }

        /// <summary>
        /// Runs on a background thread and forwards each progress pair from Run to cs.Set.
        /// Cancellation, whether thrown directly or wrapped in an AggregateException, sets the
        /// status to Canceling instead of failing.
        /// </summary>
        private void StressesCalculationTask(SyneLin.Services.Concrete.ServiceOne.MemberStress stresses, CancellationToken cancellationToken, 
            CalulationStatusImpl cs)
        {
            try
            {
                cs.Status = CalculationStatus.Running;
                // run calculation
                stresses.Run((a, b) => cs.Set(a, b));
                cs.Status = CalculationStatus.Finished;
            }
            catch (OperationCanceledException)
            {
                cs.Status = CalculationStatus.Canceling;
            }
            catch (AggregateException e)
            {
                if (e.InnerExceptions.Any(x => x is OperationCanceledException))
                {
                    cs.Status = CalculationStatus.Canceling;
                }
                else
                {
                    // For an AggregateException without a cancellation inside, the first inner
                    // exception is thrown again. The finally block still runs afterwards.
                    Exception ex = e.InnerExceptions.FirstOrDefault();
                    // throw exception to main app
                    if (ex != null)
                    {
                        throw ex;
                    }
                }
            }
            finally
            {
                // The finally block posts the wrap-up to the UI dispatcher, because it touches the
                // taskbar and dialogs. Exceptions collected by the status are shown and end the
                // wrap-up there. Only a run with no collected exceptions resets the status and
                // calls StressCheckCalculationFinished.
                MainWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    MainWindow.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.None;
                    var exceptions = cs.GetCollectedExceptions();
                    if (exceptions.Count > 0)
                    {
                        ExceptionHandler.Exceptions.ShowCalculationExceptionDialog(exceptions.ToArray());
                        return;
                    }
                    cs.Reset();
                    this.StressCheckCalculationFinished();
                }));
            }
        }
  }
}
