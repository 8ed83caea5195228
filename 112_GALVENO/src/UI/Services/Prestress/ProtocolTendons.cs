/*
 * Builds the detailed tendon chapter of an HTML protocol for the selected prestressed design
 * members. Generate passes one builder per detail level to ProtocolBuilder.GenerateBlockByType,
 * and only the detailed builder produces content; the brief and standard builders return null. The
 * detailed builder first asks TendonChapterEmpty whether any printable member owns a tendon. It
 * then walks the selected members twice: the first pass adds a spacer overview and one chapter per
 * tendon with properties, geometry, equivalent load and losses, and the second adds a linear
 * elastic stress chapter per member. Pictures are drawn into Scene2D objects by
 * TDPresentationDispatcher and attached with AddScene2DChapter, and each member's document
 * settings decide which tables and pictures appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Prestress;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using static GALVENO.UI.Common.ProtocolBuilder;
using GALVENO.UI.Services.Prestress.Presenters.EquivalentLoad;
using GALVENO.UI.Services.Prestress.Presenters.Tendon;
using GALVENO.UI.Services.Prestress.Presenters.TendonDoc;
using GALVENO.UI.Services.Prestress.Properties;
using Prestress.Documents;
using GALVENO.Results;

namespace GALVENO.UI.Services.Prestress
{
    using CalculationSetup = GALVENO.Services.Setup.ICalculationSetup;

    /// <summary>
    /// Declares no fields, so each generation works only from the input parameters passed in and
    /// the inherited Present flag.
    /// </summary>
    class ProtocolTendons : ProtocolItem
    {
        /// <summary>
        /// Nothing to initialise, because the class keeps no state of its own.
        /// </summary>
        public ProtocolTendons()
        {
        }

        /// <summary>
        /// Appends the linear elastic stress tables of one member to the given chapter and returns
        /// that same chapter, so the caller may reassign it. Nothing is added when Results is null
        /// or has no entries. Otherwise the results table, headed by the LinearElasticStress
        /// resource, goes in first and the description table, with an empty title, second; each is
        /// added only when its builder returns a table.
        /// </summary>
        static public HtmlProtocolChapter StressDocument(HtmlProtocolChapter htmlProtocolChapter, LinearElasticMemberStress linearElasticMemberStress)
        {
            if (linearElasticMemberStress.Results != null)
            {
                // The concrete results dictionary is loaded from a pack URI of the presentation
                // assembly and shared by both table builders below.
                ResourceDictionary resources = new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
                };
                // Count() enumerates Results; zero entries means neither table is built and the
                // chapter comes back unchanged.
                if (linearElasticMemberStress.Results.Count() != 0)
                {
                    HtmlProtocol.SimpleTable linearElasticStressTable = new HtmlTableLinearElasticStressResults(resources, linearElasticMemberStress.Results).Table();
                    if (linearElasticStressTable != null)
                    {
                        htmlProtocolChapter.AddTable(linearElasticStressTable, Resources.LinearElasticStress, false, true, false);
                    }
                
                    HtmlProtocol.SimpleTable simpleTable = new HtmlTableLinearElasticStressDescription(resources, linearElasticMemberStress.Results).Table();
                    if (simpleTable != null)
                    {
                        htmlProtocolChapter.AddTable(simpleTable, String.Empty, false, true, false);
                    }
                }
            }

            return htmlProtocolChapter;
        }

        /// <summary>
        /// Each detail level maps to one private builder; GenerateBlockByType chooses which builder
        /// runs from inputParameters, and its result is returned as it stands.
        /// </summary>
        public override HtmlProtocolChapter Generate(IInputParam inputParameters)
        {
            return GALVENO.UI.Common.ProtocolBuilder.GenerateBlockByType(inputParameters, GenerateBrief, GenerateStandard, GenerateDetailed);
        }

        /// <summary>
        /// Returns null, so the brief protocol level contains no tendon chapter.
        /// </summary>
        private HtmlProtocolChapter GenerateBrief(IInputParam inputParameters)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so the standard protocol level contains no tendon chapter either.
        /// </summary>
        private HtmlProtocolChapter GenerateStandard(IInputParam inputParameters)
        {
            return null;
        }

        /// <summary>
        /// Returns null unless the parameters are a ProtocolBuilderTD.InputParam, the item is
        /// Present or an actual design member is documented, and TendonChapterEmpty finds at least
        /// one printable tendon. The level-1 chapter "ExTendons" then collects, in order, each
        /// printed member's spacer overview and tendon chapters, followed by one stress chapter for
        /// each selected prestressed member that has stress output.
        /// </summary>
        private HtmlProtocolChapter GenerateDetailed(IInputParam inputParameters)
        {
            // Any other IInputParam implementation yields null from the as cast and falls through
            // to the final return null.
            ProtocolBuilderTD.InputParam inputParam = inputParameters as ProtocolBuilderTD.InputParam;
            if (inputParam != null)
            {
                // ActualDesignMember overrides Present here and each member's Print flag further
                // down, so a protocol for the actual member always gets past these filters.
                if (Present || inputParam.ActualDesignMember)
                {
                    // TendonChapterEmpty applies the same member filters as the loop below. The
                    // heading is therefore emitted only when at least one tendon row will follow
                    // it.
                    if (!TendonChapterEmpty(inputParameters))
                    {
                        HtmlProtocolChapter tendonChapter = new HtmlProtocolChapter
                        {
                            ChapterLevel = 1,
                            BreakPageBefore = true,
                            ChapterId = "ExTendons"
                        };
                        tendonChapter.AddChapterDestription(Resources.Tendons, 1);
                        // Members are handled in selection order. For each member, the spacer
                        // overview comes first and its tendon chapters follow.
                        foreach (DesignMemberViewModel designMemberVM in inputParam.SelectedDesignMembers)
                        {
                            // Members without a prestressed attribute are skipped here. The stress
                            // loop further down skips them as well.
                            if (designMemberVM != null &&
                                designMemberVM.PrestressedAttribute != null)
                            {
                                // A member is documented when its report setting asks for printing
                                // or when the protocol is for the actual design member.
                                // TendonChapterEmpty uses the same rule.
                                if (designMemberVM.PrestressedAttribute.ReportSetting.Print ||
                                    inputParam.ActualDesignMember)
                                {
                                    // The tendon designer dictionary is loaded once for each
                                    // printed member and shared by every table built for that
                                    // member's tendons.
                                    ResourceDictionary resources = new ResourceDictionary()
                                    {
                                        Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml")
                                    };
                                    // Through AddTable, AddPicture and AddExplanationTable, these
                                    // settings decide which parts of GeometryTendonSet,
                                    // EquivalentLoadSet and LossesSet appear for the member.
                                    IDesignMemberDocumentSetting settings = designMemberVM.PrestressedAttribute.ReportSetting.DocumentSettings;
                                    
                                    // Tuhosti
                                    if (designMemberVM.IsValidForCalculation &&
                                        settings.GeometryTendonEx && settings.AddTable(TendonDesignerTableTypes.Stiffness, settings.GeometryTendonSet))
                                    {
                                        // The spacer overview needs a member that is valid for
                                        // calculation, the geometry section switched on and the
                                        // Stiffness table requested in the geometry set.
                                        // Pretensioned tendon groups are filtered out here, so a
                                        // member whose tendons are all pretensioned groups gets no
                                        // overview.
                                        var tendons = designMemberVM.PrestressedAttribute.Tendons.Where(t => !(t is IPretensionedTendonGroup));
                                        if (tendons != null && tendons.Count() > 0)
                                        {
                                            // The grid chapter receives the whole Tendons
                                            // collection as DataContext, pretensioned groups
                                            // included, together with the Y and Z dimension-line
                                            // grids of the uncoiled view. Explanations are added
                                            // only when they are not collected separately and the
                                            // geometry set asks for them.
                                            TendonGridYZPointsChapter tendonGridYZPoints = new TendonGridYZPointsChapter(designMemberVM.DesignMember, inputParam.Project,
                                                    inputParam.PresentationSettings.UncoiledView.TendonDimLineGridY, inputParam.PresentationSettings.UncoiledView.TendonDimLineGridZ)
                                            { AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.GeometryTendonSet), DataContext = designMemberVM.PrestressedAttribute.Tendons };
                                            tendonChapter.AddProtocolChapter(tendonGridYZPoints);
                                            // The grid chapter's SpacerYTable and SpacerZTable
                                            // flags decide whether any spacer picture is drawn.
                                            // Both flags are also passed to PresentInScene, so
                                            // each picture matches the tables that are present.
                                            if ((tendonGridYZPoints.SpacerYTable || tendonGridYZPoints.SpacerZTable))
                                            {
                                                if (tendonGridYZPoints.TendonsIdInTable != null &&
                                                    settings.AddPicture(TendonDesignerScene2DPresenters.SpacerYZ, settings.GeometryTendonSet))
                                                {
                                                    // One SpacerYZ picture is drawn for each tendon
                                                    // listed in TendonsIdInTable, in the order of the
                                                    // Tendons collection. AddHeaderToScene stacks the
                                                    // tendon name onto each picture.
                                                    foreach (ITendon tendon in designMemberVM.PrestressedAttribute.Tendons.Where(t=> tendonGridYZPoints.TendonsIdInTable.Contains(t)))
                                                    {
                                                        CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
                                                        TDPresentationDispatcher.PresentInScene(scene2D, TendonDesignerScene2DPresenters.SpacerYZ, designMemberVM.DesignMember, tendon, null, inputParam.Project,
                                                            inputParam.PresentationSettings, inputParam.TendonResultSetting, inputParam.TendonsStageResultProvider, inputParam.LoadBalancingSett,
                                                            settings.GeometryTendonSet.PictureWidth, settings.GeometryTendonSet.PictureHeight, tendonGridYZPoints.SpacerYTable, tendonGridYZPoints.SpacerZTable);
                                                        // The caption comes from the geometry set's picture
                                                        // settings, while the tendon name is drawn inside
                                                        // the scene itself.
                                                        string header = settings.GetPictureName(TendonDesignerScene2DPresenters.SpacerYZ, settings.GeometryTendonSet);
                                                        AddScene2DChapter(AddHeaderToScene(scene2D, tendon.Name), tendonChapter, inputParam.OutputDirectory,
                                                                settings.GeometryTendonSet.PictureWidth, settings.GeometryTendonSet.PictureHeight, header, true);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Each tendon of the member gets its own level-2 chapter. The
                                    // index keeps ChapterIds unique when names repeat: a tendon
                                    // named T1 at index 0 and another at index 3 give
                                    // ExTendon_T1_0 and ExTendon_T1_3.
                                    for (int i = 0; i < designMemberVM.PrestressedAttribute.Tendons.Count; i++)
                                    {
                                        ITendon tendon = designMemberVM.PrestressedAttribute.Tendons[i];
                                        HtmlProtocolChapter tendonChapterRow = new HtmlProtocolChapter()
                                        {
                                            ChapterLevel = 2,
                                            ChapterId = "ExTendon_" + tendon.Name + "_" + i.ToString(),
                                            AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.GeometryTendonSet)
                                        };
                                        // The first tendon of each member follows the preceding
                                        // content without a break; every later tendon of that
                                        // member starts on a new page.
                                        if (i > 0)
                                        {
                                            tendonChapterRow.BreakPageBefore = true;
                                        }
                                        tendonChapterRow.AddChapterDestription(Resources.Tendon + ": " + tendon.Name, 1);
                                        // Bonded tendons and pretensioned groups are the only
                                        // kinds handled. Any other ITendon throws
                                        // NotSupportedException and aborts the whole chapter.
                                        if (tendon is IBondedTendon)
                                        {
                                            // The tendon view model is built from the project's
                                            // structural model and modeler. It then fills a detail
                                            // view model through SetDataFromTendon, and Release is
                                            // called on it before the tables are built.
                                            BondedTendonViewModel bondedTendonVM = new BondedTendonViewModel(inputParam.Project.StructuralModel, tendon as IBondedTendon, inputParam.Project.Modeler);
                                            if (bondedTendonVM != null)
                                            {
                                                BondedTendonDetailViewModel bondedTendonDetailViewModel = new BondedTendonDetailViewModel(bondedTendonVM, null, inputParam.Project);
                                                bondedTendonDetailViewModel.SetDataFromTendon(bondedTendonVM.BondedTendon, true);
                                                // The result is looked up with this tendon's
                                                // pretensioned calculation data. The null check
                                                // covers a tendon with no stored result, and only a
                                                // found result receives the concrete setup.
                                                ITendonResult tendonResult = inputParam.TendonResults.GetResult(tendon,
                                                    designMemberVM.PrestressedAttribute.GetPretensionedCalculationData(tendon, inputParam.Project.ConcreteSetup, inputParam.Project.ProjectConcreteCalcData));
                                                if (tendonResult != null)
                                                {
                                                    tendonResult.SetConcreteSetup(inputParam.Project.ConcreteSetup);
                                                }

                                                // zjistim stavy, pokud maji nejake ztraty
                                                ITendonStageResult state0 = null;
                                                ITendonStageResult stateN = null;
                                                // Stage results are queried only when a result
                                                // exists and has short-term losses; otherwise both
                                                // states stay null.
                                                if (tendonResult != null && tendonResult.ListShortTermLosses.Any())
                                                {
                                                    // The first and last entries of the provider's stage
                                                    // list are taken as the initial and final states.
                                                    // With a single stage, both point to the same entry;
                                                    // a null or empty list leaves both null.
                                                    var listStages = inputParam.TendonsStageResultProvider.GetTendonPrestressedStageResult(tendon, tendonResult);
                                                    state0 = listStages != null && listStages.Any() ? listStages.FirstOrDefault() : null;
                                                    stateN = listStages != null && listStages.Any() ? listStages.LastOrDefault() : null;
                                                }
                                                // The concrete setup is converted with as, so a
                                                // setup that does not implement IConcSetup is passed
                                                // as null.
                                                TendonLossesViewModel tendonLossesViewModel = new TendonLossesViewModel(tendonResult, state0, stateN, inputParam.Project.ConcreteSetup as IConcSetup);
                                                
                                                // This view model combines the tendon details with
                                                // the losses view, and both bonded tendon tables
                                                // below read from it.
                                                BondedTendonDetailDocViewModel bondedTendonDetailDocViewModel = new BondedTendonDetailDocViewModel(bondedTendonDetailViewModel, tendonLossesViewModel);
                                                // Release runs after SetDataFromTendon has filled
                                                // the detail view model. The tables below read only
                                                // the detail and document view models.
                                                bondedTendonVM.Release();

                                                // The basic table is returned as a SimpleTable. The
                                                // properties table below comes back as HTML text and
                                                // is added with AddText only when it is not empty.
                                                HtmlProtocol.SimpleTable tablePropertiesTable = new HtmlTableProtocolBondedTendonBasic(bondedTendonDetailDocViewModel, resources).Table();
                                                if (tablePropertiesTable != null)
                                                {
                                                    tendonChapterRow.AddTable(tablePropertiesTable, null, false, true, true);
                                                }
                                                // Vlastnosti
                                                string tableBondedTendon = new HtmlTableProtocolBondedTendon(bondedTendonDetailDocViewModel, resources).Table();
                                                if (!String.IsNullOrEmpty(tableBondedTendon))
                                                {
                                                    tendonChapterRow.AddText(tableBondedTendon, null);
                                                }
                                            }
                                        }
                                        else if (tendon is IPretensionedTendonGroup)
                                        {
                                            // Pretensioned groups get only the basic table; no
                                            // properties text and no losses view model are built
                                            // for them in this branch.
                                            PretensionedTendonGroupViewModel pretensionedTendonGroupVM = new PretensionedTendonGroupViewModel(inputParam.Project.StructuralModel, tendon as IPretensionedTendonGroup, inputParam.Project.Modeler);
                                            PretensionedTendonGroupDetailViewModel pretensionedTendonGroupDetailViewModel = new PretensionedTendonGroupDetailViewModel(pretensionedTendonGroupVM, inputParam.Project);
                                            pretensionedTendonGroupDetailViewModel.SetDataFromTendon(pretensionedTendonGroupVM.TendonGroup, true);
                                            // As with bonded tendons, Release is called only after
                                            // SetDataFromTendon has run on the detail view model.
                                            pretensionedTendonGroupVM.Release();

                                            HtmlProtocol.SimpleTable tablePropertiesTable = new HtmlTableProtocolPretensionedTendonBasic(pretensionedTendonGroupDetailViewModel, resources).Table();
                                            if (tablePropertiesTable != null)
                                            {
                                                tendonChapterRow.AddTable(tablePropertiesTable, null, false, true, true);
                                            }
                                        }
                                        else
                                        {
                                            throw new NotSupportedException("Tendon type");
                                        }
                                        // The geometry, equivalent load and losses sections all
                                        // need a member that is valid for calculation. Otherwise
                                        // the tendon chapter gets only the TendonOnInvalidBeam
                                        // note after its property tables.
                                        if (designMemberVM.IsValidForCalculation)
                                        {
                                            // Prvni a posledni stav
                                            CalculationSetup calcSetup = inputParam.Project.ConcreteSetup;
                                            // The result and stages are fetched again in this
                                            // branch. The same rule applies: losses decide whether
                                            // stage states are read, and tendonResult may be
                                            // null when no result is stored.
                                            ITendonResult tendonResult = inputParam.TendonResults.GetResult(tendon,
                                                designMemberVM.PrestressedAttribute.GetPretensionedCalculationData(tendon, calcSetup, inputParam.Project.ProjectConcreteCalcData));
                                            // When a result is found, it is given the same
                                            // concrete setup that was used to look it up.
                                            if (tendonResult != null)
                                            {
                                                tendonResult.SetConcreteSetup(calcSetup);
                                            }

                                            ITendonStageResult state0 = null;
                                            ITendonStageResult stateN = null;
                                            // state0 and stateN are used only by the losses
                                            // section, where they feed the TendonLossesViewModel;
                                            // the geometry and equivalent load sections do not
                                            // read them.
                                            if (tendonResult != null && tendonResult.ListShortTermLosses.Any())
                                            {
                                                var listStages = inputParam.TendonsStageResultProvider.GetTendonPrestressedStageResult(tendon, tendonResult);
                                                state0 = listStages != null && listStages.Any() ? listStages.FirstOrDefault() : null;
                                                stateN = listStages != null && listStages.Any() ? listStages.LastOrDefault() : null;
                                            }

                                            // The geometry section is a level-3 chapter. It is
                                            // attached to the tendon chapter only after all of its
                                            // pictures and tables have been added.
                                            if (settings.GeometryTendonEx)
                                            {
                                                HtmlProtocolChapter geometryChapterRow = new HtmlProtocolChapter()
                                                {
                                                    ChapterLevel = 3,
                                                    ChapterId = "ExTendonGeometry_" + tendon.Name + "_" + i.ToString()
                                                };
                                                geometryChapterRow.AddChapterDestription(Resources.Geometry, 1);
                                                // graficka prezentace geometrie
                                                if (settings.AddPicture(TendonDesignerScene2DPresenters.TendonSection, settings.GeometryTendonSet))
                                                {
                                                    CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
                                                    // The TendonSection scene gets 350 and 500 in the
                                                    // width and height positions, while the chapter
                                                    // image takes its size from the geometry set's
                                                    // PictureWidth and PictureHeight.
                                                    TDPresentationDispatcher.PresentInScene(scene2D, TendonDesignerScene2DPresenters.TendonSection, designMemberVM.DesignMember, tendon, null, inputParam.Project,
                                                        inputParam.PresentationSettings, inputParam.TendonResultSetting, inputParam.TendonsStageResultProvider, inputParam.LoadBalancingSett, 350, 500, true, true);
                                                    string header = settings.GetPictureName(TendonDesignerScene2DPresenters.TendonSection, settings.GeometryTendonSet);
                                                    AddScene2DChapter(scene2D, geometryChapterRow, inputParam.OutputDirectory,
                                                            settings.GeometryTendonSet.PictureWidth, settings.GeometryTendonSet.PictureHeight, header, true);
                                                }
                                                // The constructor argument tells the geometry
                                                // chapter whether the GeometryPoints table was
                                                // requested. The chapter is attached either way,
                                                // with the tendon as DataContext and collapsing and
                                                // scroll-to-top turned off.
                                                ProtocolTendonGeometryChapter tendonGeometryPoints = new ProtocolTendonGeometryChapter(settings.AddTable(TendonDesignerTableTypes.GeometryPoints, settings.GeometryTendonSet))
                                                {
                                                    ChapterId = "ExTendonGeometry_Tables" + tendon.Name + "_" + i.ToString(),
                                                    AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.GeometryTendonSet),
                                                    DataContext = tendon,
                                                    CanCollapse = false,
                                                    CanScollTop = false
                                                };
                                                if (tendonGeometryPoints != null)
                                                {
                                                    geometryChapterRow.AddProtocolChapter(tendonGeometryPoints);
                                                }
                                                // diskretizace
                                                if (settings.AddTable(TendonDesignerTableTypes.GeometryPointsDiscrete, settings.GeometryTendonSet))
                                                {
                                                    // The heading text comes from the first TableList
                                                    // entry whose PresenterType equals the enum value.
                                                    // Without such an entry, the discrete table is
                                                    // skipped even though AddTable allowed it.
                                                    IProtocolSettingsItemTable elementTable = settings.GeometryTendonSet.TableList.FirstOrDefault(t => t.PresenterType == (int)TendonDesignerTableTypes.GeometryPointsDiscrete);
                                                    if (elementTable != null)
                                                    {
                                                        // The last constructor argument is false here and
                                                        // true for the GeometryPointsNormal table below;
                                                        // both chapters use the X grid distance of the
                                                        // uncoiled view and the tendon as DataContext.
                                                        TendonGridPointsFromXChapter tendonGridPoints = new TendonGridPointsFromXChapter(designMemberVM.DesignMember, inputParam.Project, inputParam.PresentationSettings.UncoiledView.TendonDimGridDistX, false)
                                                        { DataContext = tendon };
                                                        if (tendonGridPoints != null)
                                                        {
                                                            // The table name from the settings is written as a
                                                            // text block directly before the grid chapter it
                                                            // names.
                                                            geometryChapterRow.AddText(elementTable.TableName, null, false, 5);
                                                            geometryChapterRow.AddProtocolChapter(tendonGridPoints);
                                                        }
                                                    }
                                                    // geometrie proti prilne
                                                    if (settings.AddPicture(TendonDesignerScene2DPresenters.GeometryProfileAgainstBond, settings.GeometryTendonSet) &&
                                                        !(tendon is IPretensionedTendonGroup))
                                                    {
                                                        // This picture sits inside the
                                                        // GeometryPointsDiscrete branch. It therefore
                                                        // appears only when that table is also requested,
                                                        // and never for pretensioned groups.
                                                        CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
                                                        TDPresentationDispatcher.PresentInScene(scene2D, TendonDesignerScene2DPresenters.GeometryProfileAgainstBond, designMemberVM.DesignMember, tendon, null, inputParam.Project,
                                                            inputParam.PresentationSettings, inputParam.TendonResultSetting, inputParam.TendonsStageResultProvider, inputParam.LoadBalancingSett, 350, 500, true, true);
                                                        string header = settings.GetPictureName(TendonDesignerScene2DPresenters.GeometryProfileAgainstBond, settings.GeometryTendonSet);
                                                        AddScene2DChapter(scene2D, geometryChapterRow, inputParam.OutputDirectory,
                                                                settings.GeometryTendonSet.PictureWidth, settings.GeometryTendonSet.PictureHeight, header, true);
                                                    }
                                                }
                                                // diskretizace proti prilne
                                                if (settings.AddTable(TendonDesignerTableTypes.GeometryPointsNormal, settings.GeometryTendonSet) &&
                                                    !(tendon is IPretensionedTendonGroup))
                                                {
                                                    // As with the discrete table, this table needs a
                                                    // matching TableList entry for its name and is
                                                    // skipped for pretensioned groups.
                                                    IProtocolSettingsItemTable elementTable = settings.GeometryTendonSet.TableList.FirstOrDefault(t => t.PresenterType == (int)TendonDesignerTableTypes.GeometryPointsNormal);
                                                    if (elementTable != null)
                                                    {
                                                        TendonGridPointsFromXChapter tendonGridPoints = new TendonGridPointsFromXChapter(designMemberVM.DesignMember, inputParam.Project, inputParam.PresentationSettings.UncoiledView.TendonDimGridDistX, true)
                                                        { DataContext = tendon };
                                                        if (tendonGridPoints != null)
                                                        {
                                                            // Besides the usual explanation rules, explanations
                                                            // are suppressed when the member's type is Linear.
                                                            tendonGridPoints.AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.GeometryTendonSet) && designMemberVM.PrestressedAttribute.MemberType != TendonInputParamType.Linear;
                                                            geometryChapterRow.AddText(elementTable.TableName, null, false, 5);
                                                            geometryChapterRow.AddProtocolChapter(tendonGridPoints);
                                                        }
                                                    }
                                                }
                                                tendonChapterRow.AddProtocolChapter(geometryChapterRow);
                                            }
                                            // The equivalent load section also needs a tendon
                                            // result, because its tables are prepared from
                                            // tendonResult.EquivalentLoad.
                                            if (settings.EquivalentLoadEx && tendonResult != null)
                                            {
                                                HtmlProtocolChapter equivalentLoadChapterRow = new HtmlProtocolChapter()
                                                {
                                                    ChapterLevel = 3,
                                                    ChapterId = "ExTendonEquivalentLoad_" + tendon.Name + "_" + i.ToString(),
                                                    AddExplanations = settings.AddExplanationTable(settings.EquivalentLoadSet)
                                                };
                                                equivalentLoadChapterRow.AddChapterDestription(Resources.EquivalentLoad, 1);
                                                // tabulka
                                                List<EquivalentConcentratedLoadSectionDocumentLine> listConcentratedLoadDocumentLines;
                                                List<EquivalentDistributedLoadDocumentLine> listPressureLoadDocumentLines;
                                                // Fills both line lists through out parameters, one
                                                // for concentrated loads and one for distributed
                                                // loads. They are built from the result's equivalent
                                                // load, the design member, the tendon and the load
                                                // balancing settings.
                                                TendonDesignerViewModel.PrepareDocumentForEquivalentLoadsStatic(tendonResult.EquivalentLoad, designMemberVM.DesignMember,
                                                    tendon, inputParam.LoadBalancingSett, out listConcentratedLoadDocumentLines, out listPressureLoadDocumentLines);

                                                ResourceDictionary resourcesEL = new ResourceDictionary()
                                                {
                                                    Source = new Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/EquivalentLoad/DictionaryEquivalentload.xaml")
                                                };
                                                // This inner chapter collects the Forces and
                                                // Stresses tables. Its AddExplanations also honours
                                                // SeparatedExplanations, while the surrounding
                                                // chapter uses only the set's explanation flag.
                                                HtmlProtocolChapter tendonELTable = new HtmlProtocolChapter()
                                                { ChapterId = "ExTendonEquivalentLoad_Tables" + tendon.Name + "_" + i.ToString(), AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.EquivalentLoadSet), CanCollapse = false, CanScollTop = false };

                                                if (settings.AddTable(TendonDesignerTableTypes.Forces, settings.EquivalentLoadSet))
                                                {
                                                    HtmlProtocol.SimpleTable etabTableDetailedBasic = new HtmlEquivalentConcentratedLoadTable(resourcesEL, listConcentratedLoadDocumentLines).Table();
                                                    if (etabTableDetailedBasic != null)
                                                    {
                                                        tendonELTable.AddTable(etabTableDetailedBasic, null, false, true, true);
                                                    }
                                                }
                                                if (settings.AddTable(TendonDesignerTableTypes.Stresses, settings.EquivalentLoadSet))
                                                {
                                                    HtmlProtocol.SimpleTable etabTableDetailedBasic = new HtmlEquivalentDistributedLoadTable(resourcesEL, listPressureLoadDocumentLines).Table();
                                                    if (etabTableDetailedBasic != null)
                                                    {
                                                        tendonELTable.AddTable(etabTableDetailedBasic, null, false, true, true);
                                                    }
                                                }
                                                // A BlockCount above zero means at least one table
                                                // went in; an empty table chapter is not attached.
                                                if (tendonELTable.BlockCount > 0)
                                                {
                                                    equivalentLoadChapterRow.AddProtocolChapter(tendonELTable);
                                                }

                                                // graficka prezentace
                                                if (settings.AddPicture(TendonDesignerScene2DPresenters.EquivalentLoad, settings.EquivalentLoadSet))
                                                {
                                                    CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
                                                    // The equivalent load picture is attached only when
                                                    // PresentInScene returns true.
                                                    if (TDPresentationDispatcher.PresentInScene(scene2D, TendonDesignerScene2DPresenters.EquivalentLoad,
                                                        designMemberVM.DesignMember, tendon, inputParam.TendonResults, inputParam.Project,
                                                        inputParam.PresentationSettings, inputParam.TendonResultSetting, inputParam.TendonsStageResultProvider, inputParam.LoadBalancingSett,
                                                        settings.EquivalentLoadSet.PictureHeight, settings.EquivalentLoadSet.PictureWidth, true, true))
                                                    {
                                                        string header = settings.GetPictureName(TendonDesignerScene2DPresenters.EquivalentLoad, settings.EquivalentLoadSet);
                                                        AddScene2DChapter(scene2D, equivalentLoadChapterRow, inputParam.OutputDirectory,
                                                            settings.EquivalentLoadSet.PictureWidth, settings.EquivalentLoadSet.PictureHeight, header, true);
                                                    }
                                                }
                                                // The equivalent load chapter is attached even when
                                                // it received no tables and no picture, so its
                                                // heading still appears.
                                                tendonChapterRow.AddProtocolChapter(equivalentLoadChapterRow);
                                            }
                                            // The losses section also needs a tendon result. A new
                                            // TendonResultSetting, separate from
                                            // inputParam.TendonResultSetting, is passed to
                                            // GetPresentedShortTermLosses to obtain the short-term
                                            // losses that are shown.
                                            if (settings.LossesEx && tendonResult != null)
                                            {
                                                TendonResultSetting resultSettings = new TendonResultSetting();
                                                IList<double> staticsCoordX;
                                                IList<IShortTermLosses> listShortTermLosses = tendonResult.GetPresentedShortTermLosses(resultSettings, out staticsCoordX);
                                                TendonResultViewModel tendonResultVM;
                                                // The view model type follows the project's design
                                                // code. Only EN1992 and SIA262 are handled; any
                                                // other code throws NotImplementedException and
                                                // aborts the chapter.
                                                switch (inputParam.Project.StructuralModel.DesignCode)
                                                {
                                                    case CountryCode.Code_EN1992:
                                                        tendonResultVM = new TendonResultViewModelEc2();
                                                        break;
                                                    case CountryCode.Code_SIA262:
                                                        tendonResultVM = new TendonResultViewModelSIA();
                                                        break;
                                                    default:
                                                        throw new NotImplementedException("Not implemented code type");
                                                }

                                                // The view model is filled from the result: the
                                                // presented short-term losses, relaxation and loss
                                                // info, long-term losses through SetLTL, and a
                                                // losses view model built from the first and last
                                                // stage states.
                                                tendonResultVM.ListShortTermLosses = listShortTermLosses;
                                                tendonResultVM.ListShortTermLossesRelaxationInfo = tendonResult.ListShortTermLossesRelaxationInfo;
                                                tendonResultVM.ListShortTermLossesInfo = tendonResult.ListShortTermLossesInfo;
                                                tendonResultVM.SetLTL(tendonResult.ListLongTermLosses);
                                                tendonResultVM.TendonResult = new TendonLossesViewModel(tendonResult, state0, stateN, inputParam.Project.ConcreteSetup as IConcSetup);
                                                tendonResultVM.Tendon = tendon;
                                                // krateka prezentace
                                                HtmlProtocolChapter lossesChapterRow = new HtmlProtocolChapter()
                                                {
                                                    ChapterLevel = 3,
                                                    ChapterId = "ExTendonLosses_" + tendon.Name + "_" + i.ToString(),
                                                    AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.LossesSet)
                                                };
                                                lossesChapterRow.AddChapterDestription(Resources.ShortTermLosses, 1);
                                                HtmlProtocolChapter tendonLossTableChapter = null;
                                                // The loss table chapter is chosen by the same
                                                // design code switch, so the EN1992 chapter always
                                                // receives the EN1992 view model and the SIA262
                                                // chapter the SIA262 one.
                                                switch (inputParam.Project.StructuralModel.DesignCode)
                                                {
                                                    case CountryCode.Code_EN1992:
                                                        tendonLossTableChapter = new ChapterTendonResultLossesEc2() { DataContext = tendonResultVM, AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.LossesSet),
                                                            ChapterId = "ExTendonLosses_Detailed" + tendon.Name + "_" + i.ToString(), CanCollapse = false, CanScollTop = false };
                                                        break;
                                                    case CountryCode.Code_SIA262:
                                                        tendonLossTableChapter = new ChapterTendonResultLossesSIA() { DataContext = tendonResultVM, AddExplanations = !inputParam.SeparatedExplanations && settings.AddExplanationTable(settings.LossesSet),
                                                            ChapterId = "ExTendonLosses_Detailed" + tendon.Name + "_" + i.ToString(), CanCollapse = false, CanScollTop = false };
                                                        break;
                                                    default:
                                                        throw new NotImplementedException("Not implemented code type");
                                                }
                                                if (tendonLossTableChapter != null)
                                                {
                                                    lossesChapterRow.AddProtocolChapter(tendonLossTableChapter);
                                                }

                                                // graficka prezentace
                                                if (settings.AddPicture(TendonDesignerScene2DPresenters.ShortTermlosses, settings.LossesSet))
                                                {
                                                    CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
                                                    TDPresentationDispatcher.PresentInScene(scene2D, TendonDesignerScene2DPresenters.ShortTermlosses, designMemberVM.DesignMember, tendon, inputParam.TendonResults, inputParam.Project,
                                                        inputParam.PresentationSettings, inputParam.TendonResultSetting, inputParam.TendonsStageResultProvider, inputParam.LoadBalancingSett,
                                                        settings.LossesSet.PictureHeight, settings.LossesSet.PictureWidth, true, true);
                                                    // The caption is looked up in the losses set by
                                                    // presenter type, like the other picture captions.
                                                    string header = settings.GetPictureName(TendonDesignerScene2DPresenters.ShortTermlosses, settings.LossesSet);
                                                    AddScene2DChapter(scene2D, lossesChapterRow, inputParam.OutputDirectory,
                                                        settings.LossesSet.PictureWidth, settings.LossesSet.PictureHeight, header, true);
                                                }
                                                // The losses chapter is attached after its table
                                                // chapter and optional picture.
                                                tendonChapterRow.AddProtocolChapter(lossesChapterRow);
                                            }
                                        }
                                        else
                                        {
                                            // An invalid member gets this note in place of the
                                            // calculation-based sections, while the property
                                            // tables above stay in place.
                                            tendonChapterRow.AddText(Resources.TendonOnInvalidBeam, null);
                                        }
                                        // Each tendon row is attached whether or not the member is
                                        // valid, so every tendon of a printed member is listed.
                                        tendonChapter.AddProtocolChapter(tendonChapterRow);
                                    }
                                }
                            }
                        }
                        // NaPnuti
                        foreach (DesignMemberViewModel designMemberVM in inputParam.SelectedDesignMembers)
                        {
                            // Unlike the tendon pass, this pass tests neither the Print flag nor
                            // ActualDesignMember, so every selected prestressed member is
                            // considered for a stress chapter.
                            if (designMemberVM == null || designMemberVM.PrestressedAttribute == null)
                            {
                                continue;
                            }
                            // Stresses are queried from the check result storage for this member's
                            // element, at mesh stress points and with ultimate extremes.
                            LinearElasticMemberStress linearElasticMemberStress = new LinearElasticMemberStress(inputParam.Project.CheckResultStorage.QueryWithElement(designMemberVM.DesignMember), StressPointType.Mesh, ResultsExtreme.Ultimate);
                            IDesignMemberDocumentSetting setting = designMemberVM.PrestressedAttribute.ReportSetting.DocumentSettings;
                            // Every stress chapter uses level 2 and the fixed ChapterId "Stress",
                            // and sits under the tendon chapter beside the tendon rows.
                            HtmlProtocolChapter htmlProtocolChapter = new HtmlProtocolChapter()
                            {
                                ChapterLevel = 2,
                                ChapterId = "Stress",
                                AddExplanations = !inputParam.SeparatedExplanations && setting.AddExplanationTable(setting.StressSet)
                            };
                            bool printScene = setting.AddPicture(TendonDesignerScene2DPresenters.Stress, setting.StressSet);
                            bool printTable = setting.AddTable(TendonDesignerScene2DPresenters.Stress, setting.StressSet);

                            if (printScene)
                            {
                                CI.SceneDrw2D.Scene2D scene2D = new CI.SceneDrw2D.Scene2D();
                                // The stress picture has no tendon and no load balancing settings.
                                // The stress data is passed as the last argument, and the picture
                                // is attached only when PresentInScene returns true.
                                if (TDPresentationDispatcher.PresentInScene(scene2D, TendonDesignerScene2DPresenters.Stress,
                                    designMemberVM.DesignMember, null, inputParam.TendonResults, inputParam.Project,
                                    inputParam.PresentationSettings, inputParam.TendonResultSetting, inputParam.TendonsStageResultProvider, null,
                                    setting.StressSet.PictureHeight, setting.StressSet.PictureWidth, true, true, linearElasticMemberStress))
                                {
                                    string header = setting.GetPictureName(TendonDesignerScene2DPresenters.Stress, setting.StressSet);
                                    AddScene2DChapter(scene2D, htmlProtocolChapter, inputParam.OutputDirectory,
                                        setting.StressSet.PictureWidth, setting.StressSet.PictureHeight, header, true);
                                }
                            }
                            // Tables need both the table flag and ReadyForPresentaion.
                            // StressDocument returns the chapter it receives, so the reassignment
                            // keeps any picture already added.
                            if (printTable && linearElasticMemberStress.ReadyForPresentaion)
                            {
                                htmlProtocolChapter = StressDocument(htmlProtocolChapter, linearElasticMemberStress);
                            }
                            // The heading is set and the chapter attached only when a picture or
                            // table was requested and the stress data is ready. Otherwise the
                            // chapter built for this member is discarded.
                            if ((printTable || printScene) && linearElasticMemberStress.ReadyForPresentaion)
                            {
                                htmlProtocolChapter.AddChapterDestription(Resources.LinearElasticStress, 1);
                                tendonChapter.AddProtocolChapter(htmlProtocolChapter);
                            }
                        }
                        // This return is reached only in the non-empty branch, so the chapter
                        // holds at least its heading and one tendon row.
                        return tendonChapter;
                    }
                }
            }
            // Null means no tendon chapter for this protocol: the parameter type does not match,
            // the item is neither present nor for the actual member, or no printable member has
            // tendons.
            return null;
        }

        /// <summary>
        /// Returns null for a null scene and the same scene for an empty header. Otherwise it
        /// builds a new scene in which the original scene and a header scene are stacked with
        /// bottom alignment. The header text is placed at the scene's left bound with right
        /// alignment and a height value of -0.004, and half of that value, -0.002, is passed to
        /// AddBlockInsertStack.
        /// </summary>
        CI.SceneDrw2D.Scene2D AddHeaderToScene(CI.SceneDrw2D.Scene2D scene, String header)
        {
            if (scene == null)
            {
                return null;
            }

            if (header.Equals(string.Empty))
            {
                return scene;
            }
            CI.SceneDrw2D.Scene2D headerSceneHeader = new CI.SceneDrw2D.Scene2D();
            double textHeight = -0.004d;
            headerSceneHeader.AddText(header, textHeight, new Point(scene.Bounds.Left, 0), 0, CI.SceneDrw2D.Scene2D.TextAlign.Right, null);
            List<CI.SceneDrw2D.Scene2D> scenes = new List<CI.SceneDrw2D.Scene2D>() { scene, headerSceneHeader };
            CI.SceneDrw2D.Scene2D tendonScene = new CI.SceneDrw2D.Scene2D();
            tendonScene.AddBlockInsertStack(scenes, 0, new Point(0, 0), textHeight / 2, CI.SceneDrw2D.Scene2D.BlockInsertStack.Orientation.AlignBottom);

            return tendonScene;
        }

        /// <summary>
        /// Returns false as soon as one selected member passes the same filters as GenerateDetailed
        /// and owns at least one tendon. A parameter type that does not match, an item that is
        /// neither present nor for the actual member, or no such member all give true.
        /// </summary>
        private bool TendonChapterEmpty(IInputParam inputParameters)
        {
            ProtocolBuilderTD.InputParam inputParam = inputParameters as ProtocolBuilderTD.InputParam;
            if (inputParam != null)
            {
                if (Present || inputParam.ActualDesignMember)
                {
                    foreach (DesignMemberViewModel designMemberVM in inputParam.SelectedDesignMembers)
                    {
                        if (designMemberVM != null && designMemberVM.PrestressedAttribute != null)
                        {
                            // Members without a prestressed attribute are skipped, as in
                            // GenerateDetailed.
                            if (designMemberVM.PrestressedAttribute.ReportSetting.Print || inputParam.ActualDesignMember)
                            {
                                // Any tendon counts, pretensioned groups included, because each
                                // one produces a tendon chapter row in GenerateDetailed.
                                if (designMemberVM.PrestressedAttribute.Tendons.Any())
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the PictureName at index in the setting's PictureList, or an empty string when
        /// the list is null, empty or shorter than index plus one. The index defaults to the first
        /// picture.
        /// </summary>
        private string GetPictureHeader(IProtocolSettingsItem setting, int index = 0)
        {
            if (setting.PictureList != null && setting.PictureList.Any() && index < setting.PictureList.Count)
            {
                return setting.PictureList[index].PictureName;
            }
            return string.Empty;
        }
    }
}
