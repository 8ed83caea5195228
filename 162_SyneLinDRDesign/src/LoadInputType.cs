namespace SyneLin.DRDesign
{
    /// <summary>
    /// How the loads of a calculation case of the DR model are entered: as standard load impulses,
    /// as internal forces on the members' ends (also in the compact form), or as forces or
    /// displacements. A new case has none.
    /// </summary>
    public enum LoadInputType
    {
        None,
        Standard,
        LoadCaseStandard,
        InternalForces,
        LIT_Compact,
        Force,
        Displacement,
        Live
    }
}
