namespace SyneLin.Connections.Data
{
    public enum MemberRelatedTo
    {
        /// <summary>
        /// Implicitly numbered 0 to 2 in this order; Joint is the default.
        /// </summary>
        Joint, Member, Plate
    }
}
