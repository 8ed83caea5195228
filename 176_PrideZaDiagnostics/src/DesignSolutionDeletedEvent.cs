namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A design solution was deleted.
    /// </summary>
    public class DesignSolutionDeletedEvent : IdeaEvent
    {
        public DesignSolutionDeletedEvent(string designItemId, string designSetType)
            : base("design_solution_deleted")
        {
            Properties["design_item_id"] = designItemId;
            Properties["design_set_type"] = designSetType;
        }
    }
}
