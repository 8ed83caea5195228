/*
 * Builds the dimension-line view models that annotate a timber gusset plate connection in the 3D
 * scene, as part of the AddDimLines scene builder task. For each timber gusset member it looks for
 * the fastener grid on the gusset plate whose parameters match that member's fastening. When a
 * grid is found, it emits up to three DimLineVM objects: a start-offset line for the first member
 * only, a lengthwise chain along the member, and a crosswise chain across the member's width. Each
 * view model is added to the target data model and appended to the shared cache list. Every line
 * uses the gusset plate outline as its collision points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.DataModel;
using CI.EyeshotAdapter.ScreenResolution;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Presenter.Drawing;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation;
using SyneLin.Presentation.Data;
using SyneLin.Presentation.Scene3D;
using Point = System.Windows.Point;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    internal partial class AddDimLines : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {

            /// <summary>
            /// Only the first entry of plates is used, and it is taken as the gusset plate. Each
            /// member must own at least one plate, because First() throws on an empty collection.
            /// Members with no matching fastener grid are skipped silently.
            /// </summary>
            private void DrawDimensionLinesTimberGussetPlate(IConnectionDataRepository arg, IDataModel target,
            ITimberGussetPlateParam tguss, IConnectedBeam beam, IEnumerable<IConnectionPart> plates, IConnectionModel model,
            List<IModelItem> cache, ConSceneBuilderSetup setup)
        {
            var values = tguss.TimberGussetMembers;
            // The as-cast yields null for a non-plate part and for an empty sequence, so both
            // cases end the method before anything is added to target or cache.
            var equiplate = plates.FirstOrDefault() as IPlate;
            if (equiplate == null)
            {
                return;
            }

            List<IPoint3D> plateOutline = new List<IPoint3D>();
            // The gusset outline is flattened into points once, and that list is shared by every
            // dim line as CollisionPoints.
            GeomOperation.ConvertPolylineToPointList(equiplate.Geometry.Outline, plateOutline, false, 15);

            for (int i = 0; i < values.Count; i++)
            {
                var member = values[i].Member;
                var eplat = member.Plates.Values.First();

                // The member plate's LCS is the frame for every offset below; adding to local X
                // moves a point along that axis.
                var matrix = new Matrix44(eplat.LCS);
                IFastenerGrid grid = null;
                var fastening = values[i].Fastening;
                // Takes the first grid on the gusset plate whose Parameters equal this member's
                // fastening, then stops searching.
                foreach (var g in model.GetConnectorGridsConnectingThePlate(equiplate))
                {
                    if (g.Parameters == fastening)
                    {
                        grid = g as IFastenerGrid; break;
                    }
                }

                if (grid != null)
                {
                    var pointsOnTimb = GetDimensionLinePointsWithoutBegin(false, grid.LCS, fastening).ToList();

                    if (pointsOnTimb.Count > 0)
                    {
                        var skrutSDef = fastening.BoltStartOffest;
                        IPoint3D skrutSp = null;
                        IPoint3D skrutSrLcs = null;

                        var skrutEDef = fastening.BoltEndOffset;
                        IPoint3D skrutEp = new Point3D(
                            pointsOnTimb.Last());
                        var skrutEvLcs = matrix.TransformToLCS(skrutEp);
                        skrutEvLcs.X += skrutEDef;
                        skrutEp = matrix.TransformToGCS(skrutEvLcs);

                        // dims holds the main two-row chain: the outer row timbDimPoints2 starts
                        // from all fastener points, while the inner row timbDimPoints holds only
                        // the end points. dims2 holds the separate start-offset line.
                        IList<IList<IPoint3D>> dims = new List<IList<IPoint3D>>();
                        IList<IList<IPoint3D>> dims2 = new List<IList<IPoint3D>>();

                        IList<IPoint3D> timbDimPoints2 = new List<IPoint3D>();
                        IList<IPoint3D> timbDimPoints = new List<IPoint3D>();
                        IList<IPoint3D> twoPoints = new List<IPoint3D>();

                        timbDimPoints2.AddRange(pointsOnTimb);
                        // Item1 and Item2 are used as local X distances from the grid origin.
                        // Item1 gives the first member's start check point, and Item2 gives the
                        // end point of both rows.
                        var beoDistances = TimberGussetPlateCommand.CalculateBEOdistances(fastening, skrutEDef, 0);

                        // The first member measures its start from the grid origin; later members
                        // measure it from their first fastener point.
                        if (i == 0)
                        {
                            if (!Extension.IsZero(skrutSDef))
                            {
                                skrutSp = new Point3D(grid.LCS.Origin);
                                // For a continuous member, the offset is applied along local X.
                                // Otherwise the origin is moved along the member's unit direction
                                // toward the connection; an offset of 40 lands 40 units away.
                                if (ConnectedBeamTools.IsContinuous(member))
                                {
                                    skrutSrLcs = matrix.TransformToLCS(skrutSp);
                                    skrutSrLcs.X += skrutSDef;
                                    skrutSp = matrix.TransformToGCS(skrutSrLcs);
                                }
                                else
                                {
                                    var directionVector = member.GetToConnectionDir().Direction;
                                    directionVector.Normalize();
                                    directionVector *= skrutSDef;
                                    GeomOperation.Move(skrutSp, ref directionVector);
                                }
                                twoPoints.Add(grid.LCS.Origin);
                                twoPoints.Add(skrutSp);
                                dims2.Add(twoPoints);
                                // This line sits closer (0.05) than the main chains (0.08), and it
                                // is drawn only for the first member.
                                var dimvm2 = new DimLineVM(dims2);
                                dimvm2.DimensionPosition = 0.05;
                                dimvm2.LCS = matrix;
                                dimvm2.OppositeSide = i == 0;
                                dimvm2.CollisionPoints = plateOutline;
                                target.AddDataElement(dimvm2);
                                cache.Add(dimvm2);
                            }

                            IPoint3D skrutSp3 = new Point3D(grid.LCS.Origin);
                            var skrutSv3Lcs = matrix.TransformToLCS(skrutSp3);
                            skrutSv3Lcs.X += beoDistances.Item1;
                            skrutSp3 = matrix.TransformToGCS(skrutSv3Lcs);
                            // The point joins the outer row only when it lies neither inside nor
                            // on the member plate outline and the gusset has more than one member.
                            var isInner = GeomOperation.IsPointOn(eplat.Geometry.Outline, skrutSp3, 0.001, 0.0001, false) ==
                                          IntersectionResults.Inside;
                            var isboundary = GeomOperation.IsPointOn(eplat.Geometry.Outline, skrutSp3, 0.001, 0.0001, false) ==
                                             IntersectionResults.Boundary;

                            if (!isInner && !isboundary && tguss.CountOfMembers > 1)
                            {
                                timbDimPoints2.Add(skrutSp3);
                            }

                            // For a non-continuous member, the reference line start joins the
                            // outer row. With a single member and a non-zero SinglePlateExtension,
                            // a point moved back by that extension along local X joins both rows;
                            // an extension of 30 puts it 30 units behind the start. Otherwise the
                            // start itself goes into the inner row.
                            if (!ConnectedBeamTools.IsContinuous(member))
                            {
                                var t = new Point3D(
                                    member.ReferenceLine[0]
                                        .StartPoint);
                                timbDimPoints2.Add(t);
                                var sicDef = tguss.SinglePlateExtension;
                                if (tguss.CountOfMembers == 1 && !Extension.IsZero(sicDef))
                                {
                                    IPoint3D pp = new Point3D(member.ReferenceLine[0].StartPoint);
                                    var ppouc = eplat.LCS.TransformToLCS(pp);
                                    ppouc.X -= sicDef;
                                    pp = eplat.LCS.TransformToGCS(ppouc);
                                    timbDimPoints2.Add(pp);
                                    timbDimPoints.Add(pp);
                                }
                                else
                                {
                                    timbDimPoints.Add(t);
                                }

                            }
                            else
                            {
                                // A continuous member's inner row begins at the Item1 point,
                                // whether or not that point lies inside the plate.
                                timbDimPoints.Add(skrutSp3);
                            }
                        }
                        else
                        {
                            // The start point is the first fastener point moved back along local X
                            // by the start offset, and it is added to both rows.
                            skrutSp = new Point3D(pointsOnTimb[0]);
                            skrutSrLcs = matrix.TransformToLCS(skrutSp);
                            skrutSrLcs.X -= skrutSDef;
                            skrutSp = matrix.TransformToGCS(skrutSrLcs);
                            timbDimPoints2.Add(skrutSp);
                            timbDimPoints.Add(skrutSp);
                        }

                        // The end point is the grid origin plus Item2 along local X, and it closes
                        // both rows.
                        skrutEp = new Point3D(grid.LCS.Origin);
                        skrutEvLcs = matrix.TransformToLCS(skrutEp);
                        skrutEvLcs.X += beoDistances.Item2;
                        skrutEp = matrix.TransformToGCS(skrutEvLcs);
                        timbDimPoints2.Add(skrutEp);
                        timbDimPoints.Add(skrutEp);

                        dims.Add(timbDimPoints2);
                        dims.Add(timbDimPoints);
                        var dimvm = new DimLineVM(dims);
                        dimvm.DimensionPosition = 0.08;
                        dimvm.LCS = matrix;
                        // OppositeSide is true only for the first member, so that member's chain
                        // is placed on the other side from the rest.
                        dimvm.OppositeSide = i == 0;
                        dimvm.CollisionPoints = plateOutline;
                        target.AddDataElement(dimvm);
                        cache.Add(dimvm);
                    }



                    // dimenze sirky desky



                    var matx = new Matrix44(matrix);
                    // Rotating a copy a quarter turn about its own Z axis gives the width chain
                    // its own frame, while matrix stays unchanged for the point transforms.
                    matx.Rotate(Math.PI / 2, matx.AxisZ);


                    var points2 = GetDimensionLinePointsWithoutBegin(true, grid.LCS, fastening).ToList();
                    if (points2.Count > 0)
                    {
                        var tguss2 = tguss.GussetPlateSurfaceOffset;
                        var horizontBB = member.BoundingBoxInLcs;

                        // The bounding box extremes are taken with X set to 0 and sent to global
                        // and back to local coordinates; only their Y and Z are used afterwards.
                        var bbp1GCS = matrix.TransformToGCS(new Point3D(0, horizontBB.MinimumValue.Y, horizontBB.MinimumValue.Z));
                        var bbp2GCS = matrix.TransformToGCS(new Point3D(0, horizontBB.MaximumValue.Y, horizontBB.MaximumValue.Z));

                        var bbp1 = matrix.TransformToLCS(bbp1GCS);
                        var bbp2 = matrix.TransformToLCS(bbp2GCS);

                        // Rect orders its corners, so Left is the smaller Y and Top and Bottom are
                        // the smaller and larger Z. For example, Y from -50 to 50 and Z from 0 to
                        // 200 give the local points (-50, 0, 0) and (-50, 200, 0).
                        var diml = new System.Windows.Rect(new Point(bbp1.Y, bbp1.Z), new Point(bbp2.Y, bbp2.Z));

                        var lefTop = new Point3D(diml.Left, diml.Top, 0);
                        var lefTopGCS = matrix.TransformToGCS(lefTop);

                        var lefBot = new Point3D(diml.Left, diml.Bottom, 0);
                        var lefBotGCS = matrix.TransformToGCS(lefBot);

                        IList<IList<IPoint3D>> dims = new List<IList<IPoint3D>>();
                        IList<IPoint3D> timbDimPoints = new List<IPoint3D>();
                        // The first row chains the crosswise fastener points with both edges; the
                        // second row holds just the two edges.
                        timbDimPoints.AddRange(points2);
                        timbDimPoints.Add(lefTopGCS);
                        timbDimPoints.Add(lefBotGCS);

                        IList<IPoint3D> twoPoints = new List<IPoint3D>();
                        twoPoints.Add(lefTopGCS);
                        twoPoints.Add(lefBotGCS);


                        // A non-zero surface offset adds two points moved inward from the edges
                        // along local Y. With Top 0, Bottom 200 and an offset of 10, they land at
                        // 10 and 190.
                        if (!Extension.IsZero(tguss2))
                        {
                            IPoint3D UpperPoint = new Point3D(lefTopGCS);
                            IPoint3D LowerPoint = new Point3D(lefBotGCS);
                            var uoucLcs = matrix.TransformToLCS(UpperPoint);
                            var loucLcs = matrix.TransformToLCS(LowerPoint);
                            uoucLcs.Y += tguss2;
                            loucLcs.Y -= tguss2;
                            UpperPoint = matrix.TransformToGCS(uoucLcs);
                            LowerPoint = matrix.TransformToGCS(loucLcs);
                            twoPoints.Add(UpperPoint);
                            twoPoints.Add(LowerPoint);
                        }

                        dims.Add(timbDimPoints);
                        dims.Add(twoPoints);


                        // The width chain always uses OppositeSide true and takes matx rather than
                        // matrix as its LCS.
                        var dimvml = new DimLineVM(dims);
                        dimvml.DimensionPosition = 0.08;
                        dimvml.LCS = matx;
                        dimvml.OppositeSide = true;
                        dimvml.CollisionPoints = plateOutline;
                        target.AddDataElement(dimvml);
                        cache.Add(dimvml);
                    }
                }
            }
        }
    }
}
