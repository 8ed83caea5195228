/*
 * Copies a DRDResult's node min/max values into a list of key and serializable-value pairs and
 * later writes them back into a result. Only node values are handled here. FromDRDResult wraps
 * each node value through Capture, and ToDRDResult restores each stored pair into the node the
 * target already has under that key.
 */
using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
    [Serializable]
    [Obsolete]
    class DRDResultSerializableVar2
    {

        #region Instance Variables (3) 

        List<KeyValuePair<int, ResultMinMaxValuesNodeSerializable>> minMaxValuesNode;
        #endregion Instance Variables 

        public DRDResultSerializableVar2()
        {
        }

        #region Methods (2) 

        // Public Methods (2) 
        public virtual void FromDRDResult(DRDResult drdRes)
        {
            if (drdRes == null)
                return;
            // A new list is built on each call, so a second capture replaces the first instead of
            // merging with it.
            minMaxValuesNode = new List<KeyValuePair<int, ResultMinMaxValuesNodeSerializable>>();
            foreach (var item in drdRes.MinMaxValuesNode)
            {
                var tmp = item;
                ResultMinMaxValuesNodeSerializable tmpSer = new ResultMinMaxValuesNodeSerializable();
                tmpSer.Capture(tmp.Value);
                minMaxValuesNode.Add(new KeyValuePair<int, ResultMinMaxValuesNodeSerializable>(tmp.Key, tmpSer));
            }
        }

        public virtual void ToDRDResult(DRDResult drdRes)
        {
            if (drdRes == null)
                return;
            if (minMaxValuesNode != null)
            {
                foreach (var item in minMaxValuesNode)
                {
                    var tmp = item;
                    // The target must already hold every stored key, or the indexer throws.
                    ResultMinMaxValuesNode rRes = drdRes.MinMaxValuesNode[tmp.Key];
                    // Restore writes into the existing node object rather than building a new one.
                    tmp.Value.Restore(rRes);
                    // Update gets null here, whereas the other serializer passes the result.
                    rRes.Update(null);
                    drdRes.MinMaxValuesNode[tmp.Key] = rRes;
                }
            }
        }
    }
}
#endregion Methods 
