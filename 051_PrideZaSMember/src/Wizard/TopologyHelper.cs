/*
 * Creates one connected beam per call and appends it to the given node topology. The direction is
 * turned into two rotation angles in radians, and the beam takes the topology's node id.
 */
using System;
using PrideZa.SMember.Wizard.WizardModel;

namespace PrideZa.SMember.Wizard
{
    public static class TopologyHelper
    {

        public static void AddConnectedMember(Direction dir, NodeTopology topology, int id)
        {
            double memberXAngle = 0.0;
            double memberZAngle = 0.0;
            // A direction without a case here keeps both angles at zero; the Y and Z cases each
            // set only one angle, for example Yplus gives 3π/2 about X and 0 about Z.
            switch (dir)
            {
                case Direction.Xminus:
                    memberXAngle = Math.PI;
                    break;
                case Direction.Yminus:
                    memberXAngle = Math.PI / 2;
                    break;
                case Direction.Yplus:
                    memberXAngle = 3 * Math.PI / 2;
                    break;
                case Direction.Zminus:
                    memberZAngle = 3 * Math.PI / 2;
                    break;
                case Direction.Zplus:
                    memberZAngle = Math.PI / 2;
                    break;
            }
            var beam = new ConnectedBeam();
            beam.Name = "" + id.ToString();
            beam.Id = id;
            beam.AxisAngle = memberXAngle;
            beam.AxisAngleZ = memberZAngle;
            beam.NodeId = topology.NodeId;

            // Every beam added here is attached at its left end, whatever the direction.
            beam.BeamEnd = BeamEnd.Left;

            topology.ConnectedBeams.Add(beam);
        }
    }
}
