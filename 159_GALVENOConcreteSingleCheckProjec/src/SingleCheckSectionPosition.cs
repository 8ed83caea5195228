namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    using System;
    using System.Collections.Generic;
    using CI.DataModel;
    using GALVENO.Analysis;
    using GALVENO.Services.Concrete.ServicePoint;

    /// <summary>
    /// A section of the single-check project made at a check position of a member: the section,
    /// and for each of its extremes the extreme values and the combinations they came from, which
    /// the section builder records so that the results can be taken back to the member.
    /// </summary>
    public class SingleCheckSectionPosition
    {
        /// <summary>Gets or sets the section made at the position.</summary>
        public ISingleCheckSection Section { get; set; }

        /// <summary>Gets or sets, for each extreme of the section, its extreme values by the kind of value.</summary>
        public IList<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, object>>>> SectionExtremes { get; set; }

        /// <summary>Gets or sets, for each extreme of the section, the combinations (kind, index, combination) it was built from.</summary>
        public IList<Tuple<ISectionExtremeBase, IList<Tuple<CombinationType, int, IModelItem>>>> SectionExtremeItems { get; set; }
    }
}
