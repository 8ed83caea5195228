namespace SyneLin.Connections.Data
{
    public enum PlateSideCode
    {
        Default = 0,
        LowerSide = 1,
        UpperSide = 2,
        /// <summary>
        /// No Flags attribute, yet 3 equals LowerSide plus UpperSide numerically.
        /// </summary>
        BothSides = 3,
        Center = 4,
        Lower = LowerSide,
        Upper = UpperSide,
        Both = BothSides,
    }
}
