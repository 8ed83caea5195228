/*
 * Builds the Eurocode 2 variant of the calculation protocol. It overrides hooks of
 * CalcProtocolBuilderCode and turns project inputs, member data, material lists and per-section
 * check results into HTML protocol chapters, tables and picture paths. Most visibility decisions
 * combine two switches: a flag in the section's document settings and a flag in the member's Ec2
 * calculation setup, so a check appears only when it is both requested for the document and
 * enabled for calculation. Check result types are keyed by their full type-name strings, which
 * GetSectionCheckSetting and AddSectionResultExplanation map to report settings and to explanation
 * visibility. Project-level options (fatigue, annex) are read through small helpers that fall back
 * to false or the default annex when any link of the project chain is null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.Ec2;
using GALVENO.UI.Services.CodeValuesPresenter;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Protocol;
using GALVENO.UI.Services.Protocol.Concrete;
using GALVENO.UI.StructModel.Libraries.Material.Html;
using Unity;
using CodeValuesPresenter = GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using CalculationControl = GALVENO.Concrete.Calculations.CalculationControl;
using Translation = PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Protocol
{

    /// <summary>
    /// Description of CalcProtocolBuilderCode for english language
    /// </summary>
    class CalcProtocolBuilderCodeEN : CalcProtocolBuilderCode
    {
        /// <summary>
        /// Passes the input parameters and output directory to the base builder. It then sets the
        /// inherited presentationDispatcher field to the Ec2 dispatcher, so base-class code that
        /// uses the dispatcher gets the Ec2 variant for every call after construction.
        /// </summary>
        internal CalcProtocolBuilderCodeEN(CalcProtocolBuilder.InputParam inputParameters, string outputDir)
            :base(inputParameters, outputDir)
        {
            presentationDispatcher = new PresentationDispatcherEc2();
        }

        /// <summary>
        /// Appends the member data tables for one check member in three steps. First a general
        /// member table, then either one column table per column data entry or a single beam table,
        /// and finally one construction-stage table per time axis used by staged sections of this
        /// member. The concrete member data is cast to the Ec2 interface and dereferenced without a
        /// null check, so the member must carry Ec2 concrete data.
        /// </summary>
        internal override void AddMemberDataHtmlTables(ICheckMember member, HtmlProtocolChapter memberDataChapter)
        {
            var concreteMemberDataEc2 = member.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
            // True when at least one section selected for the protocol belongs to this member and
            // is staged. It both suppresses the beam table and switches on the time-axis tables
            // further down.
            bool tapSectionExist = InputParameters.SelectedSection.Any(c => c.CheckMember == member && c is IStagedSection);

            // The general table receives the annex, the EN 1992-2 and EN 1992-3 flags from the Ec2
            // project data, both fatigue flags and the bridge type. It is then bound to the member
            // data through DataContext and appended before any column, beam or stage table.
            HtmlTableConcreteMemberDataEc2 Table = new HtmlTableConcreteMemberDataEc2
            {
                Annex = GetAnnex(),
                Code1992_2 = (InputParameters.Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2,
                Code1992_3 = (InputParameters.Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_3,
                FatigueCheck = FatigueCheck(),
                FatigueAnnexNN = FatigueAnnexNN(),
                TypeOfBridgeEc2 = concreteMemberDataEc2.TypeOfBridge,
            };
            Table.DataContext = concreteMemberDataEc2;
            memberDataChapter.AddProtocolChapter(Table);

            if (concreteMemberDataEc2.MemberType ==  MemberType.ColumnMember) 
            {
                // Iterates by index over every column data entry. Entries that do not cast to the
                // Ec2 column interface produce no table, and the loop simply continues.
                int columnCount = concreteMemberDataEc2.ColumnDataList.Count;
                for (int i = 0; i < columnCount; i++)
                {
                    var columnData = concreteMemberDataEc2.GetColumnData(i) as IColumnDataEc2;
                    if (columnData != null)
                    {
                        // SpanIndex is the loop index only when there are several column entries,
                        // otherwise -1. With three entries the tables get 0, 1 and 2; with a
                        // single entry the table gets -1.
                        HtmlTableColumnDataEc2 tableColumn = new HtmlTableColumnDataEc2
                        {
                            SpanIndex = concreteMemberDataEc2.ColumnDataList.Count > 1 ? i : -1,
                            Code1992_2 = (InputParameters.Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2,
                            Annex = (InputParameters.Project.ProjectOperations.GetConcreteSetup() as IConcSetupECEN).AnnexCode
                        };
                        // Each column table is bound to its own column data and appended in index
                        // order, so the document order follows ColumnDataList.
                        tableColumn.DataContext = columnData;
                        memberDataChapter.AddProtocolChapter(tableColumn);
                    }
                }
            }
            else
            {
                // The beam table is also left out whenever this member has staged sections; in
                // that case only the time-axis tables below describe the member.
                if (concreteMemberDataEc2.MemberType != MemberType.TwoWaySlab && !tapSectionExist) // do not show "Longitudinal spacing" for slab
                { 
                    HtmlTableBeamDataEc2 TableBeam = new GALVENO.UI.Concrete.ServicePoint.AddData.HtmlTableBeamDataEc2();
                    TableBeam.DataContext = concreteMemberDataEc2;
                    memberDataChapter.AddProtocolChapter(TableBeam);
                }
            }
			
            if (tapSectionExist)
            {
                int timeCount = concreteMemberDataEc2.TimeAxisList.Count;

                // Collects the distinct time-axis indices referenced by this member's staged
                // sections. Only those indices produce a table, so time axes of the member that no
                // selected section uses are left out. Example: staged sections on axes 0, 0 and 2
                // give the list [0, 2].
                List<int> usedTimeAxises = InputParameters.SelectedSection
                    .Where(c => c.CheckMember == member && c is IStagedSection)
                    .Select(c => c.DesignMemberTimeAxisIndex).Distinct().ToList();

                // Walks all time axes in index order and tests membership in the used list, so
                // tables appear in ascending axis order whatever order the sections were selected
                // in.
                for (int i = 0; i < timeCount; i++)
                {
                    if(usedTimeAxises.Contains(i))
                    {
                        var ta = concreteMemberDataEc2.GetTimeAxis(i);
                        if (ta != null)
                        {
                            // A table is added only when the axis exists and the presenter returns
                            // a table; otherwise that axis is skipped without writing a title.
                            var table = new GALVENO.ConcServicePresentation.Presenters.HtmlTimeAxisTable(ta).Table();
                            if (table != null)
                            {
                                // Builds the table title. With more than one used axis it is the
                                // segment label, the one-based axis number, a protocol line break
                                // and the construction-stages label; for axis index 1 that reads
                                // "TimeAxisSegment : 2", a line break, then "ConstructionStages".
                                // With a single used axis the title stays null until the stages
                                // label is appended, and concatenating onto null yields just that
                                // label.
                                string TableTitle = null;
                                if (usedTimeAxises.Count > 1)
                                {
                                    TableTitle = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TimeAxisSegment + " : " + (i + 1).ToString();
                                }
                                if (!String.IsNullOrEmpty(TableTitle))
                                {
                                    TableTitle += ProtocolHelpersCs.NewLine;
                                }
                                TableTitle += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ConstructionStages;
                                memberDataChapter.AddTable(table, TableTitle);
                            }
                        }
                    }                   
                }
            }
        }

        /// <summary>
        /// Creates the HTML chapter listing Ec2 code values. The code-type flags start as Ec2 when
        /// EN 1992-2 is selected and Ec2Catalog otherwise, and Ec3 is OR-ed in when EN 1992-3 is
        /// selected; with both options set the value is Ec2 | Ec3. Member-type and check-type
        /// filters from the base builder narrow which values the view model shows.
        /// </summary>
        internal override HtmlProtocolChapter AddConcreteSetupHtmlChapter(int level)
        {
            CodeTypeEc2 codeTypeEc2 = (InputParameters.Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2 ? CodeTypeEc2.Ec2 : CodeTypeEc2.Ec2Catalog;

            if ((InputParameters.Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_3)
                codeTypeEc2 |= CodeTypeEc2.Ec3;

            MemberType memberType = GetConcreteSetupMemberTypeFilter(InputParameters);
            CheckTypes checkType = GetConcreteSetupCheckTypeFilter(InputParameters);

            ConcSetupEc2 concSetup = InputParameters.Project.ConcreteSetup as ConcSetupEc2;

            // Only when the document asks for user parameters only is a second, freshly
            // constructed ConcSetupEc2 carrying the project's annex code passed to the view model;
            // otherwise that argument stays null. The project setup itself is cast without a null
            // check, so the project's concrete setup must be a ConcSetupEc2.
            ConcSetupEc2 concSetupVers = null;
            if (InputParameters.DocumentSetting.OnlyUserParametersEx)
            {
                concSetupVers = new ConcSetupEc2();
                concSetupVers.SetNationalAnnexCode(concSetup.AnnexCode);
            }

            HtmlCodeValuesEc2ViewModel vm = new HtmlCodeValuesEc2ViewModel(concSetup, concSetupVers, memberType, checkType, (int)codeTypeEc2);

            // The chapter id is the fixed string "ExConcreteSetup" on every call, and the chapter
            // level is the caller's level.
            string chapterId = "ExConcreteSetup";
            return new ConcreteSetupHtmlChapter { ChapterId = chapterId, ChapterLevel = level, DataContext = vm };
        }

        /// <summary>
        /// Adds the code-values table to a WPF FlowDocument instead of an HTML chapter. Here the
        /// code type is Ec2Catalog when EN 1992-2 is selected and Ec2 otherwise, and no Ec3 flag is
        /// added. The view model is built with a new modeler whose functionality list holds only
        /// RC.
        /// </summary>
        internal override void AddConcreteSetupChapter(FlowDocument document)
        {
            CodeTypeEc2 codeTypeEc2 = (InputParameters.Project.ProjectDataConcrete as IProjectDataConcreteEc2).CodeEN1992_2 ? CodeTypeEc2.Ec2Catalog : CodeTypeEc2.Ec2;

            CodeValuesViewModel viewModal = ConcreteCodeValuesPresenter.CreateViewModel(InputParameters.Project.ConcreteSetup as ConcSetupEc2, new ConcreteCodeValuesPresenter(), (int)codeTypeEc2, new GALVENO.Concrete.SingleCheckProject.RcsModeler()
            {
                Functionality = new System.Collections.Generic.List<GALVENO.Concrete.SingleCheckProject.RcsFuncion>() { GALVENO.Concrete.SingleCheckProject.RcsFuncion.RC }
            });
            CodeValuesDocument doc = new CodeValuesDocument();
            doc.DataContext = viewModal;
            document.Blocks.Add(doc);
        }

        /// <summary>
        /// Builds the explanations chapter: a description line followed by one subchapter per
        /// result type, each one level deeper than this chapter. AddExplanationChapter also
        /// receives the section checks chapter, and the order of the calls below is the order the
        /// subchapters are requested in.
        /// </summary>
        internal override HtmlProtocolChapter AddResultExplanations(HtmlProtocolChapter sectionChecksChapter, int level)
        {
            HtmlProtocolChapter explanationChatper = new HtmlProtocolChapter { ChapterId = string.Format("Explanations"), ChapterLevel = level };
         
            ResourceDictionary dictionary = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            };

            explanationChatper.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultExplanation, 1);

            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameSlabForcesExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResColumnsEc2Overall), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameColumnExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacityEC2Explanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameShearExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameTorsionExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameInteractionExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameFatigueEC2Explanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameStressLimitationEC2Explanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameCrackWidthEC2Explanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameDeflectionExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameBrittleFailureExplanation, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameDetailingExplanations, level + 1);

            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameResponseEC2Explanations, level + 1);

            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameStiffnessExplanations, level + 1);
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResMNKappaDiagramEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameMNKappaDiagramExplanations, level + 1);
            // The action-stages result type is explained under the long-term losses chapter name.
            // This matches GetSectionCheckSetting, which maps both this type and the long-term
            // losses type to the same losses setting.
            AddExplanationChapter(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResActionStagesInSectionEC2), sectionChecksChapter, explanationChatper, Translation.Resources.DictionaryConcreteResultsString_ChapterNameLongTermLossesExplanations, level + 1);
            return explanationChatper;
        }

        /// <summary>
        /// Frequent combinations are never added for this code.
        /// </summary>
        internal override bool AddFrequentCombi()
        {
            return false;
        }

        /// <summary>
        /// Fatigue combinations are added exactly when the project-level fatigue check is on.
        /// </summary>
        internal override bool AddFatigueCombi()
        {
            return FatigueCheck();
        }

        /// <summary>
        /// Fills the chapter of one extreme section in a fixed order. It adds optional section
        /// info, then loads and combination descriptions when loads are requested and the document
        /// is detailed, then the overall check, then every enabled check result. The order of the
        /// calls below is the order of the chapters in the document, so moving a call moves its
        /// chapter.
        /// </summary>
        internal override void FillOneExtremeChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, int level, bool addSectionInfo, GALVENO.Concrete.SingleCheckProject.Protocol.TypePresentResult typePresentResult)
        {
            // Nothing is written without input parameters or section document settings.
            // section.ReportSetting itself is dereferenced here, so it must not be null.
            if (InputParameters == null || section.ReportSetting.SectionDocumentSettings == null)
                return;

            // When the protocol covers all sections, any section whose report setting has printing
            // switched off is skipped entirely.
            if (!section.ReportSetting.Print && InputParameters.All_Section)
                return;

            if (addSectionInfo)
            {
                // The section-info chapter setting is looked up by the full view-model type name
                // given as a string, so a renamed type would no longer match this key.
                IChapterPresentSetting decisiveCombiChapterSetting = GetResultChapterSetting(section).GetSetting("GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.SectionInfoVM");
                AddHtmlSectionInfoChapterToExtremChapter(section, oneExtremeChapter, decisiveCombiChapterSetting);
            }
            // Results for the section are fetched once and reused by every chapter below; a null
            // provider still lets the section-info and load chapters be written.
            IResultInSectionProvider resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
            
            // Load chapters depend on the section class. Standard beam extremes get loads, loads
            // with reduction and the column overall result; staged extremes get loads and loads
            // with reduction; standard slab extremes get loads and slab design forces.
            // Result-based subchapters need results, and combination descriptions are added
            // whichever of these branches ran.
            if (section.ReportSetting.SectionDocumentSettings.LoadsEx && DetailedDoc())
            {
                if (section is StandardSectionExtreme)
                {
                    AddLoadsHtmlChapter(section as StandardSectionExtreme, oneExtremeChapter, level + 1);
                    AddLoadsWithReductionHtmlChapter(section, oneExtremeChapter, level + 1);
                    if (resultInSection != null)
                        AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResColumnsEc2Overall), TypePresentResult.Output, level + 1);
                }
                else if (section is StagedSectionExtreme)
                { 
                    AddLoadsHtmlChapter(section as StagedSectionExtreme, oneExtremeChapter, level + 1);
                    AddLoadsWithReductionHtmlChapter(section, oneExtremeChapter, level + 1);
                }
                else if (section is StandardSlabExtreme)
                {
                    AddLoadsHtmlChapter(section as StandardSlabExtreme, oneExtremeChapter, level + 1);
                    if(resultInSection != null)
                        AddHtmlCheckChapterToExtremChapter(section as StandardSlabExtreme, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces), TypePresentResult.Output, level + 1);
                }
                AddCombiDescriptionsHtml(section as ISectionExtremeBase, oneExtremeChapter, level + 1);
            }

            // Without results only the section info and load chapters above are written.
            if (resultInSection == null)
                return;

            // The overall check is added before the detailed-document gate, so brief protocols
            // still contain it; every chapter after the gate requires a detailed document.
            AddCheckOveraToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck), level + 1);
            if (!DetailedDoc())
                return;

            // The member data is cast to Ec2 without a null check. Its calculation setup supplies
            // the second half of each visibility flag passed below.
            var concreteMemberDataEc2 = section.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
            ISectionDocumentSetting sectionDocSetting = section.ReportSetting.SectionDocumentSettings;
            ICalculationSetupEc2 calculationSetup = concreteMemberDataEc2.CalculationSetup;
            // The capacity diagram appears only for output presentation. For it and for every
            // following check, the last argument is the document flag AND the calculation flag,
            // e.g. shear is shown only when ResULSCheckShearECENEx and ULSShear are both true.
            if (typePresentResult == TypePresentResult.Output)
            {
                AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResultDiagramCapacityEx && calculationSetup.ULSdiagram);
            }

            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckShearECENEx && calculationSetup.ULSShear);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckTorsionECENEx && calculationSetup.ULSTorsion);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckInteractionECENEx && calculationSetup.ULSInteraction);
            
            // Fatigue chapters additionally need the project-level fatigue check; without it the
            // fatigue call is not made at all.
            if (FatigueCheck())
            {
                AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckFatigue && calculationSetup.Fatigue);
            }

            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSCheckLateralShearECEN), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckLateralShearECENEx && calculationSetup.ULSLateralShear);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSStressLimitationECENEx && calculationSetup.SLSstressLimitation);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSCheckCrackWidthEC2_1_1Ex && calculationSetup.SLScrack);            
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSDeflectionECENEx && calculationSetup.SLSdeflections);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSBrittleFailureECENEx && calculationSetup.SLSBrittleFailure);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckDetailingECENEx && calculationSetup.Detailing);
            
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckResponseEC2_1_1Ex && calculationSetup.ULSresponse);

            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSStiffnessECENEx && calculationSetup.SLSstiffnesses);
            
            // M-N-kappa results go through AddMNKappaChapter, which draws one picture set per
            // direction instead of a single picture.
            AddMNKappaChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResMNKappaDiagramEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResAdvancedCheckMNKappaECENEx && calculationSetup.MNKappaDiagram);
            AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFireResistanceEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResCheckFireResistance && calculationSetup.FireResistance);

            // Two-way slabs additionally get the 2D variants of the checks, driven by the
            // slab-specific calculation flags. Fire resistance is added a second time through the
            // ordinary helper, using its slab flag.
            if (concreteMemberDataEc2.MemberType == MemberType.TwoWaySlab)
            {
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResultDiagramCapacityEx && calculationSetup.ULSdiagramTwoWaySlab);
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckShearECENEx && calculationSetup.ULSShearTwoWaySlab);
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckInteractionECENEx && calculationSetup.ULSInteractionTwoWaySlab);
                
                if (FatigueCheck())
                {
                    AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckFatigue && calculationSetup.FatigueTwoWaySlab);
                }

                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSStressLimitationECENEx && calculationSetup.SLSstressLimitationTwoWaySlab);
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResSLSCheckCrackWidthEC2_1_1Ex && calculationSetup.SLScrackTwoWaySlab);
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckDetailingECENEx && calculationSetup.DetailingTwoWaySlab);
                AddHtmlCheck2DChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResULSCheckResponseEC2_1_1Ex && calculationSetup.ULSresponseTwoWaySlab);
                AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, resultInSection, typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFireResistanceEC2), TypePresentResult.Output, level + 1, sectionDocSetting.ResCheckFireResistance && calculationSetup.FireResistanceTwoWaySlab);
            }
        }
        

        /// <summary>
        /// Builds the project code-data table bound to a ProjectDataViewModel made from the
        /// project's concrete data, project data, storage container and RCS modeler; no setup UI
        /// service is passed.
        /// </summary>
        internal override HtmlProtocolChapter GetCodeDataChapter(CalcProtocolBuilder.InputParam inputParameters)
        {
            return new GALVENO.UI.Concrete.ServicePoint.Presenters.HtmlTableCodeENData 
            { 
                DataContext = new GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.ProjectDataViewModel (consData: inputParameters.Project.ProjectDataConcrete,
                                                                                                                    prjData: inputParameters.Project.ProjectData,
                                                                                                                    storage: inputParameters.Project.ContainerStorage,
                                                                                                                    rcsModeler: inputParameters.Project.RcsModeler,
                                                                                                                    setupUiService: null)
            };
        }

        /// <summary>
        /// Adds the ULS capacity results of one section case to the section chapter when the
        /// capacity diagram is both requested and enabled. The chapter is attached through the
        /// extreme section, uses section presentation, and stays at the given level rather than
        /// level + 1.
        /// </summary>
        internal override void AddOneSectionChecks(ISingleCheckSection section, ISingleCheckSection extreme, HtmlProtocolChapter oneSectionChapter, int level)
        {
            var sectionChecks = SingleCheckViewModelOperationsEc2.GetULSSectionsCapacityResults(InputParameters.Project.ProjectResults.GetResultsInSectionCase(section));
            var concreteMemberDataEc2 = section.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
            ISectionDocumentSetting sectionDocSetting = section.ReportSetting.SectionDocumentSettings;
            ICalculationSetupEc2 calculationSetup = concreteMemberDataEc2.CalculationSetup;
            if (sectionDocSetting.ResultDiagramCapacityEx && calculationSetup.ULSdiagram)
            {
                AddHtmlCheckChapterToExtremChapter(extreme, oneSectionChapter, sectionChecks, TypePresentResult.Section, level, true);
            }
        }

        /// <summary>
        /// Builds material-diagram parameters for an extreme section whose member has concrete
        /// data, and returns null for anything else. Staged sections get an initial state and loads
        /// computed for the section's time; other sections get null for both. Both branches pass 0,
        /// 0 and Unknown for the trailing arguments.
        /// </summary>
        internal override IMatDiagramConcreteParam GetMatDiagramConcreteParam(ISingleCheckSection section, IReinforcedSectModelFactory modelFactory, IResultCheckBase result, IResultInSectionCaseProvider resultProvider)
        {
            if (section != null && section is ISectionExtremeBase)
            {
                ISectionExtremeBase sectionExtreme = section as ISectionExtremeBase;
                var concMemberData = ((ICheckMember)sectionExtreme.CheckMember).GetAttribute<IConcreteMemberData>();
                if (concMemberData != null)
                {
                    if (section is IStagedSection)
                    {
                        // The combination type defaults to load case and is taken from the result
                        // only when the result is a single-combination result.
                        CombinationType combiType = CombinationType.LoadCas;

                        IResOneCombiBase resOneCombiBase = result as IResOneCombiBase;
                        if (resOneCombiBase != null)
                        {
                            combiType = resOneCombiBase.CombiType;
                        }
                        // Loads come from the shared factory. The cast to ILoadsInSection may give
                        // null, and that value is passed on unchanged to the initial state and the
                        // parameters.
                        object loadsObject = CalculationControl.LoadsInSectionFactory.GetLoadsObject(sectionExtreme);
                        ILoadsInSection loadInSection = loadsObject as ILoadsInSection;
                        CalculationInputParam calculationInputParam = new CalculationInputParam(
                            sectionExtreme.GetRealReinfSection(InputParameters.Project.ConcreteSetup),
                            loadsObject,
                            concMemberData,
                            section.DesignMemberSpanIndex,
                            section.DesignMemberTimeAxisIndex,
                            sectionExtreme.Time);
                        // The initial state is computed from the real reinforced section under the
                        // project concrete setup, at the section's time, with the chosen
                        // combination type and the given result provider.
                        var initialState = InitialCalculations.GetInitialStateCheckTime(sectionExtreme.GetRealReinfSection(InputParameters.Project.ConcreteSetup), 
                                                                                        loadInSection,
                                                                                        combiType,
                                                                                        sectionExtreme.Time, 
                                                                                        resultProvider, 
                                                                                        sectionExtreme);

                        var matDim = new MatDiagramConcreteParam(
                            concMemberData, 
                            section.DesignMemberTimeAxisIndex,
                            sectionExtreme.Time,
                            sectionExtreme.Section as GALVENO.Services.Concrete.ServicePoint.ISectionBase,
                            initialState, loadInSection, 0, 0,
                            TypeOfAnchorageZoneData.Unknown);

                       return matDim;
                    }
                    return new MatDiagramConcreteParam(
                        concMemberData, 
                        section.DesignMemberTimeAxisIndex,
                        sectionExtreme.Time,
                        sectionExtreme.Section as GALVENO.Services.Concrete.ServicePoint.ISectionBase,
                        null, null, 0, 0, 
                        TypeOfAnchorageZoneData.Unknown);
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a check result's full type name to the matching per-check report setting of the
        /// section document settings. Three pairs of names share a setting: the two response types,
        /// the two brittle-failure types and the two losses types. The listed input-type results,
        /// every unknown name and a null settings object all return null.
        /// </summary>
        internal override ISectionCheckReportSetting GetSectionCheckSetting(string checkType, ISectionDocumentSetting sectionDocSetting)
        {
            if (sectionDocSetting == null)
                return null;

            switch (checkType)
            {
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2":
                    return sectionDocSetting.ResultDiagramCapacitySet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSStageCheckResponseEC2":
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2":
                    return sectionDocSetting.ResULSCheckResponseSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2":
                    return sectionDocSetting.ResULSCheckShearSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSCheckLateralShearECEN":
                    return sectionDocSetting.ResULSCheckLateralShearSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2":
                    return sectionDocSetting.ResULSCheckTorsionSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2":
                    return sectionDocSetting.ResULSCheckInteractionSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2":
                    return sectionDocSetting.ResULSCheckFatigueSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2":
                    return sectionDocSetting.ResSLSStressLimitationSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2":
                    return sectionDocSetting.ResSLSCheckCrackWidthSet;
                               
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2":
                    return sectionDocSetting.ResSLSStiffnessSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2":
                    return sectionDocSetting.ResSLSDeflectionSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2":
                    return sectionDocSetting.ResDetailingSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFireResistanceEC2":
                    return sectionDocSetting.ResFireResistanceSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEc2_2":
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2":
                    return sectionDocSetting.ResSLSBrittleFailureSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResActionStagesInSectionEC2":
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResLongthermLossesEC2":
                    return sectionDocSetting.ResLossesSet;
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResMNKappaDiagramEC2":
                    return sectionDocSetting.ResMNKappaSet;

                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResStrutAngleEC2":
                case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResColumnsEc2Overall":
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResStateOfCrossSection":
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck":
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrestressEffects":
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                case "GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces":
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Decides whether an explanation is written for one check type in one section.
        /// AddExplanationTable decides first, given the setting from GetSectionCheckSetting, which
        /// may be null. After that, beam sections and two-way slab sections use separate rule
        /// tables, each combining the check's document flag with its calculation flag.
        /// </summary>
        internal override bool AddSectionResultExplanation(ISingleCheckSection section, string checkType)
        {
            if (!section.ReportSetting.SectionDocumentSettings.AddExplanationTable(GetSectionCheckSetting(checkType, section.ReportSetting.SectionDocumentSettings)))
                return false;

            var concreteMemberDataEc2 = section.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
            
            // For sections that are not two-way slabs the ordinary calculation flags apply. Losses
            // explanations additionally need a staged section, the column overall result needs
            // only the loads option, and fatigue also needs the project fatigue check.
            if (!section.ReinfSection.TwoWaySlabSection())
            {
                switch (checkType)
                {
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResultDiagramCapacityEx && concreteMemberDataEc2.CalculationSetup.ULSdiagram;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckResponseEC2_1_1Ex && concreteMemberDataEc2.CalculationSetup.ULSresponse;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckShearECENEx && concreteMemberDataEc2.CalculationSetup.ULSShear;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckTorsionECENEx && concreteMemberDataEc2.CalculationSetup.ULSTorsion;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckInteractionECENEx && concreteMemberDataEc2.CalculationSetup.ULSInteraction;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckFatigue && concreteMemberDataEc2.CalculationSetup.Fatigue && FatigueCheck();

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSCheckLateralShearECEN":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckLateralShearECENEx && concreteMemberDataEc2.CalculationSetup.ULSLateralShear;
                    
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSCheckCrackWidthEC2_1_1Ex && concreteMemberDataEc2.CalculationSetup.SLScrack;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSStressLimitationECENEx && concreteMemberDataEc2.CalculationSetup.SLSstressLimitation;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSStiffnessECENEx && concreteMemberDataEc2.CalculationSetup.SLSstiffnesses;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSDeflectionECENEx && concreteMemberDataEc2.CalculationSetup.SLSdeflections;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSBrittleFailureECENEx && concreteMemberDataEc2.CalculationSetup.SLSBrittleFailure;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckDetailingECENEx && concreteMemberDataEc2.CalculationSetup.Detailing;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResActionStagesInSectionEC2":
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResLongthermLossesEC2":
                        return section.ReportSetting.SectionDocumentSettings.LossesEx && section is IStagedSection;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResColumnsEc2Overall":
                        return section.ReportSetting.SectionDocumentSettings.LoadsEx;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResStrutAngleEC2":
                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResStateOfCrossSection":
                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                        return false;
                    default:
                        return false;
                }
            }
            else
            {
                // Two-way slab sections use the slab-specific calculation flags. Torsion is never
                // explained there, and slab design forces follow the loads option. In both tables
                // any check type not named returns false.
                switch (checkType)
                {
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResultDiagramCapacityEx && concreteMemberDataEc2.CalculationSetup.ULSdiagramTwoWaySlab;
                           
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckResponseEC2_1_1Ex && concreteMemberDataEc2.CalculationSetup.ULSresponseTwoWaySlab;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckShearECENEx && concreteMemberDataEc2.CalculationSetup.ULSShearTwoWaySlab;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckInteractionECENEx && concreteMemberDataEc2.CalculationSetup.ULSInteractionTwoWaySlab;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSStressLimitationECENEx && concreteMemberDataEc2.CalculationSetup.SLSstressLimitationTwoWaySlab;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResSLSCheckCrackWidthEC2_1_1Ex && concreteMemberDataEc2.CalculationSetup.SLScrackTwoWaySlab;
                    
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckDetailingECENEx && concreteMemberDataEc2.CalculationSetup.DetailingTwoWaySlab;

                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces":
                        return section.ReportSetting.SectionDocumentSettings.LoadsEx;
                   
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2":
                        return false;
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2":
                        return section.ReportSetting.SectionDocumentSettings.ResULSCheckFatigue && concreteMemberDataEc2.CalculationSetup.FatigueTwoWaySlab && FatigueCheck();

                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResStateOfCrossSection":
                    case "GALVENO.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                    case "GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResStrutAngleEC2":
                        return false;
                    default:
                        return false;
                }
            }
            
        }

        /// <summary>
        /// Returns the picture file paths for one picture block of one check result, or null when
        /// nothing was produced. Response/interaction, stiffness, stress limitation, crack width,
        /// fatigue and M-N-kappa results are special-cased. Branches that return early skip the
        /// generic single picture at the end.
        /// </summary>
        internal override IList<string> GetCheckChapterAllPictures(SectionModelPictureBlock pictureSetting, IResultCheckBase result, ISingleCheckSection section, ISectionCheckReportSetting sectionCheckSetting, string outputDir, TypePresentResult typePresentResult = TypePresentResult.Output)
        {
            string additionalInfo = String.Empty;

            // Precedence groups this as response OR (interaction AND its extreme combination has a
            // response). Only the four listed presenter types take the multi-picture path; other
            // presenters fall through to the generic picture below.
            if (result is IResULSResponseEC2 || result is IResULSInteractionEC2 && (result as IResULSInteractionEC2).InteractionExtremeCombi.response != null)
            {
                if (pictureSetting.PresenterType == ReinfSectScene2DPresenters.HistoryFirst || pictureSetting.PresenterType == ReinfSectScene2DPresenters.MN_Diagram_Bar1 || pictureSetting.PresenterType == ReinfSectScene2DPresenters.HistoryLast || pictureSetting.PresenterType == ReinfSectScene2DPresenters.Strain_Diag)
                {
                    return GetCheckPictureNames(pictureSetting, result, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                }
            }
            else if (result is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2)
            {
                // A staged stiffness result is drawn from its stage part. Otherwise two pictures
                // are drawn, short-term then long-term, by setting ShowStiffnessLong on the shared
                // presentation setup before each call. The original value is restored afterwards,
                // so later pictures see the setting as before. Empty paths are dropped, and null
                // is returned when both are empty.
                if ((result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2).StageStiffness != null)
                {
                    result = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2).StageStiffness;
                    return GetCheckPictureNames(pictureSetting, result, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                }
                else
                {
                    var showLong = InputParameters.PresentationSetup.ShowStiffnessLong;
                    InputParameters.PresentationSetup.ShowStiffnessLong = false;
                    var concreteStiffnesData = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2).ShortStiffness;
                    string picPath = GetCheckPictureName(pictureSetting, concreteStiffnesData, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                    InputParameters.PresentationSetup.ShowStiffnessLong = true;
                    concreteStiffnesData = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2).LongStiffness;
                    string picPathLong = GetCheckPictureName(pictureSetting, concreteStiffnesData, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                    InputParameters.PresentationSetup.ShowStiffnessLong = showLong;
                    List<string> resultList = new List<string>();
                    if (!string.IsNullOrEmpty(picPath))
                    {
                        resultList.Add(picPath);
                    }
                    if (!string.IsNullOrEmpty(picPathLong))
                    {
                        resultList.Add(picPathLong);
                    }
                    if (resultList.Count > 0)
                        return resultList;
                    return null;
                }
            }
            else if (result is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2)
            {
                // Same short-term then long-term pattern as stiffness, using the stress-limitation
                // parts. The same ShowStiffnessLong flag selects the long-term picture.
                if ((result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2).StageStressLimitation != null)
                {
                    result = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2).StageStressLimitation;
                    return GetCheckPictureNames(pictureSetting, result, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                }
                else
                {
                    var showLong = InputParameters.PresentationSetup.ShowStiffnessLong;
                    InputParameters.PresentationSetup.ShowStiffnessLong = false;
                    var concreteStiffnesData = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2).ShortStressLimitation;
                    string picPath = GetCheckPictureName(pictureSetting, concreteStiffnesData, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                    InputParameters.PresentationSetup.ShowStiffnessLong = true;
                    concreteStiffnesData = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2).LongStressLimitation;
                    string picPathLong = GetCheckPictureName(pictureSetting, concreteStiffnesData, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                    InputParameters.PresentationSetup.ShowStiffnessLong = showLong;
                    List<string> resultList = new List<string>();
                    if (!string.IsNullOrEmpty(picPath))
                    {
                        resultList.Add(picPath);
                    }
                    if (!string.IsNullOrEmpty(picPathLong))
                    {
                        resultList.Add(picPathLong);
                    }
                    if (resultList.Count > 0)
                        return resultList;
                    return null;
                }
            }
            else if (result is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResSLSCrackWidthEC2)
            {
                // Crack width follows the same pattern, matched by its interface rather than by
                // the concrete class.
                if ((result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResSLSCrackWidthEC2).StageCrackWidth != null)
                {
                    result = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResSLSCrackWidthEC2).StageCrackWidth;
                    return GetCheckPictureNames(pictureSetting, result, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                }
                else
                {
                    var showLong = InputParameters.PresentationSetup.ShowStiffnessLong;
                    InputParameters.PresentationSetup.ShowStiffnessLong = false;
                    var concreteStiffnesData = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResSLSCrackWidthEC2).ShortCrackWidth;
                    string picPath = GetCheckPictureName(pictureSetting, concreteStiffnesData, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                    InputParameters.PresentationSetup.ShowStiffnessLong = true;
                    concreteStiffnesData = (result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResSLSCrackWidthEC2).LongCrackWidth;
                    string picPathLong = GetCheckPictureName(pictureSetting, concreteStiffnesData, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, string.Empty, outputDir, typePresentResult);
                    InputParameters.PresentationSetup.ShowStiffnessLong = showLong;
                    List<string> resultList = new List<string>();
                    if (!string.IsNullOrEmpty(picPath))
                    {
                        resultList.Add(picPath);
                    }
                    if (!string.IsNullOrEmpty(picPathLong))
                    {
                        resultList.Add(picPathLong);
                    }
                    if (resultList.Count > 0)
                        return resultList;
                    return null;
                }
            }
            else if (result is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResFatigueEC2)
            {
                // Fatigue pictures use the first max/min fatigue combination that is a response
                // combination, labelled as base fatigue. When there is none, the first such cyclic
                // combination is used with the cyclic label. With neither, control falls through
                // to the generic picture of the whole result.
                IResOneCombiBase cBase = ((IResListChecks)(result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResFatigueEC2)).CombiResults.Find(r => r.CombiType == CombinationType.FatigueMaxMin
                && r is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResULSResponseOneCombiEC2) as IResOneCombiBase;
                if (cBase != null)
                {
                    return GetCheckPictureNames(pictureSetting, cBase, section, sectionCheckSetting, ActualResultCombi.BaseFatigue, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.BaseFatigueCombi, outputDir, typePresentResult);
                }
                else
                {
                    IResOneCombiBase cyclicFatigueCombi = ((IResListChecks)(result as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResFatigueEC2)).CombiResults.Find(r => r.CombiType == CombinationType.FatigueCyclic
                        && r is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResULSResponseOneCombiEC2) as IResOneCombiBase;
                    if (cyclicFatigueCombi != null)
                    {
                        return GetCheckPictureNames(pictureSetting, cyclicFatigueCombi, section, sectionCheckSetting, ActualResultCombi.Cyclic, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.FatigueCyclicCombi, outputDir, typePresentResult);
                    }
                }
            }
            else if (result is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.IResMNKappaDiagramEC2)
            {
                // For M-N-kappa results only a label is chosen here: the Z or Y direction text
                // from the first combination. The picture itself is drawn below, with that label
                // as additional info.
                MNKappaDiagramOneCombiEC2 resOneCombiBase = InputParameters.ViewModelOperations.GetResOneCombiBaseForScene(result, section, ActualResultCombi.First, typePresentResult) as MNKappaDiagramOneCombiEC2;
                if (resOneCombiBase != null)
                {
                    if (resOneCombiBase.Direction == CalculatedDirection.Z)
                    {
                        additionalInfo = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.DirectionZ;
                    }
                    else if (resOneCombiBase.Direction == CalculatedDirection.Y)
                    {
                        additionalInfo = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.DirectionY;
                    }
                }
            }

            // The generic picture is drawn only when a UI is available; with WithOutUI set, this
            // path returns null.
            string picName = string.Empty;
            if (!InputParameters.WithOutUI)
            {
                picName = GetCheckPictureName(pictureSetting, result, InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.First, additionalInfo, outputDir, typePresentResult);
            }

            if (!string.IsNullOrEmpty(picName))
            {
                return new List<string>() { picName };
            }
            return null;

        }

        /// <summary>
        /// Adds the long-term losses chapter for a staged section when losses are requested and the
        /// document is detailed. The first losses result is wrapped in a new action-stages
        /// container so the shared chapter helper can render it. When no such result exists the
        /// property stays null and the container is passed anyway.
        /// </summary>
        internal override void AddLossesResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level)
        {
            if (section.ReportSetting.SectionDocumentSettings.LossesEx && DetailedDoc())
            {
                IResultInSectionProvider resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
                if (resultInSection != null)
                {
                    ResActionStagesInSection results = new ResActionStagesInSectionEC2();
                    results.ResLongthermLosses = resultInSection.OfType<IResLongthermLosses>().FirstOrDefault();
                    AddHtmlCheckChapterToExtremChapter(section, oneSectionChapter, results as IResultCheckBase, TypePresentResult.Output, level);
                }
            }
        }

        /// <summary>
        /// Same as the losses chapter but wraps the first initial-state result; both chapters are
        /// controlled by the same LossesEx option.
        /// </summary>
        internal override void AddInitialsStateResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level)
        {
            if (section.ReportSetting.SectionDocumentSettings.LossesEx && DetailedDoc())
            {
                IResultInSectionProvider resultInSection = InputParameters.Project.ProjectResults.GetResultsInSection(section, false);
                if (resultInSection != null)
                {
                    ResActionStagesInSection results = new ResActionStagesInSectionEC2();
                    results.ResInitialStateOfCrossSection = resultInSection.OfType<IResInitialStateOfCrossSection>().FirstOrDefault();
                    AddHtmlCheckChapterToExtremChapter(section, oneSectionChapter, results as IResultCheckBase, TypePresentResult.Output, level);
                }
            }
        }

        /// <summary>
        /// Builds the concrete material table, or returns null when the list is null or holds no
        /// concrete. The high-strength flag from the EN setup is passed to every row; it stays
        /// false when the setup is not an EN setup. Rows and column definitions use the current UI
        /// culture.
        /// </summary>
        internal override HtmlProtocolChapter GetConcreteMatChapter(IList<IMaterial> materials)
        {
            if (materials == null || materials.Count(m => m is IMatConcrete) < 1)
                return null;

            bool? lightAggregates = false;
            var setupEc = InputParameters.Project.ConcreteSetup as IConcSetupECEN;
            if (setupEc != null)
            {
                lightAggregates = setupEc.NA_3_1_2_6_NCI_HighStrengthConcrete();
            }

            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            List<MaterialENConcreteTableVM> VMMaterials = new List<MaterialENConcreteTableVM>();
            foreach (IMaterial mat in materials.Where(m => m is IMatConcrete))
            {
                VMMaterials.Add(new MaterialENConcreteTableVM(mat as IMatConcrete, lightAggregates, cultureInfo));
            }
            
            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddTable(new SimpleTable(VMMaterials, MaterialENTableColDef.GetMaterialConcreteENColDef(cultureInfo)), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Concrete);
            return chapter;
        }

        /// <summary>
        /// Builds the reinforcement steel table from the reinforcement materials only, and returns
        /// null when the list is null or holds none.
        /// </summary>
        internal override HtmlProtocolChapter GetReinforcementMatChapter(IList<IMaterial> materials)
        {
            if (materials == null || !materials.Any(m => m is IMatReinforcement))
                return null;

            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            List<MaterialENReinfTableVM> VMMaterials = new List<MaterialENReinfTableVM>();
            foreach (IMaterial mat in materials.Where(m => m is IMatReinforcement))
            {
                VMMaterials.Add(new MaterialENReinfTableVM(mat as IMatReinforcement, cultureInfo));
            }

            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddTable(new SimpleTable(VMMaterials, MaterialENTableColDef.GetMaterialReinfENColDef(cultureInfo)), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ReinforcementSteel);
            return chapter;
        }

        /// <summary>
        /// Builds the prestressing steel table in the same way, returning null when the list is
        /// null or holds no prestressing steel.
        /// </summary>
        internal override HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<IMaterial> materials)
        {
            if (materials == null || !materials.Any(m => m is IMatPrestressSteel))
                return null;

            CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            List<MaterialENPrestressSteelTableVM> VMMaterials = new List<MaterialENPrestressSteelTableVM>();
            foreach (IMaterial mat in materials.Where(m => m is IMatPrestressSteel))
            {
                VMMaterials.Add(new MaterialENPrestressSteelTableVM(mat as IMatPrestressSteel, cultureInfo));
            }
            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddTable(new SimpleTable(VMMaterials, MaterialENTableColDef.GetMaterialPrestressSteelENColDef(cultureInfo)), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.PrestressingSteel);
            return chapter;
        }

        /// <summary>
        /// Chooses the section model type for a picture. Interaction results with a response
        /// delegate to that response, M-N-kappa results always use Auto, and every other result is
        /// resolved by the shared tool.
        /// </summary>
        internal override ReinfSectModelType GetModelTypeFromProperty(IResultCheckBase result, string typeName)
        {
            if (result is IResULSInteractionEC2 && (result as IResULSInteractionEC2).InteractionExtremeCombi.response != null)
            {
                return ProtocolBuilderTools.GetModelTypeFromProperty((result as IResULSInteractionEC2).InteractionExtremeCombi.response, typeName);
            }
            else if (result is IResMNKappaDiagramEC2)
            {
                return ReinfSectModelType.Auto;
            }
            return ProtocolBuilderTools.GetModelTypeFromProperty(result, typeName);
        }

        /// <summary>
        /// Derives the check-type filter from which results exist in the section, with each present
        /// result type OR-ing in its flag. Example: if only shear and crack width results exist the
        /// value is Shear | CrackWidth; with none it stays NoCheck. The provider is dereferenced,
        /// so it must not be null.
        /// </summary>
        internal override CodeValuesPresenter.CheckTypes CreateCheckTypeFilter(IResultInSectionProvider resultInSection)
        {
            CodeValuesPresenter.CheckTypes checkType = CodeValuesPresenter.CheckTypes.NoCheck;
             
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Capacity;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Shear;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Torsion;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Interaction;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Fatigue;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSCheckLateralShearECEN)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.LateralShear;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.StressLimitation;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.CrackWidth;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Deflection;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.BrittleFailure;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Detailing;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Response;
            if (resultInSection.GetResult(typeof(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2)) != null)
                checkType |= CodeValuesPresenter.CheckTypes.Stiffness;
            return checkType;
        }

        /// <summary>
        /// Adds the M-N-kappa chapter for one section. The document result is obtained once, and
        /// nothing is added unless a Block is registered in the container under its type name, a
        /// chapter setting exists, it holds a check result block, and the built chapter has blocks.
        /// Pictures are added per picture block and per direction, Z before Y, as text entries
        /// holding the paths.
        /// </summary>
        private void AddMNKappaChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, IResultInSectionProvider resultInSection, Type resultType, TypePresentResult typePresentResult, int level, bool addChapter = true)
        {
            if (!addChapter)
                return;
            // Basic result
            IResultCheckBase resultBase = InputParameters.ViewModelOperations.GetMNKappaDiagramResultForDocument(section, resultInSection);

            if (resultBase == null)
                return;

            if (!InputParameters.Container.IsRegistered<Block>(resultBase.GetType().ToString()))
                return;

            IChapterPresentSetting chapterSetting = GetResultChapterSetting(section).GetSetting(resultBase.GetType().ToString());
            var sectionCheckSetting = GetSectionCheckSetting(resultBase.GetType().ToString(), section.ReportSetting.SectionDocumentSettings);
            if (chapterSetting != null)
            {
                CheckResultBlockSetting checkResultBlockSetting = null;
                // Keeps the first CheckResultBlockSetting in the block list; any later ones are
                // ignored.
                foreach (object item in chapterSetting.GetChapterBlocks())
                {
                    if (checkResultBlockSetting == null)
                    {
                        if (item is CheckResultBlockSetting)
                        {
                            checkResultBlockSetting = item as CheckResultBlockSetting;
                        }
                    }
                }

                if (checkResultBlockSetting != null)
                {
                    HtmlProtocolChapter resultChapter = GetResultCheckChapter(section.ReportSetting.SectionDocumentSettings, resultBase, typePresentResult, section);

                    if (resultChapter != null && resultChapter.BlockCount > 0)
                    {
                        // Paths to pictures
                        foreach (object item in chapterSetting.GetChapterBlocks())
                        {
                            // Only exact SectionModelPictureBlock instances, not subclasses, are
                            // considered, and only when the document settings allow that presenter
                            // for this check.
                            if (item.GetType() == typeof(SectionModelPictureBlock) && section.ReportSetting.SectionDocumentSettings.AddPicture((item as SectionModelPictureBlock).PresenterType, sectionCheckSetting))
                            {
                                SectionModelPictureBlock picture = item as SectionModelPictureBlock;
                                // The presenter type selects the diagram calculation: MN_DiagramN
                                // uses the force diagram, MN_DiagramMomentBar the moment diagram,
                                // and every other presenter the basic M-N-kappa diagram.
                                CalculationType calcType = CalculationType.MNkappaDiagram;
                                if (picture.PresenterType == ReinfSectScene2DPresenters.MN_DiagramN)
                                {
                                    calcType = CalculationType.MNkappaForceDiagram;
                                }
                                else if (picture.PresenterType == ReinfSectScene2DPresenters.MN_DiagramMomentBar)
                                {
                                    calcType = CalculationType.MNkappaMomentDiagram;
                                }

                                List<CalculatedDirection> directions = new List<CalculatedDirection>();
                                directions.Add(CalculatedDirection.Z);
                                directions.Add(CalculatedDirection.Y);
                                foreach (var direction in directions)
                                {
                                    // The drawing result of each direction is held in its own
                                    // variable, so resultBase keeps the document result that
                                    // feeds the chapter id below.
                                    IResultCheckBase drawingResult = InputParameters.ViewModelOperations.GetMNKappaDiagramResultForDrawing(section, resultInSection, calcType, direction);

                                    // A picture is drawn only when the drawing result is the Ec2
                                    // class and its first combination carries a diagram; each
                                    // returned path becomes one text entry in the chapter.
                                    if (drawingResult is ResMNKappaDiagramEC2)
                                    {
                                        var resOneCombiBase = (InputParameters.ViewModelOperations.GetResOneCombiBaseForScene(drawingResult, section, ActualResultCombi.First, TypePresentResult.Output) as MNKappaDiagramOneCombiEC2);
                                        if (resOneCombiBase != null)
                                        {
                                            if (resOneCombiBase.MNKappaDiagram != null)
                                            {
                                                var PicturePathList = GetCheckChapterAllPictures(item as SectionModelPictureBlock, drawingResult, section, sectionCheckSetting, OutputDir, typePresentResult);
                                                if (PicturePathList != null)
                                                {
                                                    foreach (var picturePath in PicturePathList)
                                                    {
                                                        resultChapter.AddText(picturePath);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                      
                        // If there is any text or picture in chapter, chapter is added
                        {
                            // The chapter id joins the result type name, the underlying section id
                            // for extremes (the section's own id otherwise) and the section's own
                            // id. Example: underlying id 5 and extreme id 12 give "Ex" plus the
                            // type name plus "5_12".
                            var sectionId = section is ISectionExtremeBase
                                ? (section as ISectionExtremeBase).Section.Id
                                : section.Id;

                            var sectionComponentId = section.Id;
                            var chapterId = $"Ex{resultBase.GetType().ToString()}{sectionId}_{sectionComponentId}";

                            resultChapter.ChapterId = chapterId;
                            resultChapter.ChapterLevel = level;
                            oneExtremeChapter.AddProtocolChapter(resultChapter);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Project-level fatigue flag; false when the input parameters, project, project data or
        /// Eurocode code data are null.
        /// </summary>
        private bool FatigueCheck()
        {
            if (InputParameters != null && InputParameters.Project != null && InputParameters.Project.ProjectData != null)
            {
                IProjectDataEc pdEC = InputParameters.Project.ProjectData.CodeDependentData as IProjectDataEc;
                if (pdEC != null)
                {
                    return pdEC.FatigueCheck;
                }
            }
            return false;
        }
        /// <summary>
        /// Same null fallback chain as FatigueCheck, for the fatigue annex NN flag.
        /// </summary>
        private bool FatigueAnnexNN()
        {
            if (InputParameters != null && InputParameters.Project != null && InputParameters.Project.ProjectData != null)
            {
                IProjectDataEc pdEC = InputParameters.Project.ProjectData.CodeDependentData as IProjectDataEc;
                if (pdEC != null)
                {
                    return pdEC.FatigueAnnexNN;
                }
            }
            return false;
        }

        /// <summary>
        /// Annex code from the Eurocode project data, or the default annex when any link of that
        /// chain is null.
        /// </summary>
        private GALVENO.Services.Setup.NationalAnnexCode GetAnnex()
        {
            if (InputParameters != null && InputParameters.Project != null && InputParameters.Project.ProjectData != null)
            {
                IProjectDataEc pdEC = InputParameters.Project.ProjectData.CodeDependentData as IProjectDataEc;
                if (pdEC != null)
                {
                    return pdEC.AnnexCode;
                }
            }
            return GALVENO.Services.Setup.NationalAnnexCode.Default;
        }

        /// <summary>
        /// Adds the loads-with-reduction chapter only when redistribution and reduction are
        /// available for the extreme, the member carries Ec2 data with reduction data, and the view
        /// model yields at least one load. The chapter id joins "WithRed", the section label, the
        /// description and the id.
        /// </summary>
        private void AddLoadsWithReductionHtmlChapter(ISingleCheckSection extreme, HtmlProtocolChapter oneExtremeChapter, int level)
        {
            if (InputParameters.ViewModelOperations.IsRedistAndReductAvailable(extreme))
            {
                IConcreteMemberDataEc2 stateData = extreme.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataEc2;
                if (stateData != null)
                {
                    if (stateData.ReductionData != null)
                    {
                        InputLoadWithReductionVM inputLoadWithReductionVM = new InputLoadWithReductionVM(extreme, stateData, InputParameters.Project.ProjectData);
                        var inputLoadWithReductionList = inputLoadWithReductionVM.Loads;
                        if (inputLoadWithReductionList != null && inputLoadWithReductionList.Count > 0)
                        {
                            HtmlProtocolChapter chapter = new HtmlProtocolChapter { ChapterId = string.Format("WithRed{0}{1}{2}", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Section, extreme.Description, extreme.Id), ChapterLevel = level };
                            chapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LoadEffects, 1);

                            // A null table still leaves the chapter with its description, and the
                            // chapter is added either way.
                            GALVENO.UI.Common.HtmlProtocol.SimpleTable table = new HtmlInputLoadWithReductionTable(inputLoadWithReductionVM).Table();
                            if (table != null)
                            {
                                chapter.AddTable(table, null, false, false, false, -1);
                            }
                            oneExtremeChapter.AddProtocolChapter(chapter);
                        }
                    }
                }
            }
        }

             
    }
}
