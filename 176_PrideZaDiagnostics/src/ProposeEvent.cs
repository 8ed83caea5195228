namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Connection designs were proposed: how many in all, and how many from each kind of design set.
    /// </summary>
    public class ProposeEvent : IdeaEvent
    {
        public ProposeEvent(int count, int ideaSetCount, int companySetCount, int privateSetCount)
            : base("propose")
        {
            Properties["count"] = count;
            Properties["idea_sets"] = ideaSetCount;
            Properties["company_sets"] = companySetCount;
            Properties["private_sets"] = privateSetCount;
        }
    }
}
