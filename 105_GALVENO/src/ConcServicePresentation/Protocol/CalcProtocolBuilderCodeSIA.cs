/*
 * Builds the SIA-specific parts of a concrete calculation protocol as HTML chapters and tables:
 * member data and construction-stage tables, the concrete setup chapter, result explanations, the
 * per-extreme check chapters, picture lists, material tables and load tables.
 * CalcProtocolBuilderCodeSIA overrides hooks of CalcProtocolBuilderCode, which calls them and
 * supplies the shared InputParameters (project, results, presentation setup, document settings).
 * Most check chapters are included only when two flags hold together: the section's document
 * setting flag and the member's calculation setup flag. Two-way slabs read a separate set of
 * member flags. The picture methods briefly change fields on the shared PresentationSetup and set
 * the saved values back after rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation.Presenters;
using CI.Geometry2D;
using CI.Presentation2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol.Protocol;
using GALVENO.UI.Services;
using GALVENO.UI.Services.CodeValuesPresenter;
using GALVENO.UI.Services.Concrete.GFRP.Protocol;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Presenters;
using GALVENO.UI.Services.Protocol;
using GALVENO.UI.Services.Protocol.Concrete;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using GALVENO.Concrete.Calculations;
using GALVENO.Analysis;
using GALVENO.UI.Common.Helpers;
using GALVENO.Concrete.Calculations.CalculationControl;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;

using GALVENO.Concrete.Calculations.Errors;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.Setup;
using GALVENO.Results.Checks;

namespace GALVENO.ConcServicePresentation.Protocol
{
    using ReinforcedSection;
    using UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
    using UI.Services.CodeValuesPresenter;
    using Services.Concrete.ServicePoint.Results.SIA;
	using Services.Setup.Concrete.SIA;
	using Services.MemberData.Concrete.SIA;

    /// <summary>
    /// Gives the base protocol builder its SIA result types, report-setting lookups, view models
    /// and tables; the base class decides when each override is called.
    /// </summary>
    internal class CalcProtocolBuilderCodeSIA : CalcProtocolBuilderCode
    {
        #region Constructor

        /// <summary>
        /// The base constructor runs first, so any presentation dispatcher it sets is replaced by
        /// the SIA one below.
        /// </summary>
        internal CalcProtocolBuilderCodeSIA(CalcProtocolBuilder.InputParam inputParameters, string outputDir)
            : base(inputParameters, outputDir)
        {
            // Swaps the inherited presentationDispatcher for the SIA variant, so result
            // presentation in this builder is dispatched through SIA presenters.
            presentationDispatcher = new UI.Services.Concrete.ReinfSectResultsPresenter.PresentationDispatcherSIA();
        }
        #endregion

        /// <summary>
        /// Adds, in order, the general member data table, then per-span column tables for columns,
        /// or a beam table for other members without staged sections, and finally one
        /// construction-stage table per time axis that has a selected staged section.
        /// </summary>
        internal override void AddMemberDataHtmlTables(ICheckMember member, HtmlProtocolChapter memberDataChapter)
        {
            // Precondition: the member's concrete data must be the SIA variant, because the lines
            // below read its members directly.
            var concreteMemberData = member.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>() as IConcreteMemberDataSIA;
            // True when at least one selected section belongs to this member and is a staged
            // section; this switches the member from the beam table to the time-axis tables.
            bool timeSectionAvailable = InputParameters.SelectedSection.Where(c => c.CheckMember == member && c is IStagedSection).FirstOrDefault() != null;

            HtmlTableConcreteMemberDataSIA concreteMemberHtml = new HtmlTableConcreteMemberDataSIA() { DataContext = concreteMemberData };
            memberDataChapter.AddProtocolChapter(concreteMemberHtml);
            if (concreteMemberData.MemberType == MemberType.Column)
            {
                // j holds the column data count, read once before the loop; k walks the spans from
                // 0 to j - 1.
                for (int j = concreteMemberData.ColumnDataList.Count, k = 0; k < j; k++)
                {
                    // Entries that are not SIA column data come back null from the cast and are
                    // skipped.
                    var columnData = concreteMemberData.GetColumnData(k) as IColumnDataSIA;
                    if (columnData != null)
                    {
                        // SpanIndex is -1 when the member has a single column data entry, so no
                        // span number is shown; with three entries the tables get 0, 1 and 2.
                        HtmlTableColumnDataSIA columnDataHtml = new HtmlTableColumnDataSIA() { SpanIndex = concreteMemberData.ColumnDataList.Count > 1 ? k : -1};
                        columnDataHtml.DataContext = columnData;
                        memberDataChapter.AddProtocolChapter(columnDataHtml);
                    }
                }
            }
            else if ((concreteMemberData.MemberType != MemberType.TwoWaySlab) && (timeSectionAvailable == false))
            {
                // Reached only for members that are neither columns nor two-way slabs and have no
                // selected staged section; staged members get time-axis tables further down
                // instead.
                HtmlTableBeamDataSIA beamDataHtml = new HtmlTableBeamDataSIA() { DataContext = concreteMemberData };
                memberDataChapter.AddProtocolChapter(beamDataHtml);
            }
            if (timeSectionAvailable)
            {
                var countTimeAxis = concreteMemberData.TimeAxisList.Count;
                // Distinct time-axis indexes of this member's selected staged sections; sections
                // on axes 0, 0 and 2 give [0, 2].
                var indexesWhereABeamExist = InputParameters.SelectedSection.Where(c => c.CheckMember == member && c is IStagedSection).Select(c => c.DesignMemberTimeAxisIndex).Distinct().ToList();
                // Walks every time axis but builds a table only for axes that appear in
                // indexesWhereABeamExist.
                for (int i = 0; i < countTimeAxis; i++)
                {
					if (indexesWhereABeamExist.Contains(i))
					{
						var timeAxis = concreteMemberData.GetTimeAxis(i);
						if (timeAxis != null)
						{
							var protocBuilder = new HtmlTimeAxisTable(timeAxis, null);
							var table = protocBuilder.Table();

							if (table != null)
							{
								// Caption starts null; with one axis index it ends up as just the
								// construction-stages text.
								string caption = null;
								// Axis numbers are shown only when several axes carry sections; i
								// is zero-based, so axis index 2 is printed as segment 3.
								if(indexesWhereABeamExist.Count > 1)
								{
									caption = Resources.TimeAxisSegment + " : " + (i + 1).ToString();
								}
								// The line break is inserted only when a segment caption exists,
								// so a single-axis caption does not start with an empty line.
								if (!string.IsNullOrEmpty(caption))
								{
									caption += ProtocolHelpersCs.NewLine;
								}
								caption += Resources.ConstructionStages;
								memberDataChapter.AddTable(table, caption, false, true, false, -1);
							}
						}
					}
                }
            }
        }

        /// <summary>
        /// Add "ConcreteSetUp" html chapter to the list of conc setup chapters.
        /// </summary>        
        /// <param name="level"></param>
        /// <returns></returns>
        internal override HtmlProtocolChapter AddConcreteSetupHtmlChapter(int level)
        {
            // Member-type and check-type filters come from the base class and restrict which code
            // values the view model presents.
            MemberType memberTypes = GetConcreteSetupMemberTypeFilter(InputParameters);
            CheckTypes f = GetConcreteSetupCheckTypeFilter(InputParameters);

            // The project setup is cast with "as", so a setup of another type reaches the view
            // model as null.
            ConcSetupSIA project = InputParameters.Project.ConcreteSetup as ConcSetupSIA;
            ConcSetupSIA user = null;
            // When the document asks for user parameters only, a freshly constructed SIA setup is
            // passed as the second setup; otherwise that argument stays null.
            if (InputParameters.DocumentSetting.OnlyUserParametersEx)
            {
                user = new ConcSetupSIA();
            }
            HtmlCodeValuesSIAViewModel vm = new HtmlCodeValuesSIAViewModel(project, user, memberTypes, f);
            // Fixed chapter id, so a protocol holds one concrete setup chapter built here.
            string chapterID = "ExConcreteSetup";
            return new ConcreteSetupHtmlChapter()
            {
                ChapterId = chapterID,
                ChapterLevel = level,
                DataContext = vm
            };
        }

        /// <summary>
        /// Chapter "ConcreteSetUp" for the flow document
        /// </summary>
        /// <param name="document"></param>
        internal override void AddConcreteSetupChapter(FlowDocument document)
        {
            // A modeler carrying one default-valued functionality entry is built only so the code
            // values view model can be created for the flow document.
            RcsModeler modeler = new RcsModeler() { Functionality = new List<RcsFuncion>() { default(RcsFuncion) } };
            // Direct cast: the project's concrete setup must be a ConcSetupSIA, otherwise this
            // throws InvalidCastException.
            CodeValuesViewModel vm = ConcreteCodeValuesSIAPresenter.CreateViewModel((ConcSetupSIA)InputParameters.Project.ConcreteSetup, new ConcreteCodeValuesSIAPresenter(), modeler, false);
            CodeValuesDocument cview = new CodeValuesDocument() { DataContext = vm };
            document.Blocks.Add(cview);
        }

        /// <summary>
        /// Add all chapters that explain section results.
        /// </summary>
        /// <param name="sectionChecksChapter">Chapter that locates all chapters with section checks. These chapter present some result
        /// in section.</param>
        /// <param name="level"></param>
        /// <returns></returns>
        internal override HtmlProtocolChapter AddResultExplanations(HtmlProtocolChapter sectionChecksChapter, int level)
        {
            // string.Format with no arguments returns the format text, so the chapter id is
            // "Explanations".
            HtmlProtocolChapter sectionExplanationsChapter = new HtmlProtocolChapter()
            {
                ChapterId = string.Format("Explanations"),
                ChapterLevel = level
            };
            //explanations of results
            ResourceDictionary resExplanations = new ResourceDictionary();
            resExplanations.Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml");
            // The explanation chapter opens with the translated result explanation description
            // before any sub-chapters.
            sectionExplanationsChapter.AddChapterDestription(Resources.ResultExplanation, 1);

			// One call per SIA result type, each one level below the explanations chapter; the
			// order of these calls sets the order of the explanation sub-chapters. Each call
			// passes the result type, the section-checks chapter, this chapter and a translated
			// title to the base AddExplanationChapter.
			AddExplanationChapter(typeof(ResSlabDimForces), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameSlabForcesExplanations, level + 1);
			AddExplanationChapter(typeof(ResColumnsOverallSia), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameColumnExplanations, level + 1);
			AddExplanationChapter(typeof(ResULSDiagramCapacitySIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacityEC2Explanations, level + 1);
			AddExplanationChapter(typeof(ResULSShearSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameShearExplanations, level + 1);
			AddExplanationChapter(typeof(ResULSTorsionSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameTorsionExplanations, level + 1);
			AddExplanationChapter(typeof(ResULSInteractionSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameInteractionExplanations, level + 1);
			AddExplanationChapter(typeof(ResSLSCrackWidthSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCrackWidthEC2Explanations, level + 1);
			AddExplanationChapter(typeof(ResSLSDeflectionSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDeflectionExplanations, level + 1);
			AddExplanationChapter(typeof(ResSLSBrittleFailureSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameBrittleFailureExplanation, level + 1);
			AddExplanationChapter(typeof(ResULSDetailingSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDetailingExplanations, level + 1);
			AddExplanationChapter(typeof(ResULSCheckResponseSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameResponseEC2Explanations, level + 1);
			AddExplanationChapter(typeof(ResSLSStiffnessSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameStiffnessExplanations, level + 1);
			AddExplanationChapter(typeof(ResActionStagesInSectionSIA), sectionChecksChapter, sectionExplanationsChapter, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameLongTermLossesExplanations, level + 1);

			return sectionExplanationsChapter;
        }

        /// <summary>
        /// Returning true makes AddLoadsHtmlChapter include frequent-combination loads when the
        /// section uses them.
        /// </summary>
        internal override bool AddFrequentCombi()
        {
            return true;
        }
        /// <summary>
        /// SIA protocols report no fatigue combination.
        /// </summary>
        internal override bool AddFatigueCombi()
        {
            return false;
        }

        /// <summary>
        /// Add the capacity diagram chapter
        /// </summary>
        /// <param name="section"></param>
        /// <param name="extreme"></param>
        /// <param name="oneSectionChapter"></param>
        /// <param name="level"></param>
        internal override void AddOneSectionChecks(ISingleCheckSection section,
            ISingleCheckSection extreme, HtmlProtocolChapter oneSectionChapter, int level)
        {
            // Capacity results are taken from the section's case results, not from the per-section
            // result provider used in FillOneExtremeChapter.
            IResultCheckBase result = SingleCheckViewModelOperationsSIA.GetULSSectionsCapacityResults(
                InputParameters.Project.ProjectResults.GetResultsInSectionCase(section, false));

            var concreteMemberData = section.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>() as IConcreteMemberDataSIA;
            // Both the section's report flag and the member's ULS diagram setting must be on; the
            // member data is read without a null check, so SIA member data is a precondition.
            if (section.ReportSetting.SectionDocumentSettings.ResultDiagramCapacityEx &&
				concreteMemberData.CalculationSetup.ULSdiagram == true)
            {
                // The chapter goes under the extreme, not the section, and uses the ExConstant
                // presentation, unlike the Basic capacity chapter added in FillOneExtremeChapter.
                AddHtmlCheckChapterToExtremChapter(extreme, oneSectionChapter, result, TypePresentResult.ExConstant, level, true);   
            }
        }

        /// <summary>
        /// Fill the chapter of one extreme with the section info, loads, combinations, the overall check and,
        /// for the detailed doc, the chapters of the single checks.
        /// </summary>
        /// <param name="addSectionInfo">If true add section info chapter (general info, geometry parameters,
        /// material qualities, eccentricity.)</param>
        /// <param name="oneExtremeChapter"></param>
        /// <param name="typePresentResult"></param>
        /// <param name="section"></param>
        /// <param name="level"></param>
        internal override void FillOneExtremeChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter,
            int level, bool addSectionInfo,
            TypePresentResult typePresentResult)
        {
            // Without input parameters or section document settings nothing is added; later lines
            // read both without further checks.
            if (InputParameters == null || section.ReportSetting.SectionDocumentSettings == null)
            {
                return;
            }

            // When the protocol covers all sections, sections not marked for printing are left out
            // entirely.
            if (section.ReportSetting.Print == false && InputParameters.All_Section == true)
            {
                return;
            }

            if (addSectionInfo)
            {
                // The section info view model setting is looked up by its full type name string,
                // so renaming that view model type breaks this lookup silently.
                var viewModel = GetResultChapterSetting(section).GetSetting(
                        "GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.SectionInfoVM");
                AddHtmlSectionInfoChapterToExtremChapter(section, oneExtremeChapter, viewModel);
            }

            // Results are fetched once and reused for the load chapters, the overall check and
            // every single check below.
            IResultInSectionProvider resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
            // Load chapters appear only in the detailed document and only when the section asks
            // for loads.
            if (section.ReportSetting.SectionDocumentSettings.LoadsEx == true && DetailedDoc())
            {
                // Standard extremes get loads, reduced loads and the column overall result; staged
                // extremes get loads and reduced loads; standard slab extremes get loads and the
                // slab dimensioning forces.
                if (section is StandardSectionExtreme)
				{
					AddLoadsHtmlChapter(section as StandardSectionExtreme, oneExtremeChapter, level + 1);
					AddLoadsWithReductionHtmlChapter(section, oneExtremeChapter, level + 1);

					if (resultInSection != null)
					{
						AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResColumnsOverallSia), TypePresentResult.Basic, level + 1, true);
					}
				}
				else if (section is StagedSectionExtreme) 
					{ 
						AddLoadsHtmlChapter(section as StagedSectionExtreme, oneExtremeChapter, level + 1);
						AddLoadsWithReductionHtmlChapter(section, oneExtremeChapter, level + 1);
					}
				else if (section is StandardSlabExtreme)
					{
					AddLoadsHtmlChapter(section as StandardSlabExtreme, oneExtremeChapter, level + 1);

					if (resultInSection != null)
                    {
                        AddHtmlCheckChapterToExtremChapter(section as StandardSlabExtreme, oneExtremeChapter, resultInSection, typeof(ResSlabDimForces), TypePresentResult.Basic, level + 1, true);
						}
					}
                // Combination descriptions are added for every section type reaching this block;
                // the cast gives null for sections that are not ISectionExtremeBase.
                AddCombiDescriptionsHtml(section as ISectionExtremeBase, oneExtremeChapter, level + 1);
            }

            // With no results only the section info and loads remain; no check chapters are added.
            if (resultInSection == null)
            {
                return;
            }

            // The overall check is added to both the basic and the detailed document; everything
            // after the next test is detailed only.
            AddCheckOveraToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResOverallCheck), level + 1);
            if (!DetailedDoc())
            {
                return;
            }

            var concreteMemberData = section.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>() as IConcreteMemberDataSIA;
            ISectionDocumentSetting _sectionSetting = section.ReportSetting.SectionDocumentSettings;
            // _memberSetting is the member's calculation setup; each check below needs its flag
            // here and the matching section document flag.
            var _memberSetting = concreteMemberData.CalculationSetup;

            // The capacity chapter is added here only for the Basic presentation;
            // AddOneSectionChecks adds the ExConstant variant separately.
            if (typePresentResult == TypePresentResult.Basic)
            {
                AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                               resultInSection, typeof(ResULSDiagramCapacitySIA), TypePresentResult.Basic, level + 1,
                               _sectionSetting.ResultDiagramCapacityEx && _memberSetting.ULSdiagram);
            }
            // The last argument is true only when both flags are on, e.g. a section with
            // ResULSCheckShearECENEx on but a member with ULSShear off passes false.
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResULSShearSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResULSCheckShearECENEx && _memberSetting.ULSShear);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResULSTorsionSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResULSCheckTorsionECENEx && _memberSetting.ULSTorsion);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResULSInteractionSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResULSCheckInteractionECENEx && _memberSetting.ULSInteraction);
            
            
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResSLSCrackWidthSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResSLSCheckCrackWidthEC2_1_1Ex && _memberSetting.SLScrack);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResSLSDeflectionSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResSLSDeflectionECENEx && _memberSetting.SLSdeflections);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResSLSBrittleFailureSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResSLSBrittleFailureECENEx && _memberSetting.SLSBrittleFailure);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResULSDetailingSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResULSCheckDetailingECENEx && _memberSetting.Detailing);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResULSCheckResponseSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResULSCheckResponseEC2_1_1Ex && _memberSetting.ULSresponse);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter,
                                       resultInSection, typeof(ResSLSStiffnessSIA), TypePresentResult.Basic, level + 1,
                                       _sectionSetting.ResSLSStiffnessECENEx && _memberSetting.SLSstiffnesses);
     
            // Two-way slabs also get 2D chapters gated by the TwoWaySlab member flags; only
            // capacity, shear, interaction, crack width, detailing and response have one, while
            // torsion, deflection, brittle failure and stiffness do not.
            if (concreteMemberData.MemberType == MemberType.TwoWaySlab)
            {
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResULSDiagramCapacitySIA),
                    TypePresentResult.Basic, level + 1,
                    _sectionSetting.ResultDiagramCapacityEx && _memberSetting.ULSdiagramTwoWaySlab);

                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResULSShearSIA),
                    TypePresentResult.Basic, level + 1,
                    _sectionSetting.ResULSCheckShearECENEx && _memberSetting.ULSShearTwoWaySlab);

                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResULSInteractionSIA),
                    TypePresentResult.Basic, level + 1,
                    _sectionSetting.ResULSCheckInteractionECENEx && _memberSetting.ULSInteractionTwoWaySlab);

                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResSLSCrackWidthSIA),
                    TypePresentResult.Basic, level + 1,
                    _sectionSetting.ResSLSCheckCrackWidthEC2_1_1Ex && _memberSetting.SLScrackTwoWaySlab);

                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResULSDetailingSIA),
                    TypePresentResult.Basic, level + 1,
                    _sectionSetting.ResULSCheckDetailingECENEx && _memberSetting.DetailingTwoWaySlab);

                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(ResULSCheckResponseSIA),
                    TypePresentResult.Basic, level + 1,
                    _sectionSetting.ResULSCheckResponseEC2_1_1Ex && _memberSetting.ULSresponseTwoWaySlab);
            }
        }

        /// <summary>
        /// Get code data chapter.
        /// </summary>
        /// <param name="inputParameters"></param>
        /// <returns></returns>
        internal override HtmlProtocolChapter GetCodeDataChapter(CalcProtocolBuilder.InputParam inputParameters)
        {
            // The code data table is bound to a project data view model built from the project's
            // concrete data, general data, storage and modeler, with null as the last argument.
            HtmlTableCodeSIAData ccdv = new HtmlTableCodeSIAData() { DataContext = new Presenters.ProjectDataPresentation.ProjectDataViewModel(inputParameters.Project.ProjectDataConcrete, inputParameters.Project.ProjectData, inputParameters.Project.ContainerStorage, inputParameters.Project.RcsModeler, null) };
            return ccdv;
        }

        /// <summary>
        /// Get all pictures listed in the result chapter
        /// </summary>
        /// <param name="pictureSetting"></param>
        /// <param name="result"></param>
        /// <param name="section"></param>
        /// <param name="sectionCheckSetting"></param>
        /// <param name="outputDir"></param>
        /// <param name="typePresentResult"></param>
        /// <returns></returns>
        internal override IList<string> GetCheckChapterAllPictures(SectionModelPictureBlock pictureSetting, IResultCheckBase result,
            ISingleCheckSection section,  ISectionCheckReportSetting sectionCheckSetting,
            string outputDir, TypePresentResult typePresentResult = TypePresentResult.Basic)

        {
            // Response results, and interaction results whose extreme combination carries a
            // response, use the multi-picture path for the four listed presenters; other
            // presenters fall through to the single picture at the end.
            if (result is ResULSCheckResponseSIA || (result is IResULSInteractionSIA && ((IResULSInteractionSIA)result).InteractionExtremeCombi.response != null))
            {
                if (pictureSetting.PresenterType == ReinfSectScene2DPresenters.ResULSCheckResponseSIASceneDrw2D ||
                    pictureSetting.PresenterType == ReinfSectScene2DPresenters.ResULSInteractionSIAStrainDiagramSceneDrw2D ||
                    pictureSetting.PresenterType == ReinfSectScene2DPresenters.ResULSInteractionSIACombinationDiagramSceneDrw2D ||
                    pictureSetting.PresenterType == ReinfSectScene2DPresenters.ResULSInteractionSIAMInteractionDiagramSceneDrw2D)
                {
                    return GetCheckPictureNames(pictureSetting, result, section,
                        sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);
                }
            }
            else if (result is ResSLSStiffnessSIA)
            {
                // A staged stiffness result is replaced by its stage stiffness and rendered
                // through the multi-picture path.
                if (((ResSLSStiffnessSIA)result).StageStiffness != null)
                {
                    result = ((ResSLSStiffnessSIA)result).StageStiffness;

                    return GetCheckPictureNames(pictureSetting, result, section,
                        sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);
                }
                // The shared ShowStiffnessLong flag is saved, set false for the short-term
                // picture, true for the long-term one, then set back to the saved value.
                bool ssSShort = InputParameters.PresentationSetup.ShowStiffnessLong;
                InputParameters.PresentationSetup.ShowStiffnessLong = false;

                var ssSResShort = ((ResSLSStiffnessSIA)result).ShortStiffness;
                string ssShortPict = this.GetCheckPictureName(pictureSetting, ssSResShort, InputParameters.PresentationSetup, section,
                    sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);

                InputParameters.PresentationSetup.ShowStiffnessLong = true;

                var ssSResLong = ((ResSLSStiffnessSIA)result).LongStiffness;
                string ssLongPict = this.GetCheckPictureName(pictureSetting, ssSResLong, InputParameters.PresentationSetup, section,
                    sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);

                InputParameters.PresentationSetup.ShowStiffnessLong = ssSShort;

                // Short-term picture first, long-term second; empty names are dropped, e.g. short
                // "a.png" and long "" give ["a.png"], and two empty names give null rather than an
                // empty list.
                List<string> pictures = new List<string>();
                if (string.IsNullOrEmpty(ssShortPict) == false)
                {
                    pictures.Add(ssShortPict);
                }
                if (string.IsNullOrEmpty(ssLongPict) == false)
                {
                    pictures.Add(ssLongPict);
                }
                if (pictures.Count > 0)
                {
                    return pictures;
                }
                return null;
            }
            else if (result is IResSLSCrackWidthSIA)
            {
                // Only a one-combination crack width result uses the multi-picture path; any other
                // crack width result falls through to the single picture at the end.
                if (((IResSLSCrackWidthSIA)result).CrackWidthExtremeCombi is ResSLSCrackWidthOneCombiSIA)
                {
                    return GetCheckPictureNames(pictureSetting, result, section,
                       sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);
                }
            }
            else if (result is ResULSDiagramCapacitySIA)
            {
                // The shared capacity presentation type is set to the requested one just for this
                // render and then set back, so later pictures see the earlier value.
                var temp = InputParameters.PresentationSetup.TypePresentResultCapacity;
                InputParameters.PresentationSetup.TypePresentResultCapacity = typePresentResult;
                string resPict = GetCheckPictureName(pictureSetting, result, InputParameters.PresentationSetup, section,
                    sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);
                InputParameters.PresentationSetup.TypePresentResultCapacity = temp;
                if (string.IsNullOrEmpty(resPict) == false)
                {
                    return new List<string>() { resPict };
                }
                return null;
            }
            // Default for all other results: one picture in a new list, or null when no name was
            // produced.
            string pict = GetCheckPictureName(pictureSetting, result, InputParameters.PresentationSetup,
                section, sectionCheckSetting, ActualResultCombi.NoneActual, string.Empty, outputDir, typePresentResult);

            if (string.IsNullOrEmpty(pict) == false)
            {
                return new List<string>() { pict };
            }
            return null;
        }

        /// <summary>
        /// Builds material-diagram parameters for a section: null unless the section is an
        /// ISectionExtremeBase with concrete member data; staged sections also get an initial state
        /// and their loads, others get null for both.
        /// </summary>
        internal override IMatDiagramConcreteParam GetMatDiagramConcreteParam(ISingleCheckSection section, IReinforcedSectModelFactory modelFactory,
         IResultCheckBase result, IResultInSectionCaseProvider resultProvider)
        {
            var multiSection = section as ISectionExtremeBase;
            if (section != null && multiSection != null)
            {
                var concreteMemberData = multiSection.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>();
                if (concreteMemberData != null)
                {
                
                    IHistoryComponentInitial hi;
                    if (section is IStagedSection)
                    {
                        // Fundamental is the fallback when the result is not a single-combination
                        // result; otherwise the result's own combination type is used.
                        Analysis.CombinationType combiType = CombinationType.Fundamental;
                        var resOneCombi = result as IResOneCombiBase;
                        if (resOneCombi != null)
                        {
                            combiType = resOneCombi.CombiType;
                            var model = resOneCombi.ModelTypeIni;
                        }

                        // The loads object is passed on as ILoadsInSection; a loads object of
                        // another type becomes null there.
                        object o = LoadsInSectionFactory.GetLoadsObject(multiSection);
                        var realReinf = multiSection.GetRealReinfSection(InputParameters.Project.ConcreteSetup);

                        CalculationInputParam inputParameters = new CalculationInputParam(realReinf, o, concreteMemberData,
                            multiSection.DesignMemberSpanIndex, multiSection.DesignMemberTimeAxisIndex,
                            multiSection.Time, TypeOfSLSCalculation.NonSpecific, null, null, null, null, null, null);

                        // The initial state is computed at the section's time for the chosen
                        // combination type, using the case result provider passed in.
                        hi = InitialCalculations.GetInitialStateCheckTime(multiSection.GetRealReinfSection(InputParameters.Project.ConcreteSetup), o as ILoadsInSection, combiType, multiSection.Time, resultProvider, multiSection);

                        // The two zero values and the Hide option are passed unchanged to every
                        // parameter object built here.
                        return new MatDiagramConcreteParam(concreteMemberData, multiSection.DesignMemberTimeAxisIndex, multiSection.Time,
                            multiSection.Section as GALVENO.Services.Concrete.ServicePoint.ISectionBase,
                            hi, o as ILoadsInSection, 0, 0, TypeOfAnchorageZoneData.Hide);
                    }

                    return new MatDiagramConcreteParam(concreteMemberData, multiSection.DesignMemberTimeAxisIndex, multiSection.Time,
                      multiSection.Section as GALVENO.Services.Concrete.ServicePoint.ISectionBase,
                      null, null, 0, 0, TypeOfAnchorageZoneData.Hide);
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a result type's full name to the section's report setting for that check; both
        /// losses result types share ResLossesSet, and overall, column overall, prestress, primary
        /// forces, slab forces and unknown names give null.
        /// </summary>
        internal override ISectionCheckReportSetting GetSectionCheckSetting(string p, ISectionDocumentSetting sectionDocSetting)
        {
            if (sectionDocSetting == null)
            {
                return null;
            }

            switch (p)
            {
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDiagramCapacitySIA":
                    return sectionDocSetting.ResultDiagramCapacitySet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSCheckResponseSIA":
                    return sectionDocSetting.ResULSCheckResponseSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSShearSIA":
                    return sectionDocSetting.ResULSCheckShearSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSTorsionSIA":
                    return sectionDocSetting.ResULSCheckTorsionSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSInteractionSIA":
                    return sectionDocSetting.ResULSCheckInteractionSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSStressLimitationSIA":
                    return sectionDocSetting.ResSLSStressLimitationSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSStiffnessSIA":
                    return sectionDocSetting.ResSLSStiffnessSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSDeflectionSIA":
                    return sectionDocSetting.ResSLSDeflectionSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSCrackWidthSIA":
                    return sectionDocSetting.ResSLSCheckCrackWidthSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDetailingSIA":
                    return sectionDocSetting.ResDetailingSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSBrittleFailureSIA":
                    return sectionDocSetting.ResSLSBrittleFailureSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResLongthermLossesSIA":
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResActionStagesInSectionSIA":
                    return sectionDocSetting.ResLossesSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResColumnsOverallSia":
                    return null;
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck":
                    return null;
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrestressEffects":
                    return null;
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                    return null;
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces":
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Add a chapter with section result explanation.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="p"></param>
        internal override bool AddSectionResultExplanation(ISingleCheckSection section, string p)
        {
            ISectionDocumentSetting sectionSetting = section.ReportSetting.SectionDocumentSettings;
            // For result types mapped to null by GetSectionCheckSetting, AddExplanationTable
            // receives null and its answer decides alone whether the flags below are consulted.
            if (section.ReportSetting.SectionDocumentSettings.AddExplanationTable(GetSectionCheckSetting(p, sectionSetting)) == false)
            {
                return false;
            }
            var concreteMemberData = section.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>() as IConcreteMemberDataSIA;
            // Two-way slab sections are judged by the TwoWaySlab member flags; other sections by
            // the ordinary ones.
            if (section.ReinfSection.TwoWaySlabSection() == false)
            {
                switch (p)
                {
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDiagramCapacitySIA":
                        return section.ReportSetting.SectionDocumentSettings.ResultDiagramCapacityEx &&  concreteMemberData.CalculationSetup.ULSdiagram;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSCheckResponseSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckResponseEC2_1_1Ex &&  concreteMemberData.CalculationSetup.ULSresponse;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSShearSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckShearECENEx &&  concreteMemberData.CalculationSetup.ULSShear;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSTorsionSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckTorsionECENEx &&  concreteMemberData.CalculationSetup.ULSTorsion;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSInteractionSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckInteractionECENEx &&  concreteMemberData.CalculationSetup.ULSInteraction;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSCrackWidthSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSCheckCrackWidthEC2_1_1Ex &&  concreteMemberData.CalculationSetup.SLScrack;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSStressLimitationSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSStressLimitationECENEx &&  concreteMemberData.CalculationSetup.SLSstressLimitation;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSStiffnessSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSStiffnessECENEx &&  concreteMemberData.CalculationSetup.SLSstiffnesses;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSDeflectionSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSDeflectionECENEx &&  concreteMemberData.CalculationSetup.SLSdeflections;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDetailingSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckDetailingECENEx &&  concreteMemberData.CalculationSetup.Detailing;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSBrittleFailureSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSBrittleFailureECENEx && concreteMemberData.CalculationSetup.SLSBrittleFailure;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResLongthermLossesSIA":
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResActionStagesInSectionSIA":
                        // Losses and action stages are explained only for staged sections with
                        // losses reporting on.
                        return section.ReportSetting.SectionDocumentSettings.LossesEx && section is IStagedSection;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResColumnsSIAOverall":
                        return section.ReportSetting.SectionDocumentSettings.LoadsEx;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResColumnsOverallSia":
                        return section.ReportSetting.SectionDocumentSettings.LoadsEx;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                        return false;
                }
            }
            else
            {
                // In this slab branch torsion is listed as false, and stiffness, deflection,
                // brittle failure and losses are not listed, so they reach the final return false.
                switch (p)
                {
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDiagramCapacitySIA":
                        return section.ReportSetting.SectionDocumentSettings.ResultDiagramCapacityEx &&  concreteMemberData.CalculationSetup.ULSdiagramTwoWaySlab;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSCheckResponseSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckResponseEC2_1_1Ex &&  concreteMemberData.CalculationSetup.ULSresponseTwoWaySlab;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSShearSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckShearECENEx &&  concreteMemberData.CalculationSetup.ULSShearTwoWaySlab;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSInteractionSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckInteractionECENEx &&  concreteMemberData.CalculationSetup.ULSInteractionTwoWaySlab;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSStressLimitationSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSStressLimitationECENEx &&  concreteMemberData.CalculationSetup.SLSstressLimitationTwoWaySlab;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSCrackWidthSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSCheckCrackWidthEC2_1_1Ex &&  concreteMemberData.CalculationSetup.SLScrackTwoWaySlab;
                     case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDetailingSIA":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckDetailingECENEx &&  concreteMemberData.CalculationSetup.DetailingTwoWaySlab;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces":
                        return section.ReportSetting.SectionDocumentSettings.LoadsEx;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSTorsionSIA":
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps the first long-term losses result in a new action-stages container and adds it
        /// under the section; detailed documents with losses reporting on only.
        /// </summary>
        internal override void AddLossesResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level)
        {
            if (section.ReportSetting.SectionDocumentSettings.LossesEx && DetailedDoc())
            {
                IResultInSectionProvider resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
                if (resultInSection != null)
                {
                    var _sectionCheck = new ResActionStagesInSectionSIA();
                    // FirstOrDefault leaves the property null when the section has no long-term
                    // losses result; the container is still passed on.
                    _sectionCheck.ResLongthermLosses = resultInSection.OfType<IResLongthermLosses>().FirstOrDefault();
                    AddHtmlCheckChapterToExtremChapter(section, oneSectionChapter, _sectionCheck, TypePresentResult.Basic, level, true);
                }
            }
        }

        /// <summary>
        /// Same gate as the losses chapter, but the container carries only the initial state of the
        /// cross-section, so the two methods add separate chapters.
        /// </summary>
        internal override void AddInitialsStateResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level)
        {
            if (section.ReportSetting.SectionDocumentSettings.LossesEx && DetailedDoc())
            {
                IResultInSectionProvider resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
                if (resultInSection != null)
                {
                    var _sectionCheck = new ResActionStagesInSectionSIA();
                    _sectionCheck.ResInitialStateOfCrossSection = resultInSection.OfType<IResInitialStateOfCrossSection>().FirstOrDefault();
                    AddHtmlCheckChapterToExtremChapter(section, oneSectionChapter, _sectionCheck, TypePresentResult.Basic, level, true);
                }
            }
        }
 
        /// <summary>
        /// Returns null when there is no concrete material; otherwise one table row per concrete
        /// material, e.g. [concrete, reinforcement, concrete] gives two rows.
        /// </summary>
        internal override HtmlProtocolChapter GetConcreteMatChapter(IList<GALVENO.StructModel.Libraries.Material.IMaterial> materials)
        {
            if (materials == null || materials.Count(m => m is GALVENO.StructModel.Libraries.Material.IMatConcrete) < 1)
            {
                return null;
            }

            // Row view models and column definitions are built for the current thread's UI
            // culture.
            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            List<MaterialSIAConcreteTableVM> items = new List<MaterialSIAConcreteTableVM>();
            foreach (var material in materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatConcrete))
            {
                items.Add(new MaterialSIAConcreteTableVM(material as GALVENO.StructModel.Libraries.Material.IMatConcrete, culture));
            }
            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddTable(new SimpleTable(items, MaterialSIATableColDef.GetMaterialConcreteSIAColDef(culture))
                , Resources.Concrete, false, true, false, -1);
            return chapter;
        }

        /// <summary>
        /// Same scheme as the concrete chapter, filtered to reinforcement materials and titled with
        /// the reinforcement steel resource.
        /// </summary>
        internal override HtmlProtocolChapter GetReinforcementMatChapter(IList<GALVENO.StructModel.Libraries.Material.IMaterial> materials)
        {
            if (materials == null || materials.Count(m => m is GALVENO.StructModel.Libraries.Material.IMatReinforcement) < 1)
            {
                return null;
            }

            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            List<MaterialSIAReinfTableVM> items = new List<MaterialSIAReinfTableVM>();
            foreach (var material in materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatReinforcement))
            {
                items.Add(new MaterialSIAReinfTableVM(material as GALVENO.StructModel.Libraries.Material.IMatReinforcement, culture));
            }
            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddTable(new SimpleTable(items, MaterialSIATableColDef.GetMaterialReinfSIAColDef(culture))
                , Resources.ReinforcementSteel, false, true, false, -1);
            return chapter;
        }

        /// <summary>
        /// Same scheme again, filtered to prestressing steel materials.
        /// </summary>
        internal override HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<GALVENO.StructModel.Libraries.Material.IMaterial> materials)
        {
            if (materials == null || materials.Count(m => m is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel) < 1)
            {
                return null;
            }

            var culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            List<MaterialSIAPrestressSteelTableVM> items = new List<MaterialSIAPrestressSteelTableVM>();
            foreach (var material in materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel))
            {
                items.Add(new MaterialSIAPrestressSteelTableVM(material as GALVENO.StructModel.Libraries.Material.IMatPrestressSteel, culture));
            }
            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddTable(new SimpleTable(items, MaterialSIATableColDef.GetMaterialPrestressSteelSIAColDef(culture))
                , Resources.PrestressingSteel, false, true, false, -1);
            return chapter;
        }

        /// <summary>
        /// For an interaction result with a response in its extreme combination, the model type is
        /// read from that response object; otherwise from the result itself.
        /// </summary>
        internal override Analysis.ReinfSectModelType GetModelTypeFromProperty(IResultCheckBase result, string typeName)
        {
            if (result is IResULSInteractionSIA && ((IResULSInteractionSIA)result).InteractionExtremeCombi.response != null)
            {
                return ProtocolBuilderTools.GetModelTypeFromProperty(((IResULSInteractionSIA)result).InteractionExtremeCombi.response, typeName);
            }
            return ProtocolBuilderTools.GetModelTypeFromProperty(result, typeName);
        }

        /// <summary>
        /// Sets one CheckTypes flag for each SIA result present in the section; e.g. shear and
        /// crack width results give Shear | CrackWidth, and no results give NoCheck.
        /// </summary>
        internal override CheckTypes CreateCheckTypeFilter(IResultInSectionProvider resultInSection)
        {
            CheckTypes res = CheckTypes.NoCheck;
            if (resultInSection.GetResult(typeof(ResULSDiagramCapacitySIA)) != null)
            {
                res |= CheckTypes.Capacity;
            }
            if (resultInSection.GetResult(typeof(ResULSShearSIA)) != null)
            {
                res |= CheckTypes.Shear;
            }
            if (resultInSection.GetResult(typeof(ResULSTorsionSIA)) != null)
            {
                res |= CheckTypes.Torsion;
            }
            if (resultInSection.GetResult(typeof(ResULSInteractionSIA)) != null)
            {
                res |= CheckTypes.Interaction;
            }
            if (resultInSection.GetResult(typeof(ResSLSCrackWidthSIA)) != null)
            {
                res |= CheckTypes.CrackWidth;
            }
            if (resultInSection.GetResult(typeof(ResSLSDeflectionSIA)) != null)
            {
                res |= CheckTypes.Deflection;
            }
            if (resultInSection.GetResult(typeof(ResSLSBrittleFailureSIA)) != null)
            {
                res |= CheckTypes.BrittleFailure;
            }
            if (resultInSection.GetResult(typeof(ResULSDetailingSIA)) != null)
            {
                res |= CheckTypes.Detailing;
            }
            if (resultInSection.GetResult(typeof(ResULSCheckResponseSIA)) != null)
            {
                res |= CheckTypes.Response;
            }
            if (resultInSection.GetResult(typeof(ResSLSStiffnessSIA)) != null)
            {
                res |= CheckTypes.Stiffness;
            }
            return res;
        }
        /// <summary>
        /// Collects input loads by combination type in a fixed order (fundamental, accidental,
        /// characteristic, frequent, quasi-permanent), each only when the section uses that type;
        /// loads of other combination types are not added.
        /// </summary>
        internal override void AddLoadsHtmlChapter(StandardSectionExtreme section, HtmlProtocolChapter oneExtremeChapter, int level)
        {
            var loads = new List<InputLoad>();
            // Loads of the two fibre-reinforced-polymer types are excluded before grouping.
            var inloads = section.LoadingInSection.Loads.Where(l => l.LoadType != LoadType.FiberReinforcedPolymer
                && l.LoadType != LoadType.FiberReinforcedPolymer_coefficient);

            if (section.LoadingInSection.UseFundamental == true)
            {
                loads.AddRange(inloads.Where(l => l.CombiType == CombinationType.Fundamental));
            }
            if (section.LoadingInSection.UseAccidental == true)
            {
                loads.AddRange(inloads.Where(l => l.CombiType == CombinationType.Accidental));
            }
            if (section.LoadingInSection.UseCharacteristic == true)
            {
                loads.AddRange(inloads.Where(l => l.CombiType == CombinationType.Characteristic));
            }
            // Frequent loads also need AddFrequentCombi, which returns true in this class.
            if (section.LoadingInSection.UseFrequent == true && AddFrequentCombi())
            {
                loads.AddRange(inloads.Where(l => l.CombiType == CombinationType.Frequent));
            }
            if (section.LoadingInSection.UseQuasiPermanent == true)
            {
                loads.AddRange(inloads.Where(l => l.CombiType == CombinationType.QuasiPermanent));
            }
            // The id joins the section resource text, the section description and its id, so
            // distinct sections need distinct description and id pairs to get distinct chapter
            // ids.
            HtmlProtocolChapter loadsChapter = new HtmlProtocolChapter()
            {
                ChapterId = string.Format("Loads{0}{1}{2}", Resources.Section, section.Description, section.Id),
                ChapterLevel = level
            };
            loadsChapter.AddChapterDestription(Resources.LoadEffects, 1);
            var protBuilder = new HtmlInputLoadBasicTable(loads, null);
            var table = protBuilder.Table();
            // The chapter is added even when no table is built, carrying only its description.
            if (table != null)
            {
                loadsChapter.AddTable(table, null, true, false, false, -1);
            }
            oneExtremeChapter.AddProtocolChapter(loadsChapter);
        }

        /// <summary>
        /// Adds a reduced-loads chapter only when redistribution and reduction are available for
        /// the section, the member has SIA data with reduction data, and the reduced load list is
        /// not empty.
        /// </summary>
        private void AddLoadsWithReductionHtmlChapter(ISingleCheckSection extreme, HtmlProtocolChapter oneExtremeChapter, int level)
        {
            if (InputParameters.ViewModelOperations.IsRedistAndReductAvailable(extreme))
            {
                var concreteMemberData = extreme.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>() as IConcreteMemberDataSIA;
                if (concreteMemberData != null)
                {
                    if (concreteMemberData.ReductionData != null)
                    {
                        var load = new InputLoadWithReductionVM(extreme, concreteMemberData, InputParameters.Project.ProjectData);
                        var loads = load.Loads;
                        if (loads != null && loads.Any())
                        {
                            // The "WithRed" prefix keeps this chapter id apart from the "Loads"
                            // chapter id of the same section.
                            HtmlProtocolChapter loadsChapter = new HtmlProtocolChapter()
                            {
                                ChapterId = string.Format("WithRed{0}{1}{2}", Resources.Section, extreme.Description, extreme.Id),
                                ChapterLevel = level
                            };
                            loadsChapter.AddChapterDestription(Resources.LoadEffects, 1);
                            var protBuilder = new HtmlInputLoadWithReductionTable(load, null);
                            var table = protBuilder.Table();
                            if (table != null)
                            {
                                loadsChapter.AddTable(table, null, true, false, false, -1);
                            }
                            oneExtremeChapter.AddProtocolChapter(loadsChapter);
                        }
                    }
                }
            }
        }

    }

}
