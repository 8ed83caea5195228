/*
 * Collects object diffs for one action, keeping only results that actually contain differences.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using PrideZa.Tools;

namespace PrideZa.Store.States
{
    public class ChangeLogger : List<ObjectDiff>
    {
        public void EvaluateChange(Func<ObjectDiff> eval)
        {
            var result = eval();
            if (result.Differencies.Any())
                Add(result);
        }
    }

}
