namespace SyneLin.DRDesign
{
    /// <summary>
    /// The member of a DR 2D model: the root group that holds all its parts, reinforcements,
    /// tendons, supports and groups.
    /// </summary>
    public class DRMember2D : Model2DGroup
    {
    }
}
