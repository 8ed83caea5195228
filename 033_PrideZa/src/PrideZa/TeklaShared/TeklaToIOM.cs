/*
 * Converts the bent plates that a connection descriptor finds into folded-plate records and
 * appends them to the open model's last connection. Each bent plate's geometry sections are walked
 * in order. Polygon sections become plates through CreatePolygonPlateData, and cylindrical
 * sections become bends joining the plate numbered just before them to the one numbered just
 * after. Point coordinates and radii are scaled by 0.001, while the end-face normal is copied
 * unchanged. The model's connection list and that connection's folded-plate list are created when
 * they are missing.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaShared.Descriptors;
using System.Collections.Generic;
using Tekla.Structures.Model;

namespace PrideZa.TeklaShared
{
    namespace TeklaToIOM
    {
        public partial class TeklaToIOM
        {
/// <summary>
/// Each call appends one FoldedPlateData per bent plate and keeps the entries already in the target
/// connection, so calling it twice adds every folded plate again.
/// </summary>
public void AddFoldedPlates(OpenModel openModel, 
    ConnectionDescriptor conDescriptor)
    {
        // This running plate number is shared across all bent plates in one call and is not reset
        // per bent plate, so plate numbers stay distinct within the call.
        int foldedPlateN = 1;
        foreach (BentPlate tplate in conDescriptor.FindAllBentPlates())
        {
            // create FoldedPlate
            var foldedPlate = new FoldedPlateData
            {
                Plates = new List<PlateData>(),
                Bends = new List<BendData>()
            };
            GeometrySectionEnumerator geometrySectionEnumerator = tplate.Geometry.GetGeometryEnumerator();
            while (geometrySectionEnumerator.MoveNext())
            {
                if (geometrySectionEnumerator.Current != null)
                {
                    if (geometrySectionEnumerator.Current.Node is PolygonNode)
                    {
                        PolygonNode polygonNode = geometrySectionEnumerator.Current.Node as PolygonNode;
                        // The plate gets the current number before the increment, so afterwards
                        // the counter holds the number of the next plate, which a following bend
                        // will join to.
                        PlateData plate = CreatePolygonPlateData(polygonNode, tplate, openModel, foldedPlateN);
                        foldedPlateN++;
                        foldedPlate.Plates.Add(plate);
                    }
                    else if (geometrySectionEnumerator.Current.Node is CylindricalSurfaceNode)
                    {
                        CylindricalSurfaceNode cylNode = geometrySectionEnumerator.Current.Node as CylindricalSurfaceNode;

                        // create bend between foldedPlates
                        BendData bend = new BendData();
                        // A bend links the last numbered plate to the next one. After the first
                        // polygon is numbered 1, the counter is 2, so a bend after it gets ids 1
                        // and 2, and the polygon after that is numbered 2. A bend that comes
                        // before any polygon gets Plate1Id 0.
                        bend.Plate1Id = foldedPlateN - 1;
                        bend.Plate2Id = foldedPlateN;
                        // The radius and all four side-boundary points are scaled by 0.001, while
                        // the normal below is a direction and is copied unscaled.
                        bend.Radius = cylNode.Surface.Radius * 0.001;
                        SyneLin.OpenModel.Geometry3D.Point3D boundary1Start = new SyneLin.OpenModel.Geometry3D.Point3D();
                        boundary1Start.X = cylNode.Surface.SideBoundary1.Point1.X * 0.001;
                        boundary1Start.Y = cylNode.Surface.SideBoundary1.Point1.Y * 0.001;
                        boundary1Start.Z = cylNode.Surface.SideBoundary1.Point1.Z * 0.001;
                        bend.Point1OfSideBoundary1 = boundary1Start;
                        SyneLin.OpenModel.Geometry3D.Point3D boundary1End = new SyneLin.OpenModel.Geometry3D.Point3D();
                        boundary1End.X = cylNode.Surface.SideBoundary1.Point2.X * 0.001;
                        boundary1End.Y = cylNode.Surface.SideBoundary1.Point2.Y * 0.001;
                        boundary1End.Z = cylNode.Surface.SideBoundary1.Point2.Z * 0.001;
                        bend.EndOfSideBoundary1 = boundary1End;
                        SyneLin.OpenModel.Geometry3D.Point3D boundary2Start = new SyneLin.OpenModel.Geometry3D.Point3D();
                        boundary2Start.X = cylNode.Surface.SideBoundary2.Point1.X * 0.001;
                        boundary2Start.Y = cylNode.Surface.SideBoundary2.Point1.Y * 0.001;
                        boundary2Start.Z = cylNode.Surface.SideBoundary2.Point1.Z * 0.001;
                        bend.Point1OfSideBoundary2 = boundary2Start;
                        SyneLin.OpenModel.Geometry3D.Point3D boundary2End = new SyneLin.OpenModel.Geometry3D.Point3D();
                        boundary2End.X = cylNode.Surface.SideBoundary2.Point2.X * 0.001;
                        boundary2End.Y = cylNode.Surface.SideBoundary2.Point2.Y * 0.001;
                        boundary2End.Z = cylNode.Surface.SideBoundary2.Point2.Z * 0.001;
                        bend.EndOfSideBoundary2 = boundary2End;
                        SyneLin.OpenModel.Geometry3D.Vector3D endFaceNormal = new SyneLin.OpenModel.Geometry3D.Vector3D();
                        endFaceNormal.X = cylNode.Surface.EndFaceNormal1.X;
                        endFaceNormal.Y = cylNode.Surface.EndFaceNormal1.Y;
                        endFaceNormal.Z = cylNode.Surface.EndFaceNormal1.Z;
                        bend.EndFaceNormal1 = endFaceNormal;

                        foldedPlate.Bends.Add(bend);
                    }
                }
            }


            // Makes sure a target connection exists, so the last-element index below is valid even
            // when the model starts with no connections.
            if (openModel.Connections.Count == 0)
                openModel.Connections.Add(new ConnectionData());

            // Folded plates always go into the last connection in the model, whatever
            // conDescriptor describes.
            List<FoldedPlateData> lastOpenModelFPList = openModel.Connections[openModel.Connections.Count - 1].FoldedPlates;
            if (lastOpenModelFPList == null)
            {
                lastOpenModelFPList = new List<FoldedPlateData>();
                openModel.Connections[openModel.Connections.Count - 1].FoldedPlates = lastOpenModelFPList;
            }
            lastOpenModelFPList.Add(foldedPlate);
        }
    }
        }
    }
}
