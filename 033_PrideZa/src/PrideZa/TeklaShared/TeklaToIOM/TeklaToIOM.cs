/*
 * Converts a Tekla beam's reinforcement into OpenModel rebar entries, each tagged with the beam
 * side the bar was found on. BuildRebarEntries first checks with ContainsReinforcement that the
 * bar belongs to the beam's assembly. It then triangulates the beam solid once with
 * GetBeamTriangleMeshes and hands that mesh, with each rebar geometry in turn, to
 * ClassifyRebarGeometry until one gets a nonzero side code. Only then is the Tekla bar converted,
 * given a material and names, and paired with the beam and that code. The enumerator helpers at
 * the end turn Tekla solid enumerators into lists for the triangulation.
 */
using CI.Geometry3D;
using SyneLin.OpenModel;
using SyneLin.OpenModel.BaseTypes;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using Material = SyneLin.OpenModel.Material.Material;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Returns null when the beam or bar is null, or when the bar is not one of the beam's
        /// assembly bars. Otherwise it returns a list that stays empty
        /// unless a bar geometry is classified. Each tuple carries the direction code from
        /// ClassifyRebarGeometry: 2 for top, 3 for bottom.
        /// </summary>
        internal List<Tuple<Beam, RebarGeneral, byte>> BuildRebarEntries(OpenModel iom, Reinforcement teklaReinf, Beam teklaBeam)
        {
            if (teklaBeam == null)
                return null;
            if (teklaReinf == null)
                return null;
            // The list is created before the membership check, but a bar outside the beam's
            // assembly still returns null, not this empty list.
            var result = new List<Tuple<Beam, RebarGeneral, byte>>();
            if (!ContainsReinforcement(teklaReinf, teklaBeam))
                return null;

            List<IVertexesTriangleMesh> teklaTrinagleMesh = GetBeamTriangleMeshes(teklaBeam);
            List<RebarGeneral> ideaRebar = null;
            // Stays 0 when no geometry is classified. Otherwise it holds the code of the first
            // classified geometry, which every entry added below then shares.
            byte teklaReinforcementDirection = 0;
            int teklaReinfId = teklaReinf.Identifier.ID;
            // Reinforcement of any other subtype skips both branches, so ideaRebar stays null and
            // the returned list is empty.
            if (teklaReinf is SingleRebar sRebar)
            {
                ArrayList rGeomentry = teklaReinf.GetGeometries(true);

                // Geometries are tried in order, and the loop stops at the first one that
                // classifies, so a single top or bottom geometry converts the whole bar. For
                // example, geometries classified 0, 3, 2 give code 3.
                for (int i = 0; i < rGeomentry.Count; i++)
                {
                    // An item that is not a RebarGeometry becomes null, which
                    // ClassifyRebarGeometry reports as 0, so that item is skipped.
                    RebarGeometry rebarGeometry = rGeomentry[i] as RebarGeometry;
                    teklaReinforcementDirection = ClassifyRebarGeometry(teklaTrinagleMesh, rebarGeometry);
                    if (teklaReinforcementDirection > 0)
                    {
                        ideaRebar = SingleRebarToRebarGeneral(sRebar);
                        break;
                    }
                }
            }
            else if (teklaReinf is RebarGroup rBarGroup)
            {
                ArrayList rGeomentry = teklaReinf.GetGeometries(true);

                for (int i = 0; i < rGeomentry.Count; i++)
                {
                    RebarGeometry rebarGeometry = rGeomentry[i] as RebarGeometry;
                    teklaReinforcementDirection = ClassifyRebarGeometry(teklaTrinagleMesh, rebarGeometry);
                    if (teklaReinforcementDirection > 0)
                    {
                        ideaRebar = RebarGroupToRebarGeneral(rBarGroup);
                        for (int j = 0; j < ideaRebar.Count; j++)
                        {
                            // Every converted item gets the group's identifier, whereas the
                            // single-bar branch keeps the ids that SingleRebarToRebarGeneral
                            // assigned.
                            ideaRebar[j].Id = rBarGroup.Identifier.ID;
                        }
                        break;
                    }
                }
            }

            if (ideaRebar != null)
            {
                Material ideaMaterial = null;
                // The lookup tries the catalog material item first and falls back to the material
                // string. If both fail, the rebars keep whatever material the converter gave them.
                MaterialItem o = GetMaterialItem(teklaReinf);
                if (o != null)
                {
                    ideaMaterial = GetMaterial(iom, o);
                }

                if (ideaMaterial == null)
                {
                    ideaMaterial = GetMaterial(iom, teklaReinf.Material.MaterialString);
                }

                for (int i = 0; i < ideaRebar.Count; i++)
                {
                    if (ideaMaterial != null)
                    {
                        ideaRebar[i].Material = new MaterialId(ideaMaterial);
                    }
                    // Names come from the Tekla id and the item's index. For example, the second
                    // item of reinforcement 57 is named with (57, 1).
                    ideaRebar[i].Name = GetRebarName(teklaReinfId, i);
                }

                for (int j = 0; j < ideaRebar.Count; j++)
                {
                    result.Add(new Tuple<Beam, RebarGeneral, byte>(teklaBeam, ideaRebar[j], teklaReinforcementDirection));
                }
            }

            return result;
         
        }


        internal bool ContainsReinforcement(Reinforcement teklaReinf, Beam teklaBeam)
        {

            if (teklaBeam == null)
                return false;
            if (teklaReinf == null)
                return false;

            // Walks the beam's assembly bars and compares each with the given bar through Tekla's
            // identity check. Items that are not Reinforcement are ignored, and the first match
            // ends the walk.
            var e = teklaBeam.GetAssemblyReinforcingBars();

            while (e.MoveNext())
            {
                if (e.Current is Reinforcement item)
                {
                    if (ModelObject.AreModelObjectsIdentical(item, teklaReinf))
                        return true;
                }
            }
            return false;
        }


        internal byte ClassifyRebarGeometry(List<IVertexesTriangleMesh> triangleMesh, RebarGeometry rebarGeometry)
        {
            if (triangleMesh == null)
                return 0;
            if(rebarGeometry == null)
                return 0;

            var rebarVertices = GetRebarVertexes(rebarGeometry);

            // Top is tested before bottom, so a bar that passes both checks is reported as top.
            if (CanRebarBeAssignedToTopSide(triangleMesh,rebarVertices))
            { return 2; }

            if (CanRebarBeAssignedToBottomSide(triangleMesh, rebarVertices))
            { return 3; }

            //could not be determined clearly
            return 0;
        }
        /// <summary>
        /// Triangulates the beam solid face by face, using only the vertices of each face's first
        /// loop. Triangles take the loop's vertices in reverse order, and quads are split along the
        /// diagonal from vertex 0 to vertex 2. Faces with no loop, or whose first loop has other
        /// than three or four vertices, add nothing, so they leave gaps in the mesh. A null beam
        /// yields an empty list.
        /// </summary>
        internal List<IVertexesTriangleMesh> GetBeamTriangleMeshes(Beam beam)
        {
            var triangleMesh = new List<IVertexesTriangleMesh>();

            if (beam == null)
                return triangleMesh;

            var faceEnumerator = beam.GetSolid().GetFaceEnumerator();

            while(faceEnumerator.MoveNext())
            {
                var loop = faceEnumerator.Current.GetLoopEnumerator();
                var vertices = LoopToList(loop).Select(l => l.GetVertexEnumerator()).Select(PointToList).FirstOrDefault();

                if (vertices == null)
                    continue;

                IVertexesTriangleMesh CITriangle = null;

                Point point1;
                Point point2;
                Point point3;

                if (vertices.Count == 3)
                {
                    point1 = vertices[2];
                    point2 = vertices[1];
                    point3 = vertices[0];

                    CITriangle = TriangleMeshFactory.Create(new CI.Geometry3D.Point3D(point1.X, point1.Y, point1.Z), new CI.Geometry3D.Point3D(point2.X, point2.Y, point2.Z), new CI.Geometry3D.Point3D(point3.X, point3.Y, point3.Z));
                    triangleMesh.Add(CITriangle);
                }

                else if (vertices.Count == 4)
                {
                    point1 = vertices[2];
                    point2 = vertices[1];
                    point3 = vertices[0];

                    CITriangle = TriangleMeshFactory.Create(new CI.Geometry3D.Point3D(point1.X, point1.Y, point1.Z), new CI.Geometry3D.Point3D(point2.X, point2.Y, point2.Z), new CI.Geometry3D.Point3D(point3.X, point3.Y, point3.Z));
                    triangleMesh.Add(CITriangle);

                    // Second half of the quad: for loop vertices A, B, C, D the two triangles are
                    // C-B-A and D-C-A, which share the edge A-C.
                    point1 = vertices[3];
                    point2 = vertices[2];
                    point3 = vertices[0];

                    CITriangle = TriangleMeshFactory.Create(new CI.Geometry3D.Point3D(point1.X, point1.Y, point1.Z), new CI.Geometry3D.Point3D(point2.X, point2.Y, point2.Z), new CI.Geometry3D.Point3D(point3.X, point3.Y, point3.Z));
                    triangleMesh.Add(CITriangle);
                }
            }

            return triangleMesh;
        }
        /// <summary>
        /// Builds the edge vectors from p to p0 and from p to p1 and returns whatever CrossVector
        /// decides for that pair.
        /// </summary>
        internal static bool IsTriangleFacingSame(Point p, Point p0, Point p1)
        {
            var v0 = new Vector(p0.X - p.X, p0.Y - p.Y, p0.Z - p.Z);
            var v1 = new Vector(p1.X - p.X, p1.Y - p.Y, p1.Z - p.Z);

            return CrossVector(v0, v1);
        }
        /// <summary>
        /// Drains the enumerator from its current position into a list, leaving the enumerator at
        /// its end.
        /// </summary>
        public static List<Face> FaceToList(FaceEnumerator faceEnumerator)
        {
            List<Face> loop = new List<Face>();
            while (faceEnumerator.MoveNext())
            {
                Face current = faceEnumerator.Current;
                loop.Add(current);
            }
            return loop;
        }
        /// <summary>
        /// Used by the triangulation, where only the first collected loop of each face is read.
        /// </summary>
        public static List<Loop> LoopToList(LoopEnumerator loopEnumerator)
        {
            List<Loop> loop = new List<Loop>();
            while (loopEnumerator.MoveNext())
            {
                Loop current = loopEnumerator.Current;
                loop.Add(current);
            }
            return loop;
        }

        /// <summary>
        /// Collects vertices in enumeration order. GetBeamTriangleMeshes relies on this order when
        /// it picks vertices by index.
        /// </summary>
        public static List<Point> PointToList(VertexEnumerator vertexEnumerator)
        {
            List<Point> loop = new List<Point>();
            while (vertexEnumerator.MoveNext())
            {
                Point current = vertexEnumerator.Current;
                loop.Add(current);
            }
            return loop;

        }
    }
}
