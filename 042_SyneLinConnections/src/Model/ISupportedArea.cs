/*
 * A plate supported along a 3D polyline, with a support type, a discrete spacing, and torsional
 * and lateral restraints.
 */
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    public interface ISupportedArea : IConnectionPart
    {
        IPlate SupportedPlate { get; set; }

        IPolyLine3D SupportedLine { get; set; }

        /// <summary>
        /// In SupportType, Discrete, LineSupportDiscrete and DISCRETE are one value, and Continuous
        /// and LineSupportContinous are another.
        /// </summary>
        SupportType LineSupportType { get; set; }

        double DiscreteSpacing { get; set; }

        ISupportGeneral TorsionalRestraint { get; set; }

        ISupportGeneral LateralRestraint { get; set; }
    }
}
