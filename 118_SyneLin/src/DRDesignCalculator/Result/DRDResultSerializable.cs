/*
 * Stores the three int-keyed min/max result dictionaries of a DRDResult (2D elements, 1D elements
 * and nodes) in a serializable object and puts them back into a result later. CaptureFromResult
 * copies the three dictionary references from a result. ApplyToResult walks each stored dictionary
 * in that same order, calls Update on each value with the target result, then adds the entry to
 * the target's matching dictionary.
 */
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
    [System.Serializable]
    class DRDResultSerializable
    {
        #region Instance Variables (3) 
                     
        //Dictionary
        IDictionary<int, ResultMinMaxValuesElement2D> minMaxValuesElement2D;
        //Dictionary
        IDictionary<int, ResultMinMaxValuesElement1D> minMaxValuesElement1D;
        //Dictionary
        IDictionary<int, ResultMinMaxValuesNode> minMaxValuesNode;
        #endregion Instance Variables 

        public DRDResultSerializable()
        {
        }

        #region Methods (2) 

        // Public Methods (2) 
        public virtual void CaptureFromResult(DRDResult drdRes)
        {
            // A null result leaves any earlier capture in place.
            if (drdRes == null)
                return;
            // Only the references are stored, so the fields share the result's own dictionaries
            // and see any later changes made to them.
            minMaxValuesElement2D = drdRes.MinMaxValuesElement2D;
            minMaxValuesElement1D = drdRes.MinMaxValuesElement1D;
            minMaxValuesNode = drdRes.MinMaxValuesNode;
        }

        public virtual void ApplyToResult(DRDResult drdRes)
        {
            if (drdRes == null)
                return;
            // A field stays null if CaptureFromResult was never called or got null, and its group
            // is then skipped.
            if (minMaxValuesElement2D != null)
            {
                foreach (var item in minMaxValuesElement2D)
                {
                    var tmp = item;
                    // Update runs before Add, so each value is given the target result before it
                    // is inserted.
                    tmp.Value.Update(drdRes);
                    // Add throws if the target already holds the key, which leaves the result
                    // partly filled.
                    drdRes.MinMaxValuesElement2D.Add(tmp.Key, tmp.Value);
                }
            }
            if (minMaxValuesElement1D != null)
            {
                foreach (var item in minMaxValuesElement1D)
                {
                    var tmp = item;
                    tmp.Value.Update(drdRes);
                    drdRes.MinMaxValuesElement1D.Add(tmp.Key, tmp.Value);
                }
            }
            if (minMaxValuesNode != null)
            {
                foreach (var item in minMaxValuesNode)
                {
                    var tmp = item;
                    tmp.Value.Update(drdRes);
                    drdRes.MinMaxValuesNode.Add(tmp.Key, tmp.Value);
                }
            }
        }
    }

    #endregion Methods 
}
