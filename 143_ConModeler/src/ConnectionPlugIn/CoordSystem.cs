namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Define concrete coordination system for two-value coordinations (2D/3D case of locations -> point at plan).
    /// </summary>
    public enum CoordSystem
    {
        /// <summary>
        /// Cartesian coordination system.
        /// </summary>
        Cartesian,

        /// <summary>
        /// Polar xoordination system.
        /// </summary>
        Polar
    }
}
