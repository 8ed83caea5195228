namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of the supports of the DR 2D model (at a point, along a line).
    /// </summary>
    public abstract class Support2D : Model2DBase
    {
        /// <summary>Gets or sets the id of the component (member or plate) the support holds.</summary>
        public int MasterComponentId { get; set; }
    }
}
