namespace SyneLin.DRDesign
{
    /// <summary>
    /// The parameters of the command that makes a prestressing tendon: its kind and material, its line (two points or a general polyline), the number of strands, the stresses at its ends and its anchors.
    /// </summary>
    public interface IPrestressingTendonDataParam
    {
        string MaterialName { get; set; }

        double ReinfRatio { get; set; }

        bool IsOptimized { get; set; }

        bool POM { get; set; }

        int OperationId { get; set; }

        string Name { get; set; }

        SyneLin.DRDesign.Data.TypeShapeInput TypeShapeInput { get; set; }

        CI.Geometry2D.IPolygon2D GeometryPoints { get; }

        System.Collections.Generic.IEnumerable<GALVENO.StructModel.Libraries.Material.IMaterial> Material { get; }

        int Number { get; set; }

        int NumberOfStrandsInLayer { get; set; }

        int LoadCaseId { get; set; }

        bool Calculated { get; set; }

        SyneLin.DRDesign.Data.PrestressingTendonType PrestressingTendonType { get; set; }

        SyneLin.DRDesign.Data.LineReinfTypeInput LineReinfTypeInput { get; set; }

        ILine2DInputParam LineVertexesInputData { get; }

        double BegPointSigma { get; set; }

        double EndPointSigma { get; set; }

        SyneLin.GeometricItems.Polyline GeneralLine { get; set; }

        SyneLin.DRDesign.Data.AnchorInputData BegAnchor { get; set; }

        SyneLin.DRDesign.Data.AnchorInputData EndAnchor { get; set; }
    }
}
