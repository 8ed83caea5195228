/*
 * Base for concrete result tables whose rows are ResultTableData. It holds the member store and
 * helpers that turn relative positions along a member into lengths.
 */
using GALVENO;using CI.Common.CheckMember;using GALVENO.StructModel.Structure;using PrideZa.SMemberStore.States;using Redux;using System;

namespace PrideZa.SMember.ViewModels.Results.Concrete
{
    abstract class ConcreteResultViewModelBase : ResultItemsViewModel<ResultTableData>
    {
        protected readonly IStore<SMemberState> store;

        public ConcreteResultViewModelBase(IStore<SMemberState> memberStore)
            : base()
        {
            this.store = memberStore;
        }

        #region Common Methods for call

        /// <summary>
        /// Looks up the design member by id in the project's member dictionary and returns its
        /// axial length; a missing id or null entry returns NaN.
        /// </summary>
        protected double GetMemberLength(int designMemberId)
        {
            IDesignMember memberDesignMember = default;

            var memberDesign = store.GetState().GetProject().GetMembersDictionary();
            if (memberDesign.TryGetValue(designMemberId, out memberDesignMember))
            {
                if(memberDesignMember != null)
                    return memberDesignMember.GetAxialLength();
            }
            

            return double.NaN;
        }



        /// <summary>
        /// Multiplies both relative positions by the member length: positions 0.25 and 0.75 on a
        /// length of 4 give (1, 3). A NaN length from GetMemberLength gives NaN in both results,
        /// whichever branch runs.
        /// </summary>
        protected Tuple<double, double> GetAbsoluteValues(double startPosition, double endPosition, double memberLength)
        {
            if(memberLength.IsZero(1e-9))
            {
                // don't care about relative positions -> ignore it
                startPosition = 0.0;
                endPosition = 0.0;
                return Tuple.Create(startPosition * memberLength, endPosition *
                    memberLength);
            }
            return Tuple.Create(startPosition * memberLength, endPosition *
                    memberLength);
        }

        #endregion
    }
}
