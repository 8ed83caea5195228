using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A bar of the DR 2D model (a tendon or a reinforcement bar) as the editor, the result
    /// presenters and the calculator see it: its id and name and the member parts it runs through.
    /// </summary>
    public interface IBaseBar2D
    {
        int Id { get; }

        string Name { get; }

        /// <summary>The member parts of the member that the bar runs through.</summary>
        IList<MemberPart2D> GetOwnerMemberParts(DRMember2D member);
    }
}
