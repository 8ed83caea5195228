/*
 * Declares two public enums: one of power-of-two values without Flags, one starting at zero.
 */
namespace PlugIn.DesignSummary.DataContract
{
    public enum ResultsExtremeWS
    {
        NoExtreme = 1,
        SectionExtreme = 2,
        MemberExtreme = 4,
        GlobalExtreme = 16,
        GroupExtreme = 64,
        DesignMemberExtreme = 128,
    };

    public enum TypeOfDM
    {
        Concrete = 0,
        Steel = 1,
        Timber = 2
    };
}
