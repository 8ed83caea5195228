/*
 * Lets the user edit the selected check section's cross-section shape and add reinforcement,
 * stirrups, tendons and ducts to it through modal PropEditDialog windows. Most create paths follow
 * one pattern: a creator object is configured from the selected section, project defaults and the
 * rule callbacks defined here, then shown in a dialog. Only when the dialog returns true is
 * geometry built, the section's previous results deleted and the view refreshed. A shape edit
 * rebuilds the shared cross-section and removes all reinforcement from every section that uses it.
 * The Can… methods all return true.
 */
using Prism.Commands;
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using CI.Geometry2D;
using CI.Math;
using GALVENO.UI.Common;
using GALVENO.Services;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using CI.DataModel.Utils;
using CI.Geometry2D.Combinatorics;
using GALVENO.UI.Concrete.ServicePoint.Win;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Services.NonConformity;
using Unity;
using GALVENO.Services.Concrete.ProjectData;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        /// <summary>
        /// Picks the editor for the selected section's shape and returns false only when the
        /// polygon editor was refused (null shape type or declined confirmation). With a licence,
        /// non-General shapes go to the polygon editor and General shapes to a dialog loaded by
        /// reflection. Without a licence, only General shapes open the polygon editor. When the
        /// section has no cross-section, nothing is edited and only the command states are
        /// re-raised.
        /// </summary>
        private bool EditCSS(GALVENO.Services.Concrete.ReinforcedSection.ShapeType? param)
        {
            // show dialog window
            if (SelectedSingleCheckSection.ReinfSection.CrossSection != null)
            {
#pragma warning disable CA1416 // Validate platform compatibility
                if (IsCSSLicenceReady)
                {
                    if (SelectedSingleCheckSection.ReinfSection.ShapeType != GALVENO.Services.Concrete.ReinforcedSection.ShapeType.General)
                    {
                        if (!CreateGeneralCSSByPolygon(param))
                            return false;
                    }
                    else
                    {
                        // Looks up a public static EditCSSDialog method (FlattenHierarchy also
                        // finds inherited statics) and calls it with the cross-section, the
                        // structural model and the main window as owner. The unboxing cast
                        // requires that method to return a bool.
                        bool editResult = (bool)LoadCSSAssembly().GetMethod("EditCSSDialog", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, new object[] { SelectedSingleCheckSection.ReinfSection.CrossSection, Project.StructuralModelFake, System.Windows.Application.Current.MainWindow });
                        if (editResult)
                        {
                            // remove reports and joints
                            NonConformityInSection nonConformityInSection = new NonConformityInSection();
                            (SelectedSingleCheckSection.ReinfSection as ReinfSection).OnChangeCrossSectionData(Project.ConcreteSetup, nonConformityInSection, true, true);
                            ExecuteCss();
                            SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                        }
                    }
                }
                else
                {
                    if (SelectedSingleCheckSection.ReinfSection.ShapeType == GALVENO.Services.Concrete.ReinforcedSection.ShapeType.General)
                    {
                        if (!CreateGeneralCSSByPolygon(param))
                            return false;
                    }
                }
            }
#pragma warning restore CA1416 // Validate platform compatibility
            // Re-raises CanExecute on these commands because their availability can change once a
            // cross-section exists or changes. This is skipped when the polygon editor returned
            // false.
            NavigateChecksCommand.RaiseCanExecuteChanged();
            CalculationCommand.RaiseCanExecuteChanged();
            NavigateCommand.RaiseCanExecuteChanged();

            return true;
        }
        /// <summary>
        /// Asks for confirmation before replacing a shape only when a cross-section exists and
        /// already carries reinforcement or tendons. It returns true in every other case, so a new
        /// or empty section is never prompted.
        /// </summary>
        private bool Message()
        {
            if (SelectedSingleCheckSection.ReinfSection.CrossSection != null)
            {
                if (SelectedSingleCheckSection.ReinfSection.ExistReinforcement() || SelectedSingleCheckSection.ReinfSection.ExistTendon())
                {
                    MessageBoxResult result = MessageBoxResult.No;
                    // The last argument makes No the default button, so pressing Enter keeps the
                    // existing section.
                    result = MessageBox.Show(Resources.CreateNewCrossSection,
                              Resources.CreateNewCrossSectionTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, result);

                    if (result == MessageBoxResult.No)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the shape editor for the chosen shape type and, on acceptance, rebuilds the
        /// cross-section, removes its reinforcement and refreshes. Composite shapes are edited as
        /// an IRegions2D and single shapes as an IRegion2D. It returns false for a null shape type
        /// or a declined confirmation. A cancelled editor dialog still returns true, so EditCSS
        /// goes on to re-raise command states.
        /// </summary>
        private bool CreateGeneralCSSByPolygon(GALVENO.Services.Concrete.ReinforcedSection.ShapeType? param)
        {
            if (param == null)
            {
                return false;
            }

            ShapeType shape = param.Value;
            if (ShapeTypeHelper.IsCompositeShape(shape))
            {
                // The stored shape is fetched before the confirmation so the dialog can open with
                // it.
                IRegions2D cShape = GetCompositeCssShape(shape);
                
                if (!Message())
                {
                    return false;
                }

                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, cShape, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    // The flag is true only when the section had no cross-section and a new one
                    // was created.
                    bool isColumn = CreateCompositeCrossSection(cShape);
                    // Results are deleted and every reinforcement kind is removed (all six flags
                    // true), because bars placed on the old outline would not match the new shape.
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    SelectedSingleCheckSection.ReinfSection.DeleteAllReinforcement(true, true, true, true, true, true);
                    SelectedSingleCheckSection.ReinfSection.ShapeType = shape;
                    // Marks section characteristics and joints for recalculation after the
                    // geometry change.
                    SelectedSingleCheckSection.ReinfSection.CrossSection.RecalcCharacteristic = true;
                    SelectedSingleCheckSection.ReinfSection.CrossSection.RecalculateJoints = true;

                    tempReinfSection = null;
                    ExecuteCss();

                    // The shape is stored for reuse only when saveShape is set.
                    if (saveShape)
                    {
                        SaveCompositeCssShape(shape, cShape);
                    }

                    // A newly created cross-section is not yet reflected in the reinforced-section
                    // container, so the container is refreshed.
                    if (isColumn)
                    {
                        Project.ContainerStorage.GetContainer<IReinforcedSection>().Refresh(true);
                    }
                }
            }
            else
            {
                // When no stored shape exists for this type, the editor starts from a region whose
                // polyline has only a default start point.
                IRegion2D cShape = GetCssShape(shape);
                if (cShape == null)
                {
                    cShape = new Region2D(new PolyLine2D() { StartPoint = new Point() });
                }

                if (!Message())
                {
                    return false;
                }

                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, cShape, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    bool isColumn = CreateCrossSectionFromRegion(cShape);
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    SelectedSingleCheckSection.ReinfSection.DeleteAllReinforcement(true, true, true, true, true, true);
                    SelectedSingleCheckSection.ReinfSection.ShapeType = shape;
                    SelectedSingleCheckSection.ReinfSection.CrossSection.RecalcCharacteristic = true;
                    SelectedSingleCheckSection.ReinfSection.CrossSection.RecalculateJoints = true;

                    tempReinfSection = null;
                    ExecuteCss();

                    if (saveShape)
                    {
                        SaveCssShape(shape, cShape);
                    }

                    if (isColumn)
                    {
                        Project.ContainerStorage.GetContainer<IReinforcedSection>().Refresh(true);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Refreshes everything that depends on the cross-section: the navigation command state,
        /// tab visibility, the view and the properties bound to "CssShape". The null chain guards
        /// the zoom when the 2D scene has not been built yet.
        /// </summary>
        private void ExecuteCss()
        {
            NavigateCssCommand.RaiseCanExecuteChanged();
            MakeVisibilityActTab();
            UpdateView(null);
            if (sectDataPropVM != null && sectDataPropVM.Scene2D != null && sectDataPropVM.Scene2D.PresenterScene != null)
            {
                sectDataPropVM.Scene2D.PresenterScene.ZoomAll(3);
            }

            UpdateCrossSectionProperties("CssShape");
        }

        /// <summary>
        /// Returns true when a new cross-section was created for a section that had none. Otherwise
        /// the existing cross-section object is rebuilt in place and its change notifications are
        /// fired. Because several reinforced sections can reference that same object, reinforcement
        /// is stripped from every section in the container whose CrossSection equals it, not only
        /// the selected one.
        /// </summary>
        private bool CreateCompositeCrossSection(IRegions2D shapes)
        {
            bool isColumn = false;
            if (SelectedSingleCheckSection.ReinfSection.CrossSection == null)
            {
                SelectedSingleCheckSection.ReinfSection.CrossSection = Project.CreateCompositeCrossSectionComponents(shapes);
                isColumn = true;
            }
            else
            {
                Project.CreateCompositeCrossSectionComponents(SelectedSingleCheckSection.ReinfSection.CrossSection, shapes, true);
                (SelectedSingleCheckSection.ReinfSection.CrossSection as CI.DataModel.ElementBase).NotifyAllChanges();
                // remove reinforcement and tendons
                foreach (var section in Project.ContainerStorage.GetContainer<IReinforcedSection>().Where(r => r.CrossSection != null && r.CrossSection.Equals(SelectedSingleCheckSection.ReinfSection.CrossSection)))
                {
                    section.DeleteAllReinforcement(true, true, true, true, true, true);
                }
            }

            return isColumn;
        }

        /// <summary>
        /// Same flow as CreateCompositeCrossSection but for a single region: it creates or rebuilds
        /// the cross-section, and when rebuilding it clears reinforcement in all sections that
        /// share it.
        /// </summary>
        private bool CreateCrossSectionFromRegion(IRegion2D shape)
        {
            bool isColumn = false;
            if (SelectedSingleCheckSection.ReinfSection.CrossSection == null)
            {
                SelectedSingleCheckSection.ReinfSection.CrossSection = Project.CreateCrossSection(shape);
                isColumn = true;
            }
            else
            {
                Project.CreateCrossSectionComponent(SelectedSingleCheckSection.ReinfSection.CrossSection, shape, true);
                (SelectedSingleCheckSection.ReinfSection.CrossSection as CI.DataModel.ElementBase).NotifyAllChanges();
                // remove reinforcement and tendons
                foreach (var section in Project.ContainerStorage.GetContainer<IReinforcedSection>().Where(r => r.CrossSection != null && r.CrossSection.Equals(SelectedSingleCheckSection.ReinfSection.CrossSection)))
                {
                    section.DeleteAllReinforcement(true, true, true, true, true, true);
                }
            }

            return isColumn;
        }

        private bool CanCreateShape(GALVENO.Services.Concrete.ReinforcedSection.ShapeType? arg)
        {
            return true;
        }

        /// <summary>
        /// Configures a longitudinal-reinforcement creator for the selected section and runs it
        /// through a dialog. A null creator does nothing. If SetReinfSectionAndComponent returns
        /// false, the method exits silently without a dialog. The rule callbacks (mandrel diameter,
        /// shear and longitudinal spacing) are passed as method groups so the creator can evaluate
        /// them for its own diameters.
        /// </summary>
        private void CreateReinf(ReinfCreatorSectBase creator)
        {
            if(creator != null)
            {
                var reinfSect = SelectedSingleCheckSection.ReinfSection;
                // Tendon-related values are modifiable when there is no RcsModeler, or when its
                // functionality list contains CTC.
                bool isModifiableForTendonType = Project.RcsModeler == null || Project.RcsModeler.GetFunctionality().Any(r => r == RcsFuncion.CTC);
                if (!creator.SetReinfSectionAndComponent(reinfSect, 0, SelectedSingleCheckSectionLcsRotation(), GetMatMprlToProjectControl(),
                                                              MinStirrupDiameterOfMandrel,
                                                              MaxShearReinfDist, MinLongReinfDist, SelectedSingleCheckSection.CheckMember, isModifiableForTendonType))
                {
                    return;
                }

                creator.LongReinfMaterial = creator.StirrupMaterial = Project.ProjectDataConcrete.DefaultReinforcementMaterial;
                creator.ConcSetup = Project.ConcreteSetup;

                // The type checks run in order and the first match wins. These three creator kinds
                // use their own dialogs and return before the shared dialog below.
                if (creator is ReinfCreatorNonUniformBase)
                {
                    CreateReinfNonUniformLayer(creator as ReinfCreatorNonUniformBase);
                    return;
                }
                
                if (creator is ReinfCreatorAllCssEdges)
                {
                    CreateReinfOnAllCssEdges(creator as ReinfCreatorAllCssEdges);
                    return;
                }
                
                if (creator is LongReinfToBentUpVM)
                {
                    CreateBentUpBarsFromLongReinf(creator as LongReinfToBentUpVM);
                    return;
                }

                // Collection-based creators get a default layer so the dialog opens with one
                // entry. The slab-with-additional creator instead receives the anchorage-length
                // callback.
                if (creator is ReinfCreatorBarsLayerCollection)
                {
                    (creator as ReinfCreatorBarsLayerCollection).CreateDefaultLayer();
                }
                else if (creator is ReinfCreatorLayerOnCssEdgeCollection)
                {
                    (creator as ReinfCreatorLayerOnCssEdgeCollection).CreateDefaultLayer();
                }
                else if (creator is TwoWaySlabLayerCreatorCollection)
                {
                    (creator as TwoWaySlabLayerCreatorCollection).CreateDefaultLayer();
                }
                else if (creator is ReinfCreatorLayerBeamSlabCollection)
                {
                    (creator as ReinfCreatorLayerBeamSlabCollection).CreateDefaultLayer();
                }
                else if (creator is ReinfCreatorSectRectSlabWithAdd)
                {
                    (creator as ReinfCreatorSectRectSlabWithAdd).SetMinAnchorageLengthShearReinfFuncs(MinAnchorageLengthShearReinf);
                }

                SetDesignReinforcementProperties(creator);
                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, creator, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    // Creates the reinforcement, reports the first non-conformity if any,
                    // invalidates the section's results and requests a project rebuild.
                    var temp = creator.CreateReinforcement(Project.ConcreteSetup, true);
                    ShowReinfCreatorNonconf(temp);
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    SetRebuildProject(true, true);
                    NotifyVisibilityChanged();
                    UpdateView(null);
                }
            }
        }
        /// <summary>
        /// Presets bent-up bar parameters: the default bent-up distance, 45° in radians, and 0 as
        /// the last value. The creator is then edited through its view-model wrapper. Unlike
        /// CreateReinf, it passes false to CreateReinforcement and does not call SetRebuildProject.
        /// </summary>
        private void CreateReinfOnAllCssEdges(ReinfCreatorAllCssEdges creator)
        {
            if (creator != null)
            {
                creator.SetDefaultBentUpParameters(GetDefaultBentUpDistance(), Geometry.Degree45Radian, 0);

                ReinfCreatorAllCssEdgesVM creatorVM = new ReinfCreatorAllCssEdgesVM(creator);
                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, creatorVM, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    var temp = creatorVM.Creator.CreateReinforcement(Project.ConcreteSetup, false);
                    ShowReinfCreatorNonconf(temp);
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    NotifyVisibilityChanged();
                    UpdateView(null);
                }
            }
        }
        /// <summary>
        /// Only beam-type non-uniform creators are handled. For any other
        /// ReinfCreatorNonUniformBase nothing is shown. Design properties are applied before the
        /// creator is wrapped for the by-diameter dialog.
        /// </summary>
        private void CreateReinfNonUniformLayer(ReinfCreatorNonUniformBase creator)
        {
            if (creator != null)
            {
                ReinfCreatorNonUniformBeamBase creatorRNCBB = creator as ReinfCreatorNonUniformBeamBase;
                if (creatorRNCBB != null)
                {
                    SetDesignReinforcementProperties(creator);
                    NonUniformByDiameterCreatorVM creatorVM = new NonUniformByDiameterCreatorVM(creatorRNCBB);
                    PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, creatorVM, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                    bool? result = dialog.ShowDialog();
                    if (result == true)
                    {
                        var temp = creatorVM.Creator.CreateReinforcement(Project.ConcreteSetup, true);
                        ShowReinfCreatorNonconf(temp);
                        SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                        SetRebuildProject(true, true);
                        NotifyVisibilityChanged();
                        UpdateView(null);
                    }
                }
            }
        }
        /// <summary>
        /// Prefills the bent-up distance, then converts existing longitudinal bars to bent-up bars
        /// only if the dialog is accepted.
        /// </summary>
        private void CreateBentUpBarsFromLongReinf(LongReinfToBentUpVM creator)
        {
            if (creator != null)
            {
                creator.BentUpDist = GetDefaultBentUpDistance();
                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, creator, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    creator.CreateBentUpBars();
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    NotifyVisibilityChanged();
                    UpdateView(null);
                }
            }
        }

        /// <summary>
        /// Shows a warning only for the first non-conformity item. A null or empty collection shows
        /// nothing. The message box has only an OK button and its result is not read.
        /// </summary>
        private void ShowReinfCreatorNonconf(INonConformityInSection reinfSectNonConformity)
        {
            if (reinfSectNonConformity != null && reinfSectNonConformity.Items.Count > 0)
            {
                var reinfSectNonConformityitem = reinfSectNonConformity.Items.FirstOrDefault();
                if (reinfSectNonConformityitem != null)
                {
                    // The issue description is looked up by the item's Purpose from the project's
                    // concrete setup.
                    INonConformityIssue nonConfIssue = Project.ConcreteSetup.NonConformity.GetNonConformityIssue(reinfSectNonConformityitem.Purpose);
                    MessageBoxResult result = MessageBoxResult.No;
                    MessageBox.Show(nonConfIssue.Description,
                              Resources.ReinfTemplateProblem, MessageBoxButton.OK, MessageBoxImage.Exclamation, result);
                }
            }
        }

        private bool CanCreateReinf(ReinfCreatorSectBase arg)
        {
            return true;
        }

        /// <summary>
        /// Creates shear reinforcement in one of three ways. A stirrup creator (around bars or from
        /// the cross-section) is edited directly. A looped-bar creator is edited through a
        /// view-model wrapper. A null creator starts a general stirrup defined by points. Other
        /// non-null creator types are configured but no dialog is opened.
        /// </summary>
        private void CreateStirrup(ReinfCreatorSectBase creator)
        {
            if (creator != null)
            {
                var reinfSect = SelectedSingleCheckSection.ReinfSection;
                bool isModifiableForTendonType = Project.RcsModeler == null || Project.RcsModeler.GetFunctionality().Any(r => r == RcsFuncion.CTC);
                if (!creator.SetReinfSectionAndComponent(reinfSect, 0, SelectedSingleCheckSectionLcsRotation(),
                                                         GetMatMprlToProjectControl(),
                                                         MinStirrupDiameterOfMandrel, MaxShearReinfDist, MinLongReinfDist,
                                                         SelectedSingleCheckSection.CheckMember, isModifiableForTendonType))
                {
                    return;
                }

                creator.StirrupMaterial = Project.ProjectDataConcrete.DefaultReinforcementMaterial;

                // The torsion check is preselected only when the section has no stirrups yet, so
                // the first stirrup set defaults to also carrying torsion.
                if (creator is ReinfCreatorStirrupAroundBars || creator is ReinfCreatorStirrupFromCss)
                {
                    (creator as ReinfCreatorStirrups).TorsionCheck = SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count == 0;

                    PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, creator, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                    bool? result = dialog.ShowDialog();
                    if (result == true)
                    {
                        var tempStir = creator.CreateReinforcement(Project.ConcreteSetup, true);
                        ShowReinfCreatorNonconf(tempStir);
                        SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                        NotifyVisibilityChanged();
                        UpdateView(null);
                        UpdateCrossSectionProperties("CssStirrup");
                    }
                }
                else if (creator is ShearLoopedBarsCreator)
                {
                    (creator as ShearLoopedBarsCreator).SetMinAnchorageLengthShearReinfFuncs(MinAnchorageLengthShearReinf);
                    ShearLoopedBarsCreatorVM creatorVM = new ShearLoopedBarsCreatorVM(creator as ShearLoopedBarsCreator);
                    PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, creatorVM, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                    bool? result = dialog.ShowDialog();
                    if (result == true)
                    {
                        // Looped bars are built with CreateShearLoopedBar rather than
                        // CreateReinforcement. Their properties are refreshed under
                        // "CssLoopedBar".
                        var tempStir = creatorVM.Creator.CreateShearLoopedBar(Project.ConcreteSetup, true);
                        ShowReinfCreatorNonconf(tempStir);
                        SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                        NotifyVisibilityChanged();
                        UpdateView(null);
                        UpdateCrossSectionProperties("CssLoopedBar");
                    }
                }
            }
            else
            {
                // For a general stirrup the dialog edits a plain data object first. A creator is
                // built and configured only after the dialog is accepted.
                StirrupCreatorVMData data;
                data = new StirrupCreatorVMData(Project.ProjectDataConcrete.DefaultReinforcementMaterial,
                                                SelectedSingleCheckSection.ReinfSection,
                                                SelectedSingleCheckSectionLcsRotation(),
                                                MinStirrupDiameterOfMandrel);
                data.TorsionCheck = SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count == 0;
                data.CanTorsionCheck = true;

                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, data, false, limitValueProvider, System.Windows.Application.Current.MainWindow);

                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    ReinfCreatorGeneralStirrup createGeneralStirrups = new ReinfCreatorGeneralStirrup();
                    var reinfSect = SelectedSingleCheckSection.ReinfSection;
                    bool isModifiableForTendonType = Project.RcsModeler == null || Project.RcsModeler.GetFunctionality().Any(r => r == RcsFuncion.CTC);
                    // If configuration fails here, the values just entered in the dialog are
                    // discarded without any message.
                    if (!createGeneralStirrups.SetReinfSectionAndComponent(reinfSect, 0, SelectedSingleCheckSectionLcsRotation(), GetMatMprlToProjectControl(), MinStirrupDiameterOfMandrel, MaxShearReinfDist, MinLongReinfDist, SelectedSingleCheckSection.CheckMember, isModifiableForTendonType))
                    {
                        return;
                    }

                    // Copies each edited value from the data object onto the creator, including
                    // the stirrup vertices taken from GeometryPoints.
                    createGeneralStirrups.StirrupMaterial = data.StirrupMaterial;
                    createGeneralStirrups.StirrupDiameter = data.StirrupDiameter;
                    createGeneralStirrups.BaseStirrupDistance = data.BaseStirrupDistance;
                    createGeneralStirrups.ShearCheck = data.ShearCheck;
                    createGeneralStirrups.TorsionCheck = data.TorsionCheck;
                    createGeneralStirrups.DiameterOfMandrel = data.DiameterOfMandrel;
                    createGeneralStirrups.StirrupVert = data.GeometryPoints;

                    var temp = createGeneralStirrups.CreateReinforcement(Project.ConcreteSetup, true);

                    ShowReinfCreatorNonconf(temp);
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    NotifyVisibilityChanged();
                    UpdateView(null);
                    UpdateCrossSectionProperties("CssStirrup");
                }
            }
        }
        private bool CanCreateStirrup(object param)
        {
            return true;
        }

        /// <summary>
        /// Each rule method below forwards to viewModelOperations and returns null-able limits.
        /// They are handed to creators as callbacks.
        /// </summary>
        private double? MinStirrupDiameterOfMandrel(double stirrupDiameter)
        {
            return viewModelOperations.MinStirrupDiameterOfMandrel(stirrupDiameter);
        }
        private double? MaxShearReinfDist(double reinfDiameter, double stirrupDiameter, double minCssDimension, double effHeight, bool isColumn)
        {
            // A fixed value of 90° in radians is passed under the name momentCapacity.
            double momentCapacity = Geometry.Degree90Radian;

            // The isColumn flag selects the member type used for the spacing rule: true gives
            // Column, false gives Beam.
            GALVENO.StructModel.Structure.MemberType memberType = isColumn ? GALVENO.StructModel.Structure.MemberType.Column : GALVENO.StructModel.Structure.MemberType.Beam;

            return viewModelOperations.MaxShearReinfDist(reinfDiameter, stirrupDiameter, minCssDimension, effHeight, momentCapacity, memberType);
        }
        private double? MinLongReinfDist(double diameter, GALVENO.StructModel.Libraries.Material.IMaterial concrete, int numLayers)
        {
            return viewModelOperations.MinLongReinfDist(diameter, concrete, numLayers);
        }
        private double? MinAnchorageLengthShearReinf(double diameter)
        { return viewModelOperations.MinAnchorageLengthShearReinf(diameter); }

        /// <summary>
        /// Does nothing when viewModelOperations is null.
        /// </summary>
        private void CreateEffShearCss(object param)
        {
            if (viewModelOperations != null)
            {
                viewModelOperations.CreateEffShearCss(container);
            }
        }
        private bool CanCreateEffShearCss(object param)
        { return true; }

        /// <summary>
        /// Does nothing when viewModelOperations is null.
        /// </summary>
        private void CreateEffStirrupTorsion(object param)
        {
            if (viewModelOperations != null)
            {
                viewModelOperations.CreateEffStirrupTorsion(container);
            }
        }
        private bool CanCreateEffStirrupTorsion(object param)
        { return true; }

        /// <summary>
        /// Dispatches on the command parameter string. A non-string or any other value yields null
        /// or a mismatch, so nothing is created. The checks navigation state is re-raised
        /// afterwards because tendons can change which checks apply.
        /// </summary>
        private void CreateTendon(object param)
        {
            if (param as string == "TendonInRow")
            {
                CreateTendonAndDuct(new TendonCreatorInLayerCollection());
                NavigateChecksCommand.RaiseCanExecuteChanged();
            }
            else if (param as string == "TendonOnEdge")
            {
                CreateTendonAndDuct(new TendonCreatorOnCssEdgeCollection());
                NavigateChecksCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Shared by tendons and tendon ducts. The creator is configured and given a default layer
        /// before the cross-section check. When the section has no cross-section, no dialog opens
        /// and nothing is created.
        /// </summary>
        private void CreateTendonAndDuct(TendonCreatorCollectionBase tendonCretor)
        {
            tendonCretor.SetReinfSectionAndComponent(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSectionLcsRotation());
            tendonCretor.TendonMaterial = Project.ProjectDataConcrete.DefaultTendonMaterial;
            tendonCretor.ConcSetup = Project.ConcreteSetup;
            tendonCretor.CreateDefaultLayer();

            if (SelectedSingleCheckSection.ReinfSection.CrossSection != null)
            {
                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, tendonCretor, false, limitValueProvider, System.Windows.Application.Current.MainWindow);
                bool? result = dialog.ShowDialog();
                if (result == true)
                {
                    tendonCretor.CreateTendons(Project.ConcreteSetup);
                    SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                    NotifyVisibilityChanged();
                    // Clears the active reinforcement group selection before the view is
                    // refreshed.
                    actSelectedReinfGroup = null;
                    UpdateView(null);
                }
            }
        }

        private bool CanCreateTendon(object param)
        {
            return true;
        }

        /// <summary>
        /// Same dispatch as CreateTendon but for ducts. Unlike CreateTendon, it does not re-raise
        /// the checks navigation command.
        /// </summary>
        private void CreateTendonDuct(object param)
        {
            if (param as string == "TendonDuctInRow")
            {
                CreateTendonAndDuct(new TendonDuctCreatorInLayerCollection());
            }
            else if (param as string == "TendonDuctOnEdge")
            {
                CreateTendonAndDuct(new TendonDuctCreatorOnCssEdgeCollection());
            }
        }
        private bool CanCreateTendonDuct(object param)
        {
            return true;
        }
    }
}
