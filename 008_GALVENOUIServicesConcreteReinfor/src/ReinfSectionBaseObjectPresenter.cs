/*
 * Builds 2D drawing scenes for reinforced concrete cross-section results: marked and numbered
 * vertices on concrete outlines, bar result lines or bands with value labels, and one stacked
 * block of cross-section, strain and stress scenes. LabelCssVertexes walks the concrete
 * components, derives a merge distance from their edge lengths and hands each outline to
 * LabelCssOutline, which groups vertices and calls AddPointsInScene; that places a pointer and
 * calls DepictConcretePoints for the text. PresentResultScenes normalises the neutral-axis angle
 * with GetNeutralAxisAngle, rotates the section block by it, and attaches strain and stress scenes
 * either inside that block or as separate diagrams joined by AddBlockSceneStressStrain. Every
 * method is static and works on scenes passed in by the caller; the only shared value is the
 * StressStrainTextDist constant.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using Geom2D = CI.Geometry2D;
using Geom3D = CI.Geometry3D;
using CI.Common;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using Draw = CI.SceneDrw2D;
using GALVENO.SDF;
using GALVENO.SDF.Presentation2D;
using CI.GiCL2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D;


namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Holds no instance state; most methods add items to a scene argument in place rather than
    /// returning a new one.
    /// </summary>
    public class ReinfSectionBaseObjectPresenter : BaseObjectPresenter
    {
        /// <summary>
        /// Multiplier of Core.TextSize() giving the offset past a strain or stress diagram's
        /// bounding-box height where its scale label is placed; with this value of 3 the label sits
        /// three text heights beyond the diagram.
        /// </summary>
        private const double StressStrainTextDist = 3;

        public ReinfSectionBaseObjectPresenter()
        {
        }

        /// <summary>
        /// Places one text label for a vertex or a group of coincident vertices. pointComp is the
        /// vertex position and pointDepict the pointer offset from it; a zero rotation keeps the
        /// offset, any other rotation negates it, matching the 180 degree turn AddPointsInScene
        /// gives the pointer block. Alignment is chosen from the sign of the offset so the text
        /// grows from the anchor in a fixed relation to the pointer. Nothing is drawn when
        /// labelType is None.
        /// </summary>
        public static void DepictConcretePoints(Point pointComp , Point pointDepict, double rotation, string[] pointIndex, string stringDepict, 
                                                 int numExtremePoint, SetupPresenter setupPresent, DepictConcretePoint labelType, 
                                                 ref Draw.Scene2D sceneOnePoint, bool extremeFibre, double labelRotation, object tag, double textH)
        {
            if (labelType == DepictConcretePoint.None)
            {
                return;
            }
            // Example: rotation 180 gives sign -1, so an offset of (0.1, -0.2) puts the text at
            // pointComp plus (-0.1, 0.2).
            double sign = (rotation.IsEqualZero(1e-9) ? 1 : -1);
            Point pointText = new Point();
            pointText.Offset(sign * pointDepict.X + pointComp.X, sign * pointDepict.Y + pointComp.Y);
            // For ToAxis labels and extreme fibres the text is anchored on the vertex itself, and
            // flipping the sign reverses the alignment choice below, so the text extends to the
            // side opposite the pointer.
            if (labelType == DepictConcretePoint.ToAxis || extremeFibre)
            {
                sign *= -1;
                pointText = new Point(pointComp.X, pointComp.Y);
            }

            Draw.Scene2D.TextAlign align = Draw.Scene2D.TextAlign.Left;
            // Horizontal alignment: a horizontal offset treated as zero with tolerance 0.001, or
            // any extreme fibre, centres the text; when IsLesser reports the offset below the
            // threshold the text is right-aligned so it ends at the anchor; otherwise it stays
            // left-aligned and starts there.
            if ((sign * pointDepict.X).IsEqualZero(0.001) || extremeFibre)
            {
                align = Draw.Scene2D.TextAlign.Center;
            }
            else if ((sign * pointDepict.X).IsLesser(0.001, 1e-10))
            {
                align = Draw.Scene2D.TextAlign.Right;
            }
            // The vertical flag is OR-ed onto the horizontal one by the same test on Y: near zero
            // gives Middle, below the threshold gives Top, otherwise Bottom.
            if ((sign * pointDepict.Y).IsEqualZero(0.001))
            {
                align |= Draw.Scene2D.TextAlign.Middle;
            }
            else if ((sign * pointDepict.Y).IsLesser(0.001, 1e-10))
            {
                align |= Draw.Scene2D.TextAlign.Top;
            }
            else
            {
                align |= Draw.Scene2D.TextAlign.Bottom;
            }

            string pIndex = string.Empty;
            string and = string.Empty;
            // Example: indices {"1", "2", "3"} become "1 & 2 & 3"; an empty array gives an empty
            // label.
            foreach (string index in pointIndex)
            {
                pIndex += and + index;
                and = " & ";
            }

            Draw.Scene2D.FontPattern font = null;
            double labelRot = 0;
            // Extreme-fibre labels append their description after " - " and use the extreme-fibre
            // colour, and only when more than one extreme point is shown does the setup's
            // extreme-fibre rotation replace zero. An extreme fibre with an empty description
            // falls to the ordinary branch, taking labelRotation and the element colour.
            if (extremeFibre && stringDepict.Length > 0)
            {
                pIndex += " - " + stringDepict;
                font = new Draw.Scene2D.FontPattern(string.Empty, Core.ExtremeFibreColor(), Draw.Scene2D.FontStyle.Regular, null);
                if (numExtremePoint > 1)
                {
                    labelRot = setupPresent.ExtremeFibreTextRotation();
                }
            }
            else
            {
                labelRot = labelRotation;
                font = new Draw.Scene2D.FontPattern(string.Empty, Core.ElementColor(), Draw.Scene2D.FontStyle.Regular, null);
            }

            // The returned item is not used; the label lives in sceneOnePoint, which is passed by
            // ref but never reassigned here.
            Draw.ISceneItem item = sceneOnePoint.TextLabel(pIndex, textH, pointText, labelRot, align, font, tag);
        }

        /// <summary>
        /// Resolves compIndex to the concrete component at that position and delegates to the
        /// component overload; when no component matches, for example an index out of range,
        /// point2D is returned unchanged as a window point.
        /// </summary>
        public static Point FindPointToHighLightMaxPressureConcrete(ICrossSection crossSection, int compIndex, Geom2D.IdaComPoint2D point2D, double sizeOfMark)
        {
            //find component
            ICssComponent foundComp = crossSection.Components().ConcreteComponents().Where(c => crossSection.Components().ConcreteComponents().IndexOf(c) == compIndex).FirstOrDefault();
            if ( foundComp != null)
            {
                return FindPointToHighLightMaxPressureConcrete(foundComp, point2D, sizeOfMark);
            }
            return point2D.ToWindowsPoint();
        }

        /// <summary>
        /// Computes where to place a highlight mark at a vertex of the component's outer outline.
        /// It looks for a segment ending at point2D within 0.001, takes the vertices before and
        /// after it, and returns point2D moved by the average of the two unit directions toward
        /// those neighbours, each scaled to sizeOfMark, so the mark lies on the corner's bisector.
        /// If point2D is no outline vertex, or every match has coinciding neighbours, point2D is
        /// returned unchanged.
        /// </summary>
        public static Point FindPointToHighLightMaxPressureConcrete(ICssComponent comp, Geom2D.IdaComPoint2D point2D, double sizeOfMark)
        {
            //find segment
            foreach(var s in comp.CompRegion().ExternalBounds().Segments().Where(b => b.GetFinalPoint().IsEqual(point2D, 0.001)))
            {
                // Segment i ends at point2D, so its start is the end of segment i-1, or the
                // outline's initial point when i is 0.
                int i = comp.CompRegion().ExternalBounds().Segments().IndexOf(s);
                Geom2D.IdaComPoint2D snapPoint = (i != 0 ? comp.CompRegion().ExternalBounds().Segments()[i - 1].GetFinalPoint() : comp.CompRegion().ExternalBounds().GetInitialPoint());
                Point SnapP = snapPoint.ToWindowsPoint();
                // The vertex after point2D is the end of segment i+1, wrapping to the end of
                // segment 0 when i is the last segment.
                Point SnapPPrev = (i == comp.CompRegion().ExternalBounds().Segments().Count - 1 ? comp.CompRegion().ExternalBounds().Segments()[0].GetFinalPoint().ToWindowsPoint()
                                                                                               : comp.CompRegion().ExternalBounds().Segments()[i + 1].GetFinalPoint().ToWindowsPoint());
                // When the two neighbours coincide the bisector is undefined, so this match is
                // skipped and the search goes on.
                if (SnapP.Dist(SnapPPrev).IsGreater(1e-6, 1e-10))
                {
                    Point prev = new Point();
                    double distPrev = SnapPPrev.Distance(point2D.ToWindowsPoint());
                    // A neighbour at zero distance leaves its direction as the zero vector instead
                    // of dividing by zero.
                    if (!distPrev.IsEqualZero(1e-9))
                    {
                        prev.X = (SnapPPrev.X - point2D.X) / distPrev * sizeOfMark;
                        prev.Y = (SnapPPrev.Y - point2D.Y) / distPrev * sizeOfMark;
                    }
                    Point next = new Point();
                    double distNext = SnapP.Distance(point2D.ToWindowsPoint());
                    if (!distNext.IsEqualZero(1e-9))
                    {
                        next.X = (SnapP.X - point2D.X) / distNext * sizeOfMark;
                        next.Y = (SnapP.Y - point2D.Y) / distNext * sizeOfMark;
                    }
                    // Example: at corner (0,0) with neighbours (1,0) and (0,1) and sizeOfMark 0.2,
                    // the directions are (0.2,0) and (0,0.2) and their average is (0.1,0.1); if
                    // that point lies outside the component polygon, as at a re-entrant corner,
                    // the offset is negated to (-0.1,-0.1).
                    double sign = 1 ;
                    if (!new PointInsideInPolygon(comp.GetPolygonReader()).PointIsInside((next.X + prev.X) / 2 + point2D.X,
                                                                                         (next.Y + prev.Y) / 2 + point2D.Y))
                    {
                        sign = -1;
                    }
                    return new Point(sign * (next.X + prev.X) / 2 + point2D.X, 
                                         sign * (next.Y + prev.Y) / 2 + point2D.Y);
                }
            }
            return point2D.ToWindowsPoint();
        }

        /// <summary>
        /// Folds a neutral-axis angle in radians into the range from -pi/2 up to but not including
        /// pi/2 by adding or subtracting pi once, since angles a and a+pi describe the same line;
        /// pi/2 itself maps to -pi/2 and results within 1e-6 of zero become exactly 0. Example:
        /// 3pi/4 becomes -pi/4 and -3pi/4 becomes pi/4. Only one shift is applied, so an input more
        /// than pi outside the range stays outside it.
        /// </summary>
        public static double GetNeutralAxisAngle(double neutralAxisAngleOrig)
        {
            double neutralAxisAngle = neutralAxisAngleOrig;
            if (neutralAxisAngle.IsLesser(-Math.PI/2, 1e-5))
            {
                neutralAxisAngle+= Math.PI;
            }else if(neutralAxisAngle.IsGreaterOrEqual(Math.PI / 2, 1e-5))
            {
                neutralAxisAngle -=  Math.PI;
            }
            if (Math.Abs((neutralAxisAngle)).IsEqualZero(1e-06))
            {
                return 0;
            }
            return neutralAxisAngle;
        }

        /// <summary>
        /// Draws a bar result as a horizontal feature of length scaleDraw times value, starting at
        /// x = 0 at the height of the bar after matrix transforms it; only the transformed Y is
        /// used. Without hatching, or when diagrams are combined, it is a plain line; otherwise it
        /// is a rectangle diam tall centred on that height, only outlined for DiagonalReinfDepict
        /// and filled with the pen colour for other hatch types.
        /// </summary>
        public static void PresentReinfBarResult(Geom2D.IdaComPoint2D point, double value, SetupPresenter setupPresent, Matrix matrix, double scaleDraw, double diam, 
                                                    Color color, HatchType hatchType, ref Scene2D sceneCut)
        {
            var pen = new Scene2D.Pen(color, 0);
            double lenght = scaleDraw * value;
            Point p1 = new Point();
            Point p = matrix.Transform(point.ToWindowsPoint());
            // Offset on a default point sets p1 to (length, p.Y); a negative value draws toward
            // negative X.
            p1.Offset(lenght, p.Y);

            if (hatchType == HatchType.NoHatch || !setupPresent.ShowSeparateDiagrams())
            {
                ///Traço
                Draw.ISceneItem line = sceneCut.LinePrimitive(new Point(0, p.Y), p1, pen, null);
            }
            else
            {
                double radius = scaleDraw * value;
                p = matrix.Transform(point.ToWindowsPoint());
                // The rectangle spans x from 0 to radius and y from p.Y - diam/2 to p.Y + diam/2.
                Point cP = new Point(radius, p.Y + diam / 2);
                p = matrix.Transform(point.ToWindowsPoint());
                Rect2D rect = new Rect2D(cP, new Point(0, p.Y - diam / 2));
                Path2D region = new Path2D(rect, true, null);

                if (hatchType == HatchType.DiagonalReinfDepict)
                {
                   sceneCut.Primitive(region, pen ,null);
                }
                else
                {
                    Draw.ISceneItem item = sceneCut.PathPrimitive(region, pen, new Scene2D.Brush(pen.Color), null);
                }
            }
        }

        /// <summary>
        /// Writes the converted value at the tip of the bar result drawn by PresentReinfBarResult,
        /// at (scaleDraw * value, transformed Y). Non-negative strain right-aligns the text at the
        /// tip and negative strain left-aligns it; with rotatedText the text turns 180 degrees and
        /// the two alignments swap to compensate for the turn.
        /// </summary>
        public static void DepictReinfBarResult(Geom2D.IdaComPoint2D point, double value, double strain, Matrix matrix, 
                                                double scaleDraw, StraightConverter convertor, Color color, bool rotatedText, ref Draw.Scene2D sceneCut)
        {
            double rot = (rotatedText ? 180 : 0);
            Draw.Scene2D.TextAlign align = (strain.IsGreaterOrEqual(0, 1e-10) ? Draw.Scene2D.TextAlign.Right : Draw.Scene2D.TextAlign.Left);
            if (rotatedText)
            {
                align = (strain.IsGreaterOrEqual(0, 1e-10) ? Draw.Scene2D.TextAlign.Left : Draw.Scene2D.TextAlign.Right);
            }

            double lenght = scaleDraw * value;
            Point p1 = new Point();
            Point p = matrix.Transform(point.ToWindowsPoint());
            p1.Offset(lenght, p.Y);
            Draw.Scene2D.FontPattern font = new Draw.Scene2D.FontPattern(string.Empty, color, Draw.Scene2D.FontStyle.Regular, null);
            sceneCut.TextLabel((string)convertor.ConvertTo(value, typeof(double), null, null), 
                                                            Core.TextSize(), p1, rot, align, font , null);
        }

        /// <summary>
        /// Assembles the final result drawing into scene and returns false only when scene is null.
        /// The section block is inserted at the negated neutral-axis angle in degrees and its
        /// dimension lines at the negated text angle, then the whole horizontal stack is inserted
        /// at the text angle. The order of additions sets the left-to-right order: section, cut
        /// dimension lines, then the diagram block.
        /// </summary>
        public static bool PresentResultScenes(PlaneDeformation planeDef, SetupPresenter setupPresent,
                                               Draw.Scene2D scene, Draw.Scene2D sceneCss, Draw.Scene2D sceneCssDimLine, Draw.Scene2D sceneCutDimLine,
                                               Draw.Scene2D sceneStrain, Draw.Scene2D sceneStress,
                                               Draw.Scene2D sceneInitialStrain = null, Draw.Scene2D sceneTotalStrain = null,
                                               Draw.Scene2D sceneInitialStress = null, Draw.Scene2D sceneTotalStress = null, string resultHeader="", string resultHeader2="")
        {
            if (scene == null)
            {
                return false;
            }
            // A missing plane gives angle 0. Example: a plane angle of 3pi/4 normalises to -pi/4,
            // so strainDiagAngle is 45 degrees and strainAngle is -45 degrees, or 0 when text is
            // forced horizontal.
            double angle = (planeDef == null ? 0 : GetNeutralAxisAngle(planeDef.Angle()));
            double strainDiagAngle = -angle * 180 / Math.PI;
            double strainAngle = (setupPresent.TextForceHorizontal() ? 0 : angle * 180 / Math.PI);

            List<Draw.Scene2D> sceneBlocks = new List<Draw.Scene2D>();

            //CrossSection
            if (sceneCss != null)
            {
                Draw.Scene2D sceneCrossSection = new Draw.Scene2D();
                sceneCrossSection.BlockInsert(sceneCss, 1, strainDiagAngle, new Point());
                if (sceneCssDimLine != null)
                {
                    sceneCrossSection.BlockInsert(sceneCssDimLine, 1, -strainAngle, new Point());
                }
                //Strain
                if (!setupPresent.ShowSeparateDiagrams())
                {
                    // Combined mode draws the diagrams inside the section block; a supplied total
                    // scene is used in place of the current one and gets the "Total" label.
                    AddSceneStrainInMainScene(setupPresent, sceneTotalStrain==null? sceneStrain : sceneTotalStrain, sceneCrossSection, angle, (sceneTotalStrain==null?string.Empty : "Total"));
                    AddSceneStressInMainScene(setupPresent, sceneTotalStrain==null? sceneStress : sceneTotalStress, sceneCrossSection, angle, (sceneTotalStress == null ? string.Empty : "Total"));
                }
                sceneBlocks.Add(sceneCrossSection);
            }

            //Cut
            if (sceneCutDimLine != null)
            {
                Draw.Scene2D sceneCutAux = new Draw.Scene2D();
                sceneCutAux.BlockInsert(sceneCutDimLine, 1, 0, new Point());
                sceneBlocks.Add(sceneCutAux);
            }

            // Separate mode: each helper skips a null scene, so the lists hold only the diagrams
            // supplied, in the order initial, current, total, and the initial ones get the suffix
            // "0".
            if (setupPresent.ShowSeparateDiagrams())
            {
                List<Draw.Scene2D> sceneStrainBlocks = new List<Draw.Scene2D>();
                List<Draw.Scene2D> sceneStressBlocks = new List<Draw.Scene2D>();

                AddSceneStrainInMainScene(setupPresent, sceneInitialStrain, sceneStrainBlocks, angle, string.Empty, "0");
                AddSceneStrainInMainScene(setupPresent, sceneStrain, sceneStrainBlocks, angle,(sceneTotalStrain==null?string.Empty: "Total"), "");
                AddSceneStrainInMainScene(setupPresent, sceneTotalStrain, sceneStrainBlocks, angle, string.Empty, "");
                AddSceneStressInMainScene(setupPresent, sceneInitialStress, sceneStressBlocks, angle, string.Empty, "0");
                AddSceneStressInMainScene(setupPresent, sceneStress, sceneStressBlocks, angle, (sceneTotalStrain==null?string.Empty: "Total"), "");
                AddSceneStressInMainScene(setupPresent, sceneTotalStress, sceneStressBlocks, angle, string.Empty, "");

                Draw.Scene2D sceneStrainAndStress = AddBlockSceneStressStrain(sceneStrainBlocks, sceneStressBlocks, resultHeader, resultHeader2);

                // Null here means no strain or stress diagram was supplied, so no diagram block is
                // added.
                if (sceneStrainAndStress != null)
                {
                    sceneBlocks.Add(sceneStrainAndStress);
                }
            }

            // The blocks are laid side by side using the cross-section reference-axis scale.
            double scale = Core.DrawScaleCssRefAxis();
            scene.BlockInsert(sceneBlocks, strainAngle, new System.Windows.Point(), scale, Scene2D.BlockInsertStack.Orientation.Horizontal);

            return true;
        }

        /// <summary>
        /// Combines strain and stress diagrams into one scene. With more than one diagram of each
        /// kind, strains form one row and stresses a second row below it; otherwise all diagrams
        /// form a single row, strains first. A non-empty resultHeader adds a caption block stacked
        /// with the diagrams. Returns null when both lists are empty.
        /// </summary>
        public static Draw.Scene2D AddBlockSceneStressStrain(IList<Draw.Scene2D> sceneBlocksStrain, IList<Draw.Scene2D> sceneBlocksStress, string resultHeader, string resultHeader2)
        {
            double scale = Core.DrawScaleCssRefAxis();

            List<Draw.Scene2D> sceneBlocks = new List<Draw.Scene2D>();
            Draw.Scene2D sceneStrainAndStress = new Draw.Scene2D();

            // Example: two strain and two stress diagrams give a two by two grid; one strain and
            // two stress diagrams give a single row of three.
            if (sceneBlocksStrain.Count > 1 && sceneBlocksStress.Count > 1)
            {
                Draw.Scene2D sceneStrain = new Draw.Scene2D();
                sceneStrain.BlockInsert(sceneBlocksStrain, 0, new System.Windows.Point(), scale, Scene2D.BlockInsertStack.Orientation.Horizontal);
                sceneBlocks.Add(sceneStrain);

                Draw.Scene2D sceneStress = new Draw.Scene2D();
                sceneStress.BlockInsert(sceneBlocksStress, 0, new System.Windows.Point(), scale, Scene2D.BlockInsertStack.Orientation.Horizontal);
                sceneBlocks.Add(sceneStress);

                sceneStrainAndStress.BlockInsert(sceneBlocks, 0, new System.Windows.Point(), scale, Scene2D.BlockInsertStack.Orientation.Vertical);
            }
            else
            {
                foreach (Draw.Scene2D s in sceneBlocksStrain)
                {
                    sceneBlocks.Add(s);
                }
                foreach (Draw.Scene2D s in sceneBlocksStress)
                {
                    sceneBlocks.Add(s);
                }
                sceneStrainAndStress.BlockInsert(sceneBlocks, 0, new System.Windows.Point(), scale, Scene2D.BlockInsertStack.Orientation.Horizontal);
            }

            if (resultHeader.Length > 0)
            {
                ///Create head of SceneStrainAndStress
                IList<Draw.Scene2D> sceneStrainAndStressAndHead = new List<Scene2D>();
                Draw.Scene2D sceneHead = new Draw.Scene2D();
                Draw.ISceneItem str = sceneHead.TextLabel(ResMan.GetString("ConcreteCaption_Strains"), Core.TextSize(), new Point(), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom);
                Draw.Scene2D sceneAxisAndHead = new Draw.Scene2D();
                Draw.ISceneItem str2 = sceneAxisAndHead.TextLabel(ResMan.GetString("ConcreteCaption")+" " +resultHeader, Core.TextSize(), new Point(), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom);
                // List order sets the vertical order of the caption lines: the optional second
                // header, then the header line, then the strains caption.
                if (resultHeader2.Length > 0)
                {
                    Draw.Scene2D sceneHead2 = new Draw.Scene2D();
                    Draw.ISceneItem str22 = sceneHead2.TextLabel(ResMan.GetString("ConcreteCaption") + " " + resultHeader2, Core.TextSize(), new Point(), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom);
                    sceneStrainAndStressAndHead.Add(sceneHead2);
                }
                sceneStrainAndStressAndHead.Add(sceneAxisAndHead);
                sceneStrainAndStressAndHead.Add(sceneHead);

                Draw.Scene2D axis = new Draw.Scene2D();
                Draw.ISceneItem axisItem = axis.BlockInsert(sceneStrainAndStressAndHead, 0, new System.Windows.Point(), -0.0015, Scene2D.BlockInsertStack.Orientation.Vertical);
                List<Draw.Scene2D> sceneStrainAndStressWithHead = new List<Scene2D>();
                sceneStrainAndStressWithHead.Add(sceneStrainAndStress);
                sceneStrainAndStressWithHead.Add(axis);
                // sceneStrainAndStress is replaced by a new scene holding the diagram block
                // followed by the caption block, so the caller receives both together.
                sceneStrainAndStress = new Draw.Scene2D();
                Draw.ISceneItem block = sceneStrainAndStress.BlockInsert(sceneStrainAndStressWithHead, 0, new System.Windows.Point(), scale, Scene2D.BlockInsertStack.Orientation.Vertical);
            }

            // Checked after the header step, so a header never turns an empty result into a
            // non-null scene.
            if (sceneBlocks.Count <= 0)
            {
                return null;
            }
            return sceneStrainAndStress;
        }

        /// <summary>
        /// Labels the vertices of each non-null concrete component's outline, rotated by
        /// lcsRotation, and of its holes. When vertex depiction is enabled it first derives
        /// precission, the distance within which neighbouring vertices are not labelled separately,
        /// from edge lengths across all components; otherwise precission stays NaN and every vertex
        /// gets a label. A null setupPresent is replaced by a default one.
        /// </summary>
        public static void LabelCssVertexes(ICrossSection crossSection, Draw.Scene2D scene, double textH, double lcsRotation, SetupPresenter setupPresent)
        {
            if (setupPresent == null)
            {
                setupPresent = new SetupPresenter();
            }
            double maxDist = double.NaN;
            double minDist = double.NaN;
            double precission = double.NaN;
            if (setupPresent?.DepictedVertices() != null)
            {
                if (setupPresent.DepictedVertices().Enabled())
                {
                    foreach(ICssComponent c in crossSection.Components().ConcreteComponents())
                    {
                        if (c != null)
                        {
                            Geom2D.IRegion2D compRegion = c.CompRegion().RotatedRegion(lcsRotation);
                            if (compRegion.GetOutline() != null)
                            {
                                // The first edge runs from the initial point to the end of segment
                                // 0 and the loop below covers edges between consecutive segment
                                // ends, so together they measure each segment once.
                                Point min = compRegion.ExternalBounds().GetInitialPoint().ToWindowsPoint();
                                Point max = compRegion.ExternalBounds().Segments()[0].GetFinalPoint().ToWindowsPoint();
                                double dist = min.Dist(max);
                                maxDist = double.IsNaN(maxDist) ? dist : Math.Max(maxDist, dist);
                                // Edges shorter than 1e-3 count toward maxDist but not minDist, so
                                // zero-length edges never set the shortest edge.
                                if (dist.IsGreaterOrEqual(1e-3, 1e-10))
                                {
                                    minDist = double.IsNaN(minDist) ? dist : Math.Min(minDist, dist);
                                }
                                for (int compIndex = 0; compIndex < compRegion.ExternalBounds().Segments().Count - 1; compIndex++)
                                {
                                    Point actPoint = compRegion.ExternalBounds().Segments()[compIndex].GetFinalPoint().ToWindowsPoint();
                                    Point nextPoint = compRegion.ExternalBounds().Segments()[compIndex + 1].GetFinalPoint().ToWindowsPoint();
                                    dist = actPoint.Dist(nextPoint);
                                    maxDist = double.IsNaN(maxDist) ? dist : Math.Max(maxDist, dist);
                                    if (dist.IsGreaterOrEqual(1e-3, 1e-10))
                                    {
                                        minDist = double.IsNaN(minDist) ? dist : Math.Min(minDist, dist);
                                    }
                                }
                            }
                        }
                    }
                    // Example: longest edge 2 and shortest 0.05 give 0.05 / 2 * 5 = 0.125, capped
                    // to 0.1. If all edges are below 1e-3 the value stays max(maxDist / 100,
                    // 0.01); with no edge measured maxDist is NaN and Math.Max keeps precission
                    // NaN.
                    precission = Math.Max(maxDist / 100, 0.01);
                    if (!double.IsNaN(maxDist))
                    {
                        if (!double.IsNaN(minDist))
                        {
                            if (minDist > 1e-05)
                            {
                                precission = Math.Min((minDist / maxDist) * 5, 0.1);
                            }
                        }
                    }
                }
            }

            // Components are numbered only when more than one non-null concrete component exists,
            // giving prefixes such as "1-" and "2-"; a single component gets bare vertex numbers.
            bool countVertex = crossSection.Components().ConcreteComponents().Count(c => c != null) > 1;
            int index = 0;
            foreach (ICssComponent c in crossSection.Components().ConcreteComponents())
            {
                if (c != null)
                {
                    index++;
                    Geom2D.IRegion2D compRegion = c.CompRegion().RotatedRegion(lcsRotation);
                    string prefix = countVertex ? Convert.ToString(index) + "-" : string.Empty;
                    LabelCssOutline(scene, setupPresent, compRegion.ExternalBounds(), textH, precission, prefix, setupPresent.DepictConcretePoints());
                    if (compRegion.InternalBounds() != null)
                    {
                        // Holes use a different placement from the outer outline: ToAxis becomes
                        // ToExternalFibre and any other non-None value becomes ToAxis.
                        DepictConcretePoint dp = setupPresent.DepictConcretePoints();
                        if (dp != DepictConcretePoint.None)
                        {
                            dp = (dp == DepictConcretePoint.ToAxis ? DepictConcretePoint.ToExternalFibre : DepictConcretePoint.ToAxis);
                        }
                        int holeIndex = 0;
                        foreach (Geom2D.IPolyLine2D outline in compRegion.InternalBounds())
                        {
                            holeIndex++;
                            // Hole labels are the prefix, the ConcProp_Hole resource string, the
                            // hole number and "-", followed by the vertex number added in
                            // LabelCssOutline.
                            string label = prefix + ResMan.GetString("ConcProp_Hole") + Convert.ToString(holeIndex) + "-";
                            bool b = LabelCssOutline(scene, setupPresent, outline, textH, precission, label, dp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws vertex labels along one closed outline, numbered from 1 in outline order, and
        /// returns false without drawing when the outline or its polygon reader is null. A vertex
        /// is labelled only when its next edge or the distance accumulated since the last labelled
        /// vertex exceeds precission, or always when precission is NaN. A labelled vertex that
        /// coincides with its successor is held so its number joins the next drawn label, as in "3
        /// &amp; 4". Here prev holds the vertex being labelled, actPoint the reference vertex
        /// before it and next the following one.
        /// </summary>
        private static bool LabelCssOutline(Draw.Scene2D scene, SetupPresenter setupPresent, Geom2D.IPolyLine2D outline, double textH, double precission, string outlineStr, DepictConcretePoint labelType)
        {
            IPolygonReader polygon = outline?.GetGiCLPolyline();
            if (polygon == null)
            {
                return false;
            }
            Point prev = outline.GetInitialPoint().ToWindowsPoint();
            // Treating the outline as closed, the end of the second-to-last segment is the vertex
            // before the start point and the end of segment 0 the one after it.
            Point actPoint = outline.Segments()[outline.Segments().Count - 2].GetFinalPoint().ToWindowsPoint();
            Point next = outline.Segments()[0].GetFinalPoint().ToWindowsPoint();

            List<string> labelIndex=new List<string>();
            labelIndex.Add(outlineStr + "1");
            IList<string> labels = labelIndex;

            double dist = prev.Dist(next);
            double distFromActPoint = prev.Dist(actPoint);
            // Vertex 1 is labelled when precission is NaN or either of its edges exceeds
            // precission; it is drawn at once unless it coincides with the next vertex, in which
            // case its number waits in labels.
            if (double.IsNaN(precission) || ((prev.Dist(next).IsGreater(precission, 1e-5)) || prev.Dist(actPoint).IsGreater(precission, 1e-5)))
            {
                if (prev.Dist(next).IsGreater(1e-5, 1e-10))
                {
                    Draw.ISceneItem item = scene.BlockInsert(AddPointsInScene(prev, actPoint, next, polygon, labels.ToArray(), string.Empty, -1, setupPresent, 0, labelType, false, true,0, null, textH), 1, 0, new Point());
                    labels.Clear();
                }
                distFromActPoint = 0;
            }

            // The loop stops one short of the last segment, whose end is vertex 1 again. Example:
            // start A with segments ending at B, C, D, A visits B, C and D as vertices 2 to 4.
            for (int i = 0; i < outline.Segments().Count - 1; i++)
            {
                // After a label is drawn, the vertex just processed becomes the reference for the
                // distance; while numbers are held, the reference stays at the vertex before the
                // held group.
                if (labels.Count == 0)
                {
                    actPoint = prev;
                }
                prev = outline.Segments()[i].GetFinalPoint().ToWindowsPoint();
                next = outline.Segments()[i + 1].GetFinalPoint().ToWindowsPoint();
                dist = prev.Dist(next);
                distFromActPoint += prev.Dist(actPoint);
                if (double.IsNaN(precission) || ((dist).IsGreater(precission, 1e-5)
                    || (distFromActPoint).IsGreater(precission, 1e-5)))
                {
                    labels.Add(outlineStr + Convert.ToString(i + 2));
                    // On the final iteration the group is drawn even if the vertex coincides with
                    // its successor.
                    if (prev.Dist(next).IsGreater(1e-5, 1e-10) || i + 1 == outline.Segments().Count - 1)
                    {
                        Draw.ISceneItem item = scene.BlockInsert(AddPointsInScene(prev, actPoint, next, polygon, labels.ToArray(), string.Empty, -1, setupPresent, 0, labelType, false, true,0, null, textH), 1, 0, new Point());
                        labels.Clear();

                    }
                    // The accumulated distance restarts after each labelled vertex, whether drawn
                    // or held.
                    distFromActPoint = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Inserts the section and its dimension lines unrotated, then writes a caption at the left
        /// of the section's bounding box at its height, using the ConcreteCaption_Inexistent string
        /// for a null plane and ConcreteCaption_Unknown otherwise, and adds vertical space with the
        /// ConcreteCaption_BottomFibre caption.
        /// </summary>
        public static void AddScenesForNullPlane(PlaneDeformation planeDef, Draw.Scene2D sceneCss, Draw.Scene2D sceneCssDimLine, Draw.Scene2D scene)
        {
            Draw.ISceneItem item = scene.BlockInsert(sceneCss, 1, 0, new Point());
            if (sceneCssDimLine != null)
            {
                scene.BlockInsert(sceneCssDimLine, 1, 0, new Point());
            }

            string angleStr = (planeDef == null ? ResMan.GetString("ConcreteCaption_Inexistent") : ResMan.GetString("ConcreteCaption_Unknown"));
            Draw.ISceneItem explanation = scene.TextLabel(angleStr, Core.TextSize(), new Point(sceneCss.ComputedBoundingBox().X, sceneCss.ComputedBoundingBox().Height), 0, Scene2D.TextAlign.Left | Scene2D.TextAlign.Top);
            scene.AddVerticalSpace(ResMan.GetString("ConcreteCaption_BottomFibre"));
        }

        /// <summary>
        /// Add point in scene
        /// </summary>
        public static Draw.Scene2D AddPointsInScene(Point actPoint, Point prev, Point next, IPolygonReader polygon, string[] pointIndex, string stringDepict, int numExtremePoint,
                                                      SetupPresenter setupPresent, double lcsRotation, DepictConcretePoint labelType, bool extremeFibre, bool onlyDepict, double labelRotation, object tag, double textH)
        {
            // Builds a scene holding a triangular pointer at actPoint between the directions to
            // its two neighbours, plus the vertex label from DepictConcretePoints; the pointer
            // legs are 2% of the setup's element size.
            Scene2D.Pen pen = new Scene2D.Pen(Core.ElementColor(), 0);
            Scene2D.Brush brush = new Scene2D.Brush(pen.Color);
            double distPointerToComb = 0.02 * setupPresent.ElementsSize();
            Draw.Scene2D scene = new Draw.Scene2D();

            //Pointer
            Point d1 = new Point();
            double dist;
            dist = next.Distance(actPoint);
            // Unit direction toward each neighbour scaled to the pointer size. It stays a zero
            // vector only when the neighbour coincides.
            if (!dist.IsEqualZero(1e-9))
            {
                d1.X = (next.X - actPoint.X) / dist * distPointerToComb;
                d1.Y = (next.Y - actPoint.Y) / dist * distPointerToComb;
            }

            Point d2 = new Point();
            dist = prev.Distance(actPoint);
            if (!dist.IsEqualZero(1e-9))
            {
                d2.X = (prev.X - actPoint.X) / dist * distPointerToComb;
                d2.Y = (prev.Y - actPoint.Y) / dist * distPointerToComb;
            }

            ///Draw comb
            Draw.Scene2D sceneComb = new Draw.Scene2D();
            // With onlyDepict the triangle is not drawn, though its direction still decides label
            // placement; both calls in LabelCssOutline pass true.
            if (!onlyDepict)
            {
                Geom2D.IRegion2D region = null;
                // The triangle's corners are the two leg tips and the origin, so it is built
                // relative to the vertex and positioned by the block insert below.
                Path2D.AddLine(d1, d2, ref region);
                Path2D.AddLine(d2, new Point(), ref region);
                region.ExternalBounds().Close();
                Geom2D.IRegion2D rotatedRegion = region.RotatedRegion(lcsRotation);
                scene.PathPrimitive(new Path2D(rotatedRegion, false), pen, brush, tag);
            }
            // The midpoint of the leg tips, shifted to the vertex, is tested against the polygon;
            // if it lies outside, the block is turned 180 degrees, and rot carries that turn to
            // DepictConcretePoints, which negates the label offset to match.
            bool pointIn = new PointInsideInPolygon(polygon).PointIsInside((d1.X + d2.X) / 2 + actPoint.X, (d1.Y + d2.Y) / 2 + actPoint.Y);
            double rot = 0;
            if (!pointIn)
            {
                rot = 180;
            }

            // Both the vertex and the label offset are rotated by lcsRotation, so pointer and text
            // follow the local coordinate system.
            Draw.ISceneItem blok = sceneComb.BlockInsert(scene, 1, rot, actPoint.RotatedPoint(lcsRotation));
            DepictConcretePoints(actPoint.RotatedPoint(lcsRotation), new Point((d1.X + d2.X) / 2, (d1.Y + d2.Y) / 2).RotatedPoint(lcsRotation), rot, pointIndex, 
                                        stringDepict, numExtremePoint, setupPresent, labelType, ref sceneComb, extremeFibre, labelRotation, tag, textH);
            return sceneComb;
        }
        /// <summary>
        /// Appends (DepthNa, AxisSlope) rotated by lcsRotation to eccPoints only when fc is not
        /// null, at least one of the two values is non-zero within 1e-9 and neither is NaN.
        /// Example: DepthNa 0 and AxisSlope 0 add nothing; eccPoints must already exist.
        /// </summary>
        public static void AddDimResultPointInList(InternalForce fc, double lcsRotation, ref IList<Point> eccPoints)
        {
            if (fc != null)
            {
                if (!fc.DepthNa().IsEqualZero(1e-9) || !fc.AxisSlope().IsEqualZero(1e-9))
                {
                    if (!double.IsNaN(fc.DepthNa()))
                    {
                        if (!double.IsNaN(fc.AxisSlope()))
                        {
                            eccPoints.Add( new Point(fc.DepthNa(), fc.AxisSlope()).RotatedPoint(lcsRotation));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a strain diagram's scale label. In separate-diagram mode the text is the optional
        /// label plus the SterringWheel_Seeing resource string, the section strain symbol, the
        /// optional suffix, and " = " with the number 1 formatted in the current culture and "%";
        /// it is placed at pointText with rotation and alignment following rotatedText, through
        /// TextLabels when a height is given. In combined mode only the symbol and value are
        /// written, right and bottom aligned at x = 0.
        /// </summary>
        private static void LabelStrainCut(Point pointText, bool rotatedText, SetupPresenter setupPresenter, Draw.Scene2D scene,
                                            string labelStrain, string labelPost, double? textHeight = null)
        {
            StrainConverter converter = new StrainConverter();
            double rotation = (rotatedText ? 180 : 0);
            Draw.Scene2D.TextAlign align = (rotatedText ? Draw.Scene2D.TextAlign.Right | Draw.Scene2D.TextAlign.Top : Draw.Scene2D.TextAlign.Left | Draw.Scene2D.TextAlign.Bottom);

            if (setupPresenter.ShowSeparateDiagrams())
            {
                string textStrain = (labelStrain.Length > 0 ? labelStrain + ResMan.GetString("SterringWheel_Seeing") : string.Empty);
                textStrain += CrossSection.SectionStrainString();
                textStrain+=(labelPost.Length > 0 ? labelPost : string.Empty);
                textStrain += " = " + (string)converter.ConvertTo(1, typeof(double), CultureInfo.CurrentCulture, null) + "%";

                if (textHeight != null)
                {
                    Draw.ISceneItem item = scene.TextLabels(textStrain, (double)textHeight, pointText, rotation, align);
                    return;
                }

                Draw.ISceneItem item1 = scene.TextLabel(textStrain, Core.TextSize(), pointText, rotation, align);
                return;
            }
            // Point is a struct, so zeroing X changes only this local copy.
            pointText.X = 0;
            string textString = CrossSection.SectionStrainString() + " = " + (string)converter.ConvertTo(1, typeof(double), CultureInfo.CurrentCulture, null) + "%";
            Draw.ISceneItem item2 = scene.TextLabel(textString, Core.TextSize(), pointText, rotation, Scene2D.TextAlign.Right | Scene2D.TextAlign.Bottom);
        }


        /// <summary>
        /// Stress counterpart of LabelStrainCut using the section stress symbol and "kPa". In
        /// combined mode the text, always led by the SterringWheel_Seeing string, is built at the
        /// origin in its own scene and inserted at x = 0 and pointText's height.
        /// </summary>
        private static void LabelStressCut(Point pointText, bool rotatedText, SetupPresenter setupPresenter, Draw.Scene2D scene,
                                           string labelStress, string labelPost, double? textHeight = null)
        {
            Draw.Scene2D sceneText = new Draw.Scene2D();
            StressConverter converter = new StressConverter();
            double rotation = (rotatedText ? 180 : 0);
            Draw.Scene2D.TextAlign align = (rotatedText ? Draw.Scene2D.TextAlign.Right | Draw.Scene2D.TextAlign.Top : Draw.Scene2D.TextAlign.Left | Draw.Scene2D.TextAlign.Bottom);

            if (setupPresenter.ShowSeparateDiagrams())
            {
                string textString = (labelStress.Length > 0 ? labelStress + ResMan.GetString("SterringWheel_Seeing") : string.Empty);
                textString += CrossSection.SectionStressString();
                textString += (labelPost.Length > 0 ? labelPost : string.Empty);
                textString += " = " + (string)converter.ConvertTo(1, typeof(double), CultureInfo.CurrentCulture, null) + "kPa";

                if (textHeight != null)
                {
                    Draw.ISceneItem item = scene.TextLabels(textString, (double)textHeight, pointText, rotation, align);
                    return;
                }

                Draw.ISceneItem item1 = scene.TextLabel(textString, Core.TextSize(), pointText, rotation, align);
                return;
            }

            string textStringPrimitive = ResMan.GetString("SterringWheel_Seeing") + CrossSection.SectionStressString()  + " = " + (string)converter.ConvertTo(1, typeof(double), CultureInfo.CurrentCulture, null) + "kPa";
            Draw.ISceneItem item2 = sceneText.TextLabel(textStringPrimitive, Core.TextSize(), new Point(), rotation, Scene2D.TextAlign.Left | Scene2D.TextAlign.Bottom);
            scene.BlockInsert(sceneText, 1, 0, new Point(0, pointText.Y));
        }

        /// <summary>
        /// Separate-mode overload: labels the strain scene and appends it to sceneBlocks, so call
        /// order sets diagram order. A null scene is skipped, which lets callers pass optional
        /// initial and total scenes without checking.
        /// </summary>
        private static void AddSceneStrainInMainScene(SetupPresenter setupPresent, Draw.Scene2D sceneStrain, IList<Draw.Scene2D> sceneBlocks, double anglePlaneDef, string labelStrain = "", string labelPost = "")
        {
            if (sceneStrain == null)
            {
                return;
            }

            double dist = Core.TextSize() * StressStrainTextDist;

            Point alignPoint = new Point(sceneStrain.ComputedBoundingBox().Left, sceneStrain.ComputedBoundingBox().Height + dist);
            bool rotated = false;
            // The label turns 180 degrees only when text is not forced horizontal and the neutral
            // axis is vertical, that is its absolute angle equals pi/2.
            if (!setupPresent.TextForceHorizontal() && (Math.Abs(anglePlaneDef)).IsEqual(Math.PI / 2, 1e-10))
            {
                rotated = true;
            }
            // The label is added into sceneStrain itself, so each call adds one more label to the
            // scene passed.
            LabelStrainCut(alignPoint, rotated, setupPresent, sceneStrain, labelStrain, labelPost);
            sceneBlocks.Add(sceneStrain);
        }

        /// <summary>
        /// Combined-mode overload: labels the strain scene without a suffix, then inserts it
        /// unrotated into sceneDraw, the section block, instead of collecting it.
        /// </summary>
        private static void AddSceneStrainInMainScene(SetupPresenter setupPresent, Draw.Scene2D sceneStrain, Draw.Scene2D sceneDraw, double anglePlaneDef, string labelStrain = "")
        {
            if (sceneStrain == null)
            {
                return;
            }

            double dist = Core.TextSize() * StressStrainTextDist;

            Point alignPoint = new Point(sceneStrain.ComputedBoundingBox().Left, sceneStrain.ComputedBoundingBox().Height + dist);

            bool rotated = false;
            if (!setupPresent.TextForceHorizontal() && (Math.Abs(anglePlaneDef)).IsEqual(Math.PI / 2, 1e-10))
            {
                rotated = true;
            }
            LabelStrainCut(alignPoint, rotated, setupPresent, sceneStrain, labelStrain, string.Empty);
            Draw.ISceneItem item = sceneDraw.BlockInsert(sceneStrain, 1, 0, new Point());
        }

        /// <summary>
        /// Stress counterpart of the separate-mode overload, with the same label placement and
        /// rotation rule, appending the labelled scene to sceneBlocks.
        /// </summary>
        private static void AddSceneStressInMainScene(SetupPresenter setupPresent, Draw.Scene2D sceneStress, IList<Draw.Scene2D> sceneBlocks, double anglePlaneDef, string labelStress = "", string labelPost = "")
        {
            if (sceneStress == null)
            {
                return;
            }
            double dist = Core.TextSize() * StressStrainTextDist;

            Point alignPoint = new Point(sceneStress.ComputedBoundingBox().Left, sceneStress.ComputedBoundingBox().Height + dist);
            bool rotated = false;
            if (!setupPresent.TextForceHorizontal() && (Math.Abs(anglePlaneDef)).IsEqual(Math.PI / 2, 1e-10))
            {
                rotated = true;
            }
            LabelStressCut(alignPoint, rotated, setupPresent, sceneStress, labelStress, labelPost);
            sceneBlocks.Add(sceneStress);
        }

        /// <summary>
        /// Stress counterpart of the combined-mode overload, inserting the labelled stress scene
        /// unrotated into sceneDraw.
        /// </summary>
        private static void AddSceneStressInMainScene(SetupPresenter setupPresent, Draw.Scene2D sceneStress, Draw.Scene2D sceneDraw, double anglePlaneDef, string labelStress = "")
        {
            if (sceneStress == null)
            {
                return;
            }

            double dist = Core.TextSize() * StressStrainTextDist;

            Point alignPoint = new Point(sceneStress.ComputedBoundingBox().Left, sceneStress.ComputedBoundingBox().Height + dist);

            bool rotated = false;
            if (!setupPresent.TextForceHorizontal() && (Math.Abs(anglePlaneDef)).IsEqual(Math.PI / 2, 1e-10))
            {
                rotated = true;
            }
            LabelStressCut(alignPoint, rotated, setupPresent, sceneStress, labelStress, string.Empty);
            Draw.ISceneItem item = sceneDraw.BlockInsert(sceneStress, 1, 0, new Point());
        }

    }
}
