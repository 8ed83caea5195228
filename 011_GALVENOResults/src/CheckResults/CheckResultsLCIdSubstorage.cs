/*
 * Holds the results of one load case keyed by member id and member type; a later result for the
 * same member replaces the earlier one.
 */
using System;
using System.Collections.Generic;

namespace GALVENO.Results.CheckResults
{
    [Serializable]
    public class CheckResultsLCIdSubstorage
    {
        Dictionary<MemberIdHashKey, ICheckResultsItem> resultsMap = new Dictionary<MemberIdHashKey, ICheckResultsItem>();

        public void AddResultNoDuplicity(ICheckResultsItem obj, int memberId, int memberType)
        {
            MemberIdHashKey key = new MemberIdHashKey(memberId, memberType);
            if (resultsMap.ContainsKey(key))
            {
                resultsMap.Remove(key);
            }
            resultsMap.Add(key, obj);
        }

        public bool GetResult(out ICheckResultsItem outVal, int memberId, int memberType)
        {
            return resultsMap.TryGetValue(new MemberIdHashKey(memberId, memberType), out outVal);
        }

    }

}
