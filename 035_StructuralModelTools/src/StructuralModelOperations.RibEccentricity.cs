/*
 * Rewrites point loads on 1D members into the member's local system at each load's position,
 * correcting the moment for the element's eccentricity. The public method finds each load's member
 * by object id and rotates force and moment with the member's transformation there. It then
 * subtracts the moment that the force makes about the element offset, less any interpolated rib
 * eccentricity. The private overload applies the same correction to one force and moment pair,
 * using only the element offset.
 */
using System.Collections.Generic;
using GALVENO;
using CI.Common;
using CI.DataModel;
using CI.DataStorage;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System.Linq;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// Returns a new list in input order, one deep clone per input load, so inputs stay
        /// untouched. Loads whose CurveObjectId matches no member are copied unchanged.
        /// </summary>
        public static IList<ILoadInPoint> RecalculateToGravityAxis(IEnumerable<ILoadInPoint> listLip, IStructuralModel structuralModel)
        {
            var containerMember1D = structuralModel.GetContainer<IMember1D>();
            var resultList = new List<ILoadInPoint>();

            //prepocet lip na osu pruta 
            foreach (ILoadInPoint lip in listLip)
            {

                // The curve's relative position along the member drives both matrices and the
                // segment lookup.
                var pointOnLine = lip.Curve as IPointOnLine;
                var relPos = pointOnLine.RelativePosition;

                // Linear search per load; the first member with a matching id wins.
                IMember1D member = containerMember1D.FirstOrDefault(mbr => mbr.ObjectId == lip.CurveObjectId);
                if (member == null)
                {
                    resultList.Add(lip.DeepClone());
                    continue;
                }

                // The direct matrix rotates the global components before the load is flagged LCS;
                // the reverse one maps the global offset below.
                Matrix44 matrixDirect = member.GetTransformationGlobalCoordinateSystem(relPos) as Matrix44;
                Matrix44 matrixRev = member.GetRTransformationGlobalCoordinateSystem(relPos) as Matrix44;

                double relpos;
                int segId;
                // Turns the member-wide position into a position within one segment and that
                // segment's index; the index also selects the element below.
                member.Segmentation3D.RelativePositionSegmentIdentificationInGlobalCoordinateSystem(relPos, out relpos, out segId);


                //vypocist vysledna sila na pozici lip
                Vector3D totalInternalForce = new Vector3D(lip.GlobalXForce, lip.GlobalYForce, lip.GlobalZForce);
                Vector3D totalInternalMoment = new Vector3D(lip.GlobalXMoment, lip.GlobalYMoment, lip.GlobalZMom);

                Vector3D totalGForce = matrixDirect.TransformVector(totalInternalForce);
                Vector3D totalMomentGForce = matrixDirect.TransformVector(totalInternalMoment);

                // Without a segment the moment keeps the plain rotation from above.
                if (segId > -1)
                {
                    Vector3D totalMomentOffsetGForce = totalInternalMoment;
                    Vector3D offsetRes = new Vector3D();
                    var element1d = member.Element1DContainer.GetElementAt(segId);
                    // Zero vector when the element has no rib info attribute.
                    Vector3D ribEccentricity = GetAdditionalRibEccentricityOnElement(element1d, relpos);

                    // The 1e-05 tolerance treats negligible rib eccentricity as none, so an
                    // element without offset skips the correction.
                    if (element1d.HasOffset || !ribEccentricity.Magnitude.IsZero(1e-05))
                    {
                        //ijk offset na elementu 
                        offsetRes = element1d.GetElementGlobalOffset(relpos) - ribEccentricity;
                        offsetRes = matrixRev.TransformVector(offsetRes);


                        // Components equal offsetRes × force. Example: force (10, 0, 0), offset
                        // (0, 0, 0.2) gives (0, 2, 0), so 2 is taken off the Y moment.
                        Vector3D vyvojvempocitanymomentem = new Vector3D(
                            -totalInternalForce.Y * offsetRes.Z + totalInternalForce.Z * offsetRes.Y,
                           totalInternalForce.X * offsetRes.Z - totalInternalForce.Z * offsetRes.X,
                            -totalInternalForce.X * offsetRes.Y + totalInternalForce.Y * offsetRes.X);

                        totalMomentOffsetGForce = new Vector3D(
                           totalInternalMoment.X - vyvojvempocitanymomentem.X,
                            totalInternalMoment.Y - vyvojvempocitanymomentem.Y,
                            totalInternalMoment.Z - vyvojvempocitanymomentem.Z);

                    }
                    // Replaces the earlier rotated moment whenever a segment exists, corrected or
                    // not.
                    totalMomentGForce = matrixDirect.TransformVector(totalMomentOffsetGForce);
                }

                var newLip = lip.DeepClone();
                // The components set below are local, so the direction flag must be LCS.
                newLip.SetLoadDirection(LoadDirection.LCS);
                newLip.SetXForce(totalGForce.X);
                newLip.SetYForce(totalGForce.Y);
                newLip.SetZForce(totalGForce.Z);

                newLip.SetXMom(totalMomentGForce.X);
                newLip.SetYMom(totalMomentGForce.Y);
                newLip.SetZMom(totalMomentGForce.Z);


                resultList.Add(newLip);
            }
            return resultList;
        }


        /// <summary>
        /// Uses one matrix for both the offset and the final rotation, and no rib eccentricity.
        /// </summary>
        private static InternalForce RecalculateToGravityAxis(Vector3D globForce, Vector3D globMoment, IMember1D member, double relPos)
        {
            var matrixRev = member.GetTransformationGlobalCoordinateSystem(relPos);
            double relpos;
            int segId;
            var segment = member.Segmentation3D.RelativePositionSegmentIdentificationInGlobalCoordinateSystem(relPos, out relpos, out segId);
            Vector3D totalGForce = matrixRev.TransformVector(globForce);
            Vector3D totalMomentGForce = matrixRev.TransformVector(globMoment);
            Vector3D totalMomentGForceEccRib = new Vector3D();

            if (segId > -1)
            {
                // Restarts from the unrotated moment so the rotation below is applied once.
                totalMomentGForce = globMoment;

                Vector3D gcsEccentricityRib = new Vector3D();
                var element1d = member.Element1DContainer.GetElementAt(segId);
                if (element1d.HasOffset)
                {
                    gcsEccentricityRib = element1d.GetElementGlobalOffset(relpos);
                    gcsEccentricityRib = matrixRev.TransformVector(gcsEccentricityRib);


                    // Same offset × force product as in the public method.
                    totalMomentGForceEccRib = new Vector3D(
                       -globForce.Y * gcsEccentricityRib.Z + globForce.Z * gcsEccentricityRib.Y,
                        globForce.X * gcsEccentricityRib.Z - globForce.Z * gcsEccentricityRib.X,
                        -globForce.X * gcsEccentricityRib.Y + globForce.Y * gcsEccentricityRib.X
                        );
                    totalMomentGForce = globMoment - totalMomentGForceEccRib;
                }

                totalMomentGForce = matrixRev.TransformVector(totalMomentGForce);
            }

            // Force X, moment X and moment Z are negated; the other three keep their sign.
            return new InternalForce(
                    totalGForce.X * -1,
                    totalGForce.Y,
                    totalGForce.Z,
                    totalMomentGForce.X * -1,
                    totalMomentGForce.Y,
                    totalMomentGForce.Z * -1
                    );
        }



        /// <summary>
        /// Rib eccentricity varies linearly along the element between the attribute's GCS and LCS
        /// begin values.
        /// </summary>
        private static Vector3D GetAdditionalRibEccentricityOnElement(IElement1D el, double relPos)
        {
            var gcsExcentricity = new Vector3D(); //pocatecni EGZ
            var localExcentricity = new Vector3D(); //pocatecni EL
            if (el is IMemberAttributes attrElement)
            {
                var ab = attrElement.GetAttribute<IElement1DRibInfoAttribute>();
                if (ab != null)
                {
                    gcsExcentricity = ab.GetGCSBeginEccentricity(); //pocatecni EGZ
                    localExcentricity = ab.GetLCSBeginEccentricity(); //pocatecni EL
                }
            }

            // relPos 0 gives the GCS value, 1 the LCS value; GCS (0, 0, 0.1), LCS (0, 0, 0.3) at
            // 0.5 gives (0, 0, 0.2).
            return gcsExcentricity + ((localExcentricity - gcsExcentricity) * relPos);
        }

    }
}
