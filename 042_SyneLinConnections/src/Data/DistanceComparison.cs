namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Closer is 0 and the default; values follow the declaration order.
    /// </summary>
    public enum DistanceComparison { Closer, Farther, Same }
}
