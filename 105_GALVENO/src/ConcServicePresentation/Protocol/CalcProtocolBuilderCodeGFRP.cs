/*
 * Builds calculation protocol chapters for GFRP-reinforced concrete members by overriding the
 * general code builder so that only GFRP results appear: the ULS capacity diagram, the ULS
 * response and the M-N-kappa diagram. Losses, initial state, per-section checks and prestressing
 * materials are switched off by empty or null-returning overrides. FillOneExtremeChapter drives
 * the per-section output: section info and loads first, then the overall check, then the detailed
 * result chapters. Each result chapter is gated both by the section's document settings and by the
 * calculations enabled in the member's GFRP calculation setup. GetSectionCheckSetting and
 * AddSectionResultExplanation map result type names onto those same settings, and the material
 * chapters filter the project's materials by interface into culture-formatted tables.
 */
namespace GALVENO.ConcServicePresentation.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Documents;

    using GALVENO.Analysis;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Concrete.SingleCheckProject.Protocol;
    using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
    using CI.ProjectData;
    using GALVENO.Results.Checks;
    using GALVENO.Services.Concrete.ReinfSectPresenter;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.Concrete.ServicePoint.Calculations;
    using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.Services.MemberData.Concrete.GFRP;
    using GALVENO.Services.Protocol.ForceEquilibriumCheck;
    using GALVENO.Services.Setup;
    using GALVENO.Services.Setup.Concrete.GFRP;
    using GALVENO.StructModel.Structure;
    using GALVENO.UI.Common;
    using GALVENO.UI.Concrete.ReinforcedSection.Presenters;
    using GALVENO.UI.Concrete.ReinforcedSection.Presenters.Protocol;
    using GALVENO.UI.Concrete.ServicePoint;
    using GALVENO.UI.Concrete.ServicePoint.AddData;
    using GALVENO.UI.Concrete.ServicePoint.Presenters;
    using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
    using GALVENO.UI.Concrete.ServicePoint.Presenters.Results;
    using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
    using GALVENO.UI.Services.CodeValuesPresenter;
    using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;
    using GALVENO.UI.Services.Protocol;
    using GALVENO.UI.Services.Protocol.Concrete;

    using PrideZa.Translation;

    internal class CalcProtocolBuilderCodeGFRP : CalcProtocolBuilderCode
    {
        /// <summary>
        /// Runs after the base constructor, so the GFRP dispatcher replaces whatever dispatcher the
        /// base may have assigned and is used for all later presentation lookups.
        /// </summary>
        internal CalcProtocolBuilderCodeGFRP(CalcProtocolBuilder.InputParam inputParameters, string outputDir)
            : base(inputParameters, outputDir)
        {
            this.presentationDispatcher = new PresentationDispatcherGFRP();
        }

        /// <summary>
        /// Intentionally empty, so no losses chapter is written for GFRP sections.
        /// </summary>
        internal override void AddLossesResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level)
        {
        }

        /// <summary>
        /// Intentionally empty, so no initial-state chapter is written for GFRP sections.
        /// </summary>
        internal override void AddInitialsStateResultHtmlChapter(StagedSection section, HtmlProtocolChapter oneSectionChapter, int level)
        {
        }

        internal override void AddMemberDataHtmlTables(ICheckMember member, HtmlProtocolChapter memberDataChapter)
        {
            // The member's concrete data attribute is cast with 'as', so data that is not GFRP
            // yields null and the table is bound to a null data context.
            var reinforcedConcreteMemberDataGFRP = ((CI.DataModel.IMemberAttributes)member).GetAttribute<IConcreteMemberData>() as GALVENO.Services.MemberData.Concrete.GFRP.IConcreteMemberDataGFRP;
            HtmlTableConcreteMemberDataGFRP htmlTableConcreteMemberDataGFRP = new HtmlTableConcreteMemberDataGFRP { DataContext = reinforcedConcreteMemberDataGFRP };
            memberDataChapter.AddProtocolChapter(htmlTableConcreteMemberDataGFRP);
        }

        /// <summary>
        /// Builds the HTML code-setup chapter from the project's GFRP setup. It is filtered to the
        /// member types and check types derived from the input parameters.
        /// </summary>
        internal override HtmlProtocolChapter AddConcreteSetupHtmlChapter(int level)
        {
            MemberType memberTypeFilter = this.GetConcreteSetupMemberTypeFilter(this.InputParameters);
            CheckTypes checkType = base.GetConcreteSetupCheckTypeFilter(this.InputParameters);

            var concreteSetup = this.InputParameters.Project.ConcreteSetup as ConcSetupGFRP;
            ConcSetupGFRP lastVersionConcSetupGFRP = null;
            // When only user parameters are requested, a newly constructed setup is passed to the
            // view model as the reference setup; otherwise the reference stays null.
            if (this.InputParameters.DocumentSetting.OnlyUserParametersEx)
            {
                lastVersionConcSetupGFRP = new ConcSetupGFRP();
            }

            var htmlCodeValuesGFRPViewModel = new HtmlCodeValuesGFRPViewModel(concreteSetup, lastVersionConcSetupGFRP, memberTypeFilter, checkType);
            var htmlChapterName = "ExConcreteSetup";
            var htmlChapter = new Presenters.ConcreteSetupHtmlChapter()
            { ChapterId = htmlChapterName, ChapterLevel = level, DataContext = htmlCodeValuesGFRPViewModel };
            return htmlChapter;
        }

        internal override void AddConcreteSetupChapter(FlowDocument document)
        {
            // The modeler is created with ULS as its only functionality before the code values
            // view model is built from the GFRP setup.
            var codeValuesVM = ConcreteCodeValuesGFRPPresenter.CreateViewModel(
                (ConcSetupGFRP)this.InputParameters.Project.ConcreteSetup, new ConcreteCodeValuesGFRPPresenter(), new RcsModeler() { Functionality = new List<RcsFuncion> { RcsFuncion.ULS } });
            var codeValuesDocument = new CodeValuesDocument { DataContext = codeValuesVM };
            document.Blocks.Add(codeValuesDocument);
        }

        internal override HtmlProtocolChapter AddResultExplanations(HtmlProtocolChapter sectionChecksChapter, int level)
        {
            // The explanations chapter sits at the given level, and each result explanation below
            // it is placed at level + 1.
            var explanationsChapter = new HtmlProtocolChapter { ChapterId = string.Format("Explanations"), ChapterLevel = level };

            var explanationsTemplate = new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") };
            explanationsChapter.AddChapterDestription(UI.Concrete.ServicePoint.Properties.Resources.ResultExplanation);
            // One explanation subchapter is added per GFRP result type, in the order capacity,
            // response, M-N-kappa. The section checks chapter is handed over so that each
            // explanation can be related to the checks written there.
            this.AddExplanationChapter(typeof(ResULSDiagramCapacityGFRP), sectionChecksChapter, explanationsChapter, Resources.DictionaryConcreteResultsString_ChapterNameCapacityEC2Explanations, level + 1);
            this.AddExplanationChapter(typeof(ResULSCheckResponseGFRP), sectionChecksChapter, explanationsChapter, Resources.DictionaryConcreteResultsString_ChapterNameResponseEC2Explanations, level + 1);
            this.AddExplanationChapter(typeof(ResMNKappaDiagramGFRP), sectionChecksChapter, explanationsChapter, Resources.DictionaryConcreteResultsString_ChapterNameMNKappaDiagramExplanations, level + 1);
            return explanationsChapter;
        }

        /// <summary>
        /// GFRP protocols never include the frequent combination.
        /// </summary>
        internal override bool AddFrequentCombi()
        {
            return false;
        }

        /// <summary>
        /// GFRP protocols never include the fatigue combination.
        /// </summary>
        internal override bool AddFatigueCombi()
        {
            return false;
        }

        /// <summary>
        /// Intentionally empty; for GFRP the per-section results are written through
        /// FillOneExtremeChapter instead.
        /// </summary>
        internal override void AddOneSectionChecks(ISingleCheckSection section, ISingleCheckSection extreme, HtmlProtocolChapter oneSectionChapter, int level)
        {
        }

        internal override void FillOneExtremeChapter(ISingleCheckSection section, HtmlProtocolChapter oneExtremeChapter, int level, bool addSectionInfo, TypePresentResult typePresentResult)
        {
            // Nothing is written without input parameters or without section document settings,
            // because every later step reads these settings.
            if (this.InputParameters == null || section.ReportSetting.SectionDocumentSettings == null)
            {
                return;
            }

            // An unprinted section is skipped only when all sections are being documented. If
            // All_Section is false, the section is processed even when Print is false.
            if (!section.ReportSetting.Print && this.InputParameters.All_Section)
            {
                return;
            }

            if (addSectionInfo)
            {
                var settingSectionInfo = this.GetResultChapterSetting(section).GetSetting(typeof(SectionInfoVM).FullName);
                this.AddHtmlSectionInfoChapterToExtremChapter(section, oneExtremeChapter, settingSectionInfo);
            }

            // Results are fetched before the load chapters are added but are only checked for null
            // afterwards, so loads are still documented for a section without results.
            var results = this.InputParameters.Project.ProjectResults.GetResultsInSection(section);

            // LoadEffects
            if (section.ReportSetting.SectionDocumentSettings.LoadsEx && this.DetailedDoc())
            {
                // The load table needs a StandardSectionExtreme, while combination descriptions
                // are added for any section through an 'as' cast to ISectionExtremeBase.
                if (section is StandardSectionExtreme)
                {
                    this.AddLoadsHtmlChapter(section as StandardSectionExtreme, oneExtremeChapter, level + 1);
                }

                this.AddCombiDescriptionsHtml(section as ISectionExtremeBase, oneExtremeChapter, level + 1);
            }

            if (results == null)
            {
                return;
            }

            // OverallCheck
            this.AddCheckOveraToExtremChapter(section, oneExtremeChapter, results, typeof(GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck), level + 1);

            if (!this.DetailedDoc())
            {
                return;
            }

            // The member data is treated as GFRP from here on; its calculation setup records which
            // analyses were enabled and is combined with the document flags below.
            var member = ((CI.DataModel.IMemberAttributes)section.CheckMember).GetAttribute<IConcreteMemberData>();
            var reinCon2 = member as IConcreteMemberDataGFRP;

            var sse = section.ReportSetting.SectionDocumentSettings;
            var ccc = reinCon2.CalculationSetup;

            // Capacity
            if (typePresentResult == TypePresentResult.Overall)
            {
                this.AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, results, typeof(ResULSDiagramCapacityGFRP), TypePresentResult.Overall, level + 1, sse.ResultDiagramCapacityEx && ccc.ULSdiagram);
            }

            // Response
            this.AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, results, typeof(ResULSCheckResponseGFRP), TypePresentResult.Overall, level + 1, sse.ResULSCheckResponseEC2_1_1Ex && ccc.ULSresponse);

            this.AddHtmlCheckChapterToExtremChapter(section, oneExtremeChapter, results, typeof(ResMNKappaDiagramGFRP), TypePresentResult.Overall, level + 1, sse.ResAdvancedCheckMNKappaECENEx && ccc.MNKappaDiagram);
        }

        internal override HtmlProtocolChapter GetCodeDataChapter(CalcProtocolBuilder.InputParam inputParameters)
        {
            // The code data table is bound to a view model built from the project's concrete data,
            // project data, container storage and modeler; the last argument is passed as null.
            return new UI.Concrete.ServicePoint.Presenters.HtmlTableCodeGFRPData { DataContext = new ProjectDataViewModel(inputParameters.Project.ProjectDataConcrete, inputParameters.Project.ProjectData, inputParameters.Project.ContainerStorage, inputParameters.Project.RcsModeler, null) };
        }

        internal override IList<string> GetCheckChapterAllPictures(SectionModelPictureBlock pictureSetting, IResultCheckBase result, ISingleCheckSection section, ISectionCheckReportSetting sectionCheckSetting, string outputDir, TypePresentResult typePresentResult = TypePresentResult.Overall)
        {
            // For the capacity result, four scene presenter types can produce several pictures,
            // which are collected by GetCheckPictureNames.
            if (result is ResULSDiagramCapacityGFRP)
            {
                switch (pictureSetting.PresenterType)
                {
                    case ReinfSectScene2DPresenters.CapacityInteractionDiagram:
                    case ReinfSectScene2DPresenters.NmaxNminDiagram:
                    case ReinfSectScene2DPresenters.Scheme:
                    case ReinfSectScene2DPresenters.ElasticStressesConcrete:
                        return this.GetCheckPictureNames(pictureSetting, result, section, sectionCheckSetting, ActualResultCombi.Fundamental, string.Empty, outputDir, typePresentResult);
                }
            }

            // Every other result or presenter type yields at most one picture. Pictures are always
            // taken for the fundamental combination with an empty suffix.
            string imageFile = this.GetCheckPictureName(pictureSetting, result, this.InputParameters.PresentationSetup, section, sectionCheckSetting, ActualResultCombi.Fundamental, string.Empty, outputDir, typePresentResult);
            if (!string.IsNullOrEmpty(imageFile))
            {
                return new List<string> { imageFile };
            }

            // Null rather than an empty list signals that no picture file was produced.
            return null;
        }

        internal override IMatDiagramConcreteParam GetMatDiagramConcreteParam(ISingleCheckSection section, IReinforcedSectModelFactory modelFactory, IResultCheckBase result, IResultInSectionCaseProvider resultProvider)
        {
            // A material diagram parameter is created only for extreme sections whose member
            // carries concrete data; any other section returns null.
            if (section != null && section is ISectionExtremeBase)
            {
                var extremeSection = section as ISectionExtremeBase;
                var member = ((CI.DataModel.IMemberAttributes)extremeSection.CheckMember).GetAttribute<IConcreteMemberData>();
                if (member != null)
                {
                    // The section's time-axis index and time select the material state. The
                    // remaining optional inputs are null or zero, and all anchorage zone data is
                    // requested.
                    return new MatDiagramConcreteParam(member, extremeSection.DesignMemberTimeAxisIndex, extremeSection.Time, extremeSection.Section as ISectionBase, null, null, 0, 0, TypeOfAnchorageZoneData.AllAnchorageZonesData);
                }
            }

            return null;
        }

        internal override ISectionCheckReportSetting GetSectionCheckSetting(string p, ISectionDocumentSetting sectionDocSetting)
        {
            // Without section document settings there is no settings block to return.
            if (sectionDocSetting == null)
            {
                return null;
            }

            // p is matched against fully qualified result type names. The stage and non-stage
            // response results share ResULSCheckResponseSet, while overall, primary-force and
            // slab-force results, and any unknown name, get null.
            switch (p)
            {
                case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResULSDiagramCapacityGFRP":
                    return sectionDocSetting.ResultDiagramCapacitySet;

                case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResULSStageCheckResponseGFRP":
                case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResULSCheckResponseGFRP":
                    return sectionDocSetting.ResULSCheckResponseSet;
                case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResMNKappaDiagramGFRP":
                    return sectionDocSetting.ResMNKappaSet;

                case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResColumnsGFRPOverall":
                case "CI.Services.Concrete.ServicePoint.Results.ResOverallCheck":
                case "CI.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                case "CI.Services.Concrete.ServicePoint.Results.ResSlabDimForces":
                    return null;

                default:
                    return null;
            }
        }

        internal override bool AddSectionResultExplanation(ISingleCheckSection section, string p)
        {
            // An explanation is considered only when the document settings accept an explanation
            // table for the settings block mapped from p. That block may be null for the
            // overall-type names.
            if (!section.ReportSetting.SectionDocumentSettings.AddExplanationTable(this.GetSectionCheckSetting(p, section.ReportSetting.SectionDocumentSettings)))
            {
                return false;
            }

            var member = ((CI.DataModel.IMemberAttributes)section.CheckMember).GetAttribute<IConcreteMemberData>();
            var reinCon2 = member as IConcreteMemberDataGFRP;

            // Only sections that are not two-way slabs are handled; a two-way slab section throws
            // NotSupportedException.
            if (!section.ReinfSection.TwoWaySlabSection())
            {
                switch (p)
                {
                    // Each GFRP result needs both its document flag and its calculation flag.
                    // Example: ResultDiagramCapacityEx true with ULSdiagram false gives false.
                    case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResMNKappaDiagramGFRP":
                        if (section.ReportSetting.SectionDocumentSettings.ResAdvancedCheckMNKappaECENEx)
                        {
                            return reinCon2.CalculationSetup.MNKappaDiagram;
                        }

                        // A cleared document flag breaks out of the switch and falls through to
                        // the final false.
                        break;
                    case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResULSDiagramCapacityGFRP":
                        if (section.ReportSetting.SectionDocumentSettings.ResultDiagramCapacityEx)
                        {
                            return reinCon2.CalculationSetup.ULSdiagram;
                        }

                        break;
                    case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResULSCheckResponseGFRP":
                        if (section.ReportSetting.SectionDocumentSettings.ResULSCheckResponseEC2_1_1Ex)
                        {
                            return reinCon2.CalculationSetup.ULSresponse;
                        }
                        break;
                    case "CI.Services.Concrete.ServicePoint.Results.GFRP.ResColumnsGFRPOverall":
                        // The overall columns result follows the loads flag only, independent of
                        // the calculation setup.
                        return section.ReportSetting.SectionDocumentSettings.LoadsEx;
                    case "CI.Services.Concrete.ServicePoint.Results.ResPrimaryForces":
                        return false;

                    default:
                        return false;
                }

                return false;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        internal override HtmlProtocolChapter GetConcreteMatChapter(IList<GALVENO.StructModel.Libraries.Material.IMaterial> materials)
        {
            // Null is returned when the list is null or contains no concrete material, so no empty
            // concrete chapter is produced.
            if (materials == null || materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatConcrete).Count() < 1)
            {
                return null;
            }

            // The UI culture is read once, so the rows and the column definitions are formatted
            // with the same culture.
            System.Globalization.CultureInfo currentCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            var matConcreteSources = new List<UI.StructModel.Libraries.Material.Html.MaterialGFRPConcreteTableVM>();
            // One table row is produced per concrete material, in the order the materials appear
            // in the list.
            foreach (GALVENO.StructModel.Libraries.Material.IMatConcrete matCon in materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatConcrete))
            {
                matConcreteSources.Add(new UI.StructModel.Libraries.Material.Html.MaterialGFRPConcreteTableVM(matCon, currentCultureInfo));
            }

            var conChapter = new HtmlProtocolChapter();
            // The table is titled with the localized Concrete resource string, and the chapter
            // carries no id or level of its own.
            conChapter.AddTable(new UI.Common.HtmlProtocol.SimpleTable(matConcreteSources, UI.StructModel.Libraries.Material.Html.MaterialGFRPTableColDef.GetMaterialConcreteGFRPColDef(currentCultureInfo)), UI.Concrete.ServicePoint.Properties.Resources.Concrete, false);
            return conChapter;
        }

        internal override HtmlProtocolChapter GetReinforcementMatChapter(IList<GALVENO.StructModel.Libraries.Material.IMaterial> materials)
        {
            // Null is returned when the list is null or contains no reinforcement material.
            if (materials == null || materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatReinforcement).Count() < 1)
            {
                return null;
            }

            System.Globalization.CultureInfo currentCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            var matReinSources = new List<UI.StructModel.Libraries.Material.Html.MaterialGFRPReinfTableVM>();
            // One row is produced per reinforcement material, formatted with the captured culture.
            foreach (GALVENO.StructModel.Libraries.Material.IMatReinforcement matRein in materials.Where(m => m is GALVENO.StructModel.Libraries.Material.IMatReinforcement))
            {
                matReinSources.Add(new UI.StructModel.Libraries.Material.Html.MaterialGFRPReinfTableVM(matRein, currentCultureInfo));
            }

            var conChapter = new HtmlProtocolChapter();
            // The reinforcement table reuses the ReinforcementSteel title resource.
            conChapter.AddTable(new UI.Common.HtmlProtocol.SimpleTable(matReinSources, UI.StructModel.Libraries.Material.Html.MaterialGFRPTableColDef.GetMaterialReinfGFRPColDef(currentCultureInfo)), UI.Concrete.ServicePoint.Properties.Resources.ReinforcementSteel, false);
            return conChapter;
        }

        internal override HtmlProtocolChapter GetPrestressReinforcementMatChapter(IList<GALVENO.StructModel.Libraries.Material.IMaterial> materials)
        {
            // GFRP protocols never produce a prestressing material chapter.
            return null;
        }

        internal override ReinfSectModelType GetModelTypeFromProperty(IResultCheckBase result, string typeName)
        {
            // M-N-kappa results are always drawn on the design model; every other result defers to
            // the shared lookup by type name.
            if (result is ResMNKappaDiagramGFRP)
            {
                return ReinfSectModelType.DesignModel;
            }

            return ProtocolBuilderTools.GetModelTypeFromProperty(result, typeName);
        }

        internal override CheckTypes CreateCheckTypeFilter(IResultInSectionProvider resultInSection)
        {
            // The flags start at NoCheck and are OR-ed per result found. Example: with both
            // results present the filter is Capacity | Response; with neither it stays NoCheck.
            // The M-N-kappa result never contributes.
            CheckTypes checkTypes = CheckTypes.NoCheck;
            if (resultInSection.GetResult(typeof(ResULSDiagramCapacityGFRP)) != null)
            {
                checkTypes |= CheckTypes.Capacity;
            }

            if (resultInSection.GetResult(typeof(ResULSCheckResponseGFRP)) != null)
            {
                checkTypes |= CheckTypes.Response;
            }

            return checkTypes;
        }

        internal override void AddLoadsHtmlChapter(StandardSectionExtreme section, HtmlProtocolChapter oneExtremeChapter, int level)
        {
            List<InputLoad> loads4Summary = new List<InputLoad>();
            // Bearing-ice and bearing-water loads are always excluded from the summary.
            var list = section.LoadingInSection.Loads.Where(l => l.LoadType != LoadType.BearingIce && l.LoadType != LoadType.BearingWater);
            // Fundamental loads come first, then quasi-permanent ones, each only when that
            // combination is enabled for the section. With neither enabled the table source is
            // empty.
            if (section.LoadingInSection.UseFundamental)
            {
                loads4Summary.AddRange(list.Where(l => l.CombiType == CombinationType.Fundamental));
            }

            if (section.LoadingInSection.UseQuasiPermanent)
            {
                loads4Summary.AddRange(list.Where(l => l.CombiType == CombinationType.QuasiPermanent));
            }

            // The chapter id joins the localized Section word with the section's description and
            // id, which keeps chapters of different sections apart.
            HtmlProtocolChapter loadsChapter = new HtmlProtocolChapter { ChapterId = $"Loads{UI.Concrete.ServicePoint.Properties.Resources.Section}{section.Description}{section.Id}", ChapterLevel = level };
            loadsChapter.AddChapterDestription(UI.Concrete.ServicePoint.Properties.Resources.LoadEffects);
            var loadsTable = new Presenters.HtmlInputLoadBasicTable(loads4Summary, null);
            var table = loadsTable.Table();
            // A table is added only when one could be built, but the loads chapter is attached
            // either way, so at least its description always appears.
            if (table != null)
            {
                loadsChapter.AddTable(table);
            }

            oneExtremeChapter.AddProtocolChapter(loadsChapter);
        }

        private NationalAnnexCode GetAnnex()
        {
            if (this.InputParameters != null)
            {
                if (this.InputParameters.Project != null)
                {
                    if (this.InputParameters.Project.ProjectData != null)
                    {
                        if (this.InputParameters.Project.ProjectData.CodeDependentData is IProjectDataEc prEC)
                        {
                            return prEC.AnnexCode;
                        }
                    }
                }
            }

            return NationalAnnexCode.None;
        }
    }
}
