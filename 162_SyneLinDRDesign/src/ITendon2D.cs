using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Prestressing tendon of the DR 2D model: strands of a prestressing steel laid along a
    /// polyline.
    /// </summary>
    public interface ITendon2D
    {
        int Id { get; }

        string Name { get; }

        /// <summary>Gets the id of the script operation that created the tendon.</summary>
        int OperationId { get; }

        /// <summary>Gets the line along which the tendon lies.</summary>
        IPolyLine2D Geometry { get; }

        DRMaterialPrestressSteel Material { get; }

        /// <summary>Gets the diameter of one strand.</summary>
        double Diameter { get; }

        /// <summary>Gets the cross-sectional area of all the strands.</summary>
        double TotalArea { get; }
    }
}
