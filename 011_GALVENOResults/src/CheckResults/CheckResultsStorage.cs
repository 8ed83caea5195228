/*
 * Stores check results in two levels: a map from load case id and type to a substorage, which maps
 * member id and type to a result. The whole graph is marked serializable so StorageSerializer can
 * write and read it as one object. MemberIdHashKey gives value equality, so keys read back from a
 * file still match keys built for new lookups.
 */
using System;
using System.Collections.Generic;

namespace GALVENO.Results.CheckResults
{
    [Serializable]
    public class CheckResultsStorage
    {
        Dictionary<GALVENO.Results.LCIdHashKey, CheckResultsLCIdSubstorage> resultsMap = new Dictionary < LCIdHashKey, CheckResultsLCIdSubstorage>();

        public void AddResult(ICheckResultsItem obj, int LCId, int LCType, int memberId, int memberType)
        {
            // The substorage for a load case is created on first use; later adds reuse it.
            LCIdHashKey key_1 = new LCIdHashKey(LCId, LCType);
            CheckResultsLCIdSubstorage psubstorage = null;
            if (resultsMap.TryGetValue(key_1, out psubstorage))
            {
                psubstorage.AddResultNoDuplicity(obj, memberId, memberType);
            }
            else
            {
                psubstorage = new CheckResultsLCIdSubstorage();
                psubstorage.AddResultNoDuplicity(obj, memberId, memberType);
                resultsMap.Add(key_1, psubstorage);
            }
        }

        public bool GetResult(out ICheckResultsItem outVal, int LCId, int LCType, int memberId, int memberType)
        {
            CheckResultsLCIdSubstorage psubstorage = null;
            // This is set before the lookup because the && stops early when the load case is
            // missing, and outVal must still be assigned.
            outVal = null;
            return (resultsMap.TryGetValue(new LCIdHashKey(LCId, LCType), out psubstorage) && psubstorage.GetResult(out outVal, memberId, memberType));
        }
    }

    [Serializable]
    internal class MemberIdHashKey
    {
        int m_MemberId;
        int m_MemberType;

        public MemberIdHashKey(int MemberId, int MemberType)
        {
            m_MemberId = MemberId;
            m_MemberType = MemberType;
        }

        public override int GetHashCode()
        {
            // Example: member 5 with type 2 gives 5002.
            return m_MemberId * 1000 + m_MemberType;
        }

        /// <summary>
        /// Equality is defined as equal member Id and type, so colliding hash codes still
        /// distinguish members. A non-key argument throws on the cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            MemberIdHashKey otherMemberHashKey = (MemberIdHashKey)obj;
            if (m_MemberId == otherMemberHashKey.m_MemberId && m_MemberType == otherMemberHashKey.m_MemberType)
                return true;
            return false;
        }
    }
}
