namespace SyneLin.DRDesign
{
    /// <summary>
    /// How the ends of a cut reinforcement bar of a member are made by default: as the CFD
    /// (stress field) design or the deformation diagram gives them, straight, or cranked at 45°.
    /// </summary>
    public enum DefaultReinfEndType
    {
        DefByCFD,
        DefByDefDiagram,
        Straight,
        Cranked45
    }
}
