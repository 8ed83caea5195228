/*
 * Handles mouse interaction and 2D scene drawing for the tendon designer view model. Clicks are
 * routed by the tag of the hit scene item: a tendon span or polygon point selects that point and
 * switches tabs, otherwise a tendon or a check position is selected. Dragging the cross-section
 * marker updates the actual cross-section position while the draging field is true, and
 * OnDragEndInScene clears it. The drawing helpers project polylines into a plane, transform them
 * with a WPF matrix and add line, arc or parabola items to a Scene2D, returning the union of the
 * item bounds. DrawMembers1D lays the design member's members end to end along X using an
 * accumulated offset, and DrawDetailingTendonsShape builds one set of detail scenes per tendon
 * from settings mapped out of TendonDesignerPresentationSettings.
 */
using CI.Common.CheckMember;
using GALVENO.ConcreteResults;
using CI.ControlLibraryWpf;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.ProjectUI;
using GALVENO.ReinforcedSection.Base;
using GALVENO.ReinforcedSection.Base.Core;
using GALVENO.ReinforcedSection.Base.Reinforcement;
using GALVENO.ReinforcedSection.Base.Reinforcement.Atoms;
using GALVENO.ReinforcedSection.Bitmap;
using GALVENO.ReinforcedSection.PdfComposer;
using GALVENO.ReinforcedSection.PdfComposer.Qdraw.Primitives;
using GALVENO.ReinforcedSection.Presenter;
using GALVENO.ReinforcedSection.WpfCanvas;
using GALVENO.ReinforcedSection.WpfCanvas.Primitives;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading.LoadGenerators;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Services.StructuralModelGenerators;
using GALVENO.StructModel.Tools;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Settings;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.StructModel.Structure.Settings.BuildingCode;
using GALVENO.StructModel.Tools.TraceHelpers;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.StructModel.PresentationAttributes;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Prestress.Messages;
using GALVENO.UI.WpfCanvas;
using GALVENO.UI.Common;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.PresenterSetup.Settings;
using CI.GiCL2D;
using CI.Common.UnitConverters;
using Fluent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using PrideZa.Diagnostics;
using SyneLin.BaseControls;
using SyneLin.Controls;
using SyneLin.DomainLayer;
using GALVENO.StructuralElements;
using CI.Common;
using CB;
using CB.Support;
using TagObject = GALVENO.ControlLibraryWpf.TagObject;
using GALVENO.PrestressCalculations;
using WpfColors = System.Windows.Media.Colors;
using SyneLin.OpenModel;
using SyneLin.PresentationModelCore;
using SyneLin.StructuralModelPresenter2D.SceneObjectTools;
using SyneLin.StructuralModelPresenter2D.ElementPresenters;
using SyneLin.StructuralModelPresenter2D;
using StructuralModelToolsConverters;
using GALVENO.StructModel.Structure.Settings;
using CI.DataModel;
using StructuralModelTools;


namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel: NotifyPropertyChangedImpl, IServiceViewModel
    {
        /// <summary>
        /// Hits are resolved in a fixed priority: tendon points of either kind first, then a
        /// tendon, then a check position. Only the first item of each kind in the hit list is used.
        /// </summary>
        public void OnHitMouseInScene(IFrameworkDepend caller, IList<object> scenedata, System.Windows.Point pt)
        {
         
            // OfType drops hit objects that are not ISceneItem, so only scene items take part in
            // the lookup.
            var sceneItems = scenedata.OfType<CI.SceneDrw2D.ISceneItem>();

            //first check for hit on tendon point
            CI.SceneDrw2D.ISceneItem tendonPtItem = sceneItems.FirstOrDefault(it => it.Tag is TendonSourceGeometrySpanPointViewModelBase || it.Tag is ITendonSourceGeometryPolygonPoint);
            // A span point requires the actual tendon's source geometry to be
            // TendonSourceGeometry2DSpansViewModel, because every cast below goes through that
            // type.
            if (tendonPtItem != null && tendonPtItem.Tag is TendonSourceGeometrySpanPointViewModelBase)
            {
                var tendonPt = tendonPtItem.Tag as TendonSourceGeometrySpanPointViewModelBase;

                // The XZ spans are tried first and the XY spans second. A match in XZ sets both
                // tab indexes to 2, a match in XY sets them to 1, and if the point matches both,
                // the XY branch runs last so tab 1 wins. After selecting the point, "ActualPoint"
                // is raised on the actual span so views bound to it refresh.
                if ((Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).SpansXZ.SelectSpanByPoint(tendonPt.SpanPoint))
                {
                    // ActualTabIndex and ActualTabLoadBalanceIndex are always set to the same
                    // value, so both tab sets show the same view.
                    Tendons.ActualTabIndex = 2;
                    Tendons.ActualTabLoadBalanceIndex = 2;
                    (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).PointsSpanXZ.SelectPoint(tendonPt.SpanPoint);
                    (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).SpansXZ.ActualSpan.NotifyPropertyChanged("ActualPoint");
                }
                if ((Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).SpansXY.SelectSpanByPoint(tendonPt.SpanPoint))
                {
                    Tendons.ActualTabIndex = 1;
                    Tendons.ActualTabLoadBalanceIndex = 1;
                    (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).PointsSpanXY.SelectPoint(tendonPt.SpanPoint);
                    (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).SpansXY.ActualSpan.NotifyPropertyChanged("ActualPoint");
                }
            }
            else if (tendonPtItem != null && tendonPtItem.Tag is ITendonSourceGeometryPolygonPoint)
            {
                // Polygon points require the source geometry to be
                // TendonSourceGeometry2DPolygonsViewModel.
                var tendonPt = tendonPtItem.Tag as ITendonSourceGeometryPolygonPoint;
                // SelectPoint returns true only when the point belongs to that polygon. As with
                // spans, XZ is checked before XY, so a point found in both ends on tab 1.
                if ((Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXZ.SelectPoint(tendonPt))
                {
                    Tendons.ActualTabIndex = 2;
                    Tendons.ActualTabLoadBalanceIndex = 2;                        
                }

                if ((Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXY.SelectPoint(tendonPt))
                {
                    Tendons.ActualTabIndex = 1;
                    Tendons.ActualTabLoadBalanceIndex = 1;
                }
            }
            else
            {
                // The early return means a check position under the same spot as a tendon is never
                // selected.
                CI.SceneDrw2D.ISceneItem prwIt = sceneItems.FirstOrDefault(it => it.Tag is ITendon);
                if (prwIt != null && prwIt.Tag is ITendon)
                {

                    var tendon = prwIt.Tag as ITendon;
                    Tendons.SelectTendon(tendon);
                    return;
                }

                //find a check position and set it active
                CI.SceneDrw2D.ISceneItem checkPositionItem = sceneItems.FirstOrDefault(it => it.Tag is ICheckPositionOnDesignMember1D);

                // The selected check position is passed to the actual design member's check
                // position list, so that member must exist whenever a check position is hit.
                if (checkPositionItem != null && checkPositionItem.Tag is ICheckPositionOnDesignMember1D)
                {
                    ICheckPositionOnDesignMember1D cp = checkPositionItem.Tag as ICheckPositionOnDesignMember1D;
                    DesignMembers.ActualDesignMember.CheckPositions.SelectCheckPosition(cp);
                }
            }            
        }


        /// <summary>
        /// Only DragEngineCoordinateMatrix drags are handled. Any other engine type leaves both the
        /// cross-section position and draging unchanged.
        /// </summary>
        public void OnDragEndInScene(IDragEngine obj)
        {
            DragEngineCoordinateMatrix hit = obj as DragEngineCoordinateMatrix;
            if (hit != null)
            {
                // The engine's final X becomes the cross-section position. Setting draging to
                // false afterwards stops OnMouseSleepInScene from moving it again.
                DesignMembers.ActualDesignMember.ActualCss.CssPosition = hit.ActualPoint.X;
                draging = false;
            }
        }

        /// <summary>
        /// While draging is true, each mouse pause moves the actual cross-section to pt.X; the Y
        /// coordinate is ignored.
        /// </summary>
        public void OnMouseSleepInScene(Point pt)
        {
            if (draging)
            {
                DesignMembers.ActualDesignMember.ActualCss.CssPosition = pt.X;
            }
        }

        /// <summary>
        /// Drops the coordinate perpendicular to the plane. For example, the point (1, 2, 3)
        /// becomes (1, 2) in XY, (1, 3) in XZ and (2, 3) in YZ.
        /// </summary>
        private static System.Windows.Point GetPointInPlane(IPoint3D point, Projection2D plane)
        {
            switch (plane)
            {
                case Projection2D.XY:
                    return new System.Windows.Point(point.X, point.Y);
                case Projection2D.XZ:
                    return new System.Windows.Point(point.X, point.Z);
                case Projection2D.YZ:
                    return new System.Windows.Point(point.Y, point.Z);
            }
            // Any Projection2D value other than the three handled above ends here.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each segment is projected and transformed on its own, using its own start and end
        /// points. Arcs and parabolic arcs both cast to IArcSegment3D to get the intermediate
        /// point, which the scene uses as the third defining point.
        /// </summary>
        private System.Windows.Rect DrawPolyline(CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix, CI.Geometry3D.IPolyLine3D polyline, CI.Geometry2D.Projection2D plane, CI.SceneDrw2D.Scene2D.Pen pen)
        {
            // new Rect() is the zero-size rectangle at (0, 0), not Rect.Empty, so every union
            // below also contains the origin.
            Rect boundary = new Rect();
            CI.SceneDrw2D.ISceneItem item = null;
            foreach (var segment in polyline.Segments)
            {
                System.Windows.Point p1 = matrix.Transform(GetPointInPlane(segment.StartPoint, plane));
                System.Windows.Point p2 = matrix.Transform(GetPointInPlane(segment.EndPoint, plane));
                switch (segment.SegmentType)
                {
                    case SegmentType.LineSegment3D:
                        item = scene.AddLine(p1, p2, pen, null);
                        break;                    
                    case SegmentType.ArcSegment3D:
                    case SegmentType.ParabolicArcSegment3D:
                        var arc = segment as IArcSegment3D;
                        System.Windows.Point interm = matrix.Transform(GetPointInPlane(arc.IntermedPoint, plane));

                        if (segment.SegmentType == SegmentType.ParabolicArcSegment3D)
                            item = scene.AddParabola(p1, interm, p2, pen, null);
                        else
                            item = scene.AddArc(p1, interm, p2, pen, null);
                        break;
                    // A segment of another type adds nothing. item still holds the previous
                    // segment's item, and unioning the same bounds again leaves the boundary
                    // unchanged.
                    default:                    
                        break;
                }
                if (item != null)
                {
                    boundary.Union(item.Boundary);
                }
            }
            return boundary;
        }

        /// <summary>
        /// 2D segments store only their end point. The start of each segment is the previous end
        /// point, carried in p1 and seeded with polyline.StartPoint.
        /// </summary>
        private System.Windows.Rect DrawPolyline(CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix, CI.Geometry2D.IPolyLine2D polyline, CI.Geometry2D.Projection2D plane, CI.SceneDrw2D.Scene2D.Pen pen)
        {
            Rect boundary = new Rect();
            CI.SceneDrw2D.ISceneItem item = null;

            System.Windows.Point p1 = matrix.Transform(polyline.StartPoint);

            foreach (var segment in polyline.Segments)
            {
                System.Windows.Point p2 = matrix.Transform(segment.EndPoint);

                // Segment kinds are told apart by runtime type. For both arc kinds, Point is
                // passed as the intermediate point, and any other segment type draws nothing.
                if (segment is LineSegment2D)
                {
                    item = scene.AddLine(p1, p2, pen, null);
                }
                else if (segment is CircularArcSegment2D)
                {
                    System.Windows.Point interm = matrix.Transform((segment as CircularArcSegment2D).Point);
                    item = scene.AddArc(p1, interm, p2, pen, null);
                }
                else if (segment is ParabolicArcSegment2D)
                {
                    System.Windows.Point interm = matrix.Transform((segment as ParabolicArcSegment2D).Point);

                    item = scene.AddParabola(p1, interm, p2, pen, null);
                }
                if (item != null)
                {
                    boundary.Union(item.Boundary);
                }

                // Chaining p1 makes each segment start where the last one ended; without it every
                // segment would start at the polyline's start point.
                p1 = p2;
            }
            return boundary;
        }

        /// <summary>
        /// Like the first 3D DrawPolyline for straight segments, but arcs and parabolic arcs are
        /// drawn as a chain of straight chords instead of a single curve item.
        /// </summary>
        private System.Windows.Rect DrawPolylineOld(CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix, CI.Geometry3D.IPolyLine3D polyline, CI.Geometry2D.Projection2D plane, CI.SceneDrw2D.Scene2D.Pen pen)
        {
            Rect boundary = new Rect();
            CI.SceneDrw2D.ISceneItem item = null;
            foreach (var segment in polyline.Segments)
            {
                System.Windows.Point p1 = matrix.Transform(GetPointInPlane(segment.StartPoint, plane));
                System.Windows.Point p2 = matrix.Transform(GetPointInPlane(segment.EndPoint, plane));
                switch (segment.SegmentType)
                {
                    case SegmentType.LineSegment3D:
                        item = scene.AddLine(p1, p2, pen, null);
                        break;
                    case SegmentType.ArcSegment3D:
                    case SegmentType.ParabolicArcSegment3D:
                        //for convex shape of tendon               
                        IList<double> listOfRelPos = new List<double>();
                        IArcSegment3D arc = segment as IArcSegment3D;
                        // GetQuadraticSplineRelativePosition fills listOfRelPos with relative
                        // positions along the arc, using Math.PI/72 (2.5 degrees) as its step
                        // argument.
                        GeomOperation.GetQuadraticSplineRelativePosition(arc, Math.PI/72, ref listOfRelPos);
                        int relPosCount = listOfRelPos.Count;
                        IPoint3D endLocPt = null;
                        IPoint3D refLocPt = segment.StartPoint;
                        // The loop starts at index 1 because refLocPt already begins at the
                        // segment start. Each chord runs from the previous point to the point at
                        // listOfRelPos[i].
                        for (int i = 1; i < relPosCount; i++)
                        {
                            if (GeomOperation.GetPointOnSegment(segment, listOfRelPos[i], ref endLocPt))
                            {
                                p1 = matrix.Transform(GetPointInPlane(refLocPt, plane));
                                p2 = matrix.Transform(GetPointInPlane(endLocPt, plane));
                                scene.AddLine(p1, p2, pen, null); 
                            }

                            refLocPt = endLocPt;
                        }
                        break;
                    default:
                        break;
                }
                if (item != null)
                {
                    boundary.Union(item.Boundary);
                }
            }
            return boundary;
        }


        /// <summary>
        /// Returns the bounds of all member presenters and outputs each member's presentation data
        /// plus localScale, which is -1 when the view is mirrored vertically and 1 otherwise. If
        /// the member list is empty, or BeamDecomposer does not return one direction per member,
        /// nothing is drawn, the list stays empty and localScale stays 1.
        /// </summary>
        static private Rect DrawMembers1D(IDesignMember actualDesignMember, TendonDesignerProject project, CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix, Projection2D projection, ViewMember1D viewType, CI.SceneDrw2D.Scene2D.Pen penOutline, CI.SceneDrw2D.Scene2D.Pen penEdge, CI.SceneDrw2D.Scene2D.Pen penCentreLine, CI.SceneDrw2D.Scene2D.Brush brushOutline, CI.SceneDrw2D.Scene2D.Brush brushOutlineNoContext, bool labelMemberNumber, DesignMemberLoadCasePartContextVM activeContext, out List<Member1DPresentationData> membersPresentationData, out int localScale)
        {
            membersPresentationData = new List<Member1DPresentationData>();

            localScale = 1;     // local scale of a member 
            double dx = 0;      // position of start points 

            // Collects the union of the member presenter boundaries; its Rect is the method's
            // result.
            BoundsRect boundsRect = new BoundsRect();

            // check all segments has same direction 
            BeamDecomposer.IsValidBeam(actualDesignMember.Members.OfType<IMember1D>(), out var beamSegmentsDirections);
            // reverse is true here, so a vertical mirror always also sets localScale to -1.
            bool reverse = true; //maintain3DDir

            // Counting directions against members guarantees that beamSegmentsDirections[i] exists
            // for every member index used in the loop.
            if (actualDesignMember.Members.Any() && beamSegmentsDirections.Count == actualDesignMember.Members.Count)
            {
                IList<double> angles = null;

                // if Prestressed members, get angles of members 
                var attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, actualDesignMember);
                // With AxesRotation, BeamDecomposer supplies each member's LCS rotation. Otherwise
                // one zero is added per member, so angles[i] is valid for every i.
                if (attr != null && attr.AxesRotation)
                {
                    angles = BeamDecomposer.GetRotationOfLCS(actualDesignMember.Members.OfType<IMember1D>());
                }
                else
                {
                    angles = new List<double>(actualDesignMember.Members.Count);
                    for (int i = 0; i < actualDesignMember.Members.Count; i++)
                    {
                        angles.Add(0);
                    }
                }

                //local zoom direction
                var pattrAttrib = (actualDesignMember.Members[0] as IMember1D).Elements1D[0].GetAttribute<IPresentationAttribute>();
                // Matrix is a struct, so this copy and the Scale call below leave the caller's
                // matrix untouched.
                Matrix localMatrix = matrix;
                // Only the first element of the first member is checked, and the resulting mirror
                // applies to every member. For example, a CssRotation of pi gives cos = -1, so the
                // view is flipped in Y.
                if (pattrAttrib != null && Math.Sign(Math.Cos(pattrAttrib.CssRotation)) < 0)
                {
                    localMatrix.Scale(1, -1);
                    if(reverse)
                        localScale = -1;
                }

                var fontPatt = new CI.SceneDrw2D.Scene2D.FontPattern("", System.Windows.Media.Colors.Black, CI.SceneDrw2D.Scene2D.FontStyle.Normal,
                        WpfColors.White);

                var doubleComp = new DoubleEqualityComparer();
                doubleComp.Tolerance = 0.0001;

                // Keeps the vertically mirrored matrix so that each member can rebuild its own
                // matrix from it.
                Matrix baseLocalMatrix = localMatrix;

                for (int i = 0; i < actualDesignMember.Members.Count; i++)
                {
                    bool isInUeExhibitionVisibleCS = true;

                    Member1DPresentationData memb = MemberDecomposer.GetElements(actualDesignMember.Members[i] as IMember1D, projection, project.ContainerStorage, true, angles[i]);
                     

                    // Transforming a Vector ignores the matrix translation, so v.X is dx scaled
                    // into scene units. It replaces, rather than adds to, the offset of the base
                    // matrix.
                    System.Windows.Vector v = matrix.Transform(new System.Windows.Vector(dx, 0)); //maintain3DDir
                    localMatrix = baseLocalMatrix;
                    localMatrix.OffsetX = v.X;
                    // The local matrix starts again from the base matrix for each member, so the
                    // horizontal mirroring depends only on this member's direction.
                    localMatrix.Scale(beamSegmentsDirections[i] > 0 ? 1 : -1, 1);

                    var outlinePen = brushOutline;

                    // When an active context lists members, any member not in that list is drawn
                    // with brushOutlineNoContext.
                    if (activeContext != null && activeContext.Members != null)
                    {
                        if (!activeContext.Members.Contains(actualDesignMember.Members[i] as IMember1D))
                        {
                            isInUeExhibitionVisibleCS = false;
                        }

                        var exhCrossSectionParts = ConstructionStageTools.GetCrossSectionParts(project.StructuralModel, (actualDesignMember.Members[i] as IMember1D).Elements1D[0]);

                        if (exhCrossSectionParts != null)
                        {
                            var exhCS = exhCrossSectionParts.Item1;
                        }
                    }


                    if (!isInUeExhibitionVisibleCS)
                    {
                        outlinePen = brushOutlineNoContext;
                    }

                    // The centre line is drawn for the SectionAndTransversalAxis and LongAxisOnly
                    // views; every other view type draws the contour.
                    var member1DPresenter = new Member1DPresenter2D(memb.Member,
                        projection,
                        localMatrix,
                        penCentreLine,
                        penEdge,
                        penOutline,
                        outlinePen,
                        null,
                        viewType == ViewMember1D.SectionAndTransversalAxis || viewType == ViewMember1D.LongAxisOnly ? DrawType.CenterLine : DrawType.ContourLine);

                    scene.AddItem(member1DPresenter);
                    boundsRect.Union(member1DPresenter.Boundary);

                    // Moves element start points into design-member stationing. A member with
                    // direction > 0 is shifted by dx. A reversed member is mirrored as
                    // last.EndPoint - start + dx; for elements 0–2 and 2–6 with dx = 10, the
                    // starts become 16 and 14.
                    foreach (var e in memb.ElementData)
                    {
                        if (beamSegmentsDirections[i] > 0)
                        {
                            e.StartPoint = e.StartPoint + dx;
                        }
                        else
                        {
                            double orig = e.StartPoint;
                            e.StartPoint = memb.ElementData.Last().EndPoint - orig + dx; //maintain3DDir
                        }

                        // VerticalOrientation records the vertical mirror and
                        // HorizontalOrientation the member's direction sign, so later consumers of
                        // the presentation data can orient each element.
                        e.VerticalOrientation = localScale;
                        e.HorizontalOrientation = beamSegmentsDirections[i];
                    }

                    if (memb.ElementData.Any())
                    {
                        if (labelMemberNumber)
                        {
                            //test würden gerne den mittigen Punkt zwischen
                            //Anfang und Ende des Stabes / Balkens haben
                            var firstElement = memb.ElementData.FirstOrDefault();
                            var lastElement = memb.ElementData.LastOrDefault();

                            if (firstElement != null && lastElement != null)
                            {
                                // The label sits on Y = 0, halfway between the first element's
                                // start and the last element's end.
                                var tmpPoint = new Point((firstElement.StartPoint + lastElement.EndPoint) / 2, 0);
                                scene.AddText(memb.Member.Name, -3 * 0.001, tmpPoint, 0, Scene2D.TextAlign.MiddleCenter, (CI.SceneDrw2D.Scene2D.FontPattern)fontPatt, null);
                            }
                        }
                    }
                    

                    // Each pass assigns the same value, so the result depends only on the first or
                    // last element. A forward member passes on its last end point, and a reversed
                    // member passes on its first, already shifted, start. A member with no
                    // elements leaves dx unchanged.
                    foreach (var e in memb.ElementData)
                    {
                        if (beamSegmentsDirections[i] > 0)
                        {
                            dx = memb.ElementData.Last().EndPoint;
                        }
                        else
                        {
                            dx = memb.ElementData.First().StartPoint;
                        }
                    }
                    
                    membersPresentationData.Add(memb);
                }
            }
            return boundsRect.Rect;
        }


        /// <summary>
        /// Draws each member's elements as centre lines on Y = 0, using zero rotation. Each member
        /// is offset by the summed element lengths of the members before it; with lengths 4 and 6,
        /// the second member's elements are shifted by 4.
        /// </summary>
        private static void DrawMember1DAxis(CI.SceneDrw2D.Scene2D scene, IDesignMember actualDesignMember, TendonDesignerProject project, Projection2D projection, System.Windows.Media.Matrix matrix, CI.SceneDrw2D.Scene2D.Pen penCentreLine)
        {
            double dx = 0;

            for (int i = 0; i < actualDesignMember.Members.Count; i++)
            {
                double currentLength = 0;

                Member1DPresentationData memb = MemberDecomposer.GetElements(actualDesignMember.Members[i] as IMember1D, projection, project.ContainerStorage, false, 0);
                for (int j = 0; j < memb.ElementData.Count; j++)
                {
                    Element1DPresentationData item = memb.ElementData[j];
                    scene.AddLine(matrix.Transform(new System.Windows.Point(item.StartPoint + dx, 0)), matrix.Transform(new System.Windows.Point(item.EndPoint + dx, 0)), penCentreLine, null);
                    currentLength += item.Length;
                }
                dx += currentLength;
            }
        }

        /// <summary>
        /// Builds a closed quadrilateral from the last and first entries of the begin and end
        /// projection lists, ordered begin-last, end-last, end-first, begin-first. Both lists must
        /// be non-empty.
        /// </summary>
        private System.Windows.Point[] GetSpanOutline(BeamSpan span)
        {
            return new System.Windows.Point[]
            {
                new System.Windows.Point(span.BeginDx, span.BeginProjectionPoint[span.BeginProjectionPoint.Count - 1]),
                new System.Windows.Point(span.EndDx, span.EndProjectionPoint[span.EndProjectionPoint.Count - 1]),
                new System.Windows.Point(span.EndDx, span.EndProjectionPoint[0]),
                new System.Windows.Point(span.BeginDx, span.BeginProjectionPoint[0])

            };
        }

        /// <summary>
        /// The span's centre line runs on Y = 0 from BeginDx to EndDx.
        /// </summary>
        private System.Windows.Point[] GetSpanCentreLine(BeamSpan span)
        {
            return new System.Windows.Point[]
            {
                new System.Windows.Point(span.BeginDx, 0),
                new System.Windows.Point( span.EndDx, 0)
            };
        }

        /// <summary>
        /// Draws one tendon through a presenter chosen by tendon type and returns that presenter's
        /// boundary. Bonded tendons can also get edit points; pretensioned tendon groups never do.
        /// Any other tendon type throws.
        /// </summary>
        private static Rect DrawTendon(CI.SceneDrw2D.Scene2D scene, System.Windows.Media.Matrix matrix, ITendon tendon, Projection2D plane, Rect boundBox, bool activeTendon,
                        int selectedSpan, TendonPresentationSettings settings, double localScale, object selectedPoint, bool drawDimLines, bool drawEditPoint, bool labelEditPoint, bool tagObject, double txtHeightDim, bool standaloneDrawing,
                        double offsetX)
        {
            // The copied matrix gets the vertical mirror from localScale. Its X offset is then
            // replaced by offsetX, so the tendon starts at its own position along the design
            // member.
            Matrix m = matrix;
            m.Scale(1, localScale);
            m.OffsetX = offsetX;
            Rect boundsRect;
            var tendonPen = activeTendon ? settings.PenTendonActive : settings.PenTendonNonActive;
            if (tendon is IBondedTendon)
            {
                //dx, dy form tendon.Project are interpreted as dx, dz in scene. This is wanted.
                var tendonPresenter = new BondedTendonPresenter2D(tendon, plane, m, activeTendon, selectedSpan,
                                    tendonPen, settings.PenSelectedSpan, settings.PenTendonPoint, settings.BrushTendonPoint, false);

                // Tagging the presenter with the tendon is what lets OnHitMouseInScene select the
                // tendon when it is clicked.
                tendonPresenter.Tag = tendon;
                // The detailed shape is turned off only for the active tendon drawn with tagObject
                // set.
                tendonPresenter.DetailedTendonShape = !(activeTendon && tagObject);

                scene.AddItem(tendonPresenter);
                boundsRect = tendonPresenter.Boundary;

                if (drawEditPoint)
                {
                    // Edit points are drawn with the same mirrored matrix, highlight selectedPoint
                    // and are labelled when labelEditPoint is set.
                    DrawEditationPoint(scene, m, tendon, plane, settings, selectedPoint, labelEditPoint, txtHeightDim, tagObject);

                    if (drawDimLines)
                    { 
                    }
                }
            }
            else if (tendon is IPretensionedTendonGroup)
            {
                    var tendonPresenter = new PretensionedTendonGroupPresenter2D(tendon, plane, m, activeTendon, selectedSpan,
                                    tendonPen, settings.PenSelectedSpan, settings.PenTendonPoint, settings.BrushTendonPoint, false);

                tendonPresenter.Tag = tendon;
                // For pretensioned groups the detailed shape depends only on standaloneDrawing,
                // not on whether the tendon is active.
                tendonPresenter.DetailedTendonShape = standaloneDrawing;

                scene.AddItem(tendonPresenter);
                boundsRect = tendonPresenter.Boundary;
                
            }
            else
            {
                throw new NotImplementedException("Tendon drawing 2D - unknown tendon type");
            }
            return boundsRect; 
        }

        private static double GetBeamLength(IDesignMember actualDesignMember)
        {
            return TendonOperation.GetBeamLength(actualDesignMember);
        }

        /// <summary>
        /// Builds one TendonDetailedScenes entry per drawn tendon, holding the tendon shape, its
        /// stationing scenes and a name scene. A design member without a prestressed attribute
        /// yields an empty list.
        /// </summary>
        static private IList<TendonDetailedScenes> DrawDetailingTendonsShape(IDesignMember actualDesignMember, ITendon actualTendon, CssViewModel actualCss, Projection2D projection, System.Windows.Media.Matrix matrix, int localScale, TendonDesignerPresentationSettings presentationSettings)
        {
            Rect2D boundsRect = new Rect2D();
            
            TendonPresentationSettings settings = GetTendonPresentationSettings(presentationSettings);

            var resc = new List<TendonDetailedScenes>();

            var attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, actualDesignMember);
            if (attr == null)
                return resc;

            // Tendons are visited from last to first, so the result list is in reverse tendon
            // order.
            for (int i = attr.Tendons.Count - 1; i >= 0; i--)  //inverse drawing order
            {
                ITendon tendon = attr.Tendons[i];

                // With the ActualTendon option only the actual tendon is drawn, and nothing is
                // drawn if there is no actual tendon. Every other option draws all tendons.
                if (presentationSettings.UncoiledView.TendonShape != DrawDetailingTendonShape.ActualTendon || (actualTendon != null && tendon.Equals(actualTendon)))
                {
                    CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();

                    double textHeightDim = TendonDesignerPresentationSettings.GetTextHeight(presentationSettings.UncoiledView.TxtHeightDim, presentationSettings.UncoiledView.TxtSizeByDevice);

                    // distance from the start of the design member to the first member of the tendon
                    double offsetX = 0;
                    // The tendon's reference geometry must be ITendonReferenceGeometryMember1D.
                    // offsetX sums the lengths of the design member's members before the tendon's
                    // first sorted member; with members of length 5, 7 and 3 and a tendon starting
                    // on the third, offsetX is 12. If the first member is not found, offsetX is
                    // the full length.
                    IMember1D firstTendonMember = (tendon.Geometry.ReferenceGeometry as ITendonReferenceGeometryMember1D).SortedMembers.FirstOrDefault();
                    foreach (var member in actualDesignMember.Members.OfType<IMember1D>())
                    {
                        if (member == firstTendonMember)
                            break;

                        offsetX += GeomOperation.GetLength(member.Geometry);
                    }

                    // Detail drawing always draws edit points, never tags objects, selects no span
                    // (-1) and marks the drawing as standalone.
                    DrawTendon(scene, matrix, tendon, projection, boundsRect, tendon.Equals(actualTendon), -1, settings, localScale, null, presentationSettings.UncoiledView.DimensionLines, true,
                        presentationSettings.UncoiledView.TendonPointsLabel, false, textHeightDim, true, offsetX);

                    // The stationing scenes are drawn for the same tendon and matrix. The returned
                    // object then receives the name and shape scenes.
                    var stationingScenes = DrawStationingOfTendon(scene, matrix, localScale, tendon, projection, actualDesignMember, boundsRect, settings, textHeightDim);

                    Scene2D tendonName = new Scene2D();
                    // The name gets its own scene, bottom-left aligned at (offsetX, 0), where the
                    // tendon begins along the design member.
                    tendonName.AddText(((IModelItem)tendon).Name, textHeightDim, new System.Windows.Point(offsetX, 0), 0, Scene2D.TextAlign.BottomLeft, null, null);

                    stationingScenes.TendonName = tendonName;
                    stationingScenes.TendonShape = scene;


                    resc.Add(stationingScenes);
                }
            }

            return resc;
        }

        /// <summary>
        /// Maps the designer's presentation settings onto tendon drawing settings. Tendon points
        /// use the beam outline pen and a white brush, dimensions are always enabled, the
        /// horizontal dimension position is 0.5, and stationing follows the uncoiled view's
        /// DimensionLines flag.
        /// </summary>
        static private TendonPresentationSettings GetTendonPresentationSettings(TendonDesignerPresentationSettings presentationSettings)
        {
            TendonPresentationSettings settings = new TendonPresentationSettings()
            {
                PenTendonActive = presentationSettings.Tendon.ActivePen,
                PenTendonNonActive = presentationSettings.Tendon.Pen,
                PenSelectedSpan = presentationSettings.Tendon.ActiveSpanPen,
                PenTendonPoint = presentationSettings.Beam.PenOutline,
                BrushTendonPoint = new CI.SceneDrw2D.Scene2D.Brush(WpfColors.White),
                PattDimension = StationingPattern(UnitsEnum.Length),
                DrawDimensions = true,
                DrawTendonStationing = presentationSettings.UncoiledView.DimensionLines,
                DimensionHorizontalPosition = 0.5,
                TendonPointsDimType = presentationSettings.UncoiledView.TendonPointsDimType,
                TendonDimGridDistX = presentationSettings.UncoiledView.TendonDimGridDistX,
                TendonDimPositionXFrom = presentationSettings.UncoiledView.TendonDimPositionXFrom,
                TendonVerticalPositionRelatedTo = presentationSettings.UncoiledView.TendonVerticalPositionRelatedTo,
                GridBarDiameter = presentationSettings.UncoiledView.GridBarDiameter,
                TendonDimLineGridY = presentationSettings.UncoiledView.TendonDimLineGridY,
                TendonDimLineGridZ = presentationSettings.UncoiledView.TendonDimLineGridZ,
                LabelSegmentCurvature = presentationSettings.UncoiledView.LabelSegmentCurvature,
                TendonDimGridXVertDist = presentationSettings.UncoiledView.TendonDimGridXVertDist
            };

            return settings;
        }

        /// <summary>
        /// Starts from the base mapping and overrides it for three scene types; any other scene
        /// type gets the base settings unchanged.
        /// </summary>
        static private TendonPresentationSettings GetTendonPresentationSettings(TendonDesignerPresentationSettings presentationSettings, TendonDesignerScene2DPresenters sceneType, int localScale)
        {
            TendonPresentationSettings settings = GetTendonPresentationSettings(presentationSettings);

            // The left view hides tendon point dimensions and curvature labels.
            if (sceneType == TendonDesignerScene2DPresenters.Tendon3DLeftView)
            {
                settings.TendonPointsDimType = TendonPointsDimType.NotDisplayed;
                settings.LabelSegmentCurvature = false;
            }
            else if (sceneType == TendonDesignerScene2DPresenters.TendonBottomView)
            {                
                settings.LabelSegmentCurvature = false;
                settings.TendonPointsDimType = TendonPointsDimType.VerticalDim;
                // In a vertically mirrored view (localScale -1) vertical distances are measured
                // from the top, otherwise from the bottom. X positions are measured from the
                // support, and stationing is turned off.
                settings.TendonDimGridXVertDist = localScale == -1 ? VerticalDistanceFrom.Top : VerticalDistanceFrom.Bottom;
                settings.TendonDimPositionXFrom = PositionXFrom.Support;
                settings.DrawTendonStationing = false;
            }
            else if (sceneType == TendonDesignerScene2DPresenters.TendonTopView)
            {                        
                // The top view shows horizontal dimensions for tendon points, without curvature
                // labels or stationing.
                settings.LabelSegmentCurvature = false;
                settings.TendonPointsDimType = TendonPointsDimType.HorizontalDim;
                settings.DrawTendonStationing = false;
            }

            

            return settings;
        }
    }
}
