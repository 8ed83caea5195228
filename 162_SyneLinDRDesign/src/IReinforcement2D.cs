using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Reinforcement of the DR 2D model: bars of one diameter laid along a polyline.
    /// </summary>
    public interface IReinforcement2D
    {
        int Id { get; }

        string Name { get; }

        /// <summary>Gets the id of the script operation that created the reinforcement.</summary>
        int OperationId { get; }

        /// <summary>Gets the line along which the bars lie.</summary>
        IPolyLine2D Geometry { get; }

        DRMaterial Material { get; }

        /// <summary>Gets the diameter of one bar.</summary>
        double Diameter { get; }

        /// <summary>Gets the cross-sectional area of all the bars.</summary>
        double Area { get; }
    }
}
