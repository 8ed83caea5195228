namespace SyneLin.Connections.Data
{
    public enum MemberRelatedTo
    {
        /// <summary>
        /// Implicitly numbered 0 to 2 in this order; Joint is the default.
        /// </summary>
        Joint, Member, Plate,

        // Values that files of another version name (AddDimLines, SceneBuilderTasks): appended, so stored numbers keep theirs.
        Begin = 3,
        End = 4,
        Global = 5,

        // Values that files of another version name (ConDataExtend): appended, so stored numbers keep theirs.
        MainBeam = 6
    }
}
