namespace SyneLin.DRDesign
{
    /// <summary>
    /// The parameters of the command that makes a diaphragm: its shape code and dimensions, its master component and insert point, the opening it makes, its material.
    /// </summary>
    public interface IDiaphragmParam
    {
        int OperationId { get; set; }

        string Name { get; set; }

        double Thickness { get; set; }

        int ShapeCode { get; set; }

        CI.Geometry2D.IPolygon2D GeometryPoints { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        double Bu { get; set; }

        double Bu1 { get; set; }

        double Bu2 { get; set; }

        double Bu3 { get; set; }

        double Bf { get; set; }

        double Bl { get; set; }

        double Bw { get; set; }

        double Bw1 { get; set; }

        double Bw2 { get; set; }

        double H1 { get; set; }

        double H2 { get; set; }

        double Hf1 { get; set; }

        double Hf2 { get; set; }

        double Hf3 { get; set; }

        double Hf4 { get; set; }

        double Tf1 { get; set; }

        double Tf2 { get; set; }

        SyneLin.GeometricItems.Polyline GeneralShape { get; set; }

        MemberPart2D MasterComponent { get; set; }

        int MasterPoint { get; set; }

        int InsertPoint { get; set; }

        double OffsetX { get; set; }

        double OffsetY { get; set; }

        IOpeningParam Opening { get; set; }

        string MaterialName { get; set; }

        System.Collections.Generic.IEnumerable<GALVENO.StructModel.Libraries.Material.IMaterial> Material { get; set; }
    }
}
