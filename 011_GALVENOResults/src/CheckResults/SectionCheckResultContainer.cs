/*
 * Collects one member's check results per section index and, as an ICheckResultsItem, can be kept
 * in CheckResultsStorage. Adding a result for an index that already exists replaces the old one.
 */
using System;
using System.Collections.Generic;
using GALVENO.Results.Checks;

namespace GALVENO.Results.CheckResults
{
    [Serializable]
    public class SectionCheckResultContainer : ICheckResultsItem
    {
        Dictionary<int , IResultCheckBase> resultmap = new Dictionary<int, IResultCheckBase>();
       
        
        public void AddResult(int sectionInx, IResultCheckBase result)
        {
            if (resultmap.ContainsKey(sectionInx)) {
                resultmap.Remove(sectionInx);
            }
            resultmap.Add(sectionInx, result);
        }

        public bool ContainResult(int sectionInx)
        {
            return resultmap.ContainsKey(sectionInx);
        }

        public bool GetResult(int sectionInx, out IResultCheckBase result)
        {
           return resultmap.TryGetValue(sectionInx, out result);
        }

        /// <summary>
        /// Counts distinct indices, not the highest index plus one: sections 0 and 5 give 2.
        /// </summary>
        public int GetSectionsCount()
        {
            return resultmap.Count;
        }
    }
}
