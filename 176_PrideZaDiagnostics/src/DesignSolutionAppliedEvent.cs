namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A design solution was applied to a connection.
    /// </summary>
    public class DesignSolutionAppliedEvent : IdeaEvent
    {
        public DesignSolutionAppliedEvent(string designItemId, string designSetId, string solutionName)
            : base("design_solution_applied")
        {
            Properties["design_item_id"] = designItemId;
            Properties["design_set_id"] = designSetId;
            Properties["solution_name"] = solutionName;
        }
    }
}
