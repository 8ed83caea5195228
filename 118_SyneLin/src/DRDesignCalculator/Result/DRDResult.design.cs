/*
 * Collects pairs of 1D analysis results at the two ends of a reinforcement or a tendon. Each
 * CollectEndPairs overload looks up the design object's analysis elements and treats the first one
 * as the start and the last one as the end. For each end it reads results from a matching bush
 * element or, if no bush element matches, from a matching 1D element in a filtered model list. A
 * per-call pair builder carries the selected index and its lazily created result predicates, and a
 * fresh end context per end carries the key that the element predicates compare with. The start
 * and end result lists are then combined by position into tuples.
 */
#pragma warning disable 1591

using System.Linq;

namespace SyneLin.DRDesignCalculator.Result {
    
    
    public abstract partial class DRDResult : System.IDisposable {
        
        /// <summary>
        /// Reinforcement overload. The tendon overload below differs only in its input type and in
        /// the cached filter used for the candidate 1D elements. It returns null when the model,
        /// the reader or the element lookup is missing, and otherwise a list that may be empty.
        /// </summary>
        private System.Collections.Generic.IList<System.Tuple<ResultElement1DBase, ResultElement1DBase>> CollectEndPairs(SyneLin.DRDesign.IReinforcement2D reinforcement, ResultElement1DReader reader, ResultElement1DReader.ResultType resultType, System.Collections.Generic.IList<System.Tuple<int, int>> indexPairs, int index) {
            // A new builder is created on each call and holds the selected index together with its
            // lazily created predicates, so cached predicates never carry over from one call to
            // the next.
            global::SyneLin.DRDesignCalculator.Result.DRDResult.ReinforcementPairBuilder pairBuilder = new global::SyneLin.DRDesignCalculator.Result.DRDResult.ReinforcementPairBuilder();
            // This is stored before the null checks. A value of -1 keeps every result; any other
            // value makes the loop keep only the entry picked by the builder's predicates.
            pairBuilder.selectedIndex = index;
            // Both the model and the reader are required. Without them null is returned, which
            // differs from the empty list returned when neither end has results.
            if ((((object)(this.AnalysisModel)) == null) 
                        || ((object)(reader) == null))
            {
                return null;
            }
            System.Collections.Generic.IList<AnalysisModel.IFemElement1D> femElements = null;
            // The lookup reports success through its return value and fills femElements through
            // the ref argument. On failure the method returns null before any result is read.
            if (!Singletons.ElmKeeper.Invoke(Singletons.SingletonHolder1403.Invoke(this.analysisModel), Singletons.InstanceHolder1112.Invoke(reinforcement), ref femElements))
            {
                return null;
            }
            // Results read at the first element go to the start list, and those read at the last
            // element go to the end list.
            System.Collections.Generic.IList<ResultElement1DBase> resultElementsStart = new System.Collections.Generic.List<ResultElement1DBase>();
            System.Collections.Generic.IList<ResultElement1DBase> resultElementsEnd = new System.Collections.Generic.List<ResultElement1DBase>();
            // Candidate 1D elements are filtered once per call. The filter delegate is created on
            // first use and stored in a static cache field, so later calls reuse the same
            // instance.
            System.Collections.Generic.List<AnalysisModel.IFemElement1D> cbElements = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Singletons.SingletonHolder1034.Invoke(this.analysisModel), global::SyneLin.DRDesignCalculator.Result.DRDResult.EndPredicateCache.cachedReinforcementElementFilter ?? (global::SyneLin.DRDesignCalculator.Result.DRDResult.EndPredicateCache.cachedReinforcementElementFilter = new System.Func<AnalysisModel.IFemElement1D, bool>(global::SyneLin.DRDesignCalculator.Result.DRDResult.EndPredicateCache.EndPredicates.IsReinforcementElement))));
            // With a single element, the start and the end are the same element, so both lists are
            // filled from it. With no elements, both are null and the method returns an empty
            // list.
            AnalysisModel.IFemElement1D firstElement = femElements.FirstOrDefault();
            AnalysisModel.IFemElement1D lastElement = femElements.LastOrDefault();

            // Pass 0 handles the start (first element) and pass 1 handles the end (last element).
            for (int i = 0; i < 2; i++)
            {
                // A fresh context on each pass holds the key that MatchesBushElement and
                // MatchesFemElement compare with, so the end pass never sees the start key.
                global::SyneLin.DRDesignCalculator.Result.DRDResult.ReinforcementEndContext endContext = new global::SyneLin.DRDesignCalculator.Result.DRDResult.ReinforcementEndContext();
                AnalysisModel.IFemElement1D fel = null;
                if (i == 0)
                {
                    fel = firstElement;
                }
                else
                {
                    fel = lastElement;
                }
            
                if (fel != null)
                {
                    // The key is taken from the element through a different accessor for each end.
                    endContext.endKey = i == 0 ? Singletons.ElementMaterialAccessor1D.Invoke(fel) : Singletons.InstanceHolder0264.Invoke(fel);

                    System.Collections.Generic.IList<ResultElement1DBase> resultElements = new System.Collections.Generic.List<ResultElement1DBase>();
                    // A bush element matching the key takes priority. The filtered 1D element list
                    // is searched only when no bush element matches.
                    var reinfBushElement = System.Linq.Enumerable.FirstOrDefault(Singletons.SingletonHolder0195.Invoke(this.analysisModel), new System.Func<AnalysisModel.IConcreteReinforcementBushElement, bool>(endContext.MatchesBushElement));
                    if (reinfBushElement != null)
                    {
                        // Read crss which are located at given element.
                        var resultElement = reader.ReadBushElementResults(reinfBushElement).ToList();
                        // With -1, the whole list read from the reader becomes this end's results;
                        // otherwise only one entry is kept.
                        if (pairBuilder.selectedIndex == -1)
                        {
                            resultElements = resultElement;
                        }
                        else
                        {
                            // List.Find returns null when no entry matches, so a null can be added
                            // here and later appear inside a pair. The predicate is created once
                            // per call and shared by both passes.
                            resultElements.Add(resultElement.Find(pairBuilder.cachedBushMatch ?? (pairBuilder.cachedBushMatch = new System.Predicate<ResultElement1DBase>(pairBuilder.MatchesBushResult)))); // only specific index in DRD
                        }

                        // Each kept result is routed by the pass index, so the order of results
                        // within an end matches the reader's order.
                        foreach (var re in resultElements)
                        {
                            if (i == 0)
                            {
                                resultElementsStart.Add(re);
                            }
                            else
                            {
                                resultElementsEnd.Add(re);
                            }
                        }
                    }
                    else
                    {
                        // Find returns the first element that matches the end key, or null, in
                        // which case this end contributes no results.
                        var cbElement = cbElements.Find(new System.Predicate<AnalysisModel.IFemElement1D>(endContext.MatchesFemElement));
                        if (cbElement != null)
                        {
                            var resultElement = reader.ReadFemElementResults(cbElement).ToList();
                            if (pairBuilder.selectedIndex == -1)
                            {
                                resultElements = resultElement;
                            }
                            else
                            {
                                // This uses the same selection as for bush results, but with the
                                // builder's separate predicate for element results. A null can
                                // likewise be added when nothing matches.
                                resultElements.Add(resultElement.Find(pairBuilder.cachedElementMatch ?? (pairBuilder.cachedElementMatch = new System.Predicate<ResultElement1DBase>(pairBuilder.MatchesElementResult)))); // only specific index in DRD
                            }

                            foreach (var re in resultElements)
                            {
                                if (i == 0)
                                {
                                    resultElementsStart.Add(re);
                                }
                                else
                                {
                                    resultElementsEnd.Add(re);
                                }
                            }
                        }
                    }
                }
            }
        
            // Prepare result element pairs from start and end element.
            var resultElementPairs = new System.Collections.Generic.List<System.Tuple<ResultElement1DBase, ResultElement1DBase>>();
            var cStart = resultElementsStart.Count;
            var cEnd = resultElementsEnd.Count;
            // Pairing rule, for example: counts 3 and 3 give (s0,e0),(s1,e1),(s2,e2). Counts 2 and
            // 0 give (s0,null),(s1,null). Counts 2 and 3 fail this test and leave the list empty.
            if (cStart == cEnd || cStart == 0 || cEnd == 0)
            {
                // Looping to the larger count with index guards fills the missing side with null
                // when one of the lists is empty.
                for (int i = 0; i < System.Math.Max(cStart, cEnd); i++)
                {
                    resultElementPairs.Add(System.Tuple.Create<ResultElement1DBase, ResultElement1DBase>(i < cStart ? resultElementsStart[i] : null, i < cEnd ? resultElementsEnd[i] : null));
                }
            }

            // At this point the list is never null; it is empty when neither end produced results
            // or when the two non-zero counts differ.
            return resultElementPairs;
        }
        
        /// <summary>
        /// Returns list of result element pairs for the first and the last analysis element of given tendon.
        /// The results read at the start element are paired by position with the results read at the end element.
        /// If both ends have results and their counts differ, the returned list is empty.
        /// </summary>
        /// <param name="tendon">Tendon2D to be read</param>
        /// <param name="reader">Reader of the results of 1D elements</param>
        /// <param name="resultType">Type of the results</param>
        /// <param name="indexPairs">Pairs of indexes</param>
        /// <param name="index">Index of the result to keep, -1 keeps all results</param>
        /// <returns>List of pairs of start and end result elements, or null if the model, the reader or the tendon's elements are missing</returns>
        private System.Collections.Generic.IList<System.Tuple<ResultElement1DBase, ResultElement1DBase>> CollectEndPairs(SyneLin.DRDesign.ITendon2D tendon, ResultElement1DReader reader, ResultElement1DReader.ResultType resultType, System.Collections.Generic.IList<System.Tuple<int, int>> indexPairs, int index) {
            // As in the reinforcement overload, a per-call builder holds the index and its cached
            // result predicates, so nothing is shared between calls.
            global::SyneLin.DRDesignCalculator.Result.DRDResult.TendonPairBuilder pairBuilder = new global::SyneLin.DRDesignCalculator.Result.DRDResult.TendonPairBuilder();
            pairBuilder.selectedIndex = index;
            if ((((object)(this.AnalysisModel)) == null) 
                        || ((object)(reader) == null))
            {
                return null;
            }
            System.Collections.Generic.IList<AnalysisModel.IFemElement1D> femElements = null;
            // A failed lookup for the tendon returns null before any candidate element is filtered
            // or any result is read.
            if (!Singletons.ElmKeeper.Invoke(Singletons.SingletonHolder1403.Invoke(this.analysisModel), Singletons.InstanceHolder1112.Invoke(tendon), ref femElements))
            {
                return null;
            }
            System.Collections.Generic.IList<ResultElement1DBase> resultElementsStart = new System.Collections.Generic.List<ResultElement1DBase>();
            System.Collections.Generic.IList<ResultElement1DBase> resultElementsEnd = new System.Collections.Generic.List<ResultElement1DBase>();
            // This uses the separate static tendon filter cache, so the reinforcement filter and
            // the tendon filter are cached independently of each other.
            System.Collections.Generic.List<AnalysisModel.IFemElement1D> cbElements = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Singletons.SingletonHolder1034.Invoke(this.analysisModel), global::SyneLin.DRDesignCalculator.Result.DRDResult.EndPredicateCache.cachedTendonElementFilter ?? (global::SyneLin.DRDesignCalculator.Result.DRDResult.EndPredicateCache.cachedTendonElementFilter = new System.Func<AnalysisModel.IFemElement1D, bool>(global::SyneLin.DRDesignCalculator.Result.DRDResult.EndPredicateCache.EndPredicates.IsTendonElement))));
            // If the tendon has one element, both ends read the same element; if it has none, both
            // passes skip and an empty list results.
            AnalysisModel.IFemElement1D firstElement = femElements.FirstOrDefault();
            AnalysisModel.IFemElement1D lastElement = femElements.LastOrDefault();

            for (int i = 0; i < 2; i++)
            {
                // A new context on each pass keeps the start key from leaking into the end pass's
                // matching.
                global::SyneLin.DRDesignCalculator.Result.DRDResult.TendonEndContext endContext = new global::SyneLin.DRDesignCalculator.Result.DRDResult.TendonEndContext();
                AnalysisModel.IFemElement1D fel = null;
                if (i == 0)
                {
                    fel = firstElement;
                }
                else
                {
                    fel = lastElement;
                }
            
                if (fel != null)
                {
                    endContext.endKey = i == 0 ? Singletons.ElementMaterialAccessor1D.Invoke(fel) : Singletons.InstanceHolder0264.Invoke(fel);

                    System.Collections.Generic.IList<ResultElement1DBase> resultElements = new System.Collections.Generic.List<ResultElement1DBase>();
                    // Bush elements are checked first. The filtered tendon-element list is
                    // searched only when no bush element matches the key.
                    var reinfBushElement = System.Linq.Enumerable.FirstOrDefault(Singletons.SingletonHolder0195.Invoke(this.analysisModel), new System.Func<AnalysisModel.IConcreteReinforcementBushElement, bool>(endContext.MatchesBushElement));
                    if (reinfBushElement != null)
                    {
                        // Read crss which are located at given element.
                        var resultElement = reader.ReadBushElementResults(reinfBushElement).ToList();
                        if (pairBuilder.selectedIndex == -1)
                        {
                            resultElements = resultElement;
                        }
                        else
                        {
                            // When selectedIndex is not -1, at most one entry is kept per end, and
                            // it is null if no result matches.
                            resultElements.Add(resultElement.Find(pairBuilder.cachedBushMatch ?? (pairBuilder.cachedBushMatch = new System.Predicate<ResultElement1DBase>(pairBuilder.MatchesBushResult)))); // only specific index in DRD
                        }

                        foreach (var re in resultElements)
                        {
                            if (i == 0)
                            {
                                resultElementsStart.Add(re);
                            }
                            else
                            {
                                resultElementsEnd.Add(re);
                            }
                        }
                    }
                    else
                    {
                        var cbElement = cbElements.Find(new System.Predicate<AnalysisModel.IFemElement1D>(endContext.MatchesFemElement));
                        if (cbElement != null)
                        {
                            // Results are copied into a list so that List.Find can be used for the
                            // index selection below.
                            var resultElement = reader.ReadFemElementResults(cbElement).ToList();
                            if (pairBuilder.selectedIndex == -1)
                            {
                                resultElements = resultElement;
                            }
                            else
                            {
                                resultElements.Add(resultElement.Find(pairBuilder.cachedElementMatch ?? (pairBuilder.cachedElementMatch = new System.Predicate<ResultElement1DBase>(pairBuilder.MatchesElementResult)))); // only specific index in DRD
                            }

                            foreach (var re in resultElements)
                            {
                                if (i == 0)
                                {
                                    resultElementsStart.Add(re);
                                }
                                else
                                {
                                    resultElementsEnd.Add(re);
                                }
                            }
                        }
                    }
                }
            }
        
            // Prepare result element pairs from start and end element.
            var resultElementPairs = new System.Collections.Generic.List<System.Tuple<ResultElement1DBase, ResultElement1DBase>>();
            var cStart = resultElementsStart.Count;
            var cEnd = resultElementsEnd.Count;
            // Unequal non-zero counts, for example 1 start result and 2 end results, produce an
            // empty list rather than a partial pairing.
            if (cStart == cEnd || cStart == 0 || cEnd == 0)
            {
                for (int i = 0; i < System.Math.Max(cStart, cEnd); i++)
                {
                    // Each tuple holds the start result first and the end result second; a side
                    // without results is null.
                    resultElementPairs.Add(System.Tuple.Create<ResultElement1DBase, ResultElement1DBase>(i < cStart ? resultElementsStart[i] : null, i < cEnd ? resultElementsEnd[i] : null));
                }
            }

            return resultElementPairs;
        }
    }
}
#pragma warning restore 1591
