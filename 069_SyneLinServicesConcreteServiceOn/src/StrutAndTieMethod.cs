/*
 * Solves force equilibrium at one node of a strut-and-tie model and measures an angular span for a
 * zone edge. Calculate picks a nodal zone that has a direction and at most two members, takes each
 * member's angle pointing away from the node, and hands these angles and the node force to
 * ArrangeOmegas. ArrangeOmegas solves the two unknown member forces, and Calculate writes them
 * back onto the members. EffectiveArea is a separate static helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.Services.Concrete;
using GALVENO.Services.Setup.Concrete;
using CI.Geometry2D;
using CI.Common;
using SyneLin.Services.Concrete.ServiceOne.Details.Results;

namespace SyneLin.Services.Concrete.ServiceOne.Details.Calculations
{
    public class StrutAndTieMethod : CheckDetailBase
    {
        public StrutAndTieMethod(IConcSetup setup, IProjectDataConcrete projectData) : base(setup, projectData)
        {
        }

        public void Calculate(IStrutAndTieModel model)
        {
            // Only the first zone with a Direction and at most two members touching its
            // InternalForcePoint is used.
            var criticalNodalZone = model.NodalZones.Where(c => c.Direction != null).
                FirstOrDefault(n => model.Members.Where(m => m.StartPoint == n.InternalForcePoint || m.EndPoint == n.InternalForcePoint).Count() <= 2);

            // When no zone qualifies, every member force stays unchanged.
            if (criticalNodalZone == null) return;

            var zoneMembers = new List<IStrutAndTieMember>();
            // zoneMembers is still empty here, so the Contains filter removes nothing.
            var compMs1 = model.Members.Where(m => m.StartPoint == criticalNodalZone.InternalForcePoint && !zoneMembers.Contains(m)).ToList();
            var compMs2 = model.Members.Where(m => m.EndPoint == criticalNodalZone.InternalForcePoint && !zoneMembers.Contains(m)).ToList();
            // Slot 0 of omegas holds the node force, and slots 1 and 2 hold the two members whose
            // forces are solved.
            if (compMs1.Count + compMs2.Count <= 2)
            {
                //[order]:Item1=force
                //        Item2=angle to the x axis
                Tuple<double, double>[] omegas = new Tuple<double, double>[3];
                // Vector.AngleBetween returns a signed angle in degrees from the +x axis, and the
                // force is the length of the direction vector.
                omegas[0] = new Tuple<double, double>(criticalNodalZone.Direction.Value.Length, Vector.AngleBetween(new Vector(1, 0), criticalNodalZone.Direction.Value));
                int counter = 1;
                Dictionary<int, StrutAndTieMember> compressionMembers = new Dictionary<int, StrutAndTieMember>();

                foreach (StrutAndTieMember tdm1 in compMs1)
                {

                    // Members that start at the node use start-to-end, so the angle points away
                    // from the node. Their force stays NaN until it is solved.
                    omegas[counter] = new Tuple<double, double>(double.NaN, Vector.AngleBetween(new Vector(1, 0),
                        tdm1.EndPoint - tdm1.StartPoint));
                    // The key records which omegas slot belongs to each member.
                    compressionMembers.Add(counter, tdm1);
                    counter++;
                }
                foreach (StrutAndTieMember tdm2 in compMs2)
                {

                    // Members that end at the node reverse the vector to keep the same outward
                    // convention.
                    omegas[counter] = new Tuple<double, double>(double.NaN, Vector.AngleBetween(new Vector(1, 0),
                        tdm2.StartPoint - tdm2.EndPoint));
                    compressionMembers.Add(counter, tdm2);
                    counter++;
                }

                ArrangeOmegas(ref omegas);
                foreach (var compMem in compressionMembers)
                {
                    // Copies each solved force from the member's slot onto the member.
                    compMem.Value.Force = omegas[compMem.Key].Item1;
                    zoneMembers.Add(compMem.Value);
                }
            }
        }

        public static double EffectiveArea(ZoneEdge edge, Vector direction)
        {
            double pt1DirAngle;
            double pt2DirAngle;
            // Flips the Y sign of the direction, measures angles from it to both edge end points
            // as position vectors, and multiplies their absolute difference by the edge length.
            IdaComPoint2D normDir = new IdaComPoint2D(direction.X, -direction.Y);
            pt1DirAngle = normDir.AngleBetween(new IdaComPoint2D(edge.Point1.X, edge.Point1.Y));
            pt2DirAngle = normDir.AngleBetween(new IdaComPoint2D(edge.Point2.X, edge.Point2.Y));
            return Math.Abs(pt2DirAngle - pt1DirAngle) * edge.Length;
        }

        private static void ArrangeOmegas(ref Tuple<double, double>[] omegas1)
        {
            double nodalForce = omegas1[0].Item1;
            // An angle within 1e-10 of zero is shifted to 360 before ToRadian, which leaves its
            // sine and cosine unchanged.
            double angleToCheck1 = (omegas1[0].Item2.Equals(0, 1e-10) ? (omegas1[0].Item2 + 360) : omegas1[0].Item2).ToRadian();
            double angleToCheck2 = (omegas1[1].Item2.Equals(0, 1e-10) ? (omegas1[1].Item2 + 360) : omegas1[1].Item2).ToRadian();
            double angleToCheck3 = (omegas1[2].Item2.Equals(0, 1e-10) ? (omegas1[2].Item2 + 360) : omegas1[2].Item2).ToRadian();

            // Solves F0·cosθ1+F1·cosθ2+F2·cosθ3=0 and the matching sine equation. This gives
            // force2 = F0·sin(θ1−θ2)/sin(θ2−θ3), and force1 comes from the sine equation. For
            // example, F0=10 at −90°, with members at 45° and 135°, gives force2=7.071 and
            // force1=7.071.
            var force2 = nodalForce * (Math.Sin(angleToCheck1) * Math.Cos(angleToCheck2) - Math.Cos(angleToCheck1) * Math.Sin(angleToCheck2)) / (Math.Cos(angleToCheck3) * Math.Sin(angleToCheck2) - Math.Sin(angleToCheck3) * Math.Cos(angleToCheck2));
            var force1 = -(nodalForce * Math.Sin(angleToCheck1) + force2 * Math.Sin(angleToCheck3)) / Math.Sin(angleToCheck2);

            // Only Item1 changes, and the degree angles are kept.
            omegas1[1] = new Tuple<double, double>(force1, omegas1[1].Item2);
            omegas1[2] = new Tuple<double, double>(force2, omegas1[2].Item2);
        }
    }
}
