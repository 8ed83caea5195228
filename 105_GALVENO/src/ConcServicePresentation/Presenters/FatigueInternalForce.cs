/*
 * Builds one fatigue table row by copying the six force components from an existing InternalForce
 * and attaching a position label and a separately supplied Q value.
 */
using CI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class FatigueInternalForce : InternalForce
    {
        public FatigueInternalForce(string position, InternalForce force, double q)
        {
            Position = position;
            N = force.N;
            Qy = force.Qy;
            Qz = force.Qz;
            Mx = force.Mx;
            My = force.My;
            Mz = force.Mz;
            Q = q;
        }

        public string Position { get; }

        public double Q { get; }
    }
}
