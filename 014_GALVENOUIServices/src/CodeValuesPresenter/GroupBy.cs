/*
 * Choices for grouping presented values: none, or by chapter, check or member.
 */
namespace GALVENO.UI.Services.CodeValuesPresenter
{
    public enum GroupBy
    {
        NoGroup,
        Chapter,
        Check,
        Member
    }
}
