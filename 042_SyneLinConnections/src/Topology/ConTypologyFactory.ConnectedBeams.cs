/*
 * Classifies the beams that meet at a connection. It shifts each beam line by its offset plus its
 * transformed eccentricity, and picks the closest bearing beam through ItemsSorter. It counts the
 * beams that are near-perpendicular to a reference direction, matches beam directions against
 * labelled half-axis vectors, and votes for one half-axis. DFOnPlaneForThisBeam fills the (beam,
 * half-axis, orthogonal flag) list that IdentifyAxis reads, so it has to run for the candidates
 * first. The angle limits come from the class's eightyFiveDegrees and tenDegrees fields.
 */
using GALVENO;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructuralElements;
using SyneLin.Connections.BIM;
using SyneLin.Connections.Model;
using SyneLin.Connections.Profile;
using SyneLin.Connections.Utils;
using SyneLin.OpenModel.Geometry;
using PrideZa.BIM.Common;
using PrideZa.ConnectionBasicTypes.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Topology
{
    public partial class ConTypologyFactory
    {

        #region Methods

        private ClassifiedBeam FindClosestBeam(IEnumerable<ClassifiedBeam> bearingBeams)
        {
            var members = bearingBeams.Select(x => (x.Member, x.IsCantilever));
            // The sort node sits at the origin with an empty bounding box, and the first member is
            // its reference. An empty input gives a default tuple, so that reference is null.
            var sortNode = new ItemsSorter.SortNode(0, new Point3D(0, 0, 0), new BoundingBox3D(), members.FirstOrDefault().Item1);
            var multiple = ItemsSorter.SelectBestMember(members, sortNode);
            // Returns null when no best member is chosen or when the clone is not a
            // ClassifiedBeam.
            return multiple.Item1?.Clone() as ClassifiedBeam;
        }

        /// <summary>
        /// Adds to refDir.orthogonalCount without resetting it, so calls accumulate. A null list
        /// skips the loop because the lifted comparison is false.
        /// </summary>
        private void EvaluateDirection(List<ClassifiedBeam> vectors, ref (Vector3D referenceDirection, double orthogonalCount) refDir)
        {
            for (int i = 0; i < vectors?.Count; i++)
            {
                StraightLine line = vectors[i].GetLine();
                var dir = line.Direction.Normalize();
                var refVector = refDir.referenceDirection;
                // Rounding the dot product to 9 digits keeps Acos inside its domain. The angle
                // lies in [0, π], so a beam at 170° counts as well as one at 87°, for example a
                // dot product of 0.05.
                var angleRad = Math.Acos(Math.Round(refVector.X * dir.X + refVector.Y * dir.Y + refVector.Z * dir.Z, 9));

                bool isOrto = angleRad >= eightyFiveDegrees - 1e-10;

                if (isOrto)
                {
                    refDir.orthogonalCount++;
                }
            }
        }

        /// <summary>
        /// Picks one half-axis from the tuples built by DFOnPlaneForThisBeam. It returns
        /// NotSpecified for a null or empty list.
        /// </summary>
        private Halfaxis IdentifyAxis(List<(ClassifiedBeam, Halfaxis, bool)> checkedVectors)
        {
            Halfaxis checkedHlafAxis = Halfaxis.NotSpecified;
            if (checkedVectors != null && checkedVectors.Count() > 0)
            {
                // The area of the cross-section's bounding rectangle is used as a size measure to
                // break ties.
                var kk = new List<(ClassifiedBeam, double)>();
                foreach (var checkedVector in checkedVectors)
                {
                    System.Windows.Rect rec = checkedVector.Item1.Beam.CrossSection.GetBoundingRect();
                    double area = rec.Width * rec.Height;
                    kk.Add((checkedVector.Item1, area));
                }
                var maxBy = kk.MaxBy(s => s.Item2);
                var notOrthogons = checkedVectors.Where(s => s.Item3 == false).ToList();
                // When every match is flagged orthogonal, the largest beam decides the axis.
                if (notOrthogons.Count() == 0)
                {
                    var vv = checkedVectors.Find(y => y.Item1 == maxBy.Item1);
                    checkedHlafAxis = vv.Item2;
                }

                if (notOrthogons.Count() == 1)
                {
                    checkedHlafAxis = notOrthogons[0].Item2;
                }
                else if (notOrthogons.Count() > 1)
                {
                    // Counts the non-orthogonal matches per half-axis, highest count first.
                    var groupBy = notOrthogons.Select(x => x.Item2).GroupBy(x => x).Select(x => new { HalfAxis = x.Key, Count = x.Count() }).OrderByDescending(s => s.Count);
                    var maxCntA = groupBy.First().Count;
                    var maxCntB = groupBy.Last().Count;

                    // With counts 3 and 1 the first group wins. With counts 2, 2 and 1 the top two
                    // tie, and the stable sort returns the half-axis that appeared first.
                    if (maxCntA != maxCntB)
                    {
                        checkedHlafAxis = groupBy.First().HalfAxis;
                    }
                    else
                    {
                        // When every group has the same count, it recounts each non-orthogonal
                        // half-axis over all checked vectors, orthogonal ones included.
                        var ii = new List<(Halfaxis, int)>();
                        foreach (var notOrthogon in notOrthogons)
                        {
                            var where = checkedVectors.Where(s => s.Item2 == notOrthogon.Item2);
                            if (where != null)
                            {
                                ii.Add((notOrthogon.Item2, where.Count()));
                            }
                        }
                        var before = ii.OrderByDescending(x => x.Item2).ToList();
                        if (before.Count > 1)
                        {
                            var maxRepeat = before[0].Item2;
                            var maxDivisibility = before.Last().Item2;
                            // If the recount is still level, the largest beam's half-axis is used.
                            if (maxRepeat == maxDivisibility)
                            {
                                checkedHlafAxis = checkedVectors.Find(x => x.Item1 == maxBy.Item1).Item2;
                            }
                            else
                            {
                                (Halfaxis, int) after = before[0];
                                checkedHlafAxis = after.Item1;
                            }
                        }
                        else
                        {
                            checkedHlafAxis = before[0].Item1;
                        }
                    }

                }
            }
            return checkedHlafAxis;
        }

        private bool DFOnPlaneForThisBeam(ClassifiedBeam vectorToCheck, Vector3D pickedDir, IPolyLine3D line, List<(Halfaxis, Vector3D)> vectors2, ref List<(ClassifiedBeam, Halfaxis, bool)> checkedVectors)
        {
            // Only the first segment of each polyline sets its direction.
            var currentDir = line.GetSegment(0).GetDirection().Normalize();
            var compareBeam = vectorToCheck.Beam.BeamLine.GetSegment(0).GetDirection().Normalize();

            bool isOrthogonal = false;

            // The angle is folded into [0, π/2], so the two lines are compared without regard to
            // orientation.
            var angRef = Math.Acos(Math.Round(currentDir.X * compareBeam.X + currentDir.Y * compareBeam.Y + currentDir.Z * compareBeam.Z, 9));
            if (angRef > Math.PI / 2 + 1e-10)
            {
                if (angRef <= Math.PI + 1e-10)
                {
                    angRef = Math.PI - angRef;
                }
            }

            // This is the deviation from perpendicular. Lines at 85° give 5°, which is within ten
            // degrees, so the beam is flagged orthogonal.
            var angRef2 = Math.PI / 2 - angRef;

            if (angRef2 <= tenDegrees + 0.000001)
            {
                isOrthogonal = true;
            }

            bool isOrthogonalDir = false;
            // Here the angle is not folded, so opposite half-axes stay distinct. Only the first
            // half-axis within ten degrees of pickedDir is recorded, and true is returned only
            // when a tuple was added.
            for (int i = 0; i < vectors2?.Count; i++)
            {
                Vector3D el = vectors2[i].Item2;
                var angle = Math.Acos(Math.Round(pickedDir.X * el.X + pickedDir.Y * el.Y + pickedDir.Z * el.Z, 9));

                if (angle <= tenDegrees + 0.000001)
                {
                    checkedVectors.Add((vectorToCheck, vectors2[i].Item1, isOrthogonal));
                    isOrthogonalDir = true;
                    break;
                }
            }
            return isOrthogonalDir;
        }

        private string FormatHalfaxisVectors(List<(Halfaxis, Vector3D)> vectors2)
        {
            // A null list yields an empty string. Otherwise one formatted resource entry is
            // appended per vector.
            string valueString = string.Empty;
            if (vectors2 != null)
            {
                foreach ((Halfaxis, Vector3D) vect in vectors2)
                {
                    Halfaxis halfaxis = vect.Item1;
                    Vector3D dir = vect.Item2;
                    string crossSectionData = string.Format(Resource.ClasifiedBeamOrthogonalAxis, halfaxis, dir.X, dir.Y, dir.Z);
                    valueString += crossSectionData;
                }
            }
            return valueString;
        }

        private StraightLine GetBeamAxis(ClassifiedBeam vectorToCheck)
        {
            // A temporary ConnectedBeam with a null argument is used only to turn the beam line
            // into a StraightLine.
            var conBeam = new ConnectedBeam(null);
            conBeam.SetBeamLine(vectorToCheck.BeamLine);
            return conBeam.GetLine();
        }

        private Vector3D ProjectDirectionOntoPlane(Plane3D first, ClassifiedBeam member)
        {
            var line = member.GetLine();

            // The unit direction is treated as a point. A line through it along the plane normal
            // is intersected with the plane.
            Media3D.Point3D point = line.Direction.Normalize().ToPoint3D();
            var second = new StraightLine() { Point = point, Direction = first.Normal };

            var intBB = Point3DHelpers.IntersetionOfLines(first, ref second);
            // The unit vector runs from the plane's point to the intersection, and its negation is
            // returned.
            var vec = (intBB - first.Point).Normalize();
            return vec.Negate();
        }

        private ClassifiedBeam ClassifyConnectedBeam(IConnectedBeam vectorToCheck)
        {
            var bProp = vectorToCheck.BeamProperties;
            // The line is cloned so that moving it leaves the source beam's line unchanged.
            IPolyLine3D line = vectorToCheck.BeamLine.DeepClone();
            var offset = new Media3D.Vector3D(bProp.OffsetX, bProp.OffsetY, bProp.OffsetZ);
            var eccentricity = new Media3D.Vector3D(bProp.EccentricityX, bProp.EccentricityY, bProp.EccentricityZ);
            // The eccentricity is mapped through the beam's coordinate system before it is added,
            // while the offset is used as given.
            offset = offset + vectorToCheck.CoordinateSystem.Transform(eccentricity);
            // Shifts shorter than 1e-9 are skipped.
            if (offset.Length > 1e-9)
            {
                GeomOperation.Move(line, offset);
            }
            ClassifiedBeam bBean = new ClassifiedBeam(vectorToCheck);
            bBean.SetBeamLine(line);
            return bBean;
        }
        #endregion
    }
}
