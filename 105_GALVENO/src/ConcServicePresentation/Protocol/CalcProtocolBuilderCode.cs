/*
 * Builds the HTML calculation report for concrete section checks and the PNG pictures embedded in
 * it. This abstract base holds the shared chapter assembly, and subclasses supply the abstract
 * hooks for material chapters, explanations, picture lists and filters. GetOneSectionChapter is
 * the main entry for each section. It creates a section chapter, adds action-stage, initial-state
 * and losses chapters for staged sections, and then adds one chapter per extreme, which the
 * subclass fills through FillOneExtremeChapter. Check chapters are resolved from the dependency
 * container by the full name of the result type, given a ResultCheckViewModel, and then get
 * picture image tags. Pictures are written into OutputDir. Rendering temporarily changes shared
 * presentation settings and restores them afterwards, so picture calls must not overlap.
 */
namespace GALVENO.ConcServicePresentation.Protocol {

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;

  using GALVENO.Analysis;
  using CI.Common.Notifications;
  using CI.Common.Tools;
  using GALVENO.Concrete.SingleCheckProject;
  using GALVENO.Concrete.SingleCheckProject.Protocol;
  using CI.ControlLibraryWpf;
  using CI.ControlLibraryWpf.Controls;
  using CI.DataModel;
  using CI.GiCL2D;
  using CI.ProjectData;
  using GALVENO.Results.Checks;
  using CI.SceneDrw2D;
  using GALVENO.Services.Concrete.ReinforcedSection;
  using GALVENO.Services.Concrete.SectionModel;
  using GALVENO.Services.Concrete.ServicePoint;
  using GALVENO.Services.MemberData.Concrete;
  using GALVENO.Services.Setup;
  using GALVENO.Services.Concrete.ServicePoint.Results;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Structure;
  using GALVENO.UI.Common;
  using GALVENO.UI.Common.DocControls;
  using GALVENO.UI.Common.HtmlProtocol;
  using GALVENO.UI.Common.HtmlProtocol.Helpers;
  using GALVENO.UI.ProjectWizardStates;
  using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
  using GALVENO.UI.Services.Concrete.ReinforcedSection;
  using GALVENO.UI.Services.Concrete.ServicePoint;
  using GALVENO.UI.Services.Concrete.ServicePoint.Results;
  using GALVENO.UI.Services.Protocol;
  using GALVENO.UI.Services.Protocol.Concrete;
  using GALVENO.UI.Concrete.ServicePoint.Presenters;
  using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
  using GALVENO.UI.Concrete.ServicePoint.Presenters.ResultsPresentations;
  using PrideZa.ForceTranslation;
  using PrideZa.Plugin;
  using PrideZa.ReportTools;
  using PrideZa.TopologyInfo;
  using Unity;
  using System.Windows.Media;
  using System.Linq.Expressions;
  using System.Windows.Controls.Primitives;
  using CheckTypes = GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CheckTypes;

  /// <summary>
  /// Abstract report builder that subclasses extend. Every method reads from InputParameters, which
  /// supplies the project, the dependency container, the selected sections, the controller state
  /// and the presentation setup. Pictures go to OutputDir.
  /// </summary>
  internal abstract class CalcProtocolBuilderCode {
    #region Properties

    /// <summary>
    /// Set to null by the constructor and never assigned here. While it stays null,
    /// GetCheckPictureChapter returns no scene, so check chapters get no result pictures.
    /// </summary>
    internal PresentationDispatcher presentationDispatcher;
    /// <summary>
    /// Shared input for the whole build. PresentationSetup inside it is changed and then restored
    /// while pictures are rendered.
    /// </summary>
    internal CalcProtocolBuilder.InputParam InputParameters { get; set; }
    /// <summary>
    /// Folder that receives the generated PNG files. Image tags hold only the bare file name
    /// returned by GetScenePictureName, not this path.
    /// </summary>
    internal string OutputDir { get; private set; }

    #endregion

    #region Ctors

    /// <summary>
    /// Only stores the inputs. presentationDispatcher starts as null and must be assigned before
    /// result pictures can be drawn.
    /// </summary>
    internal CalcProtocolBuilderCode(CalcProtocolBuilder.InputParam inputParameters, string outputDir) {
      this.InputParameters = inputParameters;
      presentationDispatcher = null;
      this.OutputDir = outputDir;
    }
    
    #endregion

    #region Methods

    internal abstract HtmlProtocolChapter AddResultExplanations(HtmlProtocolChapter sectionChecksChapter, int level);

    internal abstract void AddConcreteSetupChapter(FlowDocument document);

    internal abstract HtmlProtocolChapter AddConcreteSetupHtmlChapter(int level);

    internal abstract void AddMemberDataHtmlTables(ICheckMember member, HtmlProtocolChapter memberDataChapter);

    /// <summary>
    /// Asked by the load-chapter builders whether loads of the frequent combination appear in the
    /// load tables. The slab overload asks once per frequent load.
    /// </summary>
    internal abstract bool AddFrequentCombi();

    /// <summary>
    /// Asked by the load-chapter builders whether fatigue SLS and ULS loads appear in the load
    /// tables.
    /// </summary>
    internal abstract bool AddFatigueCombi();

    /// <summary>
    /// Called by GetCheckPictureChapter with the result provider of the extreme's parent section.
    /// The returned parameters feed both section models that are built for a picture.
    /// </summary>
    internal abstract IMatDiagramConcreteParam GetMatDiagramConcreteParam(ISingleCheckSection section, IReinforcedSectModelFactory modelFactory, IResultCheckBase result, IResultInSectionCaseProvider resultProvider);

    /// <summary>
    /// Called once per written extreme by GetOneSectionChapter. When addSectionInfo is false, the
    /// section information has already been added once at section level, or the report is built
    /// without UI.
    /// </summary>
    internal abstract void FillOneExtremeChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, int level, bool addSectionInfo, TypePresentResult typePresentResult);

    internal abstract HtmlProtocolChapter GetCodeDataChapter(CalcProtocolBuilder.InputParam inputParameters);

    /// <summary>
    /// Called at most once per GetOneSectionChapter call, for the first extreme that passes the
    /// critical-extreme filter, and only when onlyFirstOne is set, the document is detailed and the
    /// result type is Max.
    /// </summary>
    internal abstract void AddOneSectionChecks(ISingleCheckSection section, ISingleCheckSection extreme, HtmlProtocolChapter oneSectionChapter, int level);

    /// <summary>
    /// Receives the full name of the result type as p. GetHtmlCheckChapter and
    /// GetResultCheckChapter pass the result to the picture and the nonconformity/explanation
    /// decisions.
    /// </summary>
    internal abstract ISectionCheckReportSetting GetSectionCheckSetting(string p, ISectionDocumentSetting sectionDocSetting);

    /// <summary>
    /// Receives the full name of a result type. AddExplTablesSeparatelyForResult stops at the first
    /// type for which this returns true.
    /// </summary>
    internal abstract bool AddSectionResultExplanation(ISingleCheckSection section, string p);

    /// <summary>
    /// Called by GetHtmlCheckChapter once for each allowed picture block. Every returned string is
    /// appended as raw HTML, and a null list adds nothing.
    /// </summary>
    internal abstract IList<string> GetCheckChapterAllPictures(SectionModelPictureBlock pictureSetting, IResultCheckBase result, ISingleCheckSection section, ISectionCheckReportSetting sectionCheckSetting, string outputDir, TypePresentResult typePresentResult = TypePresentResult.Extreme);

    /// <summary>
    /// Called for every staged section that is written, whatever the document detail level.
    /// </summary>
    internal abstract void AddLossesResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level);

    /// <summary>
    /// Called only when ActionStagesEx is set and the document is detailed, right after the
    /// action-stages chapter.
    /// </summary>
    internal abstract void AddInitialsStateResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level);

    internal abstract HtmlProtocolChapter GetConcreteMatChapter(IList<IMaterial> materials);

    internal abstract HtmlProtocolChapter GetReinforcementMatChapter(IList<IMaterial> materials);

    internal abstract HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<IMaterial> materials);

    /// <summary>
    /// GetCheckPictureChapter calls this twice: once with the property name from the picture block,
    /// and once with "ModelTypeIni" for the initial-state model.
    /// </summary>
    internal abstract ReinfSectModelType GetModelTypeFromProperty(IResultCheckBase result, string typeName);

    /// <summary>
    /// Results are OR-combined by GetConcreteSetupCheckTypeFilter. Returning NoCheck adds nothing.
    /// </summary>
    internal abstract CheckTypes CreateCheckTypeFilter(IResultInSectionProvider resultInSection);

    /// <summary>
    /// Returns null for a section that is neither an extreme nor an ISectionBase. An extreme passed
    /// directly gets a chapter headed by its parent section with a single extreme subchapter. A
    /// full section gets one subchapter per written extreme. onlyFirstOne is a local copy, so
    /// clearing it below does not affect the caller.
    /// </summary>
    internal HtmlProtocolChapter GetOneSectionChapter(ISingleCheckSection section, int level, bool onlyFirstOne, bool withOutUI) {
      HtmlProtocolChapter oneSectionChapter = null;
      string oneSectionChapterId = string.Empty;
      
      // A single extreme was passed, so the heading and the id come from its parent section.
      if (section is ISectionExtremeBase) {
        ISingleCheckSection onlyOneSection = (section as ISectionExtremeBase).Section;

        string strnovatrida = onlyOneSection.Description;
        // Slashes are stripped only from the id, not from the heading. With the Section resource
        // text "Section", a description "A/1" and Id 5 give the id "ExSectionA15".
        strnovatrida = strnovatrida.Replace("/", "");
        oneSectionChapterId = string.Format("Ex{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, strnovatrida, onlyOneSection.Id);
        oneSectionChapter = new HtmlProtocolChapter { ChapterId = oneSectionChapterId, ChapterLevel = level };
        oneSectionChapter.AddChapterDestription(string.Format("{0} {1}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, onlyOneSection.Description), 1);

        // Loads and initial state need both the ActionStagesEx setting and a detailed document.
        // Losses are added for every staged section.
        if (onlyOneSection is StagedSection) {
          if (section.ReportSetting.SectionDocumentSettings.ActionStagesEx && DetailedDoc()) {
            this.AddLoadsHtmlChapter(onlyOneSection as StagedSection, oneSectionChapter, level + 1);
            this.AddInitialsStateResultHtmlChapter(onlyOneSection as StagedSection, oneSectionChapter, level + 1);
          }

          this.AddLossesResultHtmlChapter(onlyOneSection as StagedSection, oneSectionChapter, level + 1);
        }

        // The id joins the extreme description with the parent Id and the extreme Id, so it
        // differs from the section chapter id set above.
        oneSectionChapterId = string.Format("Ex{0}{1}{2}_{3}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Extreme, section.Description, onlyOneSection.Id, section.Id);
        HtmlProtocolChapter oneExtremeChapter = new HtmlProtocolChapter { ChapterId = oneSectionChapterId, ChapterLevel = level + 1 };
        oneExtremeChapter.AddChapterDestription(string.Format("{0} {1}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Extreme, section.Description), 1);
        // Section information is always requested here, because there is only one extreme to show
        // it in.
        this.FillOneExtremeChapter(section, oneExtremeChapter, level + 1, true, TypePresentResult.Extreme);
        oneSectionChapter.AddProtocolChapter(oneExtremeChapter);
      }
      else if (section is ISectionBase) {
        oneSectionChapterId = string.Format("Ex{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id);
        oneSectionChapter = new HtmlProtocolChapter { ChapterId = oneSectionChapterId, ChapterLevel = level };
        oneSectionChapter.AddChapterDestription(string.Format("{0} {1}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description), 1);

        // Null unless OnlyCriticalExtremeEx is set and some extreme has an overall result. A null
        // value lets every extreme through the filter below.
        ISectionExtremeBase sectionExtremeCrit = GetCriticalExtremeForSection(section);

        bool addSectionInfo = true;
        // When one picture serves all extremes, the section information goes in once at section
        // level, taken from the extreme with the latest Time. Each extreme chapter then gets
        // addSectionInfo false.
        if (AddOnlyOneModelPictureForAllExtremes(section)) {
          addSectionInfo = false;

          ISectionExtremeBase lastExtreme = (section as ISectionBase).SectionExtremes.OrderBy(s => s.Time).LastOrDefault();
          if (lastExtreme != null) {

            // The chapter setting is looked up by this exact type-name string. If the string
            // matches nothing, the setting may be null.
            IChapterPresentSetting sectionInfoSetting = this.GetResultChapterSetting(section).GetSetting("CI.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.SectionInfoVM");
            this.AddHtmlSectionInfoChapterToExtremChapter(lastExtreme, oneSectionChapter, sectionInfoSetting);
          }
        }

        // The brief summary appears only when section listing is on, all sections are documented
        // and there is more than one extreme. Its DataContext is null when no view model belongs
        // to this section.
        if (InputParameters.DocumentSetting.SectionListEx && InputParameters.All_Section && (section as ISectionBase).SectionExtremes.Count > 1) {
          ChapterSectionExtremeBriefProtocol sectionExtremeBriefChapter =
            new ChapterSectionExtremeBriefProtocol {
                ChapterId = string.Format("ExBriefSummary{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id),
                ChapterLevel = level + 1,
                DataContext = InputParameters.SectionsViewModel.FirstOrDefault(c => c.Section == section)
              };

          oneSectionChapter.AddProtocolChapter(sectionExtremeBriefChapter);
        }

        if (section is StagedSection) {
          if (section.ReportSetting.SectionDocumentSettings.ActionStagesEx && DetailedDoc()) {
            this.AddLoadsHtmlChapter(section as StagedSection, oneSectionChapter, level + 1);
            this.AddInitialsStateResultHtmlChapter(section as StagedSection, oneSectionChapter, level + 1);
          }

          this.AddLossesResultHtmlChapter(section as StagedSection, oneSectionChapter, level + 1);
        }
        
        // The same presentation type is passed to every extreme chapter of this section.
        TypePresentResult typePresentResult = section.ReportSetting.SectionDocumentSettings.TypePresentCurrentResult;
        if ((section as ISectionBase).SectionExtremes.Count > 0) {
          bool newPage = false;
          foreach (ISectionExtremeBase extreme in (section as ISectionBase).SectionExtremes) {
            // Equals compares each extreme with the critical one, so with a critical extreme set
            // exactly one chapter is written.
            if (sectionExtremeCrit == null || sectionExtremeCrit.Equals(extreme)) {
              // Clearing the flag makes AddOneSectionChecks run only for the first extreme
              // written.
              if (onlyFirstOne && DetailedDoc() && typePresentResult == TypePresentResult.Max) {
                onlyFirstOne = false;
                this.AddOneSectionChecks(section, extreme, oneSectionChapter, level + 1);
              }

              // The heading says "critical extreme" instead of "extreme" when filtering is active,
              // and the id uses the same word.
              string extremeName = sectionExtremeCrit == null ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Extreme : GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CriticalExtreme;
              oneSectionChapterId = string.Format("Ex{0}{1}{2}_{3}", extremeName, extreme.Description, section.Id, extreme.Id);
              HtmlProtocolChapter oneExtremeChapter = new HtmlProtocolChapter { ChapterId = oneSectionChapterId, ChapterLevel = level + 1 };
              oneExtremeChapter.AddChapterDestription(string.Format("{0} {1}", extremeName, extreme.Description), 1);
              // withOutUI suppresses section information in every extreme chapter, whatever
              // addSectionInfo holds.
              this.FillOneExtremeChapter(extreme, oneExtremeChapter, level + 1, withOutUI ? false : addSectionInfo, typePresentResult);
              // The first extreme never breaks the page. In a non-detailed document every later
              // extreme starts on a new page; in a detailed one none does.
              oneExtremeChapter.AddPageBreak = newPage;
              oneSectionChapter.AddProtocolChapter(oneExtremeChapter);
              newPage = !this.DetailedDoc();
            }
          }
        }
      }

      return oneSectionChapter;
    }

    /// <summary>
    /// Extremes use the presentation setting of their parent section. The section, or its parent,
    /// must derive from SectionBase; otherwise the as-cast yields null and reading
    /// PresentationSetting throws.
    /// </summary>
    internal CheckResultChapterSetting GetResultChapterSetting(ISingleCheckSection section) {
      CheckResultChapterSetting checkResultChapterSetting = null;
      if (section is ISectionExtremeBase) {
        checkResultChapterSetting = ((((section as ISectionExtremeBase).Section as GALVENO.Concrete.SingleCheckProject.SectionBase)).PresentationSetting);
      }
      else {
        checkResultChapterSetting = ((section as GALVENO.Concrete.SingleCheckProject.SectionBase)).PresentationSetting;
      }
      return checkResultChapterSetting;
    }

    /// <summary>
    /// Blocks are handled in setting order. A result block adds the section information table, and
    /// a picture block adds one image. The image shows the overall result when one exists and falls
    /// back to a plain reinforced-section drawing.
    /// </summary>
    internal void AddHtmlSectionInfoChapterToExtremChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter,
      IChapterPresentSetting chapterSetting) {
      foreach (object checkBlock in chapterSetting.GetChapterBlocks()) {
        if (checkBlock is CheckResultBlockSetting) {
          oneExtremeChapter.AddProtocolChapter(new HtmlTableSectionInfo() { DataContext = new SectionInfoVM(section) });
        }
        else if (checkBlock is SectionModelPictureBlock) {
          IResultInSectionProvider resInSect = null;
          if (section is StandardSection) {
            // For a StandardSection the results of its first extreme are used. With no extremes,
            // null goes to GetResultsInSection.
            ISectionExtremeBase lastExtreme = (section as StandardSection).SectionExtremes.FirstOrDefault();
            resInSect = this.InputParameters.Project.ProjectResults.GetResultsInSection(lastExtreme, false);
          }
          else {
            resInSect = this.InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
          }

          string checkPicture = string.Empty;
          if (resInSect != null) {
            var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
            var resultSettings = new
                                  ResultProviderSettings(memberData.GetCalculationSetup(), InputParameters.Project.ProjectData,
                                    InputParameters.Project.ProjectDataConcrete, memberData.MemberType, section is IStagedSection, section.ReinfSection.ExistTendon());
            var resultCheck = resInSect.GetOverallResult(resultSettings, true);
            if (resultCheck != null) {
              // No section check setting is passed, so the picture size comes from the block
              // itself and the scene gets no name from a picture list.
              checkPicture = this.GetCheckPictureName(checkBlock as SectionModelPictureBlock,
                resultCheck, InputParameters.PresentationSetup, section, null, ActualResultCombi.Max,
                string.Empty, this.OutputDir, TypePresentResult.Extreme);
            }
          }
          
          // Used when there is no result provider, no overall result, or the result picture could
          // not be drawn.
          if (string.IsNullOrEmpty(checkPicture)) {
            checkPicture = GetReinfSectPictName(section.GetRealReinfSection(InputParameters.Project.ConcreteSetup), checkBlock as SectionModelPictureBlock, this.OutputDir);
          }

          if (!string.IsNullOrEmpty(checkPicture)) {
            // The string is already a complete image tag, so it is added as text without escaping.
            oneExtremeChapter.AddText(checkPicture, null, false);
          }
        }
      }
    }

    /// <summary>
    /// True for both detailed controller states. Many decisions in this class depend on it: loads,
    /// the first-extreme checks, nonconformity tables, page breaks and separate explanations.
    /// </summary>
    internal bool DetailedDoc() {
      return this.InputParameters.ControlerState == ConcServicePresentStateEnum.DetailedDocument || this.InputParameters.ControlerState == ConcServicePresentStateEnum.DetailedDocumentAll;
    }

    /// <summary>
    /// Loads are gathered by combination type in a fixed order (fundamental, accidental, fatigue
    /// SLS, fatigue ULS, characteristic, frequent, quasi-permanent), so table rows follow this
    /// order, not the input order. Coupled equivalent and geometric loads are left out at first.
    /// For beam/column members they are appended at the end, without the Use flags, unless they
    /// belong to the frequent, characteristic or quasi-permanent combination.
    /// </summary>
    internal virtual void AddLoadsHtmlChapter(StandardSectionExtreme section, HtmlProtocolChapter oneExtremeChapter, int level) {
      List<InputLoad> inputLoads = new List<InputLoad>();
      var loadEffects = section.LoadingInSection.Loads.Where(l => l.LoadType != LoadType.CoupledEqLoad && l.LoadType != LoadType.CoupledGeoLoad);
      if (section.LoadingInSection.UseFundamental) {
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.Fundamental));
      }

      if (section.LoadingInSection.UseAccidental) {
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.Accidental));
      }

      if (section.LoadingInSection.UseFatigue && this.AddFatigueCombi()) {
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.FatigueSLS));
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.FatigueULS));
      }

      if (section.LoadingInSection.UseCharacteristic) {
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.Characteristic));
      }

      if (section.LoadingInSection.UseFrequent && this.AddFrequentCombi()) {
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.Frequent));
      }

      if (section.LoadingInSection.UseQuasiPermanent) {
        inputLoads.AddRange(loadEffects.Where(l => l.CombiType == CombinationType.QuasiPermanent));
      }

      var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
      // Other member types and missing member data get no coupled loads at all.
      if (memberData != null && memberData.MemberType == MemberType.CsBeam_Or_Column) {
        foreach (InputLoad load in section.LoadingInSection.Loads.Where(l => l.LoadType == LoadType.CoupledEqLoad || l.LoadType == LoadType.CoupledGeoLoad)) {
          if (load.CombiType != CombinationType.Frequent && load.CombiType != CombinationType.Characteristic && load.CombiType != CombinationType.QuasiPermanent) {
            inputLoads.Add(load);
          }
        }
      }
      
      HtmlProtocolChapter actionCurrentLoadChapter = new HtmlProtocolChapter {
        ChapterId = string.Format("Loads{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id),
        ChapterLevel = level
      };

      actionCurrentLoadChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LoadEffects, 1);

      // If no table is produced, the chapter is still added with only its heading.
      var basicTable = new Presenters.HtmlInputLoadBasicTable(inputLoads, null).Table();
      if (basicTable != null) {
        actionCurrentLoadChapter.AddTable(basicTable);
      }

      oneExtremeChapter.AddProtocolChapter(actionCurrentLoadChapter);
    }

    /// <summary>
    /// The staged extreme overload applies the same combination order and Use flags but does not
    /// treat coupled load types specially, so they stay in their combinations.
    /// </summary>
    internal void AddLoadsHtmlChapter(StagedSectionExtreme section, HtmlProtocolChapter oneExtremeChapter, int level) {
      List<InputLoad> inputLoads = new List<InputLoad>();
      if (section.LoadingInSection.UseFundamental) {
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.Fundamental));
      }

      if (section.LoadingInSection.UseAccidental) {
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.Accidental));
      }

      if (section.LoadingInSection.UseFatigue && this.AddFatigueCombi()) {
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.FatigueSLS));
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.FatigueULS));
      }

      if (section.LoadingInSection.UseCharacteristic) {
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.Characteristic));
      }

      if (section.LoadingInSection.UseFrequent && this.AddFrequentCombi()) {
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.Frequent));
      }

      if (section.LoadingInSection.UseQuasiPermanent) {
        inputLoads.AddRange(section.LoadingInSection.Loads.Where(l => l.CombiType == CombinationType.QuasiPermanent));
      }

      HtmlProtocolChapter actionCurrentLoadChapter = new HtmlProtocolChapter {
        ChapterId = string.Format("Loads{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id),
        ChapterLevel = level
      };

      actionCurrentLoadChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LoadEffects, 1);

      var basicTable = new Presenters.HtmlInputLoadBasicTable(inputLoads, null).Table();
      if (basicTable != null) {
        actionCurrentLoadChapter.AddTable(basicTable);
      }

      oneExtremeChapter.AddProtocolChapter(actionCurrentLoadChapter);      
    }

    /// <summary>
    /// Slab loads keep their input order and ignore the Use flags. Coupled loads are dropped,
    /// frequent loads need AddFrequentCombi, and fatigue SLS/ULS loads need AddFatigueCombi. The
    /// second condition groups as (not fatigue) OR AddFatigueCombi. A fatigue ULS load is therefore
    /// kept only when the hook returns true, while a fundamental load always passes.
    /// </summary>
    internal void AddLoadsHtmlChapter(StandardSlabExtreme section, HtmlProtocolChapter oneExtremeChapter, int level) {
      List<InputLoadSlab> inputLoads = new List<InputLoadSlab>();
      foreach (InputLoadSlab eload in section.LoadingInSlab.Loads.Where(l => l.LoadType != LoadType.CoupledEqLoad && l.LoadType != LoadType.CoupledGeoLoad)) {
        if ((eload.CombiType != CombinationType.Frequent || this.AddFrequentCombi()) && (eload.CombiType != CombinationType.FatigueULS && eload.CombiType != CombinationType.FatigueSLS || this.AddFatigueCombi())) {
          inputLoads.Add(eload);
        }
      }
      
      HtmlProtocolChapter actionCurrentLoadChapter = new HtmlProtocolChapter {
        ChapterId = string.Format("Loads{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id),
        ChapterLevel = level
      };

      actionCurrentLoadChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LoadEffects, 1);

      var basicTable = new Presenters.HtmlInputLoadSlabBasicTable(inputLoads, null).Table();
      if (basicTable != null) {
        actionCurrentLoadChapter.AddTable(basicTable);
      }

      oneExtremeChapter.AddProtocolChapter(actionCurrentLoadChapter);
    }

    /// <summary>
    /// The action-stages chapter is attached to the parent before its tables are filled, so its
    /// heading appears even when every table below is skipped. The resource dictionary is loaded
    /// from the assembly's pack URI and provides formatting to the two initial-concrete table
    /// builders only.
    /// </summary>
    internal void AddLoadsHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level) {
      var resources =
          new ResourceDictionary {
            Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
          };

      HtmlProtocolChapter actionStagesChapter = new HtmlProtocolChapter {
        ChapterId = string.Format("ActionStages{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id),
        ChapterLevel = level
      };
      actionStagesChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ActionStages, 1);
      oneSectionChapter.AddProtocolChapter(actionStagesChapter);

      // Input by forces lists the permanent-load increments in ascending Time order.
      if (section.ActionStages.InitialDetermination == InitialDetermination.ByInputForces) {
        var permanentLoads = section.ActionStages.PermanentLoad.OrderBy(c => c.Time).ToList();
        if (permanentLoads != null && permanentLoads.Any()) {
          var table = new Presenters.HtmlInputLoadPermanentTable(permanentLoads).Table();
          if (table != null) {
            actionStagesChapter.AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.IncrementsPermanentLoad);
          }
        }
      }

      // Input by stresses lists the concrete forces in ascending Time order, either as section
      // forces or as plane-stress states depending on CssEffectType.
      if (section.ActionStages.InitialDetermination == InitialDetermination.ByInputStresses) {
        if (section.ActionStages.CssEffectType == CssEffectType.SectionForces) {
          var initialTable = section.ActionStages.ConcreteForces.OrderBy(c => c.Time).ToList();
          if (initialTable != null && initialTable.Any()) {
            var table = new Presenters.HtmlInputLoadInitialForcesTable(initialTable, resources).Table();
            if (table != null) {
              actionStagesChapter.AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InitialConcrete);
            }
          }
        }

        if (section.ActionStages.CssEffectType == CssEffectType.PlaneStress) {
          var initialTablePlane = section.ActionStages.ConcreteForces.OrderBy(c => c.Time).ToList();
          if (initialTablePlane != null && initialTablePlane.Any()) {
            var tablePlaneState = new Presenters.HtmlInputLoadInitialPlaneTable(initialTablePlane, resources).Table();
            if (tablePlaneState != null) {
              actionStagesChapter.AddTable(tablePlaneState, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InitialConcrete);
            }
          }
        }
      }

      // Prestress data appears only when tendon stresses exist. The input type selects one of
      // three presentations, and the prestress-effects check chapter follows when that result is
      // available.
      if (section.ActionStages.TendonStress.Count > 0) {
        if (section.ActionStages.PrestressInputType == PrestressInputType.IniciatalStress) {
          var table = new Presenters.HtmlInputLoadPrestressingAfterTransferTable(section.ActionStages.TendonStress).Table();
          if (table != null) {
            actionStagesChapter.AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StressAfterShortTermLosses);
          }
        }

        if (section.ActionStages.PrestressInputType == PrestressInputType.EstLossesStress) {
          var table = new Presenters.HtmlInputLoadPrestressingUserInputTable(section.ActionStages.TendonStress).Table();
          if (table != null) {
            actionStagesChapter.AddTable(table, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.EstimationPrestressingLosses);
          }
        }

        if (section.ActionStages.PrestressInputType == PrestressInputType.Stress) {          
          var chapterPrestress = new ChapterPrestressingAfterLongTermLosses { DataContext = section.ActionStages.TendonStress };
          actionStagesChapter.AddProtocolChapter(chapterPrestress);
        }

        var resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
        if (resultInSection != null) {
          var preStrResult = resultInSection.GetResult(typeof(ResPrestressEffects));
          if (preStrResult != null) {
            // The three-argument overload is used, so this chapter keeps the id and level given by
            // the resolved block instead of getting a GUID-based id.
            var chapter = this.GetHtmlCheckChapter(section, preStrResult, TypePresentResult.Extreme);
            actionStagesChapter.AddProtocolChapter(chapter);
          }
        }
      }
    }

    /// <summary>
    /// Returns without adding anything when the extreme has no combination attribute, or when its
    /// combinations are missing, empty or not a dictionary keyed by CombinationType.
    /// </summary>
    internal void AddCombiDescriptionsHtml(ISectionExtremeBase section, HtmlProtocolChapter oneExtremeChapter, int level) {
      var combiAttrColl = section.GetAttribute<ISectionExtremeAttribute>();
      if (combiAttrColl == null) {
        return;
      }

      // Any other collection type makes the as-cast yield null, and the chapter is then skipped.
      var dictCombi = combiAttrColl.CombinationAttr as IDictionary<CombinationType, ISectionExtremeAttributeCombi>;
      if (dictCombi == null || !dictCombi.Any()) {
        return;
      }
      
      HtmlProtocolChapter combiDescriptionsChapter = new HtmlProtocolChapter {
        ChapterId = string.Format("Combinations{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, section.Description, section.Id),
        ChapterLevel = level
      };

      combiDescriptionsChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LoadEffects, 1);

      var table = new GALVENO.ConcServicePresentation.Presenters.HtmlCombinationDescriptionTable(dictCombi, null).Table();
      if (table != null) {
        combiDescriptionsChapter.AddTable(table);
      }

      oneExtremeChapter.AddProtocolChapter(combiDescriptionsChapter);
    }

    /// <summary>
    /// Fetches the result of the requested type first. A null result passes through and produces no
    /// chapter.
    /// </summary>
    internal void AddHtmlCheckChapterToExtremChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, IResultInSectionProvider resultInSection, Type resultType, TypePresentResult typePresentResult, int level, bool addChapter = true) {
      var result = resultInSection.GetResult(resultType);
      AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, result, typePresentResult, level, addChapter);
    }

    /// <summary>
    /// Adds nothing when addChapter is false or when no chapter can be built for the result.
    /// </summary>
    internal void AddHtmlCheckChapterToExtremChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, IResultCheckBase result, TypePresentResult typePresentResult, int level, bool addChapter = true) {
      if (addChapter) {
        var chapter = this.GetHtmlCheckChapter(section, result, typePresentResult, level);
        if (chapter != null) {
          oneExtremeChapter.AddProtocolChapter(chapter);
        }
      }
    }

    /// <summary>
    /// The id joins the full type name, the parent section Id (for extremes) and the passed
    /// section's own Id with the first 8 characters of a new GUID. For example
    /// "ExNs.ResA12_34_1a2b3c4d". Repeated calls therefore never reuse an id, and GetExplanations
    /// can still match the type name inside it.
    /// </summary>
    private HtmlProtocolChapter GetHtmlCheckChapter(ISingleCheckSection section, IResultCheckBase result, TypePresentResult typePresentResult, int level) {
      var chapter = GetHtmlCheckChapter(section, result, typePresentResult);
      if (chapter != null) {
        int sectionId = section is ISectionExtremeBase ? (section as ISectionExtremeBase).Section.Id : section.Id;
        int memberId = section.Id;
        string chapterId = string.Format("Ex{0}{1}_{2}_{3}", result.GetType().ToString(), sectionId, memberId, Guid.NewGuid().ToString().Substring(0, 8));
        chapter.ChapterId = chapterId;
        chapter.ChapterLevel = level;
      }

      return chapter;
    }

    /// <summary>
    /// Returns null when the result is null, when no Block is registered under the result's full
    /// type name, when the section has no setting for that type, when the setting has no result
    /// block, or when the resolved chapter has no blocks. Otherwise the chapter gets its picture
    /// images appended.
    /// </summary>
    private HtmlProtocolChapter GetHtmlCheckChapter(ISingleCheckSection section, IResultCheckBase result, TypePresentResult typePresentResult) {
      if (result == null) {
        return null;
      }
      
      // Result types without a registered chapter are left out of the report, and Resolve is never
      // reached for them.
      if (!InputParameters.Container.IsRegistered<Block>(result.GetType().ToString())) {
        return null;
      }

      IChapterPresentSetting chapterResultSetting = this.GetResultChapterSetting(section).GetSetting(result.GetType().ToString());
      ISectionCheckReportSetting checkReportSetting = GetSectionCheckSetting(result.GetType().ToString(), section.ReportSetting.SectionDocumentSettings);
      
      if (chapterResultSetting != null) {
        CheckResultBlockSetting checkBlock = null;
        foreach (object block in chapterResultSetting.GetChapterBlocks()) {
          // Only the first result block is kept, and only its presence matters below.
          if (checkBlock == null && block is CheckResultBlockSetting) {
            checkBlock = block as CheckResultBlockSetting;
          }
        }

        if (checkBlock != null) {
          HtmlProtocolChapter resCheckChapter = this.GetResultCheckChapter(section.ReportSetting.SectionDocumentSettings, result, typePresentResult, section);

          if (resCheckChapter != null && resCheckChapter.BlockCount > 0) {
            foreach (object block in chapterResultSetting.GetChapterBlocks()) {
              // The exact type comparison skips classes derived from SectionModelPictureBlock. A
              // picture is added only when the document setting allows this presenter for the
              // check setting.
              if (block.GetType() == typeof(SectionModelPictureBlock) && section.ReportSetting.SectionDocumentSettings.AddPicture((block as SectionModelPictureBlock).PresenterType, checkReportSetting)) {
                var pictures = GetCheckChapterAllPictures(block as SectionModelPictureBlock, result, section, checkReportSetting, this.OutputDir, typePresentResult);
                if (pictures != null) {
                  foreach (var picture in pictures) {
                    resCheckChapter.AddText(picture, null, false);
                  }
                }
              }
            }
            return resCheckChapter;
          }
        }
      }
      
      return null;
    }

    /// <summary>
    /// Resolves a new chapter by the full result type name and binds a ResultCheckViewModel to it.
    /// When the project data is not IProjectDataEc, the annex falls back to UnitedKingdom. Returns
    /// null when the resolved block is not an HtmlProtocolChapter.
    /// </summary>
    internal HtmlProtocolChapter GetResultCheckChapter(ISectionDocumentSetting sectionDocSetting, IResultCheckBase result, TypePresentResult typePresentResult, ISingleCheckSection SelectedSingleCheckSection) {
      HtmlProtocolChapter resCheckChapter = InputParameters.Container.Resolve<Block>(result.GetType().ToString()) as HtmlProtocolChapter;

      if (resCheckChapter != null) {
        var projData = InputParameters.Project.ProjectData.CodeDependentData as IProjectDataEc;
        var resultCheckViewModel = new ResultCheckViewModel(projData != null ? projData.AnnexCode : NationalAnnexCode.UnitedKingdom, result, InputParameters.Project.ConcreteSetup,
          null, ActualResultCombi.Max, typePresentResult, sectionDocSetting);
        ISectionCheckReportSetting checkReportSetting = GetSectionCheckSetting(result.GetType().ToString(), sectionDocSetting);

        // Nonconformity tables appear only in detailed documents, and only when the document
        // setting enables them for this check.
        resultCheckViewModel.AddNonConformities = this.DetailedDoc() && sectionDocSetting.AddNonconfTable(checkReportSetting);

        // Explanations stay inside the check chapter unless they are collected separately.
        // AddExplTablesSeparately walks every selected section on each call.
        resultCheckViewModel.AddExplanations = !this.AddExplTablesSeparately() && sectionDocSetting.AddExplanationTable(checkReportSetting);
        // A missing check setting gives None. Concrete, reinforcement and tendon details always
        // share the same level.
        resultCheckViewModel.TypeDetailedConcrete = checkReportSetting?.DetailedResults ?? DetailedResultInPoint.None;
        resultCheckViewModel.TypeDetailedReinforcement = resultCheckViewModel.TypeDetailedConcrete;
        resultCheckViewModel.TypeDetailedTendon = resultCheckViewModel.TypeDetailedConcrete;
        resultCheckViewModel.ReferencePoint = new Point();

        resCheckChapter.DataContext = resultCheckViewModel;
        resCheckChapter.AddExplanations = resultCheckViewModel.AddExplanations;
        return resCheckChapter;
      }

      return null;
    }

    /// <summary>
    /// Adds the overall check chapter. Nothing is added when there is no overall result, or when a
    /// ResOverallCheck has no available results. Unlike the GUID-based ids, this id is
    /// deterministic and uses the resultType argument, not the actual type of the result. The
    /// chapter level set by the resolved block is replaced with the given level.
    /// </summary>
    internal void AddCheckOveraToExtremChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, IResultInSectionProvider resultInSection, Type resultType, int level) {
      var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
      var resultSettings = new
                            ResultProviderSettings(memberData.GetCalculationSetup(), InputParameters.Project.ProjectData,
                              InputParameters.Project.ProjectDataConcrete, memberData.MemberType, section is IStagedSection, section.ReinfSection.ExistTendon());
      var result = resultInSection.GetOverallResult(resultSettings, true);
      if (result == null) {
        return;
      }

      if (result is ResOverallCheck && !(result as ResOverallCheck).AllAvailableResult.Any()) {
        return;
      }

      HtmlProtocolChapter resCheckChapter = this.GetHtmlCheckChapter(section, result, TypePresentResult.Extreme);

      if (resCheckChapter != null) {
        int sectionId = section is ISectionExtremeBase ? (section as ISectionExtremeBase).Section.Id : section.Id;
        int memberId = section.Id;
        string chapterId = string.Format("Ex{0}{1}_{2}", resultType.ToString(), sectionId, memberId);
        resCheckChapter.ChapterId = chapterId;
        resCheckChapter.ChapterLevel = level;

        oneExtremeChapter.AddProtocolChapter(resCheckChapter);
      }
    }

    /// <summary>
    /// For two-way slabs a single chapter is written for the angle of the extreme combination when
    /// ExtremeTwoWaySlabEx is set or the document is not detailed. Otherwise one chapter is written
    /// per combination result, each at its own check angle.
    /// </summary>
    internal void AddHtmlCheck2DChapterToExtremChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, IResultInSectionProvider resultInSection, Type resultType, TypePresentResult typePresentResult, int level, bool addChapter = true) {
      if (addChapter) {
        IResultCheckBase result;
        if (section.ReportSetting.SectionDocumentSettings.ExtremeTwoWaySlabEx || this.DetailedDoc() == false) {
          result = this.GetResultTwoWaySlab(section, resultInSection, resultType);

          if (result == null) {
            return;
          }

          AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, result, typePresentResult, level, addChapter);
        }
        else {
          var allResults = resultInSection.GetResult(resultType);
          if (allResults != null && allResults is IResListChecks) {
            foreach (var item in (allResults as IResListChecks).CombiResults) {
              if (item != null) {
                result = InputParameters.ViewModelOperations.GetResultForSlab(section, allResults, item.CheckAngle);

                if (result != null) {
                  AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, result, typePresentResult, level, addChapter);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Renders one picture per enabled stress-strain option, in the order initial, result, total.
    /// Each render turns on exactly one flag. For example, with initial and total on, two pictures
    /// come back, initial first. The original flags are restored at the end, and an empty outcome
    /// returns null, not an empty list.
    /// </summary>
    internal IList<string> GetCheckPictureNames(SectionModelPictureBlock pictureSetting, IResultCheckBase result, ISingleCheckSection section, ISectionCheckReportSetting sectionCheckSetting,
                                                       ActualResultCombi actualResultCombi, string addSceneName, string outputDir, TypePresentResult typePresentResult) {
      List<string> checkPictures = new List<string>();
      var presentationSetup = InputParameters.PresentationSetup;

      // The flags are read from the shared presentation setup, so they are saved before being
      // overwritten below.
      bool addStressStrainConcrInitials = presentationSetup.ShowStressStrainConcrInitials;
      bool addStressStrainConcrTotal = presentationSetup.ShowStressStrainConcrTotal;
      bool addStressStrainConcrResult = presentationSetup.ShowStressStrainConcrResult;


      if (addStressStrainConcrInitials) {
        presentationSetup.ShowStressStrainConcrInitials = true;
        presentationSetup.ShowStressStrainConcrTotal = false;
        presentationSetup.ShowStressStrainConcrResult = false;

        string pictName = GetCheckPictureName(pictureSetting, result, presentationSetup, section, sectionCheckSetting, actualResultCombi, addSceneName, outputDir, typePresentResult);
        if (!string.IsNullOrEmpty(pictName)) {
          checkPictures.Add(pictName);
        }
      }

      if (addStressStrainConcrResult) {
        presentationSetup.ShowStressStrainConcrInitials = false;
        presentationSetup.ShowStressStrainConcrTotal = false;
        presentationSetup.ShowStressStrainConcrResult = true;

        string pictName = this.GetCheckPictureName(pictureSetting, result, presentationSetup, section, sectionCheckSetting, actualResultCombi, addSceneName, outputDir, typePresentResult);
        
        if (!string.IsNullOrEmpty(pictName)) {
          checkPictures.Add(pictName);
        }
      }

      if (addStressStrainConcrTotal) {
        presentationSetup.ShowStressStrainConcrInitials = false;
        presentationSetup.ShowStressStrainConcrTotal = true;
        presentationSetup.ShowStressStrainConcrResult = false;

        string pictName = this.GetCheckPictureName(pictureSetting, result, presentationSetup, section, sectionCheckSetting, actualResultCombi, addSceneName, outputDir, typePresentResult);
        if (!string.IsNullOrEmpty(pictName)) {
          checkPictures.Add(pictName);
        }
      }

      // Restoring matters because the same setup object is used for every later picture and by the
      // rest of the presentation.
      presentationSetup.ShowStressStrainConcrInitials = addStressStrainConcrInitials;
      presentationSetup.ShowStressStrainConcrTotal = addStressStrainConcrTotal;
      presentationSetup.ShowStressStrainConcrResult = addStressStrainConcrResult;

      return checkPictures.Count > 0 ? checkPictures : null;
    }

    /// <summary>
    /// Draws the bare reinforced section with the rotation shared by the selected sections that use
    /// it, writes it as a PNG into outputDir, and returns an image tag holding the file name.
    /// </summary>
    internal string GetReinfSectPictName(IReinforcedSection reinfSection, SectionModelPictureBlock pictureSetting, string outputDir, string objectToDimension = "") {
      double memberLcsRotZ = this.SectionLcsRotation(reinfSection);

      var scene = new Scene2D();
      ReinfSectDrawingSetup reinfSectDrawingSetup = new ReinfSectDrawingSetup();
      reinfSectDrawingSetup.LcsRotation = memberLcsRotZ;
      var detailedPicture = reinfSection.BarDimLineSetting.DetailedPicture;
      // Detailed dimensioning is switched on only for at most 5 stirrups: 4 stirrups give true, 6
      // give false. The previous value is put back right after drawing.
      reinfSection.BarDimLineSetting.DetailedPicture = reinfSection.ShearReinf.Stirrups.Count <= 5;
      ReinfSectionPresenter.Present(reinfSection, null, scene, InputParameters.PresentationSetup, string.Empty, null, reinfSectDrawingSetup, objectToDimension, false);
      reinfSection.BarDimLineSetting.DetailedPicture = detailedPicture;

      if (!Directory.Exists(outputDir)) {
        Directory.CreateDirectory(outputDir);
      }

      // 2D reinforced sections always use 650 by 650. Other sections take their size from the
      // picture block.
      double pictWidth = reinfSection is IReinforcedSection2D ? 650 : pictureSetting.PictureWidth;
      double pictHeight = reinfSection is IReinforcedSection2D ? 650 : pictureSetting.PictureHeight;
      // Shrinks one of the sizes so the picture keeps the scene's aspect ratio.
      this.CheckSceneBoundary(scene, pictureSetting.PresenterType, TypePresentResult.Extreme, ref pictWidth, ref pictHeight);
      string guid = Guid.NewGuid().ToString();
      string pictureFileName = Path.Combine(outputDir, guid) + ".png";
      return new System.Web.HtmlString(ProtocolHelpers.WriteImg(GetScenePictureName(pictWidth, pictHeight, scene, pictureFileName)
                                                                .ToString(), "", "", "", "")).ToString();
    }

    /// <summary>
    /// Lays out a grid with a two-scene control off screen at the requested size and writes it as a
    /// 96 dpi PNG. It returns only the file name. As WPF controls are created here, the call must
    /// run on a thread that can host them. One scene fills the width, and a right scene splits it
    /// in half.
    /// </summary>
    private static System.Web.HtmlString GetScenePictureName(double pictWidth, double pictHeight, Scene2D scene, string pictureFileName, Scene2D sceneRight = null) {
      var grid = new Grid();
      var picture = new TwoScene2DControl();
      picture.Margin = new Thickness(0.0);
      grid.Children.Add(picture);

      grid.Width = pictWidth;
      grid.Height = pictHeight;
      // The grid is not in any window, so Measure, Arrange and UpdateLayout force a layout before
      // rendering.
      grid.Measure(new Size(pictWidth, pictHeight));
      Rect rect = new Rect(new Size(pictWidth, pictHeight));
      grid.Arrange(rect);
      picture.Background = Brushes.White;

      if (IsStudentsVersion()) {
        picture.LeftPresenter.WaterMark = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StudentVersion;
        picture.RightPresenter.WaterMark = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.StudentVersion;
      }

      picture.SceneLeft = scene;
      picture.SceneRight = sceneRight;
      picture.Split = sceneRight != null ? 0.5 : 1.0;
      grid.UpdateLayout();

      using (FileStream fout = new FileStream(pictureFileName, FileMode.Create)) {
        const int dpiX = 96;
        const int dpiY = 96;
        // Sizes are truncated to whole pixels, so 433.7 becomes 433.
        BitmapFactory.WritePNG(grid, fout, (int)grid.Width, (int)grid.Height, dpiX, dpiY);
        fout.Close();
      }

      return new System.Web.HtmlString(Path.GetFileName(pictureFileName));
    }

    /// <summary>
    /// Key into the shared data dictionary that IsStudentsVersion reads.
    /// </summary>
    private const int StudentsVersionKey = 1030;

    /// <summary>
    /// A missing key leaves the value null and returns false. A present value must be a boxed uint,
    /// because the unboxing cast throws for any other type. Any nonzero value turns on the
    /// watermark.
    /// </summary>
    private static bool IsStudentsVersion() {
      object studentsVersion;
      ((IDictionary<int, object>)CI.Common.DE.Instance.Data).TryGetValue(StudentsVersionKey, out studentsVersion);
      if (studentsVersion != null && (uint)studentsVersion > 0) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Builds the result scene for one picture block. It returns null when the setting or the
    /// result is missing, when there is no model factory, when the model cannot be built, or when
    /// the dispatcher is null or fails. The material-diagram lookup reads the section's parent, so
    /// section must be an ISectionExtremeBase. The shared text heights are restored on every path
    /// that reaches the rendering step.
    /// </summary>
    private Scene2D GetCheckPictureChapter(SectionModelPictureBlock pictureSetting, IResultCheckBase result, SetupPresenter setupPresenter, ISingleCheckSection section, ISectionCheckReportSetting sectionCheckSetting,
                                                 ActualResultCombi actualResultCombi, string addSceneName, TypePresentResult typePresentResult) {
      if (pictureSetting == null || result == null) {
        return null;
      }

      var reinfSectModelFactory = InputParameters.SectionModelFactory;

      if (reinfSectModelFactory == null) {
        return null;
      }

      var mdcp = this.GetMatDiagramConcreteParam(section, reinfSectModelFactory, result, InputParameters.Project.ProjectResults.GetResultsInSectionCase((section as ISectionExtremeBase).Section, false));
      // The model type is read from the result through the property named in the picture block.
      ReinfSectModelType reinfSectionModelType = this.GetModelTypeFromProperty(result, pictureSetting.ModelTypePropertyName);
      ISingleCheckSection realSection = section is ISectionExtremeBase ? (section as ISectionExtremeBase).Section : section;

      var resforPresScene = this.InputParameters.ViewModelOperations.GetResOneCombiBaseForScene(result, realSection, actualResultCombi, typePresentResult);

      // The result model is built on a section fetched with forScene false. For two-way slabs
      // without a cross-section this is a copy at the result angle or at 0, and the drawing below
      // uses the forScene true variant.
      IReinforcedSection reinfSect = GetReinfSectionToPresentResults(section, resforPresScene, this.InputParameters.Project.ConcreteSetup, false);


      IReinforcedSectModel reinfSectionModel = this.InputParameters.SectionModelFactory.GetModel(reinfSectionModelType, reinfSect, mdcp, false);
      if (reinfSectionModel == null) {
        return null;
      }

      // The initial-state model always uses the real reinforced section from the concrete setup,
      // whatever the result angle.
      ReinfSectModelType reinfSectionModelTypeIni = this.GetModelTypeFromProperty(result, "ModelTypeIni");
      IReinforcedSectModel reinfSectionModelIni = this.InputParameters.SectionModelFactory.GetModel(reinfSectionModelTypeIni, section.GetRealReinfSection(this.InputParameters.Project.ConcreteSetup), mdcp, false);

      var origHTC = GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextCss;
      var origHTD = GALVENO.UI.Properties.Settings.Default.HeightTextDimension;
      var origHTR = GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextResult;
      // With fixed text height, all three global heights and the dimension text height become
      // 0.003 until SetTextHeightBack restores the saved values.
      if (GALVENO.UI.Properties.Settings.Default.FixedTextHeightForDimension) {
        GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextCss = 3 * 0.001;
        GALVENO.UI.Properties.Settings.Default.HeightTextDimension = 3 * 0.001;
        GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextResult = 3 * 0.001;
        setupPresenter.CssPresenterSetup.DimensionSetup.DimensionTextHeight = 3 * 0.001;
      }

      Scene2D scene = new Scene2D();
      
      double memberLcsRotZ = this.SectionLcsRotation(section);

      reinfSect = GetReinfSectionToPresentResults(section, resforPresScene, this.InputParameters.Project.ConcreteSetup, true);
      bool illegalCells = this.InputParameters.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AutoIllegalCells);
      // A null dispatcher short-circuits to the failure branch, so drawing happens only through an
      // assigned dispatcher.
      if (this.presentationDispatcher == null || this.presentationDispatcher.PresentResultInScene(pictureSetting.PresenterType, reinfSect, reinfSectionModel,
            reinfSectionModelIni, memberLcsRotZ, resforPresScene, scene, setupPresenter, section.CheckMember.GetAttribute<IConcreteMemberData>(),
            this.InputParameters.Project.ProjectDataConcrete, this.InputParameters.Project.ConcreteSetup, section is IStagedSection, illegalCells, section.DesignMemberSpanIndex, typePresentResult) == false) {
        SetTextHeightBack(origHTC, origHTD, origHTR, setupPresenter);
        return null;
      }


      // The scene is named after the matching entry in the check setting's picture list, with
      // addSceneName appended. For example, "Stress" and "Max" give "Stress - Max".
      if (sectionCheckSetting != null) {
        var presBlock = sectionCheckSetting.PictureList.FirstOrDefault(s => (ReinfSectScene2DPresenters)s.PresenterType == pictureSetting.PresenterType);

        if (presBlock != null) {
          scene.Name = presBlock.PictureName;
          if (!addSceneName.Equals(string.Empty)) {
            scene.Name = scene.Name + " - " + addSceneName;
          }
        }
      }

      SetTextHeightBack(origHTC, origHTD, origHTR, setupPresenter);
      return scene;
    }

    /// <summary>
    /// Returns an image tag for the result scene with its name as a caption underneath, or an empty
    /// string when no scene is produced. The file name is a new GUID with .png, so every call
    /// writes a new file.
    /// </summary>
    internal string GetCheckPictureName(SectionModelPictureBlock pictureSetting, IResultCheckBase result,
                                                SetupPresenter setupPresenter, ISingleCheckSection section,
                                                ISectionCheckReportSetting sectionCheckSetting, ActualResultCombi actualResultCombi, string addSceneName,
                                                string outputDir, TypePresentResult typePresentResult) {
      string pictureName = string.Empty;
      if (pictureSetting == null || result == null) {
        return pictureName;
      }

      Scene2D sceneLeft = GetCheckPictureChapter(pictureSetting, result, setupPresenter, section, sectionCheckSetting, actualResultCombi, addSceneName, typePresentResult);

      if (sceneLeft == null) {
        return pictureName;
      }

      if (sectionCheckSetting != null) {        
        var presBlock = sectionCheckSetting.PictureList.FirstOrDefault(s => (ReinfSectScene2DPresenters)s.PresenterType == pictureSetting.PresenterType);

        if (presBlock != null) {
          sceneLeft.Name = presBlock.PictureName;
          if (!addSceneName.Equals(string.Empty)) {
            sceneLeft.Name = sceneLeft.Name + " - " + addSceneName;
          }
        }
      }

      Scene2D sceneName = null;
      // The caption scene is created only for a non-empty name. Otherwise the stack receives a
      // null second entry.
      if (!sceneLeft.Name.Equals(string.Empty)) {
        sceneName = new Scene2D();
        // The caption starts at the scene's left bound, so it lines up with the drawing.
        sceneName.AddText(sceneLeft.Name, -0.003, new Point(sceneLeft.Bounds.Left, 0), 0, Scene2D.TextAlign.BottomLeft);
      }

      List<Scene2D> sceneList = new List<Scene2D>() { sceneLeft, sceneName };
      Scene2D combine = new Scene2D();
      combine.AddBlockInsertStack(sceneList, 0, new Point(), -0.003, Scene2D.BlockInsertStack.Orientation.VERTICali);

      if (!Directory.Exists(outputDir)) {
        Directory.CreateDirectory(outputDir);
      }

      // Size priority: the block size first, then the check setting's size, and finally a fixed
      // 650 by 525 for stress-strain-all pictures of slabs and of large sections.
      double pictWidth = pictureSetting.PictureWidth;
      double pictHeight = pictureSetting.PictureHeight;
      if (sectionCheckSetting != null) {
        pictWidth = sectionCheckSetting.PictureWidth;
        pictHeight = sectionCheckSetting.PictureHeight;
      }

      if (section is StandardSlabExtreme && pictureSetting.PresenterType == (ReinfSectScene2DPresenters.StressStrainAll)) {
        pictWidth = 650;
        pictHeight = 525;
      }
      else if (section is StandardSectionExtreme standExt && pictureSetting.PresenterType == (ReinfSectScene2DPresenters.StressStrainAll)) {
        var crossBound = (standExt as SectionExtremeBase).ReinfSection.CrossSection.Bounds;
        // A section 3.5 wide gets 650 by 525, while one 0.4 by 0.6 keeps the configured size.
        if (crossBound.Width > 3 || crossBound.Height > 3) {
          pictWidth = 650;
          pictHeight = 525;
        }
      }


      // CheckSceneBoundary leaves stress-strain-all pictures at the size chosen above.
      this.CheckSceneBoundary(combine, pictureSetting.PresenterType, typePresentResult, ref pictWidth, ref pictHeight);
      string guid = Guid.NewGuid().ToString();
      string pictureFileName = Path.Combine(outputDir, guid) + ".png";

      return new System.Web.HtmlString(ProtocolHelpers.WriteImg(GetScenePictureName(pictWidth, pictHeight, combine, pictureFileName).ToString(), "", "", "", ""))
        .ToString();
    }


    /// <summary>
    /// Gathers the explanation tables of all check chapters for this result type below
    /// sectionChecksChapter into one table. It adds a chapter to explanationsChapter only when the
    /// helper returns HTML.
    /// </summary>
    internal void AddExplanationChapter(Type resultType, HtmlProtocolChapter sectionChecksChapter, HtmlProtocolChapter explanationsChapter, string header, int level) {
      string tableHtml = ProtocolHelpersCs.WriteExplanationTable(this.GetExplanations(resultType, sectionChecksChapter), header, true);
      if (tableHtml != null) {
        var explanationTableChapter = new HtmlProtocolChapter { ChapterId = string.Format("Explanations{0}", resultType), ChapterLevel = level };
        explanationTableChapter.AddText(tableHtml, null, false);
        explanationsChapter.AddProtocolChapter(explanationTableChapter);
      }
    }

    /// <summary>
    /// Searches nested chapters recursively, whatever their id. A non-chapter block contributes
    /// only when its own chapter has a description and an id containing the full type name. The ids
    /// built by GetHtmlCheckChapter begin with "Ex" plus that name, so they match.
    /// </summary>
    private IList<SimpleTable> GetExplanations(Type resultType, HtmlProtocolChapter chapter) {
      List<SimpleTable> explanations = new List<SimpleTable>();
      foreach (HtmlBlock block in chapter.HtmlBlocks) {
        if (block is HtmlProtocolChapter) {
          explanations.AddRange(this.GetExplanations(resultType, block as HtmlProtocolChapter));
        }
        else if (block != null && chapter.Description != null && chapter.ChapterId.Contains(resultType.ToString())) {
          object explanation = block.GetExplanations();
          if (explanation != null) {
            explanations.Add(explanation as SimpleTable);
          }
        }
      }

      return explanations;
    }

    /// <summary>
    /// Uses the check angle of the extreme combination in the result list. Returns null when the
    /// result is missing, is not a list of checks, or has no extreme combination.
    /// </summary>
    internal IResultCheckBase GetResultTwoWaySlab(ISingleCheckSection section, IResultInSectionProvider resultInSection, Type resultType) {
      IResultCheckBase result = resultInSection.GetResult(resultType);
      if (result != null && result is IResListChecks) {
        IResOneCombiBase strResult = (result as IResListChecks).ExtremeCombi;
        if (strResult != null) {
          return InputParameters.ViewModelOperations.GetResultForSlab(section, result, strResult.CheckAngle);
        }
      }

      return null;
    }

    /// <summary>
    /// OR-combines the member types of the sections that will be printed. When the controller state
    /// needs no print check, every selected section counts. With no section, the default (zero)
    /// value is returned. Each counted section must have concrete member data.
    /// </summary>
    protected MemberType GetConcreteSetupMemberTypeFilter(CalcProtocolBuilder.InputParam inputParameters) {
      MemberType result = default(MemberType);
      foreach (ISingleCheckSection section in inputParameters.SelectedSection) {
        if (!CalcProtocolBuilderStatic.CheckSectionReportSettingPrint(inputParameters.ControlerState) ||
            section.ReportSetting.SectionDocumentSettings == null || section.ReportSetting.Print) {
          var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
          if (!result.HasFlag(memberData.MemberType)) {
            result |= memberData.MemberType;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Same selection as the member-type filter, but OR-combines the check types from the results.
    /// An extreme is read directly, while a full section contributes all of its extremes. Sections
    /// without results add nothing.
    /// </summary>
    protected CheckTypes GetConcreteSetupCheckTypeFilter(CalcProtocolBuilder.InputParam inputParameters) {
      CheckTypes result = CheckTypes.NoCheck;
      foreach (ISingleCheckSection section in inputParameters.SelectedSection) {
        if (!CalcProtocolBuilderStatic.CheckSectionReportSettingPrint(inputParameters.ControlerState) ||
            section.ReportSetting.SectionDocumentSettings == null || section.ReportSetting.Print) {
          if (section is ISectionExtremeBase) {
            var resultInSection = this.InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
            if (resultInSection != null) {
              var newResult = this.CreateCheckTypeFilter(resultInSection);
              if (newResult != CheckTypes.NoCheck) {
                result |= newResult;
              }
            }
          }
          else if ((section as ISectionBase).SectionExtremes.Count > 0) {
            foreach (ISectionExtremeBase extreme in (section as ISectionBase).SectionExtremes) {
              var resultInSection = this.InputParameters.Project.ProjectResults.GetResultsInSection(extreme, false);
              if (resultInSection != null) {
                var newResult = this.CreateCheckTypeFilter(resultInSection);
                if (newResult != CheckTypes.NoCheck) {
                  result |= newResult;
                }
              }
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// For the three extreme kinds, the rotation comes from the parent section's presentation
    /// attribute. Other sections use their own attribute. A missing attribute, or a parent that
    /// does not implement IMemberAttributes, gives 0.
    /// </summary>
    private double SectionLcsRotation(ISingleCheckSection section) {
      if (section is StagedSectionExtreme) {
        ISingleCheckSection realSection = ((section as StagedSectionExtreme).Section);
        if (realSection is IMemberAttributes) {
          var az = (realSection as IMemberAttributes).GetAttribute<IPresentationAttribute>();
          if (az == null) {
            return 0;
          }
          return az.CssRotation;
        }
      }
      else if (section is StandardSectionExtreme) {
        ISingleCheckSection realSection = ((section as StandardSectionExtreme).Section);
        if (realSection is IMemberAttributes) {
          var az = (realSection as IMemberAttributes).GetAttribute<IPresentationAttribute>();
          if (az == null) {
            return 0;
          }
          return az.CssRotation;
        }
      }
      else if (section is StandardSlabExtreme) {
        ISingleCheckSection realSection = ((section as StandardSlabExtreme).Section);
        if (realSection is IMemberAttributes) {
          var az = (realSection as IMemberAttributes).GetAttribute<IPresentationAttribute>();
          if (az == null) {
            return 0;
          }
          return az.CssRotation;
        }
      }
      else if (section is IMemberAttributes) {
        var az = (section as IMemberAttributes).GetAttribute<IPresentationAttribute>();
        if (az == null) {
          return 0;
        }
        return az.CssRotation;
      }

      return 0;
    }

    /// <summary>
    /// Finds the selected sections whose real reinforced section equals this one. It returns their
    /// common rotation, or 0 when they disagree or none match. For example, 90 and 90 give 90,
    /// while 90 and 0 give 0.
    /// </summary>
    private double SectionLcsRotation(IReinforcedSection reinfSection) {
      double? result = null;
      foreach (ISingleCheckSection section in this.InputParameters.SelectedSection) {
        if (section.GetRealReinfSection(this.InputParameters.Project.ConcreteSetup).Equals(reinfSection)) {

          var memberLcsRotZ = this.SectionLcsRotation(section);
          if (result == null) {
            result = memberLcsRotZ;
          }
          else {
            if (!memberLcsRotZ.IsEqual(result.Value)) {
              return 0;
            }
          }
        }
      }

      if (result != null) {
        return result.Value;
      }

      return 0;
    }

    /// <summary>
    /// Puts back the heights saved before drawing. The dimension setup gets the dimension height,
    /// like the global dimension setting.
    /// </summary>
    private static void SetTextHeightBack(double heightCss, double heightDim, double heightRes, SetupPresenter setupPresenter) {
      GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextCss = heightCss;
      GALVENO.UI.Properties.Settings.Default.HeightTextDimension = heightDim;
      GALVENO.UI.Presentation2D.Properties.Settings.Default.HeightTextResult = heightRes;
      setupPresenter.CssPresenterSetup.DimensionSetup.DimensionTextHeight = heightDim;
    }

    /// <summary>
    /// Two-way slab sections without a cross-section are rotated to the result's check angle,
    /// unless the result is missing or is an overall check. OneDimensional and XY slabs are rotated
    /// without turning the geometry. Otherwise a copy at angle 0 is used for models, and the stored
    /// section for scenes. All other sections use the real reinforced section from the setup. A
    /// non-overall result must carry a check angle.
    /// </summary>
    private static IReinforcedSection GetReinfSectionToPresentResults(ISingleCheckSection section, IResOneCombiBase actResult, ICalculationSetup concSetup, bool forScene) {
      if (section.ReinfSection.TwoWaySlabSection() && section.ReinfSection.CrossSection == null) {
        var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
        if (memberData.MemberType == MemberType.TwoWaySlab) {
          if (actResult != null) {
            bool rotate = true;
            if (memberData.TwoWaySlabType == TwoWaySlabType.OneDimensional || memberData.TwoWaySlabType == TwoWaySlabType.XY) {
              rotate = false;
            }

            // The check angle is read with .Value, so a non-overall result without an angle throws
            // here.
            if (actResult != null && !(actResult is ResOverallCheck)) {
              return section.ReinfSection.CloneReinfSectionInAngle(actResult.CheckAngle.Value, rotate, false);
            }
          }

          if (!forScene) {
            return section.ReinfSection.CloneReinfSectionInAngle(0, true, false);
          }

          return section.ReinfSection;
        }
      }

      var realReinfSect = section.GetRealReinfSection(concSetup);
      return realReinfSect;
    }


    /// <summary>
    /// True only in detailed documents when more than one result set has a result that wants its
    /// explanation. Each extreme of a full section counts separately. One section with two such
    /// extremes gives 2 and so true, while a single one gives false.
    /// </summary>
    internal bool AddExplTablesSeparately() {
      if (DetailedDoc() == false) {
        return false;
      }

      int countExplTables = 0;
      foreach (ISingleCheckSection section in this.InputParameters.SelectedSection) {
        if (section.ReportSetting.SectionDocumentSettings != null) {
          // A section counts when it will be printed, or when the report is not limited to all
          // sections. It also needs AllExplanationsEx.
          if (section.ReportSetting.Print || !this.InputParameters.All_Section) {
            if (section.ReportSetting.SectionDocumentSettings.AllExplanationsEx) {
              if (section is ISectionExtremeBase) {
                var resultInSection = this.InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
                // Extremes pass themselves, while a full section passes itself for every one of
                // its extremes.
                countExplTables = AddExplTablesSeparatelyForResult(resultInSection, section) ? countExplTables + 1 : countExplTables;
              }
              else if (section is ISectionBase) {
                foreach (ISectionExtremeBase extreme in (section as ISectionBase).SectionExtremes) {
                  var resultInSection = this.InputParameters.Project.ProjectResults.GetResultsInSection(extreme, false);
                  countExplTables = AddExplTablesSeparatelyForResult(resultInSection, section) ? countExplTables + 1 : countExplTables;
                }
              }
            }
          }
        }
      }

      return countExplTables > 1;
    }

    /// <summary>
    /// The provider is enumerated as a plain IEnumerable of results. Each result is tested by its
    /// full type name, and the first match returns true.
    /// </summary>
    private bool AddExplTablesSeparatelyForResult(IResultInSectionProvider resultInSection, ISingleCheckSection section) {
      if (resultInSection != null) {
        foreach (var result in resultInSection as IEnumerable) {
          if (result != null && this.AddSectionResultExplanation(section, result.GetType().ToString())) {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Returns the extreme with the largest overall CheckValue, or null when OnlyCriticalExtremeEx
    /// is off or no extreme has an overall result. The comparison is strict, so ties keep the
    /// earlier extreme: values 0.8, 1.1, 1.1 pick the second extreme.
    /// </summary>
    private ISectionExtremeBase GetCriticalExtremeForSection(ISingleCheckSection section) {
      double? max = null;
      ISectionExtremeBase returnSectEx = null;
      if (section.ReportSetting.SectionDocumentSettings.OnlyCriticalExtremeEx) {
        foreach (ISectionExtremeBase extreme in (section as ISectionBase).SectionExtremes) {
          var 
            resultInSection = this.InputParameters.Project.ProjectResults.GetResultsInSection(extreme, false);
          if (resultInSection != null) {
            var memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
            var memberResultSettings = new
                 ResultProviderSettings(memberData.GetCalculationSetup(), InputParameters.Project.ProjectData,
                 InputParameters.Project.ProjectDataConcrete, memberData.MemberType, section is IStagedSection, section.ReinfSection.ExistTendon());
            IResultCheckBase extremeResult = resultInSection.GetOverallResult(memberResultSettings, true);
            if (extremeResult != null) {
              if (max == null || extremeResult.CheckValue.IsGreater(max.Value)) {
                max = extremeResult.CheckValue;
                returnSectEx = extreme;
              }
            }
          }
        }
      }

      return returnSectEx;
    }

    /// <summary>
    /// One picture serves all extremes only when all sections are documented, there is more than
    /// one extreme, and the report is not limited to the critical one. For staged sections, every
    /// extreme's Time must also equal the first one within 0.1. For example, 28 and 28.05 pass,
    /// while 28 and 100 do not.
    /// </summary>
    private bool AddOnlyOneModelPictureForAllExtremes(ISingleCheckSection section) {
      if (this.InputParameters.All_Section && (section as ISectionBase).SectionExtremes.Count > 1 && !section.ReportSetting.SectionDocumentSettings.OnlyCriticalExtremeEx) {
        if (section is StagedSection) {
          double? min = null;
          foreach (ISectionExtremeBase extreme in (section as ISectionBase).SectionExtremes) {
            if (min == null) {
              min = extreme.Time;
            }
            else {
              if (!min.Value.IsEqual(extreme.Time, 0.1)) {
                return false;
              }
            }
          }
        }

        return true;
      }

      return false;
    }


    /// <summary>
    /// Fits the picture to the scene's aspect ratio by shrinking one side and never enlarging it.
    /// Stress-strain-all scenes and empty or zero-size bounds are left unchanged and return false.
    /// Bounds of 2 by 1 at 600 by 600 give a height of min(600, 600·1/2) = 300. Portrait bounds of
    /// 1 by 2 give a width of 300, but only when CanSceneWidthChanged allows it.
    /// </summary>
    private bool CheckSceneBoundary(Scene2D scene, ReinfSectScene2DPresenters presenterType, TypePresentResult typePresentResult, ref double pictWidth, ref double pictHeight) {
      if (scene != null) {
        if (presenterType == ReinfSectScene2DPresenters.StressStrainAll) {
          return false;
        }

        Rect2D boundRect = new WpfPresenterScene2D(new Canvas(), scene, true, null).MyMainBlockBoundary();
        if (!boundRect.IsEmpty && boundRect.Width.IsGreater(0) && boundRect.Height.IsGreater(0)) {
          double width = boundRect.Width;
          double height = boundRect.Height;

          if (width.IsGreaterOrEqual(height)) {
            pictHeight = Math.Min(pictHeight, pictWidth * height / width);
          }
          else if (this.CanSceneWidthChanged(presenterType, typePresentResult)) {
            pictWidth = Math.Min(pictWidth, pictHeight * width / height);
          }

          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Relies on the numeric order of the presenter enum: every value from
    /// SectionPictureWithStressStrain to SkeletonPicture inclusive qualifies, so reordering the
    /// enum changes which pictures may narrow. Only the Extreme presentation allows it.
    /// </summary>
    private bool CanSceneWidthChanged(ReinfSectScene2DPresenters presenterType, TypePresentResult typePresentResult) {
      return presenterType >= ReinfSectScene2DPresenters.SectionPictureWithStressStrain
             && presenterType <= ReinfSectScene2DPresenters.SkeletonPicture
             && typePresentResult == TypePresentResult.Extreme;
    }

    #endregion
  }
}
