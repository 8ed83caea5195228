/*
 * Turns a position along a prestressed design member into a drawing of the cross-section found
 * there, built for binding from a WPF view. The total length of the member's one-dimensional
 * members limits the position, and each position change raises change notifications for the
 * derived values. Those values are found by walking the members, adding up their lengths, to find
 * the current member and the relative position on it, and from that the element and cross-section.
 * CssScene draws that section, its reinforcement and the tendons cut by it into a Scene2D grid.
 * CssPresentation rebuilds the scene on each read and hands back one reused auto-zoom control.
 */
using CI.Common;
using CI.Common.UnitConverters;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Prestress.TendonDesignerProject;
using CI.SceneDrw2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Prestress;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Services.Prestress;

public class CssViewModel : NotifyPropertyChangedImpl, IDisposable
{
    /// <summary>
    /// Set once by Dispose(bool), so a second call does nothing.
    /// </summary>
    private bool disposed;
    private DesignMemberViewModel designMember;
    private double cssPosition;
    private double maxCssPosition;
    private Scene2D scene;
    private Scene2DAutoZoom sceneCtrl;
    /// <summary>
    /// Makes the control zoom to fit only once, the first time the rebuilt scene has any items, so
    /// later redraws keep the user's zoom.
    /// </summary>
    private bool zoomAllScene = true;

    /// <summary>
    /// The scene and its auto-zoom control are created here and reused for every redraw; coordinate
    /// markers are turned off. SetLimits runs last, so the starting position is clamped to the
    /// member length.
    /// </summary>
    internal CssViewModel(DesignMemberViewModel designMember, double cssPosition = 0.0)
    {
        this.designMember = designMember;
        this.cssPosition = cssPosition;
        scene = new Scene2D();
        sceneCtrl = new Scene2DAutoZoom();
        sceneCtrl.DataContext = scene;
        sceneCtrl.CoordinateShapeFlags = WpfPresenterScene2D.StatusCoordShape.None;
        SetLimits();
        if (Extension.IsLesser(cssPosition, 0.0, 1e-10))
        {
            this.cssPosition = cssPosition;
        }
    }

    /// <summary>
    /// Sums the geometric length of every member of the design member into the upper limit of the
    /// position, or uses 0 when the member is missing or not valid. MaxCssPosition must be set
    /// before CssPosition, because the CssPosition setter clamps to MaxCssPosition. For example,
    /// members of 4 and 6 give a limit of 10, and an old position of 12 becomes 10.
    /// </summary>
    internal void SetLimits()
    {
        double totalLength = 0.0;
        if (designMember is not null && designMember.DesignMember is not null && PrestressedDesignMemberTools.IsValidDesignMember((IStructuralModel)null, designMember.DesignMember))
        {
            foreach (global::GALVENO.StructModel.Structure.IMember1D member in designMember.DesignMember.Members)
            {
                totalLength += GeomOperation.GetLength(member.Geometry);
            }
        }
        MaxCssPosition = totalLength;
        CssPosition = Math.Min(CssPosition, totalLength);
    }

    /// <summary>
    /// Raises every bound property, including MaxCssPosition, which the CssPosition setter leaves
    /// out, so the whole view refreshes after the design member changes outside this class.
    /// </summary>
    internal void NotifyAllProperties()
    {
        OnPropertyChanged("CssPosition");
        OnPropertyChanged("CssPositionInfo");
        OnPropertyChanged("ActualMember");
        OnPropertyChanged("ActualCssMaterial");
        OnPropertyChanged("CssPresentation");
        OnPropertyChanged("MaxCssPosition");
    }

    public double CssPosition
    {
        get
        {
            return cssPosition;
        }
        // Clamps the value to [0, MaxCssPosition] and does nothing if the result is equal to the
        // stored value within 1e-10. Otherwise it notifies every property derived from the
        // position, so the member, material and drawing are read again.
        set
        {
            double clampedPosition = Math.Max(0.0, value);
            clampedPosition = Math.Min(clampedPosition, MaxCssPosition);
            if (!Extension.IsEqual(cssPosition, clampedPosition, 1e-10))
            {
                cssPosition = clampedPosition;
                OnPropertyChanged("CssPosition");
                OnPropertyChanged("CssPositionInfo");
                OnPropertyChanged("ActualMember");
                OnPropertyChanged("ActualCssMaterial");
                OnPropertyChanged("CssPresentation");
            }
        }
    }

    /// <summary>
    /// Never below zero, even if the stored position was set negative.
    /// </summary>
    public double CssPositionInfo => Math.Max(CssPosition, 0.0);

    public double MaxCssPosition
    {
        get
        {
            return maxCssPosition;
        }
        set
        {
            if (!Extension.IsEqual(maxCssPosition, value, 1e-10))
            {
                maxCssPosition = value;
                OnPropertyChanged("MaxCssPosition");
            }
        }
    }

    /// <summary>
    /// Fixed increment of 0.5 for the position control, whatever the member length.
    /// </summary>
    public double CssStep
    {
        get
        {
            double result = 0.5;
            return result;
        }
    }

    /// <summary>
    /// Each read clears the scene, redraws it with CssScene's default options and pushes it into
    /// the control. Because the CssPosition setter notifies this property, a bound view redraws the
    /// section at each move.
    /// </summary>
    public Scene2DAutoZoom CssPresentation
    {
        get
        {
            scene.ClearItems();
            CssScene(scene);
            sceneCtrl.UpdateScene(scene, true);
            if (zoomAllScene && scene.SceneItems.Any())
            {
                sceneCtrl.PresenterScene.ZoomAll(3);
                zoomAllScene = false;
            }
            return sceneCtrl;
        }
    }

    /// <summary>
    /// Returns the member that holds the current position, or null when the design member is not
    /// valid or the position falls outside all members.
    /// </summary>
    public global::GALVENO.StructModel.Structure.IMember1D ActualMember
    {
        get
        {
            if (designMember is null || !PrestressedDesignMemberTools.IsValidDesignMember((IStructuralModel)null, designMember.DesignMember))
            {
                return null;
            }
            int actualMemberInx = ActualMemberInx;
            if (actualMemberInx < 0)
            {
                return null;
            }
            return designMember.DesignMember.Members[actualMemberInx] as global::GALVENO.StructModel.Structure.IMember1D;
        }
    }

    /// <summary>
    /// Walks the members in order, keeping the running start and end of each along the design
    /// member, and returns the first whose range holds the position within 1e-10. At a shared end
    /// point the earlier member wins: with lengths 4 and 6, position 4 gives index 0 and position 5
    /// gives index 1.
    /// </summary>
    public int ActualMemberInx
    {
        get
        {
            if (designMember is null || !PrestressedDesignMemberTools.IsValidDesignMember((IStructuralModel)null, designMember.DesignMember))
            {
                return -1;
            }
            double memberStart = 0.0;
            for (int i = 0; i < designMember.DesignMember.Members.Count; i++)
            {
                double memberEnd = memberStart + GeomOperation.GetLength((designMember.DesignMember.Members[i] as global::GALVENO.StructModel.Structure.IMember1D).Geometry);
                if (Extension.IsLesserOrEqual(memberStart, cssPosition, 1e-10) && Extension.IsGreaterOrEqual(memberEnd, cssPosition, 1e-10))
                {
                    return i;
                }
                memberStart = memberEnd;
            }
            return -1;
        }
    }

    /// <summary>
    /// Uses the same walk as ActualMemberInx but returns the relative position inside the member
    /// that is found, from 0 at its start to 1 at its end. For lengths 4 and 6 and position 5, the
    /// range is 4 to 10, so the result is (5 − 4) / (10 − 4) ≈ 0.167. It returns 0 when nothing
    /// matches.
    /// </summary>
    public double PositionOnActualMember
    {
        get
        {
            if (designMember is null || !PrestressedDesignMemberTools.IsValidDesignMember((IStructuralModel)null, designMember.DesignMember))
            {
                return 0.0;
            }
            double memberStart = 0.0;
            for (int i = 0; i < designMember.DesignMember.Members.Count; i++)
            {
                double memberEnd = memberStart + GeomOperation.GetLength((designMember.DesignMember.Members[i] as global::GALVENO.StructModel.Structure.IMember1D).Geometry);
                if (Extension.IsLesserOrEqual(memberStart, cssPosition, 1e-10) && Extension.IsGreaterOrEqual(memberEnd, cssPosition, 1e-10))
                {
                    return (CssPosition - memberStart) / (memberEnd - memberStart);
                }
                memberStart = memberEnd;
            }
            return 0.0;
        }
    }

    /// <summary>
    /// Finds the geometry segment at the relative position and uses the segment index to pick the
    /// element. The returned distance is compared with 0.5 to choose between the element's end
    /// sections.
    /// </summary>
    public ICrossSection ActualCss
    {
        get
        {
            if (ActualMember is null)
            {
                return null;
            }
            double positionOnActualMember = PositionOnActualMember;
            GeomOperation.GetSegmentAtPosition(ActualMember.Geometry, positionOnActualMember, out double distance, out int index);
            global::GALVENO.StructModel.Structure.IElement1D iElement1D = ActualMember.Elements1D[index];
            // Tapered elements get a section interpolated between their begin and end sections at
            // that distance, not one of the two end sections.
            if (iElement1D is ITaperedElement)
            {
                return CrossSectionInterpolation.InterpolateCrossSection(iElement1D.CrossSectionBegin, iElement1D.CrossSectionEnd, false, distance);
            }
            // Non-tapered elements take the end section from 0.5 on and the begin section below
            // it.
            if (Extension.IsGreaterOrEqual(distance, 0.5, 1e-10))
            {
                return iElement1D.CrossSectionEnd;
            }
            return iElement1D.CrossSectionBegin;
        }
    }

    /// <summary>
    /// Uses the same segment lookup as ActualCss, so the element returned here is the one whose
    /// section ActualCss gives.
    /// </summary>
    public global::GALVENO.StructModel.Structure.IElement1D ActualElement1D
    {
        get
        {
            if (ActualMember is null)
            {
                return null;
            }
            double positionOnActualMember = PositionOnActualMember;
            GeomOperation.GetSegmentAtPosition(ActualMember.Geometry, positionOnActualMember, out double distance, out int index);
            return ActualMember.Elements1D[index];
        }
    }

    /// <summary>
    /// Joins the material names of all components of the current section with ", ", so materials A
    /// and B give "A, B". The result is empty when there is no section or it has no components.
    /// </summary>
    public string ActualCssMaterial
    {
        get
        {
            string materialNames = string.Empty;
            if (ActualCss is not null && ActualCss.Components.Items.Any())
            {
                foreach (ICssComponent component in ActualCss.Components.Items)
                {
                    materialNames += (materialNames.Equals(string.Empty) ? ((IModelItem)component.Material).Name : (", " + ((IModelItem)component.Material).Name));
                }
            }
            return materialNames;
        }
    }

    /// <summary>
    /// Clears sceneAll and, for a valid design member and a position on one of its members, draws
    /// the section with any stirrups and longitudinal bars passed in. It adds each tendon strand
    /// cut at that position and, if asked, tendon dimension lines, tendon labels and a position
    /// header, all arranged as block grids. A negative textHeight asks for fixed-size dimension
    /// text, and its absolute value is used as the height.
    /// </summary>
    public void CssScene(Scene2D sceneAll, global::GALVENO.StructModel.Structure.ITendon actualTendon = null, IList<global::GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase> longReinf = null, global::GALVENO.Services.Concrete.ReinforcedSection.ICssShearReinf shearReinf = null, ViewCssDimLines viewDimLines = ViewCssDimLines.viewNoDimLines, double textHeight = -0.003, bool tendonSelectable = false, bool printHeader = false)
    {
        if (sceneAll == null)
        {
            return;
        }
        sceneAll.ClearItems();
        if (designMember is null || !PrestressedDesignMemberTools.IsValidDesignMember((IStructuralModel)null, designMember.DesignMember))
        {
            return;
        }
        Scene2D sectionScene = new Scene2D();
        List<Tuple<Scene2D, double>> tendonLabels = new List<Tuple<Scene2D, double>>();
        int actualMemberInx = ActualMemberInx;
        if (actualMemberInx >= 0)
        {
            global::GALVENO.StructModel.Structure.IMember1D activeMember = ActualMember;
            Matrix trans = default(Matrix);
            double rotationAngle = 0.0;
            // The base rotation always comes from the presentation attribute of the first element
            // of the first member, whichever member is current.
            IPresentationAttribute attribute = ((designMember.DesignMember.Members[0] as global::GALVENO.StructModel.Structure.IMember1D).Elements1D[0] as IMemberAttributes).GetAttribute<IPresentationAttribute>();
            if (attribute is not null)
            {
                rotationAngle = attribute.CssRotation;
            }
            IPrestressedAttribute prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute((IStructuralModel)null, designMember.DesignMember, false);
            // With axis rotation on, each member after the first adds its own local-axis rotation
            // from the decomposer list, indexed by member index; the first member keeps only the
            // base rotation.
            if (prestressedAttribute is not null && prestressedAttribute.AxesRotation)
            {
                IList<double> rotationOfLCS = global::GALVENO.StructModel.Structure.Prestress.Tools.BeamDecomposer.GetRotationOfLCS(designMember.DesignMember.Members.OfType<global::GALVENO.StructModel.Structure.IMember1D>());
                if (actualMemberInx != 0)
                {
                    rotationAngle += rotationOfLCS[actualMemberInx];
                }
            }
            // Matrix.Rotate takes degrees, so the angle in radians is converted. The same matrix
            // places stirrups, bars and strand points in the rotated section.
            trans.Rotate(rotationAngle * 180.0 / Math.PI);
            ICrossSection crossSection = ActualCss;
            // When no section is found and the current member's first element has no begin
            // section, a 1.0 × 0.3 rectangle of a general material stands in for drawing.
            if (crossSection is null && activeMember is not null && activeMember.Elements1D.Any() && activeMember.Elements1D[0].CrossSectionBegin is null)
            {
                crossSection = new CrossSection();
                Rectangle2D rectangle2D = new Rectangle2D(1.0, 0.3, true);
                IMaterial material = new MaterialGeneral();
                ICssComponent component = new CssComponent((IRegion2D)rectangle2D, material);
                crossSection.Components.Items.Add(component);
            }
            CrossSectionPresenterSetup crossSectionPresenterSetup = new CrossSectionPresenterSetup();
            crossSectionPresenterSetup.DimensionSetup.FixedTextHeightForDimension = Extension.IsLesser(textHeight, 0.0, 1e-10);
            crossSectionPresenterSetup.DimensionSetup.DimensionTextHeight = Math.Abs(textHeight);
            CrossSectionPresenter.PresentCrossSection(crossSection, sectionScene, crossSectionPresenterSetup, false, null, viewDimLines == ViewCssDimLines.viewCssDimLines, true, null, rotationAngle, null);
            AddStirrupsInScene(sectionScene, shearReinf, trans);
            AddLongReinfBarsInScene(sectionScene, longReinf, trans, 0.0, 0.0);
            List<Point> tendonPoints = new List<Point>();
            double positionOnActualMember = PositionOnActualMember;
            // Strand positions are turned into this local system, including eccentricities, so
            // their Y and Z become plane coordinates in the section.
            Matrix44 lcsOnPositionWithEccentricities = activeMember.GetLcsOnPositionWithEccentricities(positionOnActualMember) as Matrix44;
            GeomOperation.GetPointOnPolyLine(activeMember.Geometry, positionOnActualMember);
            Vector3D tangent = default(Vector3D);
            if (GeomOperation.GetTangent(activeMember.Geometry, positionOnActualMember, ref tangent) && prestressedAttribute != null)
            {
                DesignMemberWrapper designMemberWrapper = new DesignMemberWrapper(designMember.DesignMember);
                foreach (global::GALVENO.StructModel.Structure.ITendon tendon in prestressedAttribute.Tendons)
                {
                    IList<global::GALVENO.StructModel.Structure.ITendon> strands = new List<global::GALVENO.StructModel.Structure.ITendon>();
                    // Bonded tendons and plain tendons are drawn as one strand; a pretensioned
                    // group is split into its member tendons, all drawn in the group's colour and
                    // labelled with the group's name.
                    if (tendon is IBondedTendon)
                    {
                        strands.Add(tendon);
                    }
                    else if (tendon is IPretensionedTendonGroup)
                    {
                        foreach (global::GALVENO.StructModel.Structure.ITendon groupTendon in ((IPretensionedTendonGroup)tendon).Tendons)
                        {
                            strands.Add(groupTendon);
                        }
                    }
                    else
                    {
                        strands.Add(tendon);
                    }
                    double circleRadius = tendon.Diameter / 2.0;
                    // The tendon passed as actualTendon is drawn red, and all others medium blue.
                    Color color = ((actualTendon is not null && tendon == actualTendon) ? Colors.Red : Colors.MediumBlue);
                    List<Point> strandPoints = new List<Point>();
                    foreach (global::GALVENO.StructModel.Structure.ITendon strand in strands)
                    {
                        // Skips strands whose reference geometry is not built on members or does
                        // not pass through the current member.
                        if (!(strand.Geometry.ReferenceGeometry is ITendonReferenceGeometryMember1D iTendonReferenceGeometryMember1D) || !iTendonReferenceGeometryMember1D.ListMember.Contains(ActualMember))
                        {
                            continue;
                        }
                        // Distance along the tendon is the sum of the lengths of its sorted
                        // members before the current one, plus the relative position times the
                        // current member's length. With sorted members of 4 and 6, current second,
                        // at 0.5 that gives 4 + 3 = 7.
                        double distanceAlongTendon = 0.0;
                        foreach (global::GALVENO.StructModel.Structure.IMember1D member in iTendonReferenceGeometryMember1D.SortedMembers)
                        {
                            if (member == ActualMember)
                            {
                                distanceAlongTendon += positionOnActualMember * designMemberWrapper.Member1DLength(member);
                                break;
                            }
                            distanceAlongTendon += designMemberWrapper.Member1DLength(member);
                        }
                        // A strand that gives no point at that distance is skipped, so it adds no
                        // circle, no dimension point and no label bounds.
                        IPoint3D pointOnPosition = strand.Geometry.GetPointOnPosition(distanceAlongTendon, false);
                        if (pointOnPosition is null)
                        {
                            continue;
                        }
                        IPoint3D pointInLcs = lcsOnPositionWithEccentricities.TransformToLCS(pointOnPosition);
                        Point strandPoint = trans.Transform(new Point(pointInLcs.Y, pointInLcs.Z));
                        strandPoints.Add(strandPoint);
                        // Bonded strands first get their duct as a WhiteSmoke disc with a black
                        // outline. The strand itself is drawn over it further down.
                        if (strand is IBondedTendon)
                        {
                            sectionScene.AddCircle(strandPoint, ((IBondedTendon)strand).Duct.Diameter / 2.0, new Scene2D.Brush(Colors.WhiteSmoke), strand);
                            sectionScene.AddCircle(strandPoint, ((IBondedTendon)strand).Duct.Diameter / 2.0, new Scene2D.Pen(Colors.Black, 0.0), strand);
                            circleRadius = Math.Max(circleRadius, ((IBondedTendon)strand).Duct.Diameter / 2.0);
                        }
                        // A pretensioned strand counts as debonded here when the distance lies
                        // within the blanketed length at the start, or past source length minus
                        // the blanketed length at the end. With source length 20, an end blanket
                        // of 2 and distance 19, 19 > 18 marks it debonded. Blanket lengths within
                        // 1e-6 of zero are ignored.
                        if (strand is IPretensionedTendon && strand.Geometry.SourceGeometry is ITendonSourceGeometryBlanketedLength)
                        {
                            double blanketedLengthBegin = ((ITendonSourceGeometryBlanketedLength)strand.Geometry.SourceGeometry).BlanketedLengthBegin;
                            double blanketedLengthEnd = ((ITendonSourceGeometryBlanketedLength)strand.Geometry.SourceGeometry).BlanketedLengthEnd;
                            if (!Extension.IsZero(blanketedLengthBegin, 1e-06) || !Extension.IsZero(blanketedLengthEnd, 1e-06))
                            {
                                double length = GeomOperation.GetLength(strand.Geometry.SourceGeometry.SourceCurve);
                                bool debonded = false;
                                if (!Extension.IsZero(blanketedLengthBegin, 1e-06))
                                {
                                    debonded = Extension.IsLesser(distanceAlongTendon, blanketedLengthBegin, 1e-10);
                                }
                                if (!Extension.IsZero(blanketedLengthEnd, 1e-06) && !debonded)
                                {
                                    debonded = Extension.IsGreater(distanceAlongTendon, length - blanketedLengthEnd, 1e-10);
                                }
                                if (debonded)
                                {
                                    // A debonded strand is marked by a WhiteSmoke ring with a
                                    // black outline whose radius equals the strand diameter, twice
                                    // the strand's own radius.
                                    circleRadius = strand.Diameter / 2.0 * 2.0;
                                    sectionScene.AddCircle(strandPoint, circleRadius, new Scene2D.Brush(Colors.WhiteSmoke), strand);
                                    sectionScene.AddCircle(strandPoint, circleRadius, new Scene2D.Pen(Colors.Black, 0.0), strand);
                                }
                            }
                        }
                        Scene2D.Pen pen = new Scene2D.Pen(color, 0.0);
                        Scene2D.Brush brush = new Scene2D.Brush(color);
                        ISceneItem strandItem = sectionScene.AddCircle(strandPoint, strand.Diameter / 2.0, pen, brush);
                        // Only the strand disc is tagged with its tendon, so a hit in the view
                        // maps back to the tendon; duct and debond rings stay untagged.
                        if (tendonSelectable)
                        {
                            strandItem.Tag = tendon;
                        }
                        tendonPoints.Add(strandPoint);
                    }
                    // Labels are made only when some dimension lines are asked for and this tendon
                    // gave at least one point in the section.
                    if (viewDimLines == ViewCssDimLines.viewNoDimLines || !strandPoints.Any())
                    {
                        continue;
                    }
                    // The bounding box of this tendon's strand points gives the Bottom value that
                    // is stored with the label and later used to order and place the label stack.
                    Rect rect = new Rect(strandPoints.First(), strandPoints.First());
                    foreach (Point strandPoint in strandPoints)
                    {
                        rect.Union(strandPoint);
                    }
                    Scene2D labelScene = new Scene2D();
                    string labelText = ((IModelItem)tendon).Name + " - " + ((IModelItem)tendon.Material).Name;
                    ISceneItem labelItem = labelScene.AddText(labelText, textHeight * 1.2, new Point(0.0, 0.0), 0.0, Scene2D.TextAlign.Center, new Scene2D.FontPattern(string.Empty, color));
                    if (tendonSelectable)
                    {
                        labelItem.Tag = tendon;
                    }
                    tendonLabels.Add(Tuple.Create(labelScene, rect.Bottom));
                }
            }
            Scene2D scene2D3 = null;
            Scene2D scene2D4 = null;
            Scene2D scene2D5 = null;
            Scene2D scene2D6 = null;
            // Tendon dimension lines need at least one strand point and either the tendon-only or
            // the all-lines option. The first choice dimensions only tendons, the second all bar
            // types.
            if (tendonPoints.Any() && (viewDimLines == ViewCssDimLines.viewTendonDimLines || viewDimLines == ViewCssDimLines.viewAllDimLines))
            {
                global::GALVENO.Services.Concrete.ReinforcedSection.ReinfSection reinfSection = new global::GALVENO.Services.Concrete.ReinforcedSection.ReinfSection(crossSection);
                global::GALVENO.Services.Concrete.ReinforcedSection.DimLinesSetting dimLinesSetting = new global::GALVENO.Services.Concrete.ReinforcedSection.DimLinesSetting((viewDimLines == ViewCssDimLines.viewTendonDimLines) ? global::GALVENO.Services.Concrete.ReinforcedSection.DimLineBarsTypes.longTendon : global::GALVENO.Services.Concrete.ReinforcedSection.DimLineBarsTypes.all);
                // The outline of the first component is turned by the section's rotation angle,
                // unless that angle is within 0.001 of zero, so the dimension lines line up with
                // the rotated drawing.
                IRegion2D cssOutline = reinfSection.CrossSection.Components.Items.FirstOrDefault().Geometry;
                if (!Extension.IsZero(rotationAngle, 0.001))
                {
                    Matrix rotation = default(Matrix);
                    rotation.Rotate(rotationAngle * 180.0 / Math.PI);
                    if (!rotation.IsIdentity)
                    {
                        cssOutline = Region2DTransform.Transform(cssOutline, ref rotation);
                    }
                }
                // The four scenes passed by ref receive the dimension lines. They go into the
                // cells above, below, right and left of the section in the grids below, and null
                // cells stay empty.
                ReinfSectionPresenter.DrawTendonDimensionLines(cssOutline, reinfSection.ShapeType, sectionScene, tendonPoints, dimLinesSetting, crossSectionPresenterSetup.DimensionSetup, 0.0, ref scene2D3, ref scene2D4, ref scene2D5, ref scene2D6);
                reinfSection.CrossSection = null;
            }
            Scene2D headerScene = null;
            if (printHeader)
            {
                headerScene = new Scene2D();
                GLConverter gLConverter = new GLConverter();
                // The header shows the absolute position along the design member, formatted in the
                // current UI culture, followed by the unit sign from the converter.
                string positionText = $"{Properties.Resources.Position}: {gLConverter.Convert(CssPosition, typeof(string), null, Thread.CurrentThread.CurrentUICulture)} {gLConverter.Convert(1.0, typeof(string), "signOnly", Thread.CurrentThread.CurrentUICulture)}";
                headerScene.AddText(positionText, textHeight * 1.5, default(Point), 0.0, Scene2D.TextAlign.Left, new Scene2D.FontPattern(string.Empty, Colors.Black));
            }
            // With labels, the section and its dimension lines form a 3×3 grid. The label stack
            // sits below it, and the header goes to the right of both.
            if (tendonLabels.Any())
            {
                Scene2D[,] crossSectionObject = new Scene2D[3, 3]
                {
                    {
                        null,
                        scene2D3,
                        null
                    },
                    {
                        scene2D6,
                        sectionScene,
                        scene2D5
                    },
                    {
                        null,
                        scene2D4,
                        null
                    }
                };
                Scene2D sectionGridScene = new Scene2D();
                double scenesDistance = BaseObjectPresenter.GetScenesDistance();
                sectionGridScene.AddBlockInsertGrid(crossSectionObject, 0.0, default(Point), scenesDistance);
                Scene2D labelStackScene = new Scene2D();
                // The stack starts at the average label bottom when there are fewer than five
                // labels and at the lowest one otherwise. Labels run downward, ordered by bottom,
                // with a gap of a third of the text height.
                double blockInsertVerticalBase = ((tendonLabels.Count < 5) ? tendonLabels.Average(it => it.Item2) : tendonLabels.Min(it => it.Item2));
                labelStackScene.AddBlockInsertStack(tendonLabels.OrderBy(it => it.Item2).Select(it2 => it2.Item1), 0.0, new Point(0.0, blockInsertVerticalBase), textHeight / 3.0, Scene2D.BlockInsertStack.Orientation.downward);
                Scene2D[,] sectionAndLabelsGrid = new Scene2D[2, 1]
                {
                    { sectionGridScene },
                    { labelStackScene }
                };
                Scene2D sectionAndLabelsScene = new Scene2D();
                sectionAndLabelsScene.AddBlockInsertGrid(sectionAndLabelsGrid, 0.0, default(Point), scenesDistance);
                Scene2D[,] sceneGrid = new Scene2D[1, 2]
                {
                    {
                        sectionAndLabelsScene,
                        headerScene
                    }
                };
                sceneAll.AddBlockInsertGrid(sceneGrid, 0.0, default(Point), scenesDistance);
            }
            else
            {
                // Without labels, the header takes a fourth column next to the middle row of the
                // dimension grid.
                Scene2D[,] sceneGrid = new Scene2D[3, 4]
                {
                    {
                        null,
                        scene2D3,
                        null,
                        null
                    },
                    {
                        scene2D6,
                        sectionScene,
                        scene2D5,
                        headerScene
                    },
                    {
                        null,
                        scene2D4,
                        null,
                        null
                    }
                };
                double scenesDistance = BaseObjectPresenter.GetScenesDistance();
                sceneAll.AddBlockInsertGrid(sceneGrid, 0.0, default(Point), scenesDistance);
            }
        }
    }

    /// <summary>
    /// Draws each stirrup outline in dim grey with a pen as wide as the bar. The shape is rotated
    /// by trans and its corners are rounded with a radius of mandrel diameter factor times bar
    /// diameter. Stirrups whose shape comes back null are skipped.
    /// </summary>
    private void AddStirrupsInScene(Scene2D sceneCss, global::GALVENO.Services.Concrete.ReinforcedSection.ICssShearReinf shearReinf, Matrix trans)
    {
        if (sceneCss != null && shearReinf != null && shearReinf.Stirrups != null && shearReinf.Stirrups.Any())
        {
            foreach (global::GALVENO.Services.Concrete.ReinforcedSection.IOneStirrup stirrup in shearReinf.Stirrups)
            {
                _ = new ShapeCreator();
                IPolyLine2D iPolyLine2D = shearReinf.CreateStirrupShape(stirrup, false);
                if (iPolyLine2D != null)
                {
                    Scene2D.Pen pen = new Scene2D.Pen(Colors.DimGray, stirrup.Diameter);
                    PolyLine2D geometry = PolyLine2DTransform.Transform(iPolyLine2D, ref trans);
                    sceneCss.AddRegion(ConvertorGeometry2DToPath2D.ConvertAndRounded((IPolyLine2D)geometry, stirrup.DiameterOfMandrel * stirrup.Diameter, false), pen);
                }
            }
        }
    }

    /// <summary>
    /// Draws every bar of every group as a maroon disc of half the bar diameter at its centre
    /// point, moved by trans so the bars follow the section rotation.
    /// </summary>
    private void AddLongReinfBarsInScene(Scene2D sceneCss, IList<global::GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase> longReinf, Matrix trans, double eccY, double eccZ)
    {
        if (sceneCss != null && longReinf != null && longReinf.Any())
        {
            Scene2D.Pen pen = new Scene2D.Pen(Colors.Maroon, 0.0);
            Scene2D.Brush brush = new Scene2D.Brush(Colors.Maroon);
            foreach (global::GALVENO.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase barsGroup in longReinf)
            {
                foreach (global::GALVENO.Services.Concrete.ReinforcedSection.IReinfBarBase bar in barsGroup.Bars)
                {
                    Point point = trans.Transform(new Point(bar.CentrePoint.X, bar.CentrePoint.Y));
                    sceneCss.AddCircle(point, bar.GetBarDiameter() / 2.0, pen, brush);
                }
            }
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Drops the references to the design member and scene and detaches the control's DataContext.
    /// CssPresentation and CssScene need these, so the instance must not be used once it is
    /// disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                designMember = null;
                scene = null;
                sceneCtrl.DataContext = null;
                sceneCtrl = null;
            }
            disposed = true;
        }
    }
}
