namespace SyneLin.DRDesign
{
    /// <summary>
    /// The values of a concrete that the checks of the DR design read by name (tensile strengths
    /// and the strength reduction factor of cracked concrete).
    /// </summary>
    public interface IMatConcreteCheck
    {
        /// <summary>Gets the strength reduction factor of cracked concrete.</summary>
        double FcxkkFactor { get; }

        /// <summary>Gets the mean axial tensile strength.</summary>
        double Fctm { get; }

        /// <summary>Gets the characteristic axial tensile strength, 5% fractile.</summary>
        double Fctk_0005 { get; }
    }
}
