namespace SyneLin.DRDesign
{
    /// <summary>
    /// A bearing plate of the DR 2D model: a member part seen in its plane, under a support or a
    /// load, that the wall commands place on a wall's edge.
    /// </summary>
    public class BearingPlate2D : MemberPart2D
    {
    }
}
