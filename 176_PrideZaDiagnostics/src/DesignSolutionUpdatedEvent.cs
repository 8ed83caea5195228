namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A design solution was updated.
    /// </summary>
    public class DesignSolutionUpdatedEvent : IdeaEvent
    {
        public DesignSolutionUpdatedEvent(string designItemId, string designSetType)
            : base("design_solution_updated")
        {
            Properties["design_item_id"] = designItemId;
            Properties["design_set_type"] = designSetType;
        }
    }
}
