/*
 * Converts one Advance Steel folded plate into a FoldedPlateData and appends it to the OpenModel's
 * last connection. A first pass converts each plate fold and records its OpenModel id under a key
 * made of the fold Id and Handle. A second pass revisits each fold and builds its local frame; for
 * every fold relation that touches that fold, it trims the plate's region with CutRegion and
 * writes that side's edge into a BendData. Each BendData is created once per relation and shared
 * through a dictionary, so the two plates of a bend fill its first and second halves on separate
 * passes.
 */
using System;
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Geometry;
using System.Windows.Media.Media3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using CI.Geometry3D;
using SyneLin.OpenModel.Connection;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToIOM
    {

        /// <summary>
        /// Adds a folded plate to the OpenModel.
        /// </summary>
        /// <param name="openModel">The OpenModel to add the folded plate to.</param>
        /// <param name="foldedPlate">The folded plate to add.</param>
        public void AddFoldedPlates(SyneLin.OpenModel.OpenModel openModel, Autodesk.AdvanceSteel.Modelling.FoldedPlate foldedPlate)
        {
            // Both lists start empty and are filled by the two passes below; the object is
            // attached to the model only at the end.
            FoldedPlateData openModelFoldedPlate = new FoldedPlateData()
            {
                Plates = new List<PlateData>(),
                Relations = new List<BendData>()
            };

            PlateFold[] plateFolds = foldedPlate.GetPlateFold();
            PlateFoldRelation[] relations = foldedPlate.GetPlateFoldRelation();
            // Maps the fold Id joined with its Handle to the id of the converted PlateData; each
            // relation looks up both of its plates here.
            Dictionary<string, int> plateIdRelation = new Dictionary<string, int>();
            // Keyed by relation Id, so each bend is created once even though every fold's pass
            // walks all relations.
            Dictionary<string, BendData> relationBendDatas = new Dictionary<string, BendData>();

            foreach (PlateFold plateFold in plateFolds)
            {
                PlateData openModelPlateData = ConvertFoldedPlate(openModel, plateFold, false);
                openModelFoldedPlate.Plates.Add(openModelPlateData);
                // Add throws on a repeated key, so two folds with the same Id and Handle stop the
                // conversion.
                plateIdRelation.Add(plateFold.Id.ToString() + plateFold.Handle, openModelPlateData.Id);
            }

            // Runs only after every fold has an id, because a bend's lookup needs both of its
            // plates.
            foreach (var plateModel in plateFolds)
            {
                PlateData plateData = openModelFoldedPlate.Plates.Find(data => IsPlateOfFold(data, plateModel));
                Point3d origin = new Point3d(0, 0, 0);
                Vector3d left = new Vector3d();
                Vector3d up = new Vector3d();
                Vector3d normal = new Vector3d();
                plateModel.CoordinateSystem.GetFrame(ref origin, ref left, ref up, ref normal);
                var originPoint = new System.Windows.Media.Media3D.Point3D(origin.x, origin.y, origin.z);
                var leftVector = new System.Windows.Media.Media3D.Vector3D(left.x, left.y, left.z);
                var upVector = new System.Windows.Media.Media3D.Vector3D(up.x, up.y, up.z);
                var normalVector = new System.Windows.Media.Media3D.Vector3D(normal.x, normal.y, normal.z);

                var offset = plateModel.Offset;

                // The shift is (offset − 0.5) × thickness along the normal, with the sign flipped
                // when VectorPut is false: offset 0.5 leaves the origin in place, and offset 1
                // with thickness 10 moves it +5, or −5 without VectorPut.
                var p = originPoint;

                // Translate the origin point along the normal by the offset
                p = System.Windows.Media.Media3D.Point3D.Add(p, System.Windows.Media.Media3D.Vector3D.Multiply((plateModel.VectorPut ? 1 : -1) * (offset - 0.5) * plateModel.Thickness, normalVector));

                // Only the origin is scaled by 0.001, the same factor applied below to the bend
                // radius and axis points; the three axes are directions and stay unscaled.
                var transformPlate = new Matrix44(new CI.Geometry3D.Point3D(p.X * 0.001, p.Y * 0.001, p.Z * 0.001), leftVector.ToCI(), upVector.ToCI(), normalVector.ToCI());

                Polyline3d polylineCross = plateModel.GetProfileCrossSectionLines(plateModel.CoordinateSystem, true, true, Autodesk.AdvanceSteel.Modeler.BodyContext.eBodyContext.kNormal);
                Point3d[] vertices = null;
                // These cross-section vertices are taken once per fold and passed to every
                // CutRegion call for that fold.
                vertices = polylineCross.GetVertices();
                foreach (var plateFoldRelation in relations)
                {
                    BendData tmpBend;
                    // Lookup or creation happens before the membership test below, so every
                    // relation gets its BendData on the first fold's pass, whether or not that
                    // fold belongs to it.
                    if (relationBendDatas.ContainsKey(plateFoldRelation.Id.ToString()))
                    {
                        tmpBend = relationBendDatas[plateFoldRelation.Id.ToString()];
                    }
                    else
                    {
                        var bend = new BendData();
                        // The indexer throws KeyNotFoundException if a relation names a fold that
                        // GetPlateFold did not return.
                        bend.FirstPlateLocalId = plateIdRelation[plateFoldRelation.PlateFold0.Id.ToString() + plateFoldRelation.PlateFold0.Handle];
                        bend.SecondPlateLocalId = plateIdRelation[plateFoldRelation.PlateFold1.Id.ToString() + plateFoldRelation.PlateFold1.Handle];
                        bend.Radius = plateFoldRelation.BendRadius * 1E-3;
                        tmpBend = bend;
                        openModelFoldedPlate.Relations.Add(tmpBend);
                        relationBendDatas[plateFoldRelation.Id.ToString()] = tmpBend;
                    }

                    // Skip the relation unless this fold is one of its two plates, matched by
                    // Handle.
                    if (!string.Equals(plateFoldRelation.PlateFold0.Handle, plateModel.Handle))
                    {
                        if (!string.Equals(plateFoldRelation.PlateFold1.Handle, plateModel.Handle))
                        {
                            continue;
                        }
                    }

                    var angleRadians = 0.0;
                    var posunAsi = 0.0;

                    // Both branches use the magnitude |a| of the bend angle, so the final value is
                    // (R − t) / tan((π − |a|) / 2). For |a| = π/2, tan(π/4) = 1, so R = 20 and t =
                    // 10 give 10; as |a| nears 0 the tangent grows without bound and the value
                    // nears 0.
                    if (plateFoldRelation.AxisBendL2G() >= 0)
                    {
                        angleRadians = plateFoldRelation.BendRadius / Math.Tan((Math.PI - plateFoldRelation.AxisBendL2G()) / 2);
                        posunAsi = plateModel.Thickness / Math.Tan((Math.PI - plateFoldRelation.AxisBendL2G()) / 2);
                    }
                    else
                    {
                        angleRadians = plateFoldRelation.BendRadius / Math.Tan((Math.PI + plateFoldRelation.AxisBendL2G()) / 2);
                        posunAsi = plateModel.Thickness / Math.Tan((Math.PI + plateFoldRelation.AxisBendL2G()) / 2);
                    }

                    angleRadians -= posunAsi;

                    // Start, end and middle of the bend axis are scaled by 0.001 and passed
                    // through transformPlate.Transform before cutting.
                    var cutEdgePointStart = transformPlate.Transform(new System.Windows.Media.Media3D.Point3D((plateFoldRelation.AxisEdge.StartPoint.x) * 0.001, (plateFoldRelation.AxisEdge.StartPoint.y) * 0.001, (plateFoldRelation.AxisEdge.StartPoint.z) * 0.001));
                    var cutEdgePointStop = transformPlate.Transform(new System.Windows.Media.Media3D.Point3D((plateFoldRelation.AxisEdge.EndPoint.x) * 0.001, (plateFoldRelation.AxisEdge.EndPoint.y) * 0.001, (plateFoldRelation.AxisEdge.EndPoint.z) * 0.001));
                    var cutEdgePointMiddle = transformPlate.Transform(new System.Windows.Media.Media3D.Point3D((plateFoldRelation.AxisEdge.MiddlePoint.x) * 0.001, (plateFoldRelation.AxisEdge.MiddlePoint.y) * 0.001, (plateFoldRelation.AxisEdge.MiddlePoint.z) * 0.001));

                    int pocetRezu = 0;
                    System.Windows.Point startLineRegion = default(System.Windows.Point);
                    System.Windows.Point endLineRegion = default(System.Windows.Point);
                    var lineMiddle = new System.Windows.Point(cutEdgePointMiddle.X, cutEdgePointMiddle.Y);

                    // Reads the region as left by any earlier bend of this fold, so a fold with
                    // several bends is trimmed by each of them in turn.
                    var region = plateData.Region.ToRegion();
                    // CutRegion returns the trimmed region and, through the ref arguments, the end
                    // points of the cut line and pocetRezu, which is not read afterwards.
                    region = CutRegion(region, vertices, angleRadians, cutEdgePointStart, cutEdgePointStop, cutEdgePointMiddle, ref pocetRezu, ref startLineRegion, ref endLineRegion);
                    plateData.Region = region.ToOpenCurve();

                    // Distances from the axis middle point use X and Y only; the cut-line end
                    // nearer to it normally becomes the edge start, and the else branch swaps the
                    // ends.
                    var length1 = (startLineRegion - lineMiddle).Length;

                    var length2 = (endLineRegion - lineMiddle).Length;

                    var directionVector = cutEdgePointStop - cutEdgePointMiddle;

                    System.Windows.Media.Media3D.Point3D edgeStart;
                    System.Windows.Media.Media3D.Point3D edgeEnd;
                    if (length1 < length2)
                    {
                        edgeStart = transformPlate.TransformToGlobal(startLineRegion.ToPoint3D());
                        edgeEnd = transformPlate.TransformToGlobal(endLineRegion.ToPoint3D());
                        // Even when the start end is nearer, the ends are swapped if both X
                        // components of direction and normal are non-negative, if both X are
                        // negative and both Y non-negative, if both Y are negative and both Z
                        // non-negative, or if both Z are negative.
                        if ((directionVector.X >= 0 && plateModel.Normal.x >= 0)
                            || (directionVector.X < 0 && plateModel.Normal.x < 0 && directionVector.Y >= 0 && plateModel.Normal.y >= 0)
                            || (directionVector.Y < 0 && plateModel.Normal.y < 0 && directionVector.Z >= 0 && plateModel.Normal.z >= 0)
                            || (directionVector.Z < 0 && plateModel.Normal.z < 0))
                        {
                            edgeStart = transformPlate.TransformToGlobal(endLineRegion.ToPoint3D());
                            edgeEnd = transformPlate.TransformToGlobal(startLineRegion.ToPoint3D());
                        }
                    }
                    else
                    {
                        edgeStart = transformPlate.TransformToGlobal(endLineRegion.ToPoint3D());
                        edgeEnd = transformPlate.TransformToGlobal(startLineRegion.ToPoint3D());
                    }

                    // The fold named PlateFold0 fills the normal and First edge fields; the other
                    // plate fills the Second edge fields when its own pass reaches this same
                    // shared BendData.
                    if (string.Equals(plateFoldRelation.PlateFold0.Handle, plateModel.Handle))
                    {
                        tmpBend.FirstPlateNormal = new SyneLin.OpenModel.Geometry3D.Vector3D()
                        {
                            X = plateModel.Normal.x,
                            Y = plateModel.Normal.y,
                            Z = plateModel.Normal.z
                        };
                        tmpBend.FirstEdgeStart = new SyneLin.OpenModel.Geometry3D.Point3D()
                        {
                            X = edgeStart.X,
                            Y = edgeStart.Y,
                            Z = edgeStart.Z
                        };
                        tmpBend.FirstEdgeEnd = new SyneLin.OpenModel.Geometry3D.Point3D()
                        {
                            X = edgeEnd.X,
                            Y = edgeEnd.Y,
                            Z = edgeEnd.Z
                        };
                    }
                    else
                    {
                        tmpBend.SecondEdgeStart = new SyneLin.OpenModel.Geometry3D.Point3D()
                        {
                            X = edgeStart.X,
                            Y = edgeStart.Y,
                            Z = edgeStart.Z
                        };
                        tmpBend.SecondEdgeEnd = new SyneLin.OpenModel.Geometry3D.Point3D()
                        {
                            X = edgeEnd.X,
                            Y = edgeEnd.Y,
                            Z = edgeEnd.Z
                        };
                    }
                }

            }
            // Folded plates go into the last connection, and an empty connection is created first
            // if the model has none.
            if (openModel.Connections.Count == 0)
            {
                openModel.Connections.Add(new ConnectionData());
            }

            List<FoldedPlateData> foldedPlates = openModel.Connections[openModel.Connections.Count - 1].FoldedPlates;
            // A null list is replaced and stored back on the connection, so later calls append to
            // the same list.
            if (foldedPlates == null)
            {
                foldedPlates = new List<FoldedPlateData>();
                openModel.Connections[openModel.Connections.Count - 1].FoldedPlates = foldedPlates;
            }

            foldedPlates.Add(openModelFoldedPlate);

        }
    }
}
