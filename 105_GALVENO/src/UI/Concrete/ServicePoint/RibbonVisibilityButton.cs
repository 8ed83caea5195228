using CI.Math;
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Security.Cryptography;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Class RibbonVisibilityButton
    /// </summary>
    public class RibbonVisibilityButton : ViewVisibilityButton
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonVisibilityButton" /> class.
        /// </summary>
        public RibbonVisibilityButton() : base()
        {
        }

        /// <summary>
        /// Property PresentaionGraphs
        /// </summary>
        public TypeOfPresentaionGraphs PresentaionGraphs { get; set; }
        /// <summary>
        /// Property IsThereAnyTendonInCrossSection
        /// </summary>
        public bool IsThereAnyTendonInCrossSection { get; set; }
        /// <summary>
        /// Property UseFundamentalCombi
        /// </summary>
        public bool UseFundamentalCombi { get; set; }

        /// <summary>
        /// Property UseAccidentalCombi
        /// </summary>
        public bool UseAccidentalCombi { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonVisibilityButton" /> class.
        /// </summary>
        /// <param name="controlerState">State of the controler.</param>
        /// <param name="code">The code.</param>
        /// <param name="stageCrossSection">if set to <c>true</c> [stage cross section].</param>
        /// <param name="shortResults">if set to <c>true</c> [short results].</param>
        /// <param name="typeOfPresentaionGraphs">The type of presentaion graphs.</param>
        /// <param name="isThereAnyTendonInCrossSection">if set to <c>true</c> [there is any tendon in cross section].</param>
        /// <param name="sectionMemberType">Type of the section member.</param>
        /// <param name="useFundamentalCombi">if set to <c>true</c> [use fundamental combi].</param>
        /// <param name="useAccidentalCombi">if set to <c>true</c> [use accidental combi].</param>
        /// <param name="projectDataConcrete">The project data concrete.</param>
        /// <param name="memberData">The member data.</param>
        public RibbonVisibilityButton(ConcServicePresentation.ConcServicePresentStateEnum controlerState, CountryCode code, bool stageCrossSection, bool shortResults, TypeOfPresentaionGraphs typeOfPresentaionGraphs, bool isThereAnyTendonInCrossSection, MemberType sectionMemberType, bool useFundamentalCombi, bool useAccidentalCombi, GALVENO.Services.Concrete.IProjectDataConcrete projectDataConcrete, GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData) : base(controlerState, code, stageCrossSection, shortResults, sectionMemberType, projectDataConcrete, memberData)
        {
            // These four values extend the base key. Any new property that should change
            // visibility must also be added to Equals, and may be added to GetHashCode.
            this.PresentaionGraphs = typeOfPresentaionGraphs;
            this.IsThereAnyTendonInCrossSection = isThereAnyTendonInCrossSection;
            this.UseFundamentalCombi = useFundamentalCombi;
            this.UseAccidentalCombi = useAccidentalCombi;

        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns><c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // "as" yields null for other types and for null. A base ViewVisibilityButton is never
            // equal to this class.
            RibbonVisibilityButton rhs = obj as RibbonVisibilityButton;
            if (rhs == null)
            {
                return false;
            }

            // The section member type, project data and member data passed to the base are not
            // part of the key. Two buttons that differ only in those count as equal.
            return (this.ControlerState == rhs.ControlerState) 
                && (this.Code == rhs.Code) 
                && (this.StageCrossSection == rhs.StageCrossSection)
                && (this.ShortResults == rhs.ShortResults)
                && (this.PresentaionGraphs == rhs.PresentaionGraphs)
                && (this.IsThereAnyTendonInCrossSection == rhs.IsThereAnyTendonInCrossSection)
                && (this.UseFundamentalCombi == rhs.UseFundamentalCombi)
                && (this.UseAccidentalCombi == rhs.UseAccidentalCombi);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object" />.</returns>
        public override int GetHashCode()
        {
            // Only fields that Equals also compares may go into this hash, or equal keys could
            // land in different buckets. The two combination flags are compared in Equals but left
            // out here, so keys that differ only in those flags share a hash and are told apart by
            // Equals.
            return this.ControlerState.GetHashCode() ^ this.Code.GetHashCode() ^ this.StageCrossSection.GetHashCode() ^ this.ShortResults.GetHashCode() ^ this.PresentaionGraphs.GetHashCode()^ this.IsThereAnyTendonInCrossSection.GetHashCode();
        }
    }
}
