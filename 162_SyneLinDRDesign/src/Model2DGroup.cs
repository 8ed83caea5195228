using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A group of the DR 2D model: the member parts, reinforcements, tendons and supports that a
    /// command created in it, and its sub-groups. The All* lists take the sub-groups in too.
    /// </summary>
    public class Model2DGroup : Model2DBase
    {
        private readonly List<MemberPart2D> parts = new List<MemberPart2D>();
        private readonly List<IReinforcement2D> reinforcements = new List<IReinforcement2D>();
        private readonly List<ITendon2D> tendons = new List<ITendon2D>();
        private readonly List<Support2D> supports = new List<Support2D>();
        private readonly List<Model2DGroup> groups = new List<Model2DGroup>();

        /// <summary>Gets the member parts of this group.</summary>
        public IList<MemberPart2D> Parts => parts;

        /// <summary>Gets the reinforcements of this group.</summary>
        public IList<IReinforcement2D> Reinforcements => reinforcements;

        /// <summary>Gets the tendons of this group.</summary>
        public IList<ITendon2D> Tendons => tendons;

        /// <summary>Gets the supports of this group.</summary>
        public IList<Support2D> Supports => supports;

        /// <summary>Gets the sub-groups.</summary>
        public IList<Model2DGroup> Groups => groups;

        /// <summary>Gets the member parts of this group and of all its sub-groups.</summary>
        public IEnumerable<MemberPart2D> AllParts => parts.Concat(groups.SelectMany(g => g.AllParts));

        /// <summary>Gets the reinforcements of this group and of all its sub-groups.</summary>
        public IEnumerable<IReinforcement2D> AllReinforcements => reinforcements.Concat(groups.SelectMany(g => g.AllReinforcements));

        /// <summary>Gets the tendons of this group and of all its sub-groups.</summary>
        public IEnumerable<ITendon2D> AllTendons => tendons.Concat(groups.SelectMany(g => g.AllTendons));

        /// <summary>
        /// Adds an element to the list of its kind: a member part, reinforcement, tendon, support or
        /// sub-group.
        /// </summary>
        /// <returns>False if the element is of no kind that a group keeps.</returns>
        public bool AddElement(Model2DBase element)
        {
            switch (element)
            {
                case MemberPart2D part:
                    parts.Add(part);
                    return true;
                case IReinforcement2D reinforcement:
                    reinforcements.Add(reinforcement);
                    return true;
                case ITendon2D tendon:
                    tendons.Add(tendon);
                    return true;
                case Support2D support:
                    supports.Add(support);
                    return true;
                case Model2DGroup group:
                    groups.Add(group);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A group is valid when all its elements and sub-groups are; every element is validated,
        /// so all their issues are recorded.
        /// </summary>
        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            bool isValid = true;
            IEnumerable<Model2DBase> elements = parts.Cast<Model2DBase>()
                .Concat(reinforcements.OfType<Model2DBase>())
                .Concat(tendons.OfType<Model2DBase>())
                .Concat(supports)
                .Concat(groups);
            foreach (Model2DBase element in elements)
            {
                isValid &= element.Validate(nonconformities);
            }
            return isValid;
        }
    }
}
