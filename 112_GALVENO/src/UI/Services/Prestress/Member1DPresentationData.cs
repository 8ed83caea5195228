using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Class which holds drawing data for whole Member 
    /// </summary>
    internal class Member1DPresentationData
    {
        private IMember1D member1D;
        private IList<Element1DPresentationData> elementData;


        /// <summary>
        /// Member constructor
        /// </summary>
        /// <param name="member">attached member - a class implementing IMember1D 
        /// that provides data about it (geometry, prestress pattern, bar 
        /// definitions, table rows etc.)</param>
        public Member1DPresentationData(IMember1D member)
        {
            this.Member = member;
        }

        /// <summary>
        /// ITendonModel member
        /// </summary>
        public IMember1D Member
        {
            get { return this.member1D; }
            set
            {
                // The element list is rebuilt only when a different member is assigned, so
                // assigning the same member keeps the existing data.
                if (this.member1D != value)
                {
                    member1D = value;
                    this.elementData = new List<Element1DPresentationData>();
                    // There is one presentation entry per 1D element, in element order; a member
                    // with no elements gives an empty list and a Length of 0.
                    for (int i = 0; i < member1D.Elements1D.Count; i++)
                    {
                        // Each entry starts with a default value; no geometry is copied here.
                        this.elementData.Add(new Element1DPresentationData());
                    }
                }
            }
        }

        /// <summary>
        /// Collection of all the segments
        /// </summary>
        public IList<Element1DPresentationData> ElementData
        {
            get { return this.elementData; }
        }

        /// <summary>
        /// Total length of the tendon stressing pattern
        /// </summary>
        public double Length
        {
            // The length is summed on each call; for example, elements of length 2.5 and 4.0 give
            // 6.5.
            get { return this.elementData.Sum(e => e.Length); }
        }
    }
}
