using System.Runtime.Serialization;
using GALVENO.Services.Concrete.ServiceOne.Results;

namespace SyneLin.Services.DataProvider
{
    /// <summary>
    /// stiffness results for design member
    /// </summary>
    [DataContract]
    public class DMStiffnessResults
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DMStiffnessResults()
        { }

        /// <summary>
        /// Design member identification
        /// </summary>
        [DataMember]
        public int DesignMemberId
        {
            get;
            set;
        }

        /// <summary>
        /// Design member name
        /// </summary>
        [DataMember]
        public string DesignMemberName
        {
            get;
            set;
        }

        /// <summary>
        /// Combination identification
        /// </summary>
        [DataMember]
        public int CombiId
        {
            // Pairs with CombiName; both identify the load combination the results belong to.
            get;
            set;
        }

        /// <summary>
        /// Combination name
        /// </summary>
        [DataMember]
        public string CombiName
        {
            get;
            set;
        }

        /// <summary>
        /// position in design member
        /// </summary>
        [DataMember]
        public double Dx
        {
            // Position along the design member where these stiffness results apply, paired with
            // the span index.
            get;
            set;
        }

        /// <summary>
        /// merging stiffness (only for "EN1992-1-1-NL2020 Merging" service. Length of merging zone
        /// </summary>
        [DataMember]
        public double DxEnd
        {
            // Set by the merging service only; other services leave it at the default 0, so
            // readers should not treat 0 as a zone length.
            get;
            set;
        }

        /// <summary>
        /// Span in design member
        /// </summary>
        [DataMember]
        public int BeamSpanInx
        {
            // Index of the span within the design member that the position belongs to.
            get;
            set;
        }


        /// <summary>
        /// Constant stiffness for each combination and section
        /// </summary>
        [DataMember]
        public ResultConstantStiffnesses Stiffness
        {
            // One stiffness entry per combination and section; null if no results were assigned.
            get;
            set;
        }
    }
}
