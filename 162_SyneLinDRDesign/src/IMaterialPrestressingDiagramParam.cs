namespace SyneLin.DRDesign
{
    /// <summary>
    /// The parameters of the command that makes the diagram of a prestressing steel: the design situation, the materials it is for and its points.
    /// </summary>
    public interface IMaterialPrestressingDiagramParam
    {
        int OperationId { get; set; }

        string Name { get; set; }

        CombinationType CombinationType { get; set; }

        string MaterialName { get; set; }

        CI.Geometry2D.IPolygon2D DiagramPoints { get; set; }

        System.Collections.Generic.List<int> MaterialIds { get; set; }

        SyneLin.GeometricItems.Polyline DiagramPolyline { get; set; }

        bool UserDiagramPolyline { get; set; }

        int YieldPointInxTension { get; set; }
    }
}
