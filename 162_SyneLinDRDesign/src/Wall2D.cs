namespace SyneLin.DRDesign
{
    /// <summary>
    /// A wall of the DR 2D model: a concrete member part seen in its plane.
    /// </summary>
    public class Wall2D : MemberPart2D
    {
    }
}
