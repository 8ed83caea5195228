namespace SyneLin.DRDesign
{
    /// <summary>
    /// The values of a reinforcing or prestressing steel that the checks of the DR design read by
    /// name.
    /// </summary>
    public interface IMatReinforcementCheck
    {
        /// <summary>Gets the characteristic tensile strength.</summary>
        double FuReinf { get; }

        /// <summary>Gets the characteristic strain at maximum load.</summary>
        double EpsilonUk { get; }
    }
}
