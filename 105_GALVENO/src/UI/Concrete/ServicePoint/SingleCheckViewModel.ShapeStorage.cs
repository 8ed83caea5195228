/*
 * Previews generated reinforcement, adds cuts to the selected section, refreshes toolbar
 * visibility, and stores default dimensions for each cross-section shape type between sessions.
 * Shape defaults live as one XML string in the application settings: a ShapeTemplates root holds
 * one child per shape type, named by the enum value, with one child element per dimension.
 * GetCssShape and SaveCssShape route each shape type to a pair of load and save methods. Loading
 * builds a default shape and overrides each dimension from storage, falling back value by value to
 * the shape's own default. Saving re-reads the stored root, clears or creates the shape's element,
 * writes the current dimensions and persists the whole settings string.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Linq;
using Prism.Events;
using CI.Common;
using CI.Common.Services;
using MessageBoxResult = System.Windows.MessageBoxResult;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.ReinforcementMeaning;
using GALVENO.Services.Concrete.ReinforcedSection.SoftwareMembraneData;
using GALVENO.Services.Concrete.ServicePoint.SoftwareMembraneData;
using GALVENO.Services.ServicesPresentTypes;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.SingleCheck;
using GALVENO.UI.Concrete.ServicePoint.Helpers;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.DefaultSoftBehavior;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicesPresentation.DesignEngine;
using GALVENO.UI.Concrete.ServicesPresentation.ViewModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.ConcServicePresentation;
using Prism.Commands;
using Microsoft.Win32;
using System.Windows;
using GALVENO.UI.Concrete.ServicesPresentation;
using GALVENO.UI.Concrete.AnalysisParams;
using GALVENO.Concrete.AnalysisParams.ViewModel;
using GALVENO.UI.Concrete.AnalysisParams.ViewModel;

using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection.ReinfBar;
using System.Linq;


namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel
        : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        /// <summary>
        /// Shows what a reinforcement creator would produce without touching the real section. It
        /// fills a scratch copy and switches the view to the preview state. With no creator or no
        /// cross-section, it shows the real section in the normal reinforcement state instead.
        /// </summary>
        private void PreviewReinf(ReinfCreatorSectBase creator)
        {

            if (creator != null && SelectedSingleCheckSection.ReinfSection.CrossSection != null)
            {
                // A one-layer two-way slab creator gets no preview, and the view is left as it is.
                if (creator is ReinfCreatorTwoWaySlabOneLayer)
                    return;

                // The scratch section is built on a clone of the selected cross-section whenever
                // it is not the selected section object itself. Edits made during preview
                // therefore stay off the real geometry.
                if ((tempReinfSection == null) || (tempReinfSection != SelectedSingleCheckSection.ReinfSection))
                    tempReinfSection = new ReinfSection(SelectedSingleCheckSection.ReinfSection.CrossSection.Clone() as ICrossSection);

                // The selected group is cleared because the reinforcement it may point to is about
                // to be wiped from the scratch section.
                actSelectedReinfGroup = null;
                // Every flag is true, so the scratch section starts with no reinforcement of any
                // kind and the preview shows only what the creator adds.
                tempReinfSection.DeleteAllReinforcement(true, true, true, true, true, true);

                // True when the project has no modeler, or when the modeler lists nonlinear member
                // design among its functions.
                bool noModelerOrNonlinearMemberDesign = Project.RcsModeler == null ||
                    Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.NonlinMemberDesign);

                // Reinforcement is created and shown only if the creator accepts the section and
                // parameters. If this returns false, the previously shown view stays on screen.
                if (creator.SetReinfSectionAndComponent(tempReinfSection, 0, SelectedSingleCheckSectionLcsRotation(),
                    GetMatMprlToProjectControl(),
                    MinStirrupDiameterOfMandrel, MaxShearReinfDist, MinLongReinfDist, SelectedSingleCheckSection.CheckMember,
                    noModelerOrNonlinearMemberDesign))
                {
                    creator.CreateReinforcement(null, true);
                    UpdateViewReinfSection(tempReinfSection, "CssReinforcementPreview");
                }
            }
            else
                UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, "CssReinforcement");
        }
        
        /// <summary>
        /// Always returns true, so the preview command is never disabled.
        /// </summary>
        private bool CanPreviewReinf(ReinfCreatorSectBase arg)
        {

            return true;
        }

        /// <summary>
        /// Delegates to the operations object. When that object is null the command does nothing.
        /// </summary>
        private void ConcreteStrengthReduction(object param)
        {
            if (viewModelOperations != null)
                viewModelOperations.PresentConcreteStrenghtReductionFactor(container);

        }

        /// <summary>
        /// Null-guarded in the same way; with no operations object the reset is skipped.
        /// </summary>
        internal void ResetConcreteStrengthReductionFactor()
        {
            if (viewModelOperations != null)
            {
                viewModelOperations.ResetConcreteStrengthReductionFactor();
            }
        }

        /// <summary>
        /// Opens a modal property dialog bound to a cut-data object built from the selected
        /// section. A new cut is added to the cross-section only when the dialog is confirmed.
        /// </summary>
        private void CreateCut(object param)
        {
            var cutData = new CutCreatorVMData(SelectedSingleCheckSection.ReinfSection);
            PropEditDialog dial = new PropEditDialog(Project.ContainerStorage, container, cutData, false, limitValueProvider, Application.Current.MainWindow);

            var result = dial.ShowDialog();
            // ShowDialog returns a nullable bool. Both null and false count as cancel, and nothing
            // changes.
            if (result.HasValue && result.Value)
            {
                var reinfCs = SelectedSingleCheckSection.ReinfSection;
                var cut = new CssCut(cutData.TotalPoint, cutData.DirectionType, cutData.Direction, cutData.Side);
                reinfCs.CrossSection.Cuts.AddCut(cut);

                // Results computed for the old geometry are discarded before the view is redrawn,
                // because the cut changes the section shape.
                SelectedSingleCheckSection.ReinfSection.DeleteResultsEvent();
                UpdateView();
            }
        }

        private bool CanCreateCut(object param)
        {
            return true;
        }

        /// <summary>
        /// Updates toolbar button visibility for the current presentation state. In some states it
        /// first forces navigation back when the section lacks what that state needs.
        /// </summary>
        private void RefreshToolbarView()
        {
            // the toolbar command view
            if (ControlerState == ConcServicePresentStateEnum.CssShape
                || ControlerState == ConcServicePresentStateEnum.CssReinforcement
                || ControlerState == ConcServicePresentStateEnum.CssTendon
                || ControlerState == ConcServicePresentStateEnum.Sections
                || ControlerState == ConcServicePresentStateEnum.ReinforcedCrossSections
                || ControlerState == ConcServicePresentStateEnum.DesignMembers)
            {
                if (SelectedSingleCheckSection != null && SelectedSingleCheckSection.ReinfSection != null)
                {
                    if (ControlerState == ConcServicePresentStateEnum.CssReinforcement
                        || ControlerState == ConcServicePresentStateEnum.CssTendon)
                    {
                        // The reinforcement and tendon states cannot be shown without a
                        // cross-section. The navigator is reset with an all-zero setting and the
                        // current state is navigated again.
                        if (SelectedSingleCheckSection.ReinfSection.CrossSection == null)
                        {
                            var setting = new NavigatorSetting(0, 0, 0);
                            eventAggregator.GetEvent<ResetControlEvent>().Publish(setting);

                            NavigateCss(this.ControlerState);
                        }
                    }

                    NotifyVisibilityChanged();
                }
            }
            else
          if (ControlerState == ConcServicePresentStateEnum.TimeAxis)
            {
                // In the time-axis state, visibility is re-notified only while the fatigue-check
                // button is visible.
                if (this.BtnFatigueCheckVisibility == Visibility.Visible)
                    NotifyVisibilityChanged();
            }
            else
           if (ControlerState == ConcServicePresentStateEnum.SectionLoad)
            {
                NotifyVisibilityChanged();
            }

            // Runs on every call, whatever the state, so the navigate command re-queries whether
            // it can execute.
            NavigateCssCommand.RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Sets the presented result combination to SLS. Nothing happens if there is no project or
        /// no result presentation setting.
        /// </summary>
        private void SetDefaultResultCombi()
        {
            if (Project != null && Project.ResultPresentationSetting != null)
                Project.ResultPresentationSetting.ActualResultCombi = ActualResultCombi.SLS;
        }



        #region CrossSectionShape - Save & Load

        /// <summary>
        /// Loads a helper type by name through reflection at call time. Passing true to GetType
        /// makes a missing type throw rather than return null.
        /// </summary>
        private Type LoadCSSAssembly()
        {
            return Assembly.Load("SyneLin.WsLibCssClient").GetType("SyneLin.WsLibCssClient.CrossSectionHelper", true);
        }

        /// <summary>
        /// Same reflective load as above, but for the other helper type in the same assembly.
        /// </summary>
        private Type LoadGrcsAssembly()
        {
            return Assembly.Load("SyneLin.WsLibCssClient").GetType("SyneLin.WsLibCssClient.GrcsHelper", true);
        }

        /// <summary>
        /// Turns a polygon into a polyline with the continuator helper and wraps it as a
        /// single-outline region.
        /// </summary>
        private IRegion2D CreateGeometryFromPolygon(IPolygon2D polygon)
        {
            IPolyLine2D polyLine;
            Polygon2DContinuator.CreatePolyLine2D(polygon, out polyLine);
            return new Region2D(polyLine);
        }
        #endregion
        /// <summary>
        /// Returns a default region for the shape type, with stored dimensions applied. Several
        /// shape types share one loader, which receives the type to pick the concrete class and the
        /// storage key. Types not listed return null.
        /// </summary>
        private IRegion2D GetCssShape(ShapeType shapeType)
        {
            switch (shapeType)
            {
                case ShapeType.Rectangle:
                case ShapeType.RectangleCompressionMember:
                case ShapeType.RectangleSlab:
                case ShapeType.RectangleTwoWaySlab:
                    return LoadRectangle(shapeType);
                case ShapeType.RectangleHollow:
                    return LoadRectangleHollow(shapeType);
                case ShapeType.ShapeT:
                case ShapeType.ShapeT1:
                case ShapeType.ShapeT2:
                    return LoadShapeT(shapeType);
                case ShapeType.ShapeTChamfer:
                case ShapeType.ShapeTChamferClosedStirrup:
                    return LoadShapeTChamfer(shapeType);
                case ShapeType.ShapeTrev:
                case ShapeType.ShapeTrev1:
                case ShapeType.ShapeTrev2:
                    return LoadShapeTrev(shapeType);
                case ShapeType.ShapeI:
                case ShapeType.ShapeI1:
                    return LoadShapeI(shapeType);
                case ShapeType.ShapeLr:
                    return LoadShapeLr(shapeType);
                case ShapeType.ShapeLl:
                    return LoadShapeLl(shapeType);
                case ShapeType.ShapeU:
                    return LoadShapeU(shapeType);
                case ShapeType.ShapeZ:
                    return LoadShapeZ(shapeType);
                case ShapeType.ShapeS:
                    return LoadShapeS(shapeType);
                case ShapeType.ShapeTrapezoid:
                    return LoadShapeTrapezoid(shapeType);
                case ShapeType.ShapeO:
                case ShapeType.ShapeOClosedStirrup:
                    return LoadShapeO(shapeType);
                case ShapeType.ShapeOHollow:
                    return LoadShapeOHollow(shapeType);
                case ShapeType.ShapeOval:
                    return LoadShapeOval(shapeType);
                case ShapeType.ShapeTT:
                case ShapeType.ShapeTTReversed:
                    return LoadShapeTT(shapeType);
                case ShapeType.ShapeCell:
                case ShapeType.ShapeCell2:
                    return LoadShaneCellBase(shapeType);
                case ShapeType.ShapeBeamShapeBox:
                    return LoadShapeBeamShapeBox(shapeType);
                case ShapeType.ShapeBeamShapeBox1:
                    return LoadShapeBeamShapeBox1(shapeType);
                case ShapeType.ShapeBeamShapeRevU:
                    return LoadShapeBeamShapeRevU(shapeType);
                case ShapeType.ShapeBeamShapeIHaunchChamferAssym:
                    return LoadShapeBeamShapeIHaunchChamferAssym(shapeType);
                case ShapeType.ShapeBeamShapeIHaunchChamfer:
                    return LoadShapeBeamShapeIHaunchChamfer(shapeType);
                case ShapeType.ShapeBeamShapeTrevChamferHaunchS:
                    return LoadShapeBeamShapeTrevChamferHaunchS(shapeType);
                case ShapeType.ShapeBeamShapeTrevChamferHaunchD:
                    return LoadShapeBeamShapeTrevChamferHaunchD(shapeType);
                // Both trapezoid-sheet variants go to the same loader, which picks the positive or
                // negative class from the type.
                case ShapeType.RectOnTrapezoidSheet:
                    return LoadRectOnTrapezoidSheet(shapeType);
                case ShapeType.RectOnTrapezoidSheetNeg:
                    return LoadRectOnTrapezoidSheet(shapeType);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Mirror of GetCssShape for saving. Types with no case are skipped silently, so their
        /// dimensions are never stored.
        /// </summary>
        private void SaveCssShape(ShapeType shapeType, IRegion2D region)
        {

            switch (shapeType)
            {
                case ShapeType.Rectangle:
                case ShapeType.RectangleCompressionMember:
                case ShapeType.RectangleSlab:
                case ShapeType.RectangleTwoWaySlab:
                    {
                        SaveRectangle(shapeType, region);
                        return;
                    }
                case ShapeType.RectangleHollow:
                    {
                        SaveRectangleHollow(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeT:
                case ShapeType.ShapeT1:
                case ShapeType.ShapeT2:
                    {
                        SaveShapeT(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeTChamfer:
                case ShapeType.ShapeTChamferClosedStirrup:
                    {
                        SaveShapeTChamfer(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeTrev:
                case ShapeType.ShapeTrev1:
                case ShapeType.ShapeTrev2:
                    {
                        SaveShapeTrev(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeI:
                case ShapeType.ShapeI1:
                    {
                        SaveShapeI(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeLr:
                        {
                            SaveShapeLr(shapeType, region);
                            return;
                        }
                case ShapeType.ShapeLl:
                        {
                            SaveShapeLl(shapeType, region);
                            return;
                        }
                case ShapeType.ShapeTT:
                case ShapeType.ShapeTTReversed:
                        {
                            SaveShapeTT(shapeType, region);
                            return;
                        }
                case ShapeType.ShapeU:
                {
                    SaveShapeU(shapeType, region);
                    return;
                }
                case ShapeType.ShapeZ:
                {
                    SaveShapeZ(shapeType, region);
                    return;
                }
                case ShapeType.ShapeS:
                {
                    SaveShapeS(shapeType, region);
                    return;
                }
                case ShapeType.ShapeTrapezoid:
                    {
                        SaveShapeTrapezoid(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeO:
                case ShapeType.ShapeOClosedStirrup:
                    {
                        SaveShapeO(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeOHollow:
                    {
                        SaveShapeOHollow(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeOval:
                    {
                        SaveShapeOval(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeCell:
                case ShapeType.ShapeCell2:
                    {
                        SaveShapeCellBase(shapeType, region);
                        return;
                    }
                case ShapeType.ShapeBeamShapeBox:
                {
                    SaveShapeBeamShapeBox(shapeType, region);
                    return;
                }
                case ShapeType.ShapeBeamShapeBox1:
                {
                    SaveShapeBeamShapeBox1(shapeType, region);
                    return;
                }
                case ShapeType.ShapeBeamShapeRevU:
                {
                    SaveShapeBeamShapeRevU(shapeType, region);
                    return;
                }
                case ShapeType.ShapeBeamShapeIHaunchChamferAssym:
                {
                    SaveShapeBeamShapeIHaunchChamferAssym(shapeType, region);
                    return;
                }
                case ShapeType.ShapeBeamShapeIHaunchChamfer:
                {
                    SaveShapeBeamShapeIHaunchChamfer(shapeType, region);
                    return;
                }
                case ShapeType.ShapeBeamShapeTrevChamferHaunchS:
                {
                    SaveShapeBeamShapeTrevChamferHaunchS(shapeType, region);
                    return;
                }
                case ShapeType.ShapeBeamShapeTrevChamferHaunchD:
                {
                    SaveShapeBeamShapeTrevChamferHaunchD(shapeType, region);
                    return;
                }
                case ShapeType.RectOnTrapezoidSheet:
                case ShapeType.RectOnTrapezoidSheetNeg:
                {
                    SaveRectOnTrapezoidSheet(shapeType, region);
                        return;
                }

            }
        }

        /// <summary>
        /// Returns the stored element for one shape, or null. Element gives null when the child is
        /// absent. XElement.Parse throws on an empty or malformed settings string, and the catch
        /// turns that into null too, so callers just fall back to defaults.
        /// </summary>
        private XElement TryFindShapeElement(string name)
        {
            try
            {
                return XElement.Parse(global::GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.ShapeTemplates).Element(name);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// On empty or unparseable settings text a fresh empty root is returned. The next save then
        /// overwrites the stored text, and entries for other shapes are lost with it.
        /// </summary>
        private XElement LoadOrCreateRoot()
        {
            try
            {
                return XElement.Parse(global::GALVENO.UI.Concrete.ServicePoint.Properties.Settings.Default.ShapeTemplates);
            }
            catch
            {
                return new XElement("ShapeTemplates");
            }
        }

        /// <summary>
        /// Reusing an existing element keeps its place in the root. RemoveAll drops its child
        /// elements and attributes, so dimensions from an older layout cannot survive next to the
        /// new ones.
        /// </summary>
        private XElement FindAndClearOrCreateElement(XElement root, string name)
        {
            var element = root.Element(name);
            if (element != null)
            {
                element.RemoveAll();
            }
            else
            {
                element = new XElement(name);
                root.Add(element);
            }
            return element;
        }

        /// <summary>
        /// The whole root is serialized back into the single settings string and written to the
        /// user settings store. Every save rewrites all shape entries together.
        /// </summary>
        private void SaveRoot(XElement root)
        {
            Settings.Default.ShapeTemplates = root.ToString();
            Settings.Default.Save();
        }

        /// <summary>
        /// Parses with the invariant culture. XElement writes doubles in invariant form, so a value
        /// such as 0.25 reads back the same whatever the UI locale. A missing element causes an
        /// exception on e.Value, which is caught and yields the default.
        /// </summary>
        private double DoubleConvertFrom(XElement e, double defaultValue)
        {
            try
            {
                return (double)new DoubleConverter().ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, e.Value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Boolean counterpart of DoubleConvertFrom. An absent element or text that is not a
        /// boolean returns the given default.
        /// </summary>
        private bool BoolConvertFrom(XElement e, bool defaultValue)
        {
            try
            {
                return (bool)new BooleanConverter()
                    .ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, e.Value);
            }
            catch
            {
                return defaultValue;
            }
        }

        #region Rectangle

        /// <summary>
        /// Picks the rectangle class from the shape type and gives the slab-like classes fixed
        /// height values at construction. Example: with B stored as 0.4 and no H element, the width
        /// becomes 0.4 and the height keeps the class's own default.
        /// </summary>
        private IRegion2D LoadRectangle(ShapeType shapeType)
        {
            const double topHeight = .2;
            const double slabTotalHeight = 1d;
            Rectangle2D rect;
            switch (shapeType)
            {
                case ShapeType.RectangleCompressionMember:
                    rect = new Rectangle2DCompressionMember(true);
                    break;
                case ShapeType.RectangleSlab:
                    rect = new Rectangle2DSlab(slabTotalHeight, topHeight, true);
                    break;
                case ShapeType.RectangleTwoWaySlab:
                    rect = new RectangleTwoWaySlab(slabTotalHeight, topHeight, true);
                    break;
                case ShapeType.ShapeOval:
                    rect = new ShapeOval(slabTotalHeight, topHeight, true);
                    break;
                default:
                    rect = new Rectangle2D(true);
                    break;
            }

            // The key is the enum name, for example "RectangleSlab". Each variant therefore keeps
            // its own stored dimensions, even though all of them share this loader.
            var e = TryFindShapeElement(shapeType.ToString());
            if (e != null)
            {
                double b = DoubleConvertFrom(e.Element("B"), rect.Width);
                double h = DoubleConvertFrom(e.Element("H"), rect.Height);

                rect.SetDimensions(b, h);
            }

            return rect;
        }

        private IRegion2D LoadRectOnTrapezoidSheet(ShapeType shapeType)
        {
            RectOnTrapezoidSheet rect = null;
            switch (shapeType)
            {
                case ShapeType.RectOnTrapezoidSheet:
                    rect = new RectOnTrapezoidSheet(true);
                    break;
                case ShapeType.RectOnTrapezoidSheetNeg:
                    rect = new RectOnTrapezoidSheetNeg(true);
                    break;
            }

            // Only the two trapezoid-sheet types create a shape here. Any other type leaves the
            // variable null and returns null.
            if (rect == null)
                return null;

            // All six values are read by name, each with its own fallback. A partly written
            // element still yields a complete set of dimensions.
            var e = TryFindShapeElement(shapeType.ToString());
            if (e != null)
            {
                double b = DoubleConvertFrom(e.Element("B"), rect.Width);
                double h = DoubleConvertFrom(e.Element("H"), rect.Height);
                double sh = DoubleConvertFrom(e.Element("SH"), rect.SheetHeight);
                double swa = DoubleConvertFrom(e.Element("SWA"), rect.SheetWidthA);
                double swb = DoubleConvertFrom(e.Element("SWB"), rect.SheetWidthB);
                double swbtot = DoubleConvertFrom(e.Element("SWBTot"), rect.SheetWidthBTot);

                // Arguments go in the order width, height, sheet height and the three sheet
                // widths, matching the tags read above.
                rect.SetDimensions(b, h, sh, swa, swb, swbtot);
            }

            return rect;
        }

        /// <summary>
        /// Writes the six dimensions under the same tag names the loader reads. Renaming a tag on
        /// one side only would make loading fall back to defaults without any error.
        /// </summary>
        private void SaveRectOnTrapezoidSheet(ShapeType shapeType, IRegion2D region)
        {
            var rect = region as RectOnTrapezoidSheet;
            var root = LoadOrCreateRoot();
            if (root != null)
            {
                var e = FindAndClearOrCreateElement(root, shapeType.ToString());
                e.Add(new XElement("B", rect.Width));
                e.Add(new XElement("H", rect.Height));
                e.Add(new XElement("SH", rect.SheetHeight));
                e.Add(new XElement("SWA", rect.SheetWidthA));
                e.Add(new XElement("SWB", rect.SheetWidthB));
                e.Add(new XElement("SWBTot", rect.SheetWidthBTot));
                SaveRoot(root);
            }
        }

        /// <summary>
        /// Stores only width and height. The fixed construction values used by the slab variants
        /// are not saved, because the loader supplies them again.
        /// </summary>
        private void SaveRectangle(ShapeType shapeType, IRegion2D region)
        {
            var rect = region as Rectangle2D;
            var root = LoadOrCreateRoot();
            if (root != null)
            {
                var e = FindAndClearOrCreateElement(root, shapeType.ToString());
                e.Add(new XElement("B", rect.Width));
                e.Add(new XElement("H", rect.Height));
                SaveRoot(root);
            }
        }

        #endregion

        #region RectangleHollow

        /// <summary>
        /// Reads the overall size and the four wall thicknesses. Each one missing or unparseable
        /// keeps the default of the newly built hollow rectangle.
        /// </summary>
        private IRegion2D LoadRectangleHollow(ShapeType shapeType)
        {
            var rect = new Rectangle2DHollow(true);
            var e = TryFindShapeElement(shapeType.ToString());
            if (e != null)
            {
                double b = DoubleConvertFrom(e.Element("B"), rect.B);
                double h = DoubleConvertFrom(e.Element("H"), rect.H);
                double tb = DoubleConvertFrom(e.Element("Tb"), rect.Tb);
                double tl = DoubleConvertFrom(e.Element("Tl"), rect.Tl);
                double tt = DoubleConvertFrom(e.Element("Tt"), rect.Tt);
                double tr = DoubleConvertFrom(e.Element("Tr"), rect.Tr);

                // SetDimensions takes top thickness before left, while the tags are written as Tb,
                // Tl, Tt, Tr. Values are read by name, so tag order in the XML does not matter.
                rect.SetDimensions(b, h, tb, tt, tl, tr);
            }

            return rect;
        }

        /// <summary>
        /// Writes the overall size and four thicknesses under the tag names LoadRectangleHollow
        /// expects.
        /// </summary>
        private void SaveRectangleHollow(ShapeType shapeType, IRegion2D region)
        {
            var rect = region as Rectangle2DHollow;
            var root = LoadOrCreateRoot();
            if (root != null)
            {
                var e = FindAndClearOrCreateElement(root, shapeType.ToString());
                e.Add(new XElement("B", rect.B));
                e.Add(new XElement("H", rect.H));
                e.Add(new XElement("Tb", rect.Tb));
                e.Add(new XElement("Tl", rect.Tl));
                e.Add(new XElement("Tt", rect.Tt));
                e.Add(new XElement("Tr", rect.Tr));
                SaveRoot(root);
            }
        }

        #endregion

        #region ShapeT

        /// <summary>
        /// Selects among the three T-shape classes. GetCssShape routes only ShapeT, ShapeT1 and
        /// ShapeT2 here, so the base-class branch is reached only if another type is passed in.
        /// </summary>
        private IRegion2D LoadShapeT(ShapeType shapeType)
        {
            ShapeTBase shapeT;
            switch (shapeType)
            {
                case ShapeType.ShapeT:
                    shapeT = new ShapeT(true);
                    break;
                case ShapeType.ShapeT1:
                    shapeT = new ShapeT1(true);
                    break;
                case ShapeType.ShapeT2:
                    shapeT = new ShapeT2(true);
                    break;
                default:
                    shapeT = new ShapeTBase(true);
                    break;
            }

            // Reads width, height, flange and wall values plus both haunches. Each one falls back
            // separately to the value of the freshly built T shape.
            var e = TryFindShapeElement(shapeType.ToString());
            if (e != null)
            {
                double b = DoubleConvertFrom(e.Element("B"), shapeT.Width);
                double h = DoubleConvertFrom(e.Element("H"), shapeT.Height);
                double tf = DoubleConvertFrom(e.Element("Tf"), shapeT.TopFlangeWidth);
                double tw = DoubleConvertFrom(e.Element("Tw"), shapeT.WallWidth);
                double tfh = DoubleConvertFrom(e.Element("Tfh"), shapeT.TopFlangeHaunch);
                double twh = DoubleConvertFrom(e.Element("Twh"), shapeT.WallHaunch);

                shapeT.SetDimensions(b, h, tf, tw, tfh, twh);
            }

            return shapeT;
        }

        #endregion
    }
}
