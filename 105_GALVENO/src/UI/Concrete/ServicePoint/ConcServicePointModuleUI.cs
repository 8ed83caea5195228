/*
 * Registers the concrete section check UI with the Unity container, mapping each named data or
 * view-model key to the WPF control or document block that presents it. Prism constructs the
 * module with the container, then calls RegisterTypes, which fills the container through
 * RegisterViewsAndServices. Most registrations map a base type (Control, UserControl or
 * System.Windows.Documents.Block) to a concrete class under a string name, so a caller can ask for
 * the view that matches a key. The base type and the name together form the lookup key.
 */
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.AddData;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.ConcServicePresentation.SettingDocument;
using GALVENO.ConcServicePresentation.StatusBar;
using CI.DataModel;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using GALVENO.UI.Concrete.ServicePoint.Presenters.Geometry;
using GALVENO.UI.Concrete.ServicePoint.Results;
using GALVENO.UI.PerstProvider;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System.Windows.Controls;
// 105's obfuscated GALVENO.ConcServicePresentation.Control (imported above) would make the views' base type ambiguous.
using Control = System.Windows.Controls.Control;
using Unity;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Cuts;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.General;
using GALVENO.ConcServicePresentation.Presenters.CrossSection.Reinforcement.General;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.GFRP;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Module for regiter serivice point types to the Unity container.
    /// </summary>
    public class ConcServicePointModuleUI : IModule
    {
        /// <summary>
        /// Target of every registration in this class; it is the container handed to the
        /// constructor, not the containerRegistry that Prism passes to RegisterTypes.
        /// </summary>
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        /// <summary>
        /// Constructorwith DI
        /// </summary>
        /// <param name="container">Container</param>
        /// <param name="regionManager">Regional manager</param>
        public ConcServicePointModuleUI(IUnityContainer container, IRegionManager regionManager)
        {
            // Only stores the injected services; no registration happens until Prism calls
            // RegisterTypes.
            this.container = container;
            this.regionManager = regionManager;
        }

        /// <summary>
        /// Called when module is loaded
        /// </summary>
        /// <param name="containerProvider">Container provider</param>
        public void OnInitialized(IContainerProvider containerProvider)
        {

        }

        /// <summary>
        /// Called when module is loaded. Registers types.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The containerRegistry argument is not used; registrations are written straight to
            // the Unity container stored by the constructor, so they land in the same container
            // only if Prism was built on that Unity instance.
            RegisterViewsAndServices();
        }

        /// <summary>
        /// Adds every mapping in one pass. With Unity's RegisterType and no lifetime manager, each
        /// Resolve builds a new instance, so every lookup of a view yields a fresh control.
        /// Registering the same base type and name again replaces the earlier mapping, so a new
        /// entry must not reuse an existing name under the same base type.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // The one unnamed mapping for IServiceViewModel, so a plain
            // Resolve<IServiceViewModel>() or constructor injection of that interface produces a
            // SingleCheckViewModel.
            container.RegisterType<IServiceViewModel, SingleCheckViewModel>();
            // The toolbar, status bar and navigator use short fixed names, so callers must ask for
            // Control under exactly these strings, since Unity matches names exactly and is case
            // sensitive.
            container.RegisterType<Control, RibbonControlWithSearchBox>("ConcServicePointToolBar");
            container.RegisterType<Control, StatusBarControl>("ConcServicePointStatusBar");
            container.RegisterType<Control, Navigator>("ConcServicePointNavigator");
            // From here on most names are spelled like fully qualified type names of data or
            // view-model classes, which lets a caller find the presenter for an object from its
            // type name. The string is only a key: renaming or moving the named class does not
            // update it, and the lookup fails unless both sides change together.
            container.RegisterType<Control, ReinfCreatorRect2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRect2Cut");
            container.RegisterType<Control, ReinfCreatorRect4Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRect4Cut");
            container.RegisterType<Control, ReinfCreatorRectColumn2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectColumn2Cut");
            container.RegisterType<Control, ReinfCreatorRectColumn2CutDist>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectColumn2CutDist");
            // The key ends in NearBegEnd while the class is NearBegPoint. Lookups must use the key
            // string as written, not the class name.
            container.RegisterType<Control, ReinfCreatorRectColumn2CutNearBegPoint>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectColumn2CutNearBegEnd");
            container.RegisterType<Control, ReinfCreatorRectHollow2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectHollow2Cut");
            container.RegisterType<Control, ReinfCreatorRectSlab>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectSlab");
            // A collection-level key maps to its own presenter, separate from the single-shape
            // creators above, so the collection and one section template are shown by different
            // controls.
            container.RegisterType<Control, ReinfCreatorLayerBeamSlabPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerBeamSlabCollection");
            container.RegisterType<Control, ReinfCreatorRectSlabWithAdd>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectSlabWithAdd");
            container.RegisterType<Control, ReinfCreatorSlabOnTrapezoidSheet>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectSlabOnTrapezoidSheet");
            // Two keys share one view. Both the plain and the Neg variant of the
            // slab-on-trapezoid-sheet creator open ReinfCreatorSlabOnTrapezoidSheet, and the
            // control itself must tell the variants apart from the data it is given.
            container.RegisterType<Control, ReinfCreatorSlabOnTrapezoidSheet>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectSlabOnTrapezoidSheetNeg");
            container.RegisterType<Control, ReinfCreatorRectNoStirrup>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectRectNoStirrup");
            container.RegisterType<Control, ReinfCreatorShapeT2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeT2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTHaunchFlange2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTHaunchFlange2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTHaunchWall2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTHaunchWall2Cut");
            container.RegisterType<Control, ReinfCreatorShapeT4Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeT4Cut");
            container.RegisterType<Control, ReinfCreatorShapeTChamfer2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTChamfer2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTChamfer2CutVarB>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTChamfer2CutVarB");
            container.RegisterType<Control, ReinfCreatorShapeTChamfer2_2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTChamfer2_2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTrev2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTrev2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTrevHaunchFlange2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTrevHaunchFlange2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTrevHaunchWall2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTrevHaunchWall2Cut");
            container.RegisterType<Control, ReinfCreatorShapeTrev4Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTrev4Cut");
            container.RegisterType<Control, ReinfCreatorShapeTT4Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeTT4Cut");
            container.RegisterType<Control, ReinfCreatorShapeI2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeI2Cut");
            container.RegisterType<Control, ReinfCreatorShapeIHaunchFlange2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeIHaunchFlange2Cut");
            container.RegisterType<Control, ReinfCreatorShapeI4Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeI4Cut");
            container.RegisterType<Control, ReinfCreatorShapeL2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeL2Cut");
            container.RegisterType<Control, ReinfCreatorShapeLUp2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeLup2Cut");
            container.RegisterType<Control, ReinfCreatorShapeLleft2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeLleft2Cut");
            container.RegisterType<Control, ReinfCreatorShapeLleftUp2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeLleftUp2Cut");
            container.RegisterType<Control, ReinfCreatorShapeO2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeO2Cut");
            container.RegisterType<Control, ReinfCreatorShapeOHollow2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeOHollow2Cut");
            container.RegisterType<Control, ReinfCreatorShapeOval2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeOval2Cut");
            // Longitudinal bar-layer collections get LongReinfPresenter; each resolve gives a
            // separate instance, so state placed on one presenter is not seen by another.
            container.RegisterType<Control, LongReinfPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorBarsLayerCollection");
            container.RegisterType<Control, StirrupCreatorPresenter>("GALVENO.UI.Concrete.ServicePoint.StirrupCreatorVMData");
            // Plain and tapered reinforced sections both resolve to ReinforcedSectionControl. The
            // ReinfSection key is also registered under Block further down; because the base type
            // is part of the key, the two entries do not replace each other.
            container.RegisterType<Control, ReinforcedSectionControl>("GALVENO.Services.Concrete.ReinforcedSection.ReinfSection");
            container.RegisterType<Control, ReinforcedSectionControl>("GALVENO.Services.Concrete.ReinforcedSection.TaperedReinfSection");
            // The 2D section has its own control, distinct from ReinforcedSectionControl used by
            // the plain and tapered keys.
            container.RegisterType<Control, ReinforcedSection2DControl>("GALVENO.Services.Concrete.ReinforcedSection.ReinfSection2D");
            container.RegisterType<Control, NonUniformByDiameterCreator>("GALVENO.UI.Concrete.ServicePoint.NonUniformByDiameterCreatorVM");
            container.RegisterType<Control, TwoWaySlabSectionsFromLoads>("GALVENO.UI.Concrete.ServicePoint.TwoWaySlabSectionsFromLoadsVM");
            container.RegisterType<Control, StandardSectionExtremesFromTable>("GALVENO.UI.Concrete.ServicePoint.StandardSectionExtremesFromTableVM");
            container.RegisterType<Control, TwoWaySlabSectionExtremesFromTable>("GALVENO.UI.Concrete.ServicePoint.TwoWaySlabSectionExtremesFromTableVM");
            container.RegisterType<Control, ReinfLayerOnEdgePresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorLayerOnCssEdgeCollection");
            container.RegisterType<Control, ReinfCreatorShapeU4Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeU4Cut");
            container.RegisterType<Control, ReinfCreatorShapeZ2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeZ2Cut");
            container.RegisterType<Control, ReinfCreatorShapeS2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectShapeS2Cut");
            container.RegisterType<Control, ReinfCreatorTrapezoid2Cut>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorSectTrapezoid2Cut");
            container.RegisterType<Control, ReinfCreatorAllCssEdgesPresenter>("GALVENO.UI.Concrete.ServicePoint.ReinfCreatorAllCssEdgesVM");
            container.RegisterType<Control, StirrupAroundBarsCreatorPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorStirrupAroundBars");
            container.RegisterType<Control, StirrupFromCssCreatorPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorStirrupFromCss");
            // The EC2 and SIA effective shear section keys share EffShearCssPresenter, while the
            // torsion stirrup keys below get separate classes for each code.
            container.RegisterType<Control, EffShearCssPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorEffShearCssEC2");
            container.RegisterType<Control, EffShearCssPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorEffShearCssSIA");
            container.RegisterType<Control, EffStirrupForTorsionPresenterEC2>("GALVENO.UI.Concrete.ServicePoint.ReinfCreatorEffStirrupForTorsionEC2");
            container.RegisterType<Control, EffStirrupForTorsionPresenterSIA>("GALVENO.UI.Concrete.ServicePoint.ReinfCreatorEffStirrupForTorsionSIA");
            // The key here is spelled with the full presenter namespace and a ViewModel suffix,
            // unlike the shorter GALVENO.UI.Concrete.ServicePoint form used by its neighbours;
            // callers must match this exact spelling.
            container.RegisterType<Control, AlternativeConcreteStrengthPresenterSia>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.AlternativeConcreteStrengthViewModel");
            container.RegisterType<Control, ShearLoopedBarsCreatorPresenter>("GALVENO.UI.Concrete.ServicePoint.ShearLoopedBarsCreatorVM");
            container.RegisterType<Control, LongReinfToBentUpPresenter>("GALVENO.Services.Concrete.ReinforcedSection.LongReinfToBentUpVM");
            container.RegisterType<Control, ReinfSectionCover>("GALVENO.UI.Concrete.ServicePoint.ReinfCoverVM");
            container.RegisterType<Control, ReinfCreatorTwoWayOneLayer>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorTwoWaySlabOneLayer");
            container.RegisterType<Control, ReinfCreatorTwoWayLayerLower>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorTwoWaySlabLayerLower");
            container.RegisterType<Control, ReinfCreatorTwoWayLayerUpper>("GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorTwoWaySlabLayerUpper");
            // Two-way slab layers get individual creators for one layer, the lower layer and the
            // upper layer, plus this presenter for the whole collection.
            container.RegisterType<Control, TwoWaySlabLayerPresenter>("GALVENO.Services.Concrete.ReinforcedSection.TwoWaySlabLayerCreatorCollection");
            // Tendons and tendon ducts each have a presenter for layout along a line and one for
            // layout on a section edge, giving four keys.
            container.RegisterType<Control, TendonInLinePresenter>("GALVENO.Services.Concrete.ReinforcedSection.TendonCreatorInLayerCollection");
            container.RegisterType<Control, TendonOnEdgePresenter>("GALVENO.Services.Concrete.ReinforcedSection.TendonCreatorOnCssEdgeCollection");
            container.RegisterType<Control, TendonDuctInLinePresenter>("GALVENO.Services.Concrete.ReinforcedSection.TendonDuctCreatorInLayerCollection");
            container.RegisterType<Control, TendonDuctOnEdgePresenter>("GALVENO.Services.Concrete.ReinforcedSection.TendonDuctCreatorOnCssEdgeCollection");
            container.RegisterType<Control, CutCreatorPresenter>("GALVENO.UI.Concrete.ServicePoint.CutCreatorVMData");
            // Protocol setting sections are split by code: the EC2 control takes the unsuffixed
            // key and the GFRP and SIA controls take suffixed keys. The data object has to present
            // the matching key for its code to get the right view.
            container.RegisterType<Control, ProtocolSettingsSectionControlEc2>("GALVENO.Concrete.SingleCheckProject.Protocol.SectionDocumentSetting");
            container.RegisterType<Control, ProtocolSettingsSectionControlGFRP>("GALVENO.Concrete.SingleCheckProject.Protocol.SectionDocumentSettingGFRP");
            container.RegisterType<Control, ProtocolSettingsSectionControlSIA>("GALVENO.Concrete.SingleCheckProject.Protocol.SectionDocumentSettingSIA");
            // The check report setting shares one control for all codes, unlike the section
            // settings above.
            container.RegisterType<Control, ProtocolCheckSettingControl>("GALVENO.Concrete.SingleCheckProject.Protocol.SectionCheckReportSetting");
            // This key is also used under Block further down for the summary block, so asking for
            // Control or for Block with the same name gives the editor or the report part.
            container.RegisterType<Control, SectionMemberDataControl>("GALVENO.Concrete.SingleCheckProject.SingleCheckSection");
            // Registered under UserControl, not Control, so a lookup of Control with the name
            // AppSettingControl does not find it; callers must ask for the exact base type used
            // here.
            container.RegisterType<UserControl, AppSettingControl>("AppSettingControl");
            // Project data, member type and code setting views are keyed by view-model names in
            // the ConcServicePresentation presenters namespace.
            container.RegisterType<Control, ProjectSettingControl>("GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.ProjectDataViewModel");

            container.RegisterType<Control, SetMemberTypeControl>("GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.MemberTypeViewModel");
            container.RegisterType<Control, CodeSetting>("GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.CodeSettingViewModel");
            // Key taken from the CI geometry library's section characteristics type, so a caller
            // can ask for this presenter with that type's name.
            container.RegisterType<Control, SectModelCalcCharPresenter>("CI.Geometry2D.SectModelCalcChar");
            // From here, result keys map to System.Windows.Documents.Block subclasses, which are
            // flow-document elements, so results are built as blocks of a document rather than as
            // controls. The overall, ULS and SLS summary keys all share ChapterOverallCheck, which
            // must shape its content from the result object it receives.
            container.RegisterType<System.Windows.Documents.Block, ChapterOverallCheck>("GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck");
            container.RegisterType<System.Windows.Documents.Block, ChapterOverallCheck>("GALVENO.Services.Concrete.ServicePoint.Results.ResULSCheck");
            container.RegisterType<System.Windows.Documents.Block, ChapterOverallCheck>("GALVENO.Services.Concrete.ServicePoint.Results.ResSLSCheck");
            // Prestress effects and linear stress use single chapters whose keys carry no code
            // segment, unlike the EC2, SIA and GFRP chapters.
            container.RegisterType<System.Windows.Documents.Block, ChapterPrestressEffects>("GALVENO.Services.Concrete.ServicePoint.Results.ResPrestressEffects");
            // EC2 result chapters; each key names one result type under the Results.Ec2 namespace
            // and maps to one chapter class.
            container.RegisterType<System.Windows.Documents.Block, ChapterColumnForcesEc2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResColumnsEc2Overall");
            container.RegisterType<System.Windows.Documents.Block, ChapterActionStagesInSectionEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResActionStagesInSectionEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterCapacityEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterShearEc2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterTorsionEc2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterInteractionEc2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterStressLimitationEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterCrackWidthEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterDeflectionEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterBrittleFailureEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSBrittleFailureEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterDetailingEc2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterFireResistanceEc2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFireResistanceEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterDesignReinforcementEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResDesignReinforcementEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterResponseEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterStiffnessEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterMNKappaDiagramEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResMNKappaDiagramEC2");
            // Both fatigue keys, for one combination and for all, use ChapterFatigueEC2.
            container.RegisterType<System.Windows.Documents.Block, ChapterFatigueEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueOneCombiEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterFatigueEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2");
            // This key has no Res prefix, unlike most result keys; the string is matched as
            // written.
            container.RegisterType<System.Windows.Documents.Block, ChapterCreepAndShrinkageEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.CreepAndShrinkageCoefficientsEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterCrossSectionCharacteristicsEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResCrossSectionCharacteristicsEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterLinearStress>("GALVENO.Services.Concrete.ServicePoint.Results.ResLinearStress");
            container.RegisterType<System.Windows.Documents.Block, ChapterConcreteCoverEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResConcreteCoverEC2");
            container.RegisterType<System.Windows.Documents.Block, ChapterStateOfCrossSectionEC2>("GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResStateOfCrossSectionEC2");
            // This EC2 chapter is filed under a key in the general Results namespace, without the
            // Ec2 segment, so callers must use that exact name.
            container.RegisterType<System.Windows.Documents.Block, ChapterRedistributionEC2>("GALVENO.Services.Concrete.ServicePoint.Results.ResULSRedistribution");
            // SIA result chapters follow the same pattern as the EC2 ones, with a chapter class
            // for each SIA result key.
            container.RegisterType<System.Windows.Documents.Block, ChapterColumnForcesSia>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResColumnsOverallSia");
            container.RegisterType<System.Windows.Documents.Block, ChapterActionStagesInSectionSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResActionStagesInSectionSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterCapacitySIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDiagramCapacitySIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterShearSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSShearSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterTorsionSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSTorsionSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterInteractionSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSInteractionSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterCrackWidthSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSCrackWidthSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterDeflectionSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSDeflectionSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterDetailingSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDetailingSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterBrittleFailureSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSBrittleFailureSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterResponseSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSCheckResponseSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterStiffnessSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResSLSStiffnessSIA");
            container.RegisterType<System.Windows.Documents.Block, ChapterCreepAndShrinkageSIA>("GALVENO.Services.Concrete.ServicePoint.Results.SIA.CreepAndShrinkageCoefficientsSIA");
            // GFRP has only three result chapters here: response, capacity diagram and M-N-kappa
            // diagram.
            container.RegisterType<System.Windows.Documents.Block, ChapterResponseGFRP>("GALVENO.Services.Concrete.ServicePoint.Results.GFRP.ResULSCheckResponseGFRP");
            container.RegisterType<System.Windows.Documents.Block, ChapterCapacityGFRP>("GALVENO.Services.Concrete.ServicePoint.Results.GFRP.ResULSDiagramCapacityGFRP");
            container.RegisterType<System.Windows.Documents.Block, ChapterMNKappaDiagramGFRP>("GALVENO.Services.Concrete.ServicePoint.Results.GFRP.ResMNKappaDiagramGFRP");
            // Slab dimensioning forces map to ResSlabDimForcesBlockHtml, which is still registered
            // as a Block, so callers resolve it like any other chapter.
            container.RegisterType<System.Windows.Documents.Block, ResSlabDimForcesBlockHtml>("GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces");
            // Same name as the section control registered under Control above; resolving Block
            // with this key yields the reinforcement part of a report instead of the editor.
            container.RegisterType<System.Windows.Documents.Block, ReinforcementPresenter>("GALVENO.Services.Concrete.ReinforcedSection.ReinfSection");
            // Member data and calculation setup editors are split by code (GFRP, EC2, SIA), each
            // keyed by its view-model name under AddData.
            container.RegisterType<Control, ConcreteMemberDataGFRPControl>("GALVENO.UI.Concrete.ServicePoint.AddData.ConcreteMemberDataBaseGFRPVM");
            container.RegisterType<Control, CalculationSetupGFRPControl>("GALVENO.UI.Concrete.ServicePoint.AddData.CalculationSetupDataGFRPVM");
            container.RegisterType<Control, ConcreteMemberDataEc2Control>("GALVENO.UI.Concrete.ServicePoint.AddData.ConcreteMemberDataBaseEc2VM");
            container.RegisterType<Control, CalculationSetupEc2Control>("GALVENO.UI.Concrete.ServicePoint.AddData.CalculationSetupDataEc2VM");
            // Column and beam data for EC2 each have a basic control keyed by a MemberData type
            // and an advanced control keyed by an AddData name, giving separate entries to look
            // up.
            container.RegisterType<Control, ColumnDataEc2Control>("GALVENO.Services.MemberData.Concrete.Ec2.ColumnDataEc2");
            container.RegisterType<Control, ColumnDataEc2ControlAdvanced>("GALVENO.UI.Concrete.ServicePoint.AddData.ColumnDataEc2Advanced");
            container.RegisterType<Control, BeamDataEc2Control>("GALVENO.Services.MemberData.Concrete.Ec2.BeamDataEc2");
            container.RegisterType<Control, BeamDataEc2ControlAdvanced>("GALVENO.UI.Concrete.ServicePoint.AddData.BeamDataEc2Advanced");
            // The time axis has a basic control and an advanced one under separate keys.
            container.RegisterType<Control, TimeAxisControl>("GALVENO.UI.Concrete.ServicePoint.AddData.TimeAxisControlVM");
            container.RegisterType<Control, TimeAxisControlAdvanced>("GALVENO.UI.Concrete.ServicePoint.AddData.TimeAxisDataAdvanced");
            // Five check member keys across single check, 1D, 2D, compound 1D and tendon design
            // beam types all share CheckMemberControl, so that control has to handle each of these
            // member kinds.
            container.RegisterType<Control, CheckMemberControl>("GALVENO.Concrete.SingleCheckProject.SimpleCheckMember");
            container.RegisterType<Control, CheckMemberControl>("GALVENO.Services.Common.CheckMember1D");
            container.RegisterType<Control, CheckMemberControl>("GALVENO.Services.Common.CheckMember2D");
            container.RegisterType<Control, CheckMemberControl>("GALVENO.Prestress.TendonDesignerProject.CheckDesignBeam");
            container.RegisterType<Control, CheckMemberControl>("GALVENO.Services.Common.CompoundCheckMember1D");
            // Section member data, copy and preview dialogs are keyed by AddData view-model names
            // from ConcServicePresentation.
            container.RegisterType<Control, SectionMemberDataView>("GALVENO.ConcServicePresentation.Presenters.AddData.SectionMemberDataVM");
            container.RegisterType<Control, ReinfSectionCopyControl>("GALVENO.ConcServicePresentation.Presenters.AddData.ReinfSectionCopyVM");
            container.RegisterType<Control, ReinforcementCopyControl>("GALVENO.ConcServicePresentation.Presenters.AddData.ReinforcementCopyVM");
            container.RegisterType<Control, ReinfSectionPreviewControl>("GALVENO.ConcServicePresentation.Presenters.AddData.ReinfSectionPreviewVM");
            // SIA has member data, advanced column, advanced beam and calculation setup editors,
            // mirroring the EC2 set.
            container.RegisterType<Control, ConcreteMemberDataSIAControl>("GALVENO.UI.Concrete.ServicePoint.AddData.ConcreteMemberDataBaseSIAVM");
            container.RegisterType<Control, ColumnDataSIAAdvancedControl>("GALVENO.UI.Concrete.ServicePoint.AddData.ColumnDataSIAAdvancedVM");
            container.RegisterType<Control, BeamDataSIAControlAdvanced>("GALVENO.UI.Concrete.ServicePoint.AddData.BeamDataSIAAdvanced");
            container.RegisterType<Control, CalculationSetupSIAControl>("GALVENO.UI.Concrete.ServicePoint.AddData.CalculationSetupDataSIAVM");
            // Exposure classes have an EC2 control only in this module.
            container.RegisterType<Control, ExposureClassesDataEc2Control>("GALVENO.Services.MemberData.Concrete.Ec2.ExposureClassesDataEc2");
            // The class name starts with UI.Services, which resolves inside the enclosing GALVENO
            // namespace. It shares its key with the SectionMemberDataControl registration under
            // Control.
            container.RegisterType<System.Windows.Documents.Block, UI.Services.Concrete.ServicePoint.Results.SectionCheckSummaryBlock>("GALVENO.Concrete.SingleCheckProject.SingleCheckSection");
            // Input loads and action stages editor, keyed by its data type in the single check
            // project namespace.
            container.RegisterType<Control, InputLoadsActionStagesControl>("GALVENO.Concrete.SingleCheckProject.InputLoadsActionStages");
            // A second UserControl registration, under a short name; like AppSettingControl it is
            // found only when resolving UserControl, not Control.
            container.RegisterType<UserControl, GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation.SectionDataProp>("SectionDataPropVM");
            // Code values presenters are split by code, one each for EC2, SIA and GFRP.
            container.RegisterType<Control, ConcreteCodeValuesPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CodeValuesPresenterEC2VM");
            container.RegisterType<Control, ConcreteCodeValuesSIAPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CodeValuesPresenterSIAVM");
            container.RegisterType<Control, ConcreteCodeValuesGFRPPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CodeValuesPresenterGFRPVM");
            // Editing presenters for reinforcement collections: longitudinal layers, all layers,
            // tendon layers, stirrups, edge covers and looped bars, each keyed by its collection
            // type name.
            container.RegisterType<Control, CssLongReinfLayersPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.CssLongReinfLayersVMCollection");
            container.RegisterType<Control, CssAllReinfLayersVMPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.CssAllReinfLayersVMCollection");
            container.RegisterType<Control, CssTendonLayersVMPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.CssTendonLayersVMCollection");
            container.RegisterType<Control, StirrupsPresentation>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.StirrupsVMCollection");
            // The key spells Colection with one l; lookups must use this spelling to reach
            // EdgesCoverPresentation.
            container.RegisterType<Control, EdgesCoverPresentation>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.EdgesCoverVMColection");
            container.RegisterType<Control, LoopedBarLayersPresentation>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.LoopedBarLayersVMCollection");
            // Cuts editing uses the Cuts namespace, apart from the reinforcement editing keys
            // around it.
            container.RegisterType<Control, CutsPresentation>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Cuts.CutsVMCollection");
            // Two-way slab sections have their own reinforcement editor, keyed by its VMData type.
            container.RegisterType<Control, TwoWaySlabReinfSectionVMPresenter>("GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation.TwoWaySlabReinfSectionVMData");
            // The second unnamed mapping, so injecting IRecentProjectProvider yields a new
            // RecentProjectProvider on each resolve.
            container.RegisterType<IRecentProjectProvider, RecentProjectProvider>();
            // The view for all result tabs, keyed by its view-model name; like the other controls
            // it is transient, so each lookup builds a fresh tab host.
            container.RegisterType<Control, AllResultTabsView>("GALVENO.UI.Concrete.ServicePoint.AllResultTabsVM");
        }
    }
}
