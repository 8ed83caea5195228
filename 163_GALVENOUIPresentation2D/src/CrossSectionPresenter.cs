/*
 * Builds 2D drawing scenes of a cross-section: filled component regions, joint lines, y-z and u-v
 * axes, dimension lines, weld fillets, and edge or vertex labels. Geometry is first turned by the
 * setup's LcsRotation and then, where asked, by a separate presentation rotation. Both use WPF
 * Matrix rotations about the origin, which take degrees, so every radian angle is multiplied by
 * 180/PI first. The main PresentCrossSection draws into several sub-scenes: components, joints,
 * axes, dimensions and welds. It collects them in one base scene and inserts that into the
 * caller's scene as a single block at the end. Helpers compute rotated bounding rectangles and
 * discretized outlines, which size the axes and place the labels.
 */
using CI.GiCL2D;
using CI.Geometry2D;
using CI.SceneDrw2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using GALVENO.Services.Present.Presentation2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D.CrossSection;
using SyneLin.Connections.Data;

namespace GALVENO.UI.Presentation2D
{
    /// <summary>
    /// Stateless static presenter. Every method reads only its arguments, the setup object and the
    /// application settings, so calls can be made in any order.
    /// </summary>
    public static class CrossSectionPresenter
    {
        /// <summary>
        /// tranform a region about the rotation
        /// </summary>
        /// <param name="region"></param>
        /// <param name="rotation">in radians</param>
        /// <returns></returns>
        public static IRegion2D TranformRegion(IRegion2D region, double rotation)
        {
            // Matrix.Rotate expects degrees, so radians are converted; for example PI/2 becomes
            // 90. The rotation is about the origin, not about the region's centre.
            var m = new System.Windows.Media.Matrix();
            m.Rotate(rotation * 180 / Math.PI);
            return Region2DTransform.Transform(region, ref m);
        }


        /// <summary>
        /// tranform a point about the rotation
        /// </summary>
        /// <param name="point"></param>
        /// <param name="rotation">in radians</param>
        /// <returns></returns>
        public static Point TransformPoint(Point point, double rotation)
        {
            // Same conversion as for regions. A positive angle turns counter-clockwise in a y-up
            // frame; for example (1,0) with rotation PI/2 maps to about (0,1).
            var m = new System.Windows.Media.Matrix();
            m.Rotate(rotation * 180 / Math.PI);

            return m.Transform(point);
        }


        /// <summary>
        /// Present cross-section
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="scene"></param>
        /// <param name="tagObject"></param>
        /// <param name="viewModelProvider">For components only, other objects tagged by itself</param>
        public static void PresentCrossSection(
            ICrossSection crossSection, Scene2D scene,  CrossSectionPresenterSetup cssPresenterSetup = null, bool tagObject = true, Func<object, object> viewModelProvider = null,
            bool dimLine = true, bool axis = true, double? checkAngle = null, double presentRotation = 0.0, object selObject = null)
        {
            // All layers go into this container, and it reaches the caller's scene only at the
            // end. A null cross-section therefore adds nothing at all.
            Scene2D sceneBase = new ();
            // The default setup is created before the null check. The local GetComponentColor
            // captures this variable, so it must hold a setup before the brushes are built.
            if (cssPresenterSetup == null)
            {
                cssPresenterSetup = new CrossSectionPresenterSetup();
            }
            if (crossSection == null)
            {
                return;
            }
            // The OutlineThickness setting is divided by 1000 and clamped at zero. For example, a
            // setting of 2 gives a pen width of 0.002, and a negative setting gives 0.
            double thick = Math.Max(GALVENO.UI.Presentation2D.Properties.Settings.Default.OutlineThickness / 1000, 0);
            Scene2D.Pen pen = new Scene2D.Pen(System.Windows.Media.Colors.Black, thick);
            // Both brushes take their colour from the first component's material only. With no
            // components, the null-conditional passes a null material, and GetComponentColor falls
            // through to the non-steel colours.
            Scene2D.Brush brushGrey = new Scene2D.Brush(GetComponentColor(crossSection.Components.Items.FirstOrDefault()?.Material));
            Scene2D.Brush brushGreen = new Scene2D.Brush(GetComponentColor(crossSection.Components.Items.FirstOrDefault()?.Material, true));

            // Component regions get their own named layer so that they can be inserted as one
            // block apart from joints, axes and dimensions.
            Scene2D sceneCs = new Scene2D() { LayerName = "Cross-section" }; // new layer
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                // Components whose Phase is above PresentedPhase are not drawn. For example,
                // PresentedPhase 1 hides phase-2 components.
                if (comp.Phase <= cssPresenterSetup.PresentedPhase)
                {
                    // The tag attached to the region is null when tagging is off. Otherwise it is
                    // the provider's view model for the component, or the component itself when no
                    // provider is given.
                    object prsObject = null;
                    if (tagObject)
                    {
                        if (viewModelProvider != null)
                        {
                            prsObject = viewModelProvider(comp);
                        }
                        else
                        {
                            prsObject = comp;
                        }
                    }

                    // Get geometry
                    IRegion2D geometry = TranformRegion(comp.Geometry, cssPresenterSetup.LcsRotation);

                    // tranfor geometry about presentation rotation angle
                    if (!(Extension.IsEqual(presentRotation, 0, 1E-10)))
                    {
                        var m = new System.Windows.Media.Matrix();
                        m.Rotate(presentRotation * 180 / Math.PI);
                        if (!m.IsIdentity)
                            geometry = Region2DTransform.Transform(geometry, ref m);
                    }
                    // Only Phase 2 selects the second-stage brush. Every other presented phase
                    // uses the first brush.
                    sceneCs.AddRegion(ConvertorGeometry2DToPath2D.Convert(geometry), pen,
                        comp.Phase == 2 ? brushGreen : brushGrey, prsObject);
                    // Index labels appear only when the setup asks for them and the section has
                    // more than one component.
                    if (cssPresenterSetup.PresentComponentIndex && crossSection.Components.Items.Count > 1)
                    {
                        // write component index
                        Point pTextCentre =
                            new Point(geometry.Outline.Bounds.Left + geometry.Outline.Bounds.Width / 2,
                                geometry.Outline.Bounds.Top + geometry.Outline.Bounds.Height / 2);
                        Scene2D.FontPattern font = new Scene2D.FontPattern(string.Empty, System.Windows.Media.Colors.Blue);
                        // A text height of zero (within 1e-5) is replaced by -0.005. This is the
                        // same negative-height convention that PresentCrossSectionAxis applies
                        // when FixedTextHeightForDimension is set.
                        double textHeight = cssPresenterSetup.ComponentIndexTextHeight.IsZero(1e-5)
                            ? -0.005
                            : cssPresenterSetup.ComponentIndexTextHeight;
                        // IndexOf over the full list gives a 1-based position, so hidden
                        // later-phase components leave gaps in the numbering. For example, the
                        // third component is labelled "3" even when the second is hidden.
                        sceneCs.AddText((crossSection.Components.Items.IndexOf(comp) + 1).ToString(), textHeight, pTextCentre,
                            0, Scene2D.TextAlign.None, font);
                    }
                }
            }
            // A selected polyline is drawn as a red outline on top of the components. No rotation
            // is applied to it.
            if (selObject is IPolyLine2D)
            {
                sceneCs.AddRegion(ConvertorGeometry2DToPath2D.Convert(selObject as IPolyLine2D), new Scene2D.Pen(System.Windows.Media.Colors.Red, -0.001));
            }
            sceneBase.AddBlockInsert(sceneCs);

            // Joints are drawn with the LcsRotation only, never with presentRotation. The helper
            // returns null only when Joints is null.
            Scene2D? presentedJoints = PresentCssJoints(crossSection.Joints, crossSection.Bounds, cssPresenterSetup,
                tagObject, selObject);
            if (presentedJoints != null)
            {
                sceneBase.AddBlockInsert(presentedJoints);
            }
            if (axis)
            {
                // The axes are drawn about the origin, and the LcsRotation is passed as their
                // presentation angle, not presentRotation.
                double rot = cssPresenterSetup.LcsRotation;
                PresentCrossSectionAxis(crossSection, sceneBase, cssPresenterSetup, new Point(0, 0), checkAngle, rot, cssPresenterSetup.LabelCssAxis);
            }
            if (dimLine)
            {
                // With no presentation rotation (tolerance 1e-3), dimensions come straight from
                // the cross-section object. Otherwise the rotated component geometry is rebuilt
                // here and dimensioned.
                if (Extension.IsZero(presentRotation, 1E-03))
                {
                    DimensionPresenter.PresentCrossSectionDim(crossSection, sceneBase, cssPresenterSetup.DimensionSetup, tagObject, viewModelProvider);
                }
                else
                {
                    System.Windows.Media.Matrix m = new();
                    m.Rotate(presentRotation * 180 / Math.PI);
                    // A single component is dimensioned as one region. The grid variant returns a
                    // scene that replaces sceneBase, so the welds and the final insert use the
                    // returned scene.
                    if (crossSection.Components.Items.Count == 1)
                    {
                        ICssComponent icssComponent = crossSection.Components.Items.FirstOrDefault();
                        if (!m.IsIdentity)
                        {
                            var geomRot = Region2DTransform.Transform(TranformRegion(icssComponent.Geometry, cssPresenterSetup.LcsRotation), ref m);
                            if (cssPresenterSetup.DimensionSetup.DimLinesInSeparatedScenes)
                            {
                                sceneBase = DimensionPresenter.PresentRegion2DDimGrid(geomRot, sceneBase, cssPresenterSetup.DimensionSetup);
                            }
                            else
                            {
                                DimensionPresenter.PresentRegion2DDim(geomRot, sceneBase, cssPresenterSetup.DimensionSetup);
                            }
                        }
                    }
                    else
                    {
                        // Each component is rotated by LcsRotation and then by the presentation
                        // matrix. The dimensioning call still receives the unrotated
                        // crossSection.Bounds and the origin.
                        List<IRegion2D> regionList = new List<IRegion2D>();
                        foreach (ICssComponent icsc in crossSection.Components.Items)
                        {
                            var geom = Region2DTransform.Transform(TranformRegion(icsc.Geometry, cssPresenterSetup.LcsRotation), ref m);
                            regionList.Add(geom);
                        }
                        DimensionPresenter.PresentMoreComponentsDim(regionList.ToList(), crossSection.Bounds, sceneBase, cssPresenterSetup.DimensionSetup, new Point(0, 0));
                    }
                }
            }
            // With a null Welds list, the lifted comparison is false, so nothing is drawn. The
            // inner loop does not use the weld variable: for each weld entry it rebuilds the
            // centre line and draws every link.
            if (crossSection.Welds?.Count >= 1)
            {
                foreach (var weld in crossSection.Welds)
                {
                    foreach (var link in CssCenterLineFactory.CreateCenterLine(crossSection).Links)
                    {
                        PresentCrossSectionWelds(link, sceneBase);
                    }
                }
            }
            // The whole presentation enters the caller's scene as one block insert.
            scene.AddBlockInsert(sceneBase);

            // Colour precedence: MemberCss first, then TaperedCss, then steel or non-steel
            // material. secondStage switches both material cases to CssColorSecondStage.
            System.Windows.Media.Color GetComponentColor(IMaterial? mat, bool secondStage = false)
            {
                if (cssPresenterSetup.MemberCss)
                {
                    return System.Windows.Media.Color.FromRgb(240, 240, 240);
                }
                if (cssPresenterSetup.TaperedCss)
                {
                    return System.Windows.Media.Colors.Lavender;
                }
                if (mat is IMatSteel)
                {
                    if (!secondStage)
                    {
                        return GALVENO.UI.Presentation2D.Properties.Settings.Default.CssColorSteel;
                    }
                    return GALVENO.UI.Presentation2D.Properties.Settings.Default.CssColorSecondStage;
                }
                else if (!secondStage)
                {
                    return GALVENO.UI.Presentation2D.Properties.Settings.Default.CssColor;
                }
                return GALVENO.UI.Presentation2D.Properties.Settings.Default.CssColorSecondStage;
            }
        }

        /// <summary>
        /// Same rotate, fill and dimension pipeline as PresentCrossSection, but for one bare
        /// region. It uses a single brush, Lavender for tapered sections and CssColor otherwise,
        /// and the region is added without a tag.
        /// </summary>
        public static void PresentCrossSectionRegion(IRegion2D region, Scene2D scene, CrossSectionPresenterSetup cssPresenterSetup,
            bool tagObject, bool dimLine, bool axis, double presentRotation, object selObject)
        {
            Scene2D sceneBase = new();
            if (cssPresenterSetup == null)
            {
                cssPresenterSetup = new CrossSectionPresenterSetup();
            }
            if (region == null)
            {
                return;
            }
            double thick = Math.Max(GALVENO.UI.Presentation2D.Properties.Settings.Default.OutlineThickness / 1000, 0);
            Scene2D.Pen pen = new Scene2D.Pen(System.Windows.Media.Colors.Black, thick);
            Scene2D.Brush brushGrey = new Scene2D.Brush(cssPresenterSetup.TaperedCss ? System.Windows.Media.Colors.Lavender : GALVENO.UI.Presentation2D.Properties.Settings.Default.CssColor);
            Scene2D sceneCs = new Scene2D() { LayerName = "Cross-section" }; // new layer

            // Get geometry
            IRegion2D geometry = TranformRegion(region, cssPresenterSetup.LcsRotation);

            // tranfor geometry about presentation rotation angle
            if (!(Extension.IsEqual(presentRotation, 0, 1E-10)))
            {
                var m = new System.Windows.Media.Matrix();
                m.Rotate(presentRotation * 180 / Math.PI);
                if (!m.IsIdentity)
                    geometry = Region2DTransform.Transform(geometry, ref m);
            }
            sceneCs.AddRegion(ConvertorGeometry2DToPath2D.Convert(geometry), pen,
                brushGrey);
            sceneBase.AddBlockInsert(sceneCs);
            if (dimLine)
            {
                if (Extension.IsZero(presentRotation, 1E-03))
                {
                    // Without a presentation rotation, the original region argument is
                    // dimensioned, not the LcsRotation-transformed geometry that was drawn.
                    DimensionPresenter.PresentRegion2DDim(region, sceneBase, cssPresenterSetup.DimensionSetup, false);
                }
                else
                {
                    if (cssPresenterSetup.DimensionSetup.DimLinesInSeparatedScenes)
                    {
                        // The grid variant returns the scene that is inserted afterwards, so
                        // sceneBase is reassigned.
                        sceneBase = DimensionPresenter.PresentRegion2DDimGrid(geometry, sceneBase, cssPresenterSetup.DimensionSetup);
                    }
                    else
                    {
                        DimensionPresenter.PresentRegion2DDim(geometry, sceneBase, cssPresenterSetup.DimensionSetup);
                    }
                }
            }
            scene.AddBlockInsert(sceneBase);
        }

        /// <summary>
        /// Present cross-section without component indexes
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="scene"></param>
        public static void PresentCrossSectionSimplified(ICrossSection crossSection, Scene2D scene, CrossSectionPresenterSetup cssPresenterSetup = null, bool isDimensionLine = false)
        {
            // Draws raw component geometry with no rotation, in a fixed colour, and tags each
            // region with its component. A setup is created only when dimension lines are
            // requested.
            Scene2D.Pen pen = new Scene2D.Pen();
            Scene2D.Brush brush = new Scene2D.Brush(System.Windows.Media.Colors.LightGoldenrodYellow);

            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(comp.Geometry), pen, brush,
                    comp);
            }

            if (isDimensionLine)
            {
                if (cssPresenterSetup == null)
                {
                    cssPresenterSetup = new CrossSectionPresenterSetup();
                }
                DimensionPresenter.PresentCrossSectionDim(crossSection, scene, cssPresenterSetup.DimensionSetup, true, null);
            }
        }

        /// <summary>
        /// Branch order: with pen and brush both set, both are used. A null brush draws with the
        /// pen only, even when the pen is also null. A null pen with a brush draws a fill only.
        /// </summary>
        public static void PresentCrossSectionSimplified(ICrossSection crossSection, Scene2D scene, CrossSectionPresenterSetup cssPresenterSetup, Scene2D.Pen? pen, Scene2D.Brush? brush, bool isDimensionLine = false)
        {
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                Path2D path = ConvertorGeometry2DToPath2D.Convert(comp.Geometry);
                if (pen != null && brush != null)
                {
                    scene.AddRegion(path, pen, brush, comp);
                }
                else if (brush == null)
                {
                    scene.AddRegion(path, pen, comp);
                }
                else if (pen == null)
                {
                    scene.AddRegion(path, brush, comp);
                }
            }
            if (isDimensionLine)
            {
                if (cssPresenterSetup == null)
                {
                    cssPresenterSetup = new CrossSectionPresenterSetup();
                }
                DimensionPresenter.PresentCrossSectionDim(crossSection, scene, cssPresenterSetup.DimensionSetup, true, null);
            }
        }
        /// <summary>
        /// Components are drawn in ascending Phase order. The brush index advances once per
        /// component until it reaches the last brush, which is then reused; with 3 brushes and 5
        /// components the indices are 0,1,2,2,2.
        /// </summary>
        public static void PresentCrossSectionSimplifiedStageColor(ICrossSection crossSection, Scene2D scene, CrossSectionPresenterSetup cssPresenterSetup, Scene2D.Pen? pen, IList<Scene2D.Brush?>? brushs, bool isDimensionLine = false)
        {
            int i = 0;

            foreach (ICssComponent comp in crossSection.Components.Items.OrderBy(c => c.Phase))
            {
                Path2D path = ConvertorGeometry2DToPath2D.Convert(comp.Geometry);
                // A region is added only when pen, the brush list and the current brush entry are
                // all non-null. With a null entry, neither inner fallback can match, because both
                // nulls were already excluded. A non-null but empty list makes brushs[0] throw.
                if (pen != null && brushs != null)
                {
                    if (brushs[i] != null)
                    {
                        scene.AddRegion(path, pen, brushs[i], comp);
                    }
                    else if (brushs == null)
                    {
                        scene.AddRegion(path, pen, comp);
                    }
                    else if (pen == null)
                    {
                        scene.AddRegion(path, brushs[i], comp);
                    }
                }
                if (brushs != null && brushs.Count-1> i)
                {
                    i++;
                }
            }
            if (isDimensionLine)
            {
                if (cssPresenterSetup == null)
                {
                    cssPresenterSetup = new CrossSectionPresenterSetup();
                }
                DimensionPresenter.PresentCrossSectionDim(crossSection, scene, cssPresenterSetup.DimensionSetup, true, null);
            }
        }

        /// <summary>
        /// Present cross-section into scene
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="scene"></param>
        public static void PresentCrossSection(object css, Scene2D scene)
        {
            // Any argument that is not an ICrossSection, including null, draws nothing.
            ICrossSection crossSection = css as ICrossSection;

            if (crossSection == null)
            {
                return;
            }

            Scene2D.Pen pen = new Scene2D.Pen();
            Scene2D.Brush brush = new Scene2D.Brush(System.Windows.Media.Colors.LightGoldenrodYellow);
           
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(comp.Geometry), pen, brush,
                    comp);
            }
        }

        /// <summary>
        /// Rot rectangle of section
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="neutralAxisAngle">The rotation angle in radians</param>
        /// <param name="inxComp">Index of component or all components if negative</param>
        /// <returns></returns>
        public static Rect2D GetRotCrossSectionBoundary(ICrossSection crossSection, double neutralAxisAngle, int inxComp = -1)
        {
            // The geometry is rotated by minus the angle, so the returned rectangle is measured in
            // a frame turned by neutralAxisAngle.
            var m = new System.Windows.Media.Matrix();
            m.Rotate(-neutralAxisAngle * 180 / Math.PI);
            // get arc points
            IList<IPolygonReader> polyPolyg2D = new List<IPolygonReader>();
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                if (inxComp < 0 || crossSection.Components.Items.IndexOf(comp) == inxComp)
                {
                    IRegion2D w = Region2DTransform.Transform(comp.Geometry, ref m);
                    IPolygon2D poly = new Polygon2D();
                    // Per the comment above, outlines are discretized into points so that the
                    // boundary also covers curved edges, not only segment end points.
                    PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator() { NumberOfTiles = 1, LengthOfTile = double.MaxValue, Angle = 5}; 
                    discretizator.Discretize(w.Outline, ref poly, null);
                    polyPolyg2D.Add(new BoxListPoint(poly as List<Point>));
                }
            }
            // When no component matches, either because the list is empty or inxComp is out of
            // range, default(Rect2D) is returned.
            if (polyPolyg2D.Count > 0)
            {
                return Funcs2D.PolygonBoundary(polyPolyg2D.ToArray());
            }

            return default(Rect2D);
        }

        /// <summary>
        /// Returns one discretized outline per selected component, with no rotation; negative
        /// inxComp selects all. The list is empty when none match.
        /// </summary>
        public static IList<IPolygon2D> GetDiscretizedCssGeometry(ICrossSection crossSection, int inxComp = -1)
        {
            // get arc points
            var geoms = new List<IPolygon2D>();
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                if (inxComp < 0 || crossSection.Components.Items.IndexOf(comp) == inxComp)
                {
                    IPolygon2D poly = new Polygon2D();
                    PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator() { NumberOfTiles = 1, LengthOfTile = double.MaxValue, Angle = 5 };
                    discretizator.Discretize(comp.Geometry.Outline, ref poly, null);
                    geoms .Add(poly);
                }
            }
            return geoms;
        }

        /// <summary>
        /// Presents cross_section into scene
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="scene"></param>
        /// <param name="setup"></param>
        /// <param name="drawAxis">False to skip axis drawing</param>
        public static void PresentCrossSectionInDlg(ICrossSection crossSection, Scene2D scene, CrossSectionPresenterSetup setup, int inxVertBegCoord = -1, bool drawAxis = true)
        {
            Scene2D.Pen pen = new Scene2D.Pen();
            Scene2D.Brush brush = new Scene2D.Brush(GALVENO.UI.Presentation2D.Properties.Settings.Default.CssColor);
            // Components are drawn rotated by LcsRotation and untagged, so they cannot be picked
            // through the scene.
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(TranformRegion(comp.Geometry, setup.LcsRotation)), pen, brush,
                    null);
            }

            // axes
            if (drawAxis)
            {
                Point centre = new Point();
                // The axis size comes from the unrotated boundary. It is a third of the largest
                // coordinate magnitude, with a floor of 0.15. For example, Left -0.3, Right 0.3,
                // Bottom -0.6 and Top 0.6 give max1 0.1 and max2 0.2, so max is 0.2.
                Rect2D rect = GetRotCrossSectionBoundary(crossSection, 0, -1);
                double max1 = (Math.Max(Math.Abs(rect.Left), Math.Abs(rect.Right))) / 3;
                double max2 = (Math.Max(Math.Abs(rect.Bottom), Math.Abs(rect.Top))) / 3;
                double max = Math.Max(max1, max2);
                max = Math.Max(max, 0.15);
                Point leftDown = new Point(-max, -max);
                Point rightUp = new Point(max, max);
                // inxVertBegCoord =0 - start point
                if (inxVertBegCoord >= 0)
                {
                    // inxVertBegCoord is a vertex index that runs across all components in order,
                    // and each component's segment count is subtracted until it falls inside one
                    // outline. For example, with a first outline of 4 segments, index 5 becomes
                    // index 1 of the second, which is the end of its segment 0. An index past the
                    // total draws no axis.
                    foreach (ICssComponent comp in crossSection.Components.Items)
                    {
                        if (inxVertBegCoord < comp.Geometry.Outline.Segments.Count && inxVertBegCoord >= 0)
                        {
                            // Vertex 0 is the outline start point, and vertex k is the end point
                            // of segment k-1.
                            centre = inxVertBegCoord == 0 ? new Point(comp.Geometry.Outline.StartPoint.X, comp.Geometry.Outline.StartPoint.Y) : new Point(comp.Geometry.Outline.Segments[inxVertBegCoord - 1].EndPoint.X, comp.Geometry.Outline.Segments[inxVertBegCoord - 1].EndPoint.Y);

                            PresentAxis(scene, leftDown, rightUp, centre, System.Windows.Media.Colors.Red, setup);
                            break;
                        }
                        else
                        {
                            inxVertBegCoord -= comp.Geometry.Outline.Segments.Count;
                        }
                    }
                }
                else
                {
                    PresentAxis(scene, leftDown, rightUp, centre, System.Windows.Media.Colors.Red, setup);
                }
            }
        }

        /// <summary>
        /// Collects the component geometries and labels them under the setup's local rotation.
        /// </summary>
        public static void LabelComponentEdges(ICrossSection crossSection, CrossSectionPresenterSetup setup, Scene2D scene, bool labelOpeningEdges)
        {
            // Get vertex points with labels 
            List<IRegion2D> regions = new ();
            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                regions.Add(comp.Geometry);
            }
            LabelRegionsEdges(regions, setup.LcsRotation, scene, labelOpeningEdges);
        }

        /// <summary>
        /// With more than one region, each label gets a 1-based "n/" prefix. Opening labels use
        /// "o1/", "o2/" and so on, numbered continuously across all regions.
        /// </summary>
        public static void LabelRegionsEdges(IList<IRegion2D> regions, double lcsRotation, Scene2D scene, bool labelOpeningEdges)
        {
            bool withIndex = regions.Count > 1;
            int indexReg = 0;
            int indexOpen = 0;


            foreach (IRegion2D region in regions)
            {
                indexReg++;
                IRegion2D tranformedRegion = TranformRegion(region, lcsRotation);
                IPolygonReader poly = BaseObjectPresenter.GetDiscretizeRegion(tranformedRegion);
                // A region that cannot be discretized ends the whole method, so later regions get
                // no labels either.
                if (poly == null)
                {
                    return;
                }

                string compIdStr = withIndex ? indexReg.ToString() + "/" : string.Empty;
                // The inside test for the outer polygon also decides label sides for the opening
                // edges, because those reuse the same pointInsite.
                PointInsideInPolygon pointInsite = new PointInsideInPolygon(poly);
                LabelPolygonEdges(pointInsite, tranformedRegion.Outline, scene, compIdStr);

                if (labelOpeningEdges)
                {
                    // openning outline
                    var m = new System.Windows.Media.Matrix();
                    // Openings are rotated with the same LcsRotation matrix as the outer outline,
                    // so their labels line up with the drawn region.
                    m.Rotate(lcsRotation * 180 / Math.PI);
                    foreach (IPolyLine2D oi in region.Openings)
                    {
                        PolyLine2D op = PolyLine2DTransform.Transform(oi, ref m);
                        string compOpenId = $"o{++indexOpen}/";
                        LabelPolygonEdges(pointInsite, op, scene, compOpenId);
                    }
                }
            }
        }

        public static void PresentCrossSectionAxis(ICrossSection crossSection, Scene2D scene, CrossSectionPresenterSetup setup, Point centre = new Point(), double? checkAngle = null, double presentRotation = 0.0 /*in radians*/, bool addLabel = true)
        {
            // Axis arrow overhang is a twentieth of the larger boundary side, capped at 0.5. For
            // example, a 0.4 by 0.2 boundary gives 0.02. The dash length uses the smaller side
            // instead.
            var rectBoundary = GetRotCrossSectionBoundary(crossSection, 0, -1);
            double span = Math.Max(rectBoundary.Height, rectBoundary.Width) / 20;
            span = Math.Min(span, 0.5);

            Scene2D sceneAxis = new Scene2D() { LayerName = "Cross-section" };
            Scene2D.Pen pen = new Scene2D.Pen();
            pen.DashDot(Math.Min(rectBoundary.Height, rectBoundary.Width) / 20, 0.5);
            double textHeight = setup.DimensionSetup.DimensionTextHeight;
            // A negative height is used when the setup asks for fixed-size dimension text.
            if (setup.DimensionSetup.FixedTextHeightForDimension)
            {
                textHeight *= -1;
            }
            var m = new System.Windows.Media.Matrix();
            m.Rotate(presentRotation * 180 / Math.PI);
            // Each range is widened to include zero, so the axes always reach the origin even when
            // the section lies away from it.
            double xMin = Math.Min(rectBoundary.Left, 0);
            double xMax = Math.Max(rectBoundary.Right, 0);
            double yMax = Math.Max(rectBoundary.Top, 0);
            double yMin = Math.Min(rectBoundary.Bottom, 0);

            var shapeEnd = Scene2D.CommonShape.TriangledArrow;
            double labelOffset = textHeight;
            if (addLabel)
            {
                // The labelled axis runs from span before the range to 2*span past it, leaving
                // room for the arrow and the text. Only centre.Y is used to place the horizontal
                // line.
                Point end = new Point(xMax + 2 * span, centre.Y);
                Scene2D.CommonShape? shapeBegin = null;
                Scene2D sceneAxisLabel = new Scene2D();
                sceneAxisLabel.AddLineMarked(m.Transform(new Point(xMin - span, centre.Y)), m.Transform(end), shapeBegin, shapeEnd, labelOffset, pen);
                Scene2D.TextAlign textAlign = Scene2D.TextAlign.LeftCenter;
                int rot = 0;
                // At about 180 degrees the arrow points the other way, so the label alignment
                // flips to keep the text beyond the arrow tip.
                if (Extension.IsEqual(Math.Abs(presentRotation) * 180 / Math.PI, 180, 1E-03))
                {
                    textAlign = Scene2D.TextAlign.RightCenter;
                }
                sceneAxisLabel.AddText(AxisYName(crossSection, checkAngle), textHeight, m.Transform(end), rot, textAlign);
                sceneAxis.AddBlockInsert(sceneAxisLabel);

                Scene2D scAxisZLabel = new Scene2D();
                Point end2 = new Point(centre.X, yMax + 2 * span);
                scAxisZLabel.AddLineMarked(m.Transform(new Point(centre.X, yMin - span)), m.Transform(end2), shapeBegin, shapeEnd, labelOffset, pen);
                textAlign = Scene2D.TextAlign.CenterBottom;
                string axistText = "z";
                // When turned by about 180 degrees, the z label is left-aligned with a leading
                // space, which keeps it from touching the line.
                if (Extension.IsEqual(Math.Abs(presentRotation) * 180 / Math.PI, 180, 1E-03))
                {
                    textAlign = Scene2D.TextAlign.LeftBottom;
                    rot = 0;
                    axistText = " z";
                }
                scAxisZLabel.AddText(axistText, textHeight, m.Transform(end2), rot, textAlign);
                sceneAxis.AddBlockInsert(scAxisZLabel);
            }
            else
            {
                // Without labels, the axes are plain dash-dot lines that extend span on both
                // sides.
                sceneAxis.AddLine(m.Transform(new Point(xMin - span, centre.Y)), m.Transform(new Point(xMax + span, centre.Y)), pen);
                sceneAxis.AddLine(m.Transform(new Point(centre.X, yMin - span)), m.Transform(new Point(centre.X, yMax + span)), pen);
            }

            // add the local coodinate system u-v
            if (!Extension.IsEqual(crossSection.CssCharact.Alpha, 0, 1E-2) && !IsCssConcrete(crossSection))
            {
                var mu = new System.Windows.Media.Matrix();
                // Alpha is in radians; dividing by PI and multiplying by 180 gives degrees for the
                // matrix.
                mu.Rotate(crossSection.CssCharact.Alpha / Math.PI * 180);
                CI.GiCL2D.Line2D lineU, lineV;

                double xRmax = xMax + 2 * span;
                double yRmax = yMax + 2 * span;
                double rmin = Math.Min(xRmax, yRmax);
                // When Alpha is near a multiple of 90 degrees (|sin| within 0.1 of 0 or 1), both
                // axes get half the shorter extent.
                if (Extension.IsEqual(Math.Abs(Math.Sin(crossSection.CssCharact.Alpha)), 0.0, 0.10)
                 || Extension.IsEqual(Math.Abs(Math.Sin(crossSection.CssCharact.Alpha)), 1.0, 0.10))
                {
                    lineU = new CI.GiCL2D.Line2D(new Point(0, 0), new Point(rmin / 2, 0));
                    lineV = new CI.GiCL2D.Line2D(new Point(0, 0), new Point(0, rmin / 2));
                }
                else
                {
                    // Otherwise the lengths come from an ellipse-like formula. For example, Alpha
                    // = PI/4, xRmax = 1 and yRmax = 2 give sqrt(2 + 0.5), about 1.58, for both u
                    // and v.
                    lineU = new CI.GiCL2D.Line2D(new Point(0, 0),
                                    new Point(Math.Sqrt(Math.Pow(yRmax * Math.Cos(crossSection.CssCharact.Alpha), 2)
                                                      + Math.Pow(xRmax * Math.Sin(crossSection.CssCharact.Alpha), 2)), 0));
                    lineV = new CI.GiCL2D.Line2D(new Point(0, 0),
                                    new Point(0,
                                        Math.Sqrt(Math.Pow(xRmax * Math.Cos(crossSection.CssCharact.Alpha + Math.PI),
                                                           2)
                                                + Math.Pow(yRmax * Math.Sin(crossSection.CssCharact.Alpha + Math.PI), 2))));
                }

                // The u and v lines start at the origin, not at centre. They are turned by Alpha
                // here and by the presentation matrix when they are drawn.
                lineU.Begin = mu.Transform(lineU.Begin);
                lineU.End = mu.Transform(lineU.End);
                lineV.Begin = mu.Transform(lineV.Begin);
                lineV.End = mu.Transform(lineV.End);

                var penUV = new Scene2D.Pen(Colors.Blue, 0);
                penUV.DashDot(Math.Min(rectBoundary.Height, rectBoundary.Width) / 20, 0.5);
                if (addLabel)
                {
                    sceneAxis.AddLineMarked(m.Transform(lineU.Begin), m.Transform(lineU.End), null, shapeEnd, labelOffset, penUV);
                    sceneAxis.AddText("u", textHeight, m.Transform(lineU.End), 0, Scene2D.TextAlign.LeftCenter);

                    sceneAxis.AddLineMarked(m.Transform(lineV.Begin), m.Transform(lineV.End), null, shapeEnd, labelOffset, penUV);
                    sceneAxis.AddText("v", textHeight, m.Transform(lineV.End), 0, Scene2D.TextAlign.CenterBottom);
                }
                else
                {
                    sceneAxis.AddLine(m.Transform(lineU.Begin), m.Transform(lineU.End), penUV);
                    sceneAxis.AddLine(m.Transform(lineV.Begin), m.Transform(lineV.End), penUV);
                }

            }

            scene.AddBlockInsert(sceneAxis);
        }

        /// <summary>
        /// Returns "y" unless a check angle is given and the section is empty or its first geometry
        /// is a RectangleTwoWaySlab.
        /// </summary>
        private static string AxisYName(ICrossSection crossSection, double? checkAngle)
        {
            if (checkAngle != null)
            {
                // The Count check runs first, so FirstOrDefault is never dereferenced on an empty
                // list.
                if (crossSection.Components.Items.Count == 0 || crossSection.Components.Items.FirstOrDefault().Geometry is RectangleTwoWaySlab)
                {
                    double angle = (double)checkAngle;
                    // The angle is folded into [-PI/2, PI/2] in steps of PI. For example, 3PI/2
                    // becomes PI/2, and the label is then "x".
                    while (Extension.IsGreater(Math.Abs(angle), Math.PI / 2, 1E-10))
                    {
                        angle = angle.IsGreater(0, 1E-10) ? angle - Math.PI : angle + Math.PI;
                    }
                    if (Extension.IsEqual(Math.Abs(angle), Math.PI / 2, 0.001))
                    {
                        return "x";
                    }
                    else if (angle.IsZero(0.001))
                    {
                        return "y";
                    }
                    // Angles that are neither along the axis nor perpendicular to it get a blank
                    // label.
                    return " ";
                }
            }
            return "y";
        }

        public static void PresentAxis(Scene2D scene, Point leftDown, Point rightUp, Point centre, System.Windows.Media.Color color, CrossSectionPresenterSetup setup)
        {
            // A box with zero width is widened by the smaller of 0.1 and its height. If both sides
            // are zero, it gets 0.1, and the second check then also widens the height by 0.1. For
            // example, (0,0)-(0,0) becomes (-0.05,-0.05)-(0.05,0.05).
            if (Extension.IsEqual(leftDown.X, rightUp.X, 0.001))
            {
                double tmp = Extension.IsEqual(leftDown.Y, rightUp.Y, 0.001) ? 0.1 : Math.Min(0.1, Math.Abs(leftDown.Y - rightUp.Y));
                leftDown.X += -tmp / 2;
                rightUp.X += tmp / 2;
            }
            if (Extension.IsEqual(leftDown.Y, rightUp.Y, 0.001))
            {
                double tmp = Extension.IsEqual(leftDown.X, rightUp.X, 0.001) ? 0.1 : Math.Min(0.1,Math.Abs(leftDown.X - rightUp.X));
                leftDown.Y += -tmp / 2;
                rightUp.Y += tmp / 2;
            }
            // The overhang is a tenth of the larger box side, limited to half of the
            // dimension-line spacing.
            double span = Math.Min(Math.Max(rightUp.X - leftDown.X, rightUp.Y - leftDown.Y) / 10, setup.DimensionSetup.DistDimLines / 2);

            Scene2D sceneAxis = new Scene2D() { LayerName = "Cross-section" };
            double rot = setup.LcsRotation * 180 / Math.PI;
            var m = new System.Windows.Media.Matrix();
            m.Rotate(rot);

            Scene2D.CommonShape? shapeBeg = null;
            var shapeEnd = Scene2D.CommonShape.TriangledArrow;
            double span3 = -0.003;
            Scene2D.Pen pen = new Scene2D.Pen(color, 0);
            pen.DashDot(-0.003, 0.5);
            // Both axes run from span before the box to 2*span past it, shifted by centre, and are
            // then rotated by LcsRotation.
            sceneAxis.AddLineMarked(m.Transform(new Point(leftDown.X - span + centre.X, centre.Y)), m.Transform(new Point(rightUp.X + 2 * span + centre.X, centre.Y)), shapeBeg, shapeEnd, span3, pen);
            sceneAxis.AddLineMarked(m.Transform(new Point(centre.X, leftDown.Y - span + centre.Y)), m.Transform(new Point(centre.X, rightUp.Y + 2 * span + centre.Y)), shapeBeg, shapeEnd, span3, pen);

            // Alignment flips only when the rotation equals +180 degrees, not -180.
            Scene2D.TextAlign textAlign = Extension.IsEqual(rot, 180, 0.001) ? Scene2D.TextAlign.RightCenter : Scene2D.TextAlign.LeftCenter;
            // Label height is span3 - 0.001, that is -0.004, in the same negative convention as
            // the other fixed text.
            sceneAxis.AddText("y", span3 - 0.001, m.Transform(new Point(rightUp.X + centre.X + 2 * span, centre.Y)), 0, textAlign, new Scene2D.FontPattern(string.Empty, color));
            textAlign = Extension.IsEqual(rot, 180, 0.001) ? Scene2D.TextAlign.CenterTop : Scene2D.TextAlign.CenterBottom;
            sceneAxis.AddText("z", span3 - 0.001, m.Transform(new Point(centre.X, rightUp.Y + centre.Y + 2 * span)), 0, textAlign, new Scene2D.FontPattern(string.Empty, color));
            scene.AddBlockInsert(sceneAxis);
        }

        private static Scene2D PresentCssJoints(IList<ICssJoint> joints, System.Windows.Rect bounds, CrossSectionPresenterSetup cssPresenterSetup, bool tagObject, object selObject)
        {
            // A null joint list gives null, which the caller skips. An empty list gives an empty
            // scene.
            if (joints == null) { return null; }
            Scene2D sceneJoint = new Scene2D();
            var m = new System.Windows.Media.Matrix();
            m.Rotate(cssPresenterSetup.LcsRotation * 180 / Math.PI);
            double textHeight = cssPresenterSetup.ComponentIndexTextHeight.IsZero(1e-5)
                            ? -0.005
                            : cssPresenterSetup.ComponentIndexTextHeight;
            foreach (ICssJoint joint in joints)
            {
                // The selected joint is left out here and drawn last in red, so it appears on top
                // of the others.
                if (selObject == null || !selObject.Equals(joint))
                {
                    if (joint.Geometry != null)
                    {
                        // Line width is a hundredth of the unrotated section height. For example,
                        // a height of 0.5 gives 0.005.
                        Scene2D.Pen penJ = new Scene2D.Pen(System.Windows.Media.Colors.DarkOrange, bounds.Height / 100);
                        PresentCssJoint(joint, m, sceneJoint, penJ, tagObject, cssPresenterSetup.LabelJoints, textHeight);
                    }
                }
            }
            if (selObject is ICssJoint)
            {
                ICssJoint joint = selObject as ICssJoint;
                Scene2D.Pen penJ = new Scene2D.Pen(System.Windows.Media.Colors.Red, bounds.Height / 100);
                PresentCssJoint(joint, m, sceneJoint, penJ, tagObject, cssPresenterSetup.LabelJoints, textHeight);
            }
            return sceneJoint;
        }

        public static void PresentCrossSectionWelds(ICssCenterLineLink link, Scene2D scene)
        {
            double thick = Math.Max(GALVENO.UI.Presentation2D.Properties.Settings.Default.OutlineThickness / 1000, 0);
            Scene2D.Pen pen = new Scene2D.Pen(System.Windows.Media.Colors.Orange, thick);

            IPolyLine2D seg1 = link.Segment1.Geometry;
            IPolyLine2D seg2 = link.Segment2.Geometry;

            double weldSz = link.Size;
            // A zero size is derived from the thinner plate. For example, thicknesses 0.01 and
            // 0.016 give 0.005 for a double fillet and 0.01 for a one-side fillet. Other weld
            // types keep size 0.
            if (weldSz == 0)
            {
                double minThickness = Math.Min(link.Segment1.Thickness, link.Segment2.Thickness);
                if (WeldTypeCodeExtensions.IsDoubleFillet(link.WeldType))
                {
                    weldSz = minThickness / 2;
                }
                else if (WeldTypeCodeExtensions.IsOneSideFillet(link.WeldType))
                {
                    weldSz = minThickness;
                }
            }
            // this includes the centre line of the weldsections which must me moved by half of its thickness
            // perpendicular to chord
            Point pt1 = (Point)link.Segment1.Geometry.StartPoint;
            // Only the first segment of each polyline sets the direction of its plate.
            Vector vec1 = (Point)seg1.Segments.First().EndPoint - pt1;
            Point pt2 = (Point)link.Segment2.Geometry.StartPoint;
            Point pt2end = (Point)seg2.Segments.First().EndPoint;
            Vector vec2 = pt2end - pt2;
            // perpendicular to 1
            Vector wvec1 = WindowsExtension.Perpendicular(vec1);
            wvec1.Normalize();
            // half of section offset
            Vector offset1 = wvec1 * link.Segment1.Thickness / 2;
            // distance from pt1

            Point pta1 = pt1;
            int signoff1 = 1;
            // there are sections with  both cap 
            PointRelatedToLine prl = GeomTools2D.PointToLine(ref pt2, ref pt1, ref vec1);
            switch (prl)
            {
                case PointRelatedToLine.Left:   // point is to left
                    // so pta1 is to right - move from pt1 in the direction of offset1
                    pta1 = pt1 + offset1;
                    break;

                case PointRelatedToLine.Right:   // point is to right
                    // point is to the right, so pta1 is to left - move from pt1 in the opposite direction of offset1
                    pta1 = pt1 - offset1;
                    signoff1 = -1;
                    break;

                default:
                    break;
            }


            // offset2 moves plate 2's centre line to its two faces.
            Vector wvec2 = WindowsExtension.Perpendicular(vec2);
            wvec2.Normalize();
            Vector offset2 = wvec2 * (link.Segment2.Thickness / 2);
            // let's have intersection with line pt1,vec1
            Point inters1 = GeomTools2D.LineIntersection(pta1, vec1, pt2 - offset2, vec2);
            Point inters2 = GeomTools2D.LineIntersection(pta1, vec1, pt2 + offset2, vec2);
            Point inters3 = GeomTools2D.LineIntersection(pt1, vec1, pt2, vec2);

            // Plate 2's centre line is shifted by half of plate 1's thickness. The result only
            // sets the direction from which the fillet legs are measured.
            Vector offsetthick1 = wvec2 * (link.Segment1.Thickness / 2);
            Point thickInters1 = GeomTools2D.LineIntersection(pta1, vec1, pt2 + offsetthick1, vec2);

            // vecl1 points towards the centre-line crossing and is scaled to the weld size. It
            // sets how far the rear fillet's hypotenuse lies back from the corner.
            Vector vecl1 = inters3 - thickInters1;
            vecl1.Normalize();
            vecl1 *= weldSz;

            // The rear fillet's far corners are where a line perpendicular to vecl1, set back by
            // the weld size, meets the face of plate 1 and the face of plate 2.
            Point inters20 = GeomTools2D.LineIntersection(inters2 - vecl1, WindowsExtension.Perpendicular(vecl1), pt1 + signoff1 * offset1, vec1);
            Point inters30 = GeomTools2D.LineIntersection(inters2 - vecl1, WindowsExtension.Perpendicular(vecl1), pt2 + offset2, vec2);
            Point inters40 = GeomTools2D.LineIntersection(pta1, vec1, pt2 - offsetthick1, vec2);

            Vector vecl0 = inters3 - inters40;
            vecl0.Normalize();
            vecl0 *= weldSz;

            // The front fillet is built the same way, using the other face of plate 2.
            Point inters10 = GeomTools2D.LineIntersection(inters1 - vecl0, WindowsExtension.Perpendicular(vecl0), pt1 + signoff1 * offset1, vec1);
            Point inters50 = GeomTools2D.LineIntersection(inters1 - vecl0, WindowsExtension.Perpendicular(vecl0), pt2 - offset2, vec2);

            Scene2D.Pen penCenterLines = new Scene2D.Pen(System.Windows.Media.Colors.Orange, Math.Max(0.003, 0));

            Point edgehorz = GeomTools2D.LineIntersection(inters3, vec1, pt1 + signoff1 * offset1, vec1);


            // The butt-weld line starts at whichever end of plate 2's first segment is nearer to
            // where its centre line meets the face of plate 1.
            Point inters4 = GeomTools2D.LineIntersection(pta1, vec1, pt2, vec2);
            double distFromS1 = Point.Subtract(inters4, pt2).Length;
            double distFromS2 = Point.Subtract(inters4, pt2end).Length;
            if (distFromS1 < distFromS2)
            {
                edgehorz = pt2;
            }
            else
            {
                edgehorz = pt2end;
            }

            // edgeVert is edgehorz projected onto the line through inters3 along plate 1, giving a
            // line perpendicular to plate 1.
            Point edgeVert = GeomTools2D.LineIntersection(inters3, vec1,
                edgehorz,
                WindowsExtension.Perpendicular(vec1));


            {
                List<Point> pl3 = new List<Point> { inters1, inters10, inters50 };

                List<Point> pl4 = new List<Point>();
                pl4.Add(inters2);
                pl4.Add(inters20);
                pl4.Add(inters30);

                Path2D poly3 = new Path2D(pl3, true);
                Path2D poly4 = new Path2D(pl4, true);

                // Front fillets draw the triangle on the inters1 side and rear fillets the one on
                // the inters2 side. Double fillets draw both, and butt welds draw only the line.
                if (WeldTypeCodeExtensions.IsFrontFillet(link.WeldType))
                {
                    scene.AddRegion(poly3, pen, new Scene2D.Brush(System.Windows.Media.Colors.Orange));
                }
                else if (WeldTypeCodeExtensions.IsRearFillet(link.WeldType))
                {
                    scene.AddRegion(poly4, pen, new Scene2D.Brush(System.Windows.Media.Colors.Orange));
                }
                else if (WeldTypeCodeExtensions.IsDoubleFillet(link.WeldType))
                {
                    scene.AddRegion(poly3, pen, new Scene2D.Brush(System.Windows.Media.Colors.Orange));
                    scene.AddRegion(poly4, pen, new Scene2D.Brush(System.Windows.Media.Colors.Orange));
                }
                else if (WeldTypeCodeExtensions.IsButtWeld(link.WeldType))
                {
                    scene.AddLine(edgehorz, edgeVert, penCenterLines);
                }
            }
        }

        private static void PresentCssJoint(ICssJoint joint, System.Windows.Media.Matrix matrix, Scene2D scene, Scene2D.Pen pen, bool tagObject, bool label, double labelH)
        {
            // p is declared once and passed by ref for every polygon, so each conversion writes
            // into the same variable.
            IPolyLine2D p = default(IPolyLine2D);
            if (joint.Geometry != null)
            {
                foreach (IPolygon2D poly in joint.Geometry)
                {
                    Polygon2DContinuator.CreatePolyLine2D(poly, ref p);
                    if (p != null)
                    {
                        PolyLine2D p2 = PolyLine2DTransform.Transform(p, ref matrix);
                        if (p2 != null)
                        {
                            scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(p2), pen, tagObject ? joint : null);
                            if (label)
                            {
                                // A two-point polygon gets its label at the midpoint, and any
                                // other polygon at its first point. The point is transformed like
                                // the geometry.
                                Point lp = matrix.Transform(poly.Count == 2 ? new Point((poly[0].X + poly[1].X) / 2, (poly[0].Y + poly[1].Y) / 2) : poly[0]);
                                Scene2D.FontPattern font = new Scene2D.FontPattern(string.Empty, System.Windows.Media.Colors.Blue);
                                scene.AddText(joint.Name, labelH, lp, 0, Scene2D.TextAlign.CenterBottom, font, tagObject ? joint : null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first component's material decides the result. Null or empty sections count as
        /// not concrete.
        /// </summary>
        private static bool IsCssConcrete(ICrossSection crossSection)
        {
            if (crossSection != null && crossSection.Components.Items.Count > 0)
            {
                ICssComponent comp = crossSection.Components.Items.FirstOrDefault();
                if (comp != null)
                {
                    return comp.Material is IMatConcrete;
                }
            }
            return false;
        }

        private static void LabelPolygonEdges(PointInsideInPolygon pointInsite, IPolyLine2D polygon, Scene2D scene, string compIdStr)
        {
            // Each edge is labelled at parameter 0.5. Side probes 0.004 away from that point
            // choose the alignment: a probe inside the polygon to the right gives Right, otherwise
            // Left.
            double outsideSpan = 0.004;
            int i = 1;
            Point pStart = (Point)polygon.StartPoint;
            foreach (ISegment2D segment in polygon.Segments)
            {
                Point edgeP = segment.GetPointOnSegment(ref pStart, 0.5);
                Scene2D.TextAlign textAlign = pointInsite.PointIsInside(new Point(edgeP.X + outsideSpan, edgeP.Y)) ? Scene2D.TextAlign.Right : Scene2D.TextAlign.Left;

                // For a horizontal edge, the horizontal part of the alignment is reset to None,
                // and the vertical probe still decides top or bottom.
                if (Extension.IsEqual(pStart.Y, edgeP.Y, 1E-10))
                {
                    textAlign = Scene2D.TextAlign.None;
                }

                // A vertical edge is centred vertically. The flags combine with bitwise OR.
                if (Extension.IsEqual(pStart.X, edgeP.X, 1E-10))
                {
                    textAlign |= Scene2D.TextAlign.NoneCenter;
                }
                else
                {
                    textAlign |= pointInsite.PointIsInside(new Point(edgeP.X, edgeP.Y + outsideSpan)) ? Scene2D.TextAlign.CenterTop : Scene2D.TextAlign.CenterBottom;
                }
                // Labels are 1-based with the prefix, so "2/3" is the third edge of the second
                // region.
                scene.AddText(compIdStr + i, -outsideSpan, edgeP, 0, textAlign);
                i++;

                pStart = (Point)segment.EndPoint;
            }
        }

        /// <summary>
        /// Each fibre is drawn as a small dot with its 0-based index above it. A null Fibres list
        /// draws nothing.
        /// </summary>
        private static void PresentFibres(ICrossSection css, Scene2D scene)
        {
            if (css.Fibres == null)
                return;

            for (int i = 0, n = css.Fibres.Count; i < n; ++i)
            {
                ICssFibre fibre = css.Fibres[i];
                scene.AddCircle((Point)fibre.Position, -0.0005,Scene2D.Brush.Default);
                scene.AddText(i.ToString(), -0.005, (Point)fibre.Position, 0, Scene2D.TextAlign.CenterBottom);
            }
        }

        private static void LabelCssVertexes(ICrossSection crossSection, Scene2D scene)
        {
            double textHeight = -0.004;

            foreach (ICssComponent comp in crossSection.Components.Items)
            {
                if (comp != null)
                {
                    IPolygonReader poly = BaseObjectPresenter.GetDiscretizeCssPoly(comp);
                    if (poly != null)
                    {
                        PointInsideInPolygon pointInsite = new PointInsideInPolygon(poly);
                        Point prev = (Point)comp.Geometry.Outline.StartPoint;
                        // For a closed outline, the vertex before the start point is the end of
                        // segment Count-2. The outline therefore needs at least two segments.
                        Point sPoint = (Point)comp.Geometry.Outline.Segments[comp.Geometry.Outline.Segments.Count - 2].EndPoint;

                        Point next = (Point)comp.Geometry.Outline.Segments[0].EndPoint;
                        // The bisector is flipped when a probe 0.001 along it is not inside. As a
                        // result, every label is pushed into the polygon.
                        Vector vect = GetVertexVector(prev, sPoint, next);

                        double testInside = 0.001;
                        if (!pointInsite.PointIsInside(new Point(prev.X + vect.X * testInside, prev.Y + vect.Y * testInside)))
                        {
                            vect *= -1;
                        }
                        int index = 0;
                        LabelVertex(scene, ++index, textHeight, prev, vect);
                        // The loop labels the ends of segments 0 to Count-2. The last segment's
                        // end closes onto the start point, which is already labelled, so Count
                        // labels are written in total.
                        for (int i = 0; i < comp.Geometry.Outline.Segments.Count - 1; i++)
                        {
                            sPoint = prev;
                            prev = (Point)comp.Geometry.Outline.Segments[i].EndPoint;
                            next = (Point)comp.Geometry.Outline.Segments[i + 1].EndPoint;
                            vect = GetVertexVector(prev, sPoint, next);
                            if (!pointInsite.PointIsInside(new Point(prev.X + vect.X * testInside, prev.Y + vect.Y * testInside)))
                            {
                                vect *= -1;
                            }
                            LabelVertex(scene, ++index, textHeight, prev, vect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Averages the unit vectors towards the two neighbours and normalises the result to get
        /// the corner bisector. For example, point (0,0), prev (1,0) and next (0,1) give about
        /// (0.707, 0.707).
        /// </summary>
        static Vector GetVertexVector(Point point, Point prev, Point next)
        {
            // make vectors from point to prev and next, make right angle via summing and returns correct direction if negative.
            Vector v1 = (Vector)Funcs2D.UnitVector(point, prev);
            Vector v2 = (Vector)Funcs2D.UnitVector(point, next);

            Vector v3 = (v1 + v2) / 2;

            return (Vector)Funcs2D.UnitVector(new Point(0, 0), new Point(v3.X, v3.Y));
        }

        static void LabelVertex(Scene2D scene, int indecPoint, double textH, Point point, Vector vect)
        {
            // The label sits 0.01 along the given direction from the vertex.
            double out_distance = 0.01;
            Point sPoint = new Point(out_distance * vect.X + point.X, out_distance * vect.Y + point.Y);
            Scene2D.TextAlign textAlign = Scene2D.TextAlign.Left;

            // A near-zero x component keeps the text horizontally centred. Otherwise the IsLesser
            // test chooses between Right and Left.
            if (Extension.IsZero(vect.X, 0.001))
            {
                textAlign = Scene2D.TextAlign.None;
            }
            else
            {
                if (Extension.IsLesser(vect.X, 0.001))
                {
                    textAlign = Scene2D.TextAlign.Right;
                }
            }

            // The y component chooses the vertical part the same way, between NoneCenter,
            // CenterTop and CenterBottom. It is combined with the horizontal part by bitwise OR.
            if (Extension.IsZero(vect.Y, 0.001))
            {
                textAlign |= Scene2D.TextAlign.NoneCenter;
            }
            else
            {
                if (Extension.IsLesser(vect.Y, 0.001))
                {
                    textAlign |= Scene2D.TextAlign.CenterTop;
                }
                else
                {
                    textAlign |= Scene2D.TextAlign.CenterBottom;
                }
            }
            scene.AddText(indecPoint.ToString(), textH, sPoint, 0, textAlign);

        }
    }
}
