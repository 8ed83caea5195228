/*
 * Re-expresses line loads about the centroidal axis of the structural model's 1D members. For each
 * load, the first member whose curve contains the load's start point is found, and the load's
 * force impulses are rotated by that member's transformation matrices at both ends. Force loads
 * with an eccentricity, optionally combined with element offsets, also produce a companion moment
 * load built from the cross product of lever arm and force. Moment loads and non-force loads are
 * collected separately and merged by a load comparer before everything is returned as one list.
 */
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Moves line loads to the gravity axis of the members of a given structural model
        /// </summary>
        public static IList<ILoadOnLine> RecalculateToGravityAxis(IEnumerable<ILoadOnLine> listLol, IStructuralModel structuralModel)
        {
            var members = structuralModel.GetContainer<IMember1D>();

            List<ILoadOnLine> editLoadles = new List<ILoadOnLine>();
            List<ILoadOnLine> createdLoadles = new List<ILoadOnLine>();

            foreach (var lol in listLol)
            {
                (ILoadOnLine lol, int i1, int i2) data = (lol, -1, -1);

                // Only the start point (PointLocation) is tested against member curves, and the
                // first matching member is taken, so a load spanning several members is handled by
                // one member only.
                var member = members.Distinct()
                    .FirstOrDefault(m => LoadOperations.IsPointOnMember(m.MemberCurve, data.lol.PointLocation) != LoadOperations.NO_INTERSECTION);

                // No intersection, set the load and continue
                if (member == null)
                {
                    // A load on no member is copied and returned without any transformation.
                    var editLol = LoadOperations.GetLoadOnLine(data.lol);
                    editLoadles.Add(editLol);
                    continue;
                }

                // Transformation matrices are taken separately at the start and end locations, so
                // curved members can rotate the two ends differently.
                var fromMatrix = member.GetConnectionPointTransfMatrix(data.lol.PointLocation) as Matrix44;
                var toMatrix = member.GetConnectionPointTransfMatrix(data.lol.ToLocation) as Matrix44;
                var fromInvMatrix = member.GetConnectionPointInvTransfMatrix(data.lol.PointLocation) as Matrix44;
                var toInvMatrix = member.GetConnectionPointInvTransfMatrix(data.lol.ToLocation) as Matrix44;

                // The out indices select the element of Elements1D containing each projected
                // point; an index below zero skips the offset correction further down.
                LoadOperations.GetProjectedPointOnCurve(member.MemberCurve, data.lol.PointLocation, out var fromPosition, out data.i1);
                var curve = LoadOperations.GetProjectedPointOnCurve(member.MemberCurve, data.lol.ToLocation, out var toPosition, out data.i2);

                //force components of the load
                Vector3D p1 = new Vector3D(data.lol.ForceImpulse.X, data.lol.ForceImpulse.Y, data.lol.ForceImpulse.Z);
                Vector3D p2 = new Vector3D(data.lol.ToForceImpulse.X, data.lol.ToForceImpulse.Y, data.lol.ToForceImpulse.Z);

                //force transformed by member's local system
                Vector3D p1Axis = fromMatrix.Multiply(p1);
                Vector3D p2Axis = toMatrix.Multiply(p2);

                //zero point on the load
                Vector3D z1 = new Vector3D(0, data.lol.DistanceY, data.lol.DistanceZ);
                Vector3D z2 = new Vector3D(0, data.lol.ToDistanceY, data.lol.ToDistanceZ);

                //zero point on the load transformed into the curve local system
                Vector3D z1Axis = fromMatrix.TransformToLCS(z1);
                Vector3D z2Axis = toMatrix.TransformToLCS(z2);

                // create parallel load with the transformed force
                var newLol = LoadOperations.GetLoadOnLine(data.lol);
                newLol.Component = LoadDirection.LOAD_DIRECTION_LOCAL_OR_PRINCIPAL;
                newLol.Magnitude1 = 0.0;
                newLol.Magnitude2 = 0.0;
                newLol.Eccentricity1 = 0.0;
                newLol.Eccentricity2 = 0.0;

                newLol.ForceImpulse = new LoadImpulse(p1Axis.X, p1Axis.Y, p1Axis.Z);
                newLol.ToForceImpulse = new LoadImpulse(p2Axis.X, p2Axis.Y, p2Axis.Z);

                // Force loads go straight to the output, while other loads join createdLoadles and
                // are merged with matching loads at the end.
                if (data.lol.NatureOfLoad == LoadType.LOAD_TYPE_FORCE)
                {
                    editLoadles.Add(newLol);
                }
                else
                {
                    createdLoadles.Add(newLol);
                }

                if (data.lol.NatureOfLoad == LoadType.LOAD_TYPE_FORCE)
                {
                    // PREPARE TO SPLIT THE LOAD
                    Vector3D mom1 = new Vector3D(0, 0, 0);
                    Vector3D mom2 = new Vector3D(0, 0, 0);
                    Vector3D v0From = new Vector3D(0, 0, 0);

                    //we have an intersecting element with stored offset
                    if (data.i1 > -1)
                    {
                        IElement1D element = member.Elements1D[data.i1];
                        Vector3D v01 = element.PointAt(fromPosition);

                        //use the element offset when present
                        if (element.IsCurved || (!v01.GetLength().IsZero(1e-05)))
                        {
                            v0From = element.GetOffsetAt(fromPosition).Sum(v01);
                            v0From = fromInvMatrix.TransformToLCS(v0From);
                        }
                    }

                    // The lever arm becomes the load's own Y/Z distance plus the element offset,
                    // both expressed in the member system.
                    z1Axis = z1Axis.Sum(v0From);

                    Vector3D v0To = new Vector3D(0, 0, 0);

                    //we have an intersecting element with stored offset
                    if (data.i2 > -1)
                    {
                        IElement1D element = member.Elements1D[data.i2];
                        Vector3D v02 = element.PointAt(toPosition);

                        if (element.IsCurved || (!v02.GetLength().IsZero(1e-05)))
                        {
                            v0To = element.GetOffsetAt(toPosition).Sum(v02);
                            v0To = toInvMatrix.TransformToLCS(v0To);
                        }
                    }

                    z2Axis = z2Axis.Sum(v0To);

                    // moments generated by force-eccentricity
                    if (!z1Axis.GetLength().IsZero(1e-06))
                        mom1 = new Vector3D(-p1.Y * z1Axis.Z + p1.Z * z1Axis.Y,
                                   p1.X * z1Axis.Z - p1.Z * z1Axis.X,
                                  -p1.X * z1Axis.Y + p1.Y * z1Axis.X);

                    if (!z2Axis.GetLength().IsZero(1e-06))
                        mom2 = new Vector3D(-p2.Y * z2Axis.Z + p2.Z * z2Axis.Y,
                                   p2.X * z2Axis.Z - p2.Z * z2Axis.X,
                                  -p2.X * z2Axis.Y + p2.Y * z2Axis.X);

                    //don't split if not necessary
                    if (mom1.GetLength().IsZero(1e-06))
                    {
                        if (mom2.GetLength().IsZero(1e-06))
                        {
                            continue;
                        }
                    }

                    //transform back the load to the global system
                    Vector3D hFrom = fromMatrix.Multiply(mom1);
                    Vector3D hTo = toMatrix.Multiply(mom2);

                    // create parallel moment load
                    LoadOnLine parLol = LoadOperations.GetLoadOnLine(data.lol);
                    parLol.NatureOfLoad = LoadType.LOAD_TYPE_MOMENT_LOAD;
                    parLol.Component = LoadDirection.LOAD_DIRECTION_LOCAL_OR_PRINCIPAL;
                    parLol.Magnitude1 = 0.0;
                    parLol.Magnitude2 = 0.0;
                    parLol.Eccentricity1 = 0.0;
                    parLol.Eccentricity2 = 0.0;
                    parLol.ForceImpulse = new LoadImpulse(hFrom.X, hFrom.Y, hFrom.Z);
                    parLol.ToForceImpulse = new LoadImpulse(hTo.X, hTo.Y, hTo.Z);

                    createdLoadles.Add(parLol);
                }
            }

            //merge doubled created loads
            var groupedByCreated = createdLoadles.GroupBy(l => l, comparer: LoadOnLine.LoadOnLineComparer);

            foreach (var group in groupedByCreated)
            {
                var outLol = true;
                ILoadOnLine filterLol = null;

                foreach (var lol in group)
                {
                    if (outLol)
                    {
                        filterLol = lol;
                    }
                    else
                    {
                        filterLol.ForceImpulse += lol.ForceImpulse;
                        filterLol.ToForceImpulse += lol.ToForceImpulse;
                    }
                    outLol = false;
                }

                if (filterLol != null)
                {
                    editLoadles.Add(filterLol);
                }
            }
            // The result holds edited copies plus merged created loads, so its count can differ
            // from the input count.
            return editLoadles;
        }
    }
}
