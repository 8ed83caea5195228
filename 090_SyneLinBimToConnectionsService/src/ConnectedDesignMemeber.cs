namespace SyneLin.BimToConnections.Service
{
    /// <summary>
    /// A design member joined at a connection point: its id and name, whether it runs through the
    /// point, whether it bears the others, and its id in the model it came from.
    /// </summary>
    public class ConnectedDesignMemeber
    {
        public int DesignMemberId { get; set; }

        /// <summary>The design member's id (light and detailed descriptors are matched by it).</summary>
        public int Id => DesignMemberId;

        public string DesignMemberName { get; set; }

        public bool IsContinuos { get; set; }

        public bool IsBearingMember { get; set; }

        public string OriginalModelId { get; set; }
    }
}
