namespace SyneLin.WsLibBlock2DService
{
    /// <summary>
    /// What the 2D block library's service gives back for a block's geometry
    /// (<c>IDalLibBlock2D.Geometry</c>).
    /// </summary>
    public class GeometryResult
    {
    }
}
