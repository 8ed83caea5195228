/*
 * Sums result values from solver deformation records for the 2D finite elements of one model item
 * into dictionaries of LocationBucket. The instance method reads primary or secondary records and,
 * for each element, groups them according to the Results2DLocation read from settings: per node,
 * per node per element, per center or per member. Each new bucket is sized as InstanceHolder031 of
 * the solver files times a value count, and its Divisor counts how many records were added into
 * it. The static CollectResults does only the center-style grouping from primary records with a
 * fixed count of eight values, then calls Average on every bucket in the dictionary, including any
 * that were already there before the call.
 */
namespace Singletons {
    internal partial class K2ResultsReader : GALVENO.Results.IGeneralResultsReader, System.IDisposable {
        /// <summary>
        /// Sums only and never averages: keyed results go into nodeBuckets, while the
        /// NodesPerElement case goes into keyedBuckets. The caller decides when the sums are
        /// complete, so several calls may add into the same dictionaries.
        /// </summary>
        private void CollectElementResults(CI.DataModel.IModelItem modelItem, System.Collections.Generic.IDictionary<int, K2ResultsReader.LocationBucket> nodeBuckets, System.Collections.Generic.IDictionary<K2ResultsReader.LocationBucket.BucketKey, K2ResultsReader.LocationBucket> keyedBuckets, AnalysisModel.IAnalysisModel analysisModel, bool usePrimaryRecords) {
            // Taken once per call, so every bucket created below for this item has the same
            // length.
            int valueCount = GetValueCount();
            // When InstanceHolder1273 gives false for the model's InstanceHolder1423 result and
            // this item's identity, the method returns before either dictionary is touched.
            if (!InstanceHolder1273.Invoke(InstanceHolder1423.Invoke(analysisModel), ItemIdentity.Invoke(modelItem))) {
                return;
            }
            System.Collections.Generic.IList<AnalysisModel.IFemElement2D> elements = InstanceHolder030.Invoke(InstanceHolder1423.Invoke(analysisModel), ItemIdentity.Invoke(modelItem));
            // elements is passed by ref, so WrenHolder may replace the list that InstanceHolder030
            // returned before it is enumerated.
            WrenHolder.Invoke(InstanceHolder1423.Invoke(analysisModel), ItemIdentity.Invoke(modelItem), ref elements);
            System.Collections.Generic.IEnumerator<AnalysisModel.IFemElement2D> enumerator = InstanceHolder091.Invoke(elements);
            AnalysisModel.IFemElement2D element;
            System.Collections.Generic.IList<GALVENO.Results.SolverK2Files.DeformationRecord> records;
            GALVENO.Results.Results2DLocation location;
            int nodeIndex;
            // Declared outside the loop and passed by ref to InstanceHolder1082, so it keeps the
            // last bucket found or built until the next lookup overwrites it.
            K2ResultsReader.LocationBucket nodeBucket = default(K2ResultsReader.LocationBucket);
            int count;
            int recordIndex;
            K2ResultsReader.LocationBucket.BucketKey key;
            K2ResultsReader.LocationBucket elementBucket;
            int centerIndex;
            K2ResultsReader.LocationBucket centerBucket = default(K2ResultsReader.LocationBucket);
            int memberIndex;
            K2ResultsReader.LocationBucket memberBucket = default(K2ResultsReader.LocationBucket);
            // The finally block runs InstanceHolder068 on the enumerator even when a record lookup
            // or a bucket call throws partway through the elements.
            try {
                while (EnumeratorAdvancer.Invoke(enumerator)) {
                    element = InstanceHolder136.Invoke(enumerator);
                    records = null;
                    // The flag picks one record set per element and both sets go through the same
                    // grouping below.
                    if (usePrimaryRecords) {
                        records = solverFiles.GetPrimaryRecords(element);
                    } else {
                        records = solverFiles.GetSecondaryRecords(element);
                    }
                    // The location is read again for each element, and each element's records are
                    // grouped only the way that location names.
                    location = InstanceHolder1092.Invoke(SettingsHolder.Invoke(JadeHolder.Get(this)));
                    switch (location) {
                    // Walks node positions 0 up to InstanceHolder0072 of the element and takes the
                    // record at each position, keying by InstanceHolder0342 of that record. Unlike
                    // the Centers and Members cases, records is not checked for null here.
                    case GALVENO.Results.Results2DLocation.Nodes:
                        nodeIndex = 0;
                        while (nodeIndex < InstanceHolder0072.Invoke(element)) {
                            // On a hit the bucket's Divisor goes up by one, the record's values
                            // are added, and the bucket is stored again under the same key, so two
                            // elements sharing a node key end with Divisor 2.
                            if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, nodeIndex)), ref nodeBucket)) {
                                nodeBucket.Divisor++;
                                nodeBucket.Add(InstanceHolder134.Invoke(records, nodeIndex).Values);
                                InstanceHolder26.Invoke(nodeBuckets, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, nodeIndex)), nodeBucket);
                            } else {
                                // First record for this key: the bucket starts with Divisor 1 and
                                // its Node indices are set to the key and 0 before the first
                                // values are added.
                                nodeBucket = new K2ResultsReader.LocationBucket(InstanceHolder031.Invoke(solverFiles) * valueCount);
                                nodeBucket.Divisor = 1;
                                FirstIndexSetter.Invoke(nodeBucket.Node, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, nodeIndex)));
                                SecondIndexSetter.Invoke(nodeBucket.Node, 0);
                                nodeBucket.Divisor = 1;
                                nodeBucket.Add(InstanceHolder134.Invoke(records, nodeIndex).Values);
                                BucketAdder.Invoke(nodeBuckets, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, nodeIndex)), nodeBucket);
                            }
                            nodeIndex++;
                        }
                        break;
                    // Every record gets its own fresh bucket with Divisor 1, indexed by both
                    // InstanceHolder0342 and InstanceHolder066, so nothing is summed across
                    // records in this case.
                    case GALVENO.Results.Results2DLocation.NodesPerElement:
                        recordIndex = 0;
                        while (recordIndex < RecordCounter.Invoke(records)) {
                            // The key is a newly constructed BucketKey with no fields set from the
                            // record.
                            key = new K2ResultsReader.LocationBucket.BucketKey();
                            elementBucket = new K2ResultsReader.LocationBucket(InstanceHolder031.Invoke(solverFiles) * valueCount);
                            elementBucket.Divisor = 1;
                            FirstIndexSetter.Invoke(elementBucket.Node, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, recordIndex)));
                            SecondIndexSetter.Invoke(elementBucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, recordIndex)));
                            elementBucket.Divisor = 1;
                            elementBucket.Add(InstanceHolder134.Invoke(records, recordIndex).Values);
                            // The bucket goes into keyedBuckets, not nodeBuckets.
                            LichenHolder.Invoke(keyedBuckets, key, elementBucket);
                            recordIndex++;
                        }
                        break;
                    // Keyed by InstanceHolder066 of each record, with the first Node index fixed
                    // at 0, so records from different elements that share that value are summed
                    // into one bucket.
                    case GALVENO.Results.Results2DLocation.Centers:
                        if (records != null) {
                            for (centerIndex = 0; centerIndex < RecordCounter.Invoke(records); centerIndex++) {
                                if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, centerIndex)), ref centerBucket)) {
                                    // Divisor is raised by one for each matching record. For
                                    // example, three records sharing a key leave Divisor at 3.
                                    count = centerBucket.Divisor;
                                    centerBucket.Divisor = count + 1;
                                    centerBucket.Add(InstanceHolder134.Invoke(records, centerIndex).Values);
                                    // Node indices are written again on every hit. The values stay
                                    // the same for a given key because both come from the same
                                    // record field.
                                    FirstIndexSetter.Invoke(centerBucket.Node, 0);
                                    SecondIndexSetter.Invoke(centerBucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, centerIndex)));
                                    InstanceHolder26.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, centerIndex)), centerBucket);
                                } else {
                                    centerBucket = new K2ResultsReader.LocationBucket(InstanceHolder031.Invoke(solverFiles) * valueCount);
                                    centerBucket.Divisor = 1;
                                    FirstIndexSetter.Invoke(centerBucket.Node, 0);
                                    SecondIndexSetter.Invoke(centerBucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, centerIndex)));
                                    centerBucket.Divisor = 1;
                                    centerBucket.Add(InstanceHolder134.Invoke(records, centerIndex).Values);
                                    BucketAdder.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, centerIndex)), centerBucket);
                                }
                            }
                        }
                        break;
                    // Uses the same InstanceHolder066 key as Centers, but the first Node index is
                    // the element's Element1DIdResolver result, so on a hit it ends up holding the
                    // id of the last element that added into the bucket.
                    case GALVENO.Results.Results2DLocation.Members:
                        if (records != null) {
                            memberIndex = 0;
                            while (memberIndex < RecordCounter.Invoke(records)) {
                                if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, memberIndex)), ref memberBucket)) {
                                    count = memberBucket.Divisor;
                                    memberBucket.Divisor = count + 1;
                                    memberBucket.Add(InstanceHolder134.Invoke(records, memberIndex).Values);
                                    FirstIndexSetter.Invoke(memberBucket.Node, Element1DIdResolver.Invoke(element));
                                    SecondIndexSetter.Invoke(memberBucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, memberIndex)));
                                    InstanceHolder26.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, memberIndex)), memberBucket);
                                } else {
                                    memberBucket = new K2ResultsReader.LocationBucket(InstanceHolder031.Invoke(solverFiles) * valueCount);
                                    memberBucket.Divisor = 1;
                                    FirstIndexSetter.Invoke(memberBucket.Node, Element1DIdResolver.Invoke(element));
                                    SecondIndexSetter.Invoke(memberBucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, memberIndex)));
                                    memberBucket.Divisor = 1;
                                    memberBucket.Add(InstanceHolder134.Invoke(records, memberIndex).Values);
                                    BucketAdder.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, memberIndex)), memberBucket);
                                }
                                memberIndex++;
                            }
                        }
                        break;
                    }
                }
            } finally {
                // The check for null covers the case where InstanceHolder091 returns no
                // enumerator, in which case there is nothing for InstanceHolder068 to act on.
                if (enumerator != null) {
                    InstanceHolder068.Invoke(enumerator);
                }
            }
        }
        /// <summary>
        /// Static version of the Centers grouping that reads only primary records from the given
        /// files and averages when it is done. The dictionary is filled in place and also holds the
        /// results.
        /// </summary>
        public static void CollectResults(GALVENO.Results.SolverK2Files files, int itemId, System.Collections.Generic.IDictionary<int, K2ResultsReader.LocationBucket> nodeBuckets, AnalysisModel.IAnalysisModel analysisModel) {
            // Fixed here instead of taken from GetValueCount, so each new bucket has
            // InstanceHolder031 of files times 8 slots. For example, a result of 3 gives 24 slots.
            int valueCount = 8;
            // Same early exit as the instance method: when the check fails, nodeBuckets is left
            // unchanged and is not averaged.
            if (!InstanceHolder1273.Invoke(InstanceHolder1423.Invoke(analysisModel), itemId)) {
                return;
            }
            System.Collections.Generic.IList<AnalysisModel.IFemElement2D> elements = InstanceHolder030.Invoke(InstanceHolder1423.Invoke(analysisModel), itemId);
            WrenHolder.Invoke(InstanceHolder1423.Invoke(analysisModel), itemId, ref elements);
            System.Collections.Generic.IEnumerator<AnalysisModel.IFemElement2D> enumerator = InstanceHolder091.Invoke(elements);
            AnalysisModel.IFemElement2D element;
            System.Collections.Generic.IList<GALVENO.Results.SolverK2Files.DeformationRecord> records;
            int recordIndex;
            K2ResultsReader.LocationBucket bucket = default(K2ResultsReader.LocationBucket);
            int count;
            try {
                while (EnumeratorAdvancer.Invoke(enumerator)) {
                    element = InstanceHolder136.Invoke(enumerator);
                    records = null;
                    records = files.GetPrimaryRecords(element);
                    // Elements with no primary records are skipped, and their missing contribution
                    // does not change any Divisor.
                    if (records != null) {
                        recordIndex = 0;
                        while (recordIndex < RecordCounter.Invoke(records)) {
                            // Lookup by InstanceHolder066 of the record. On a hit the Divisor is
                            // incremented, the values are added, and the bucket is written back.
                            // On a miss a new bucket starting at Divisor 1 is added.
                            if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, recordIndex)), ref bucket)) {
                                count = bucket.Divisor;
                                bucket.Divisor = count + 1;
                                bucket.Add(InstanceHolder134.Invoke(records, recordIndex).Values);
                                // The first Node index is always 0 in this grouping, and only the
                                // second index carries the key.
                                FirstIndexSetter.Invoke(bucket.Node, 0);
                                SecondIndexSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, recordIndex)));
                                InstanceHolder26.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, recordIndex)), bucket);
                            } else {
                                bucket = new K2ResultsReader.LocationBucket(InstanceHolder031.Invoke(files) * valueCount);
                                bucket.Divisor = 1;
                                FirstIndexSetter.Invoke(bucket.Node, 0);
                                SecondIndexSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, recordIndex)));
                                bucket.Divisor = 1;
                                bucket.Add(InstanceHolder134.Invoke(records, recordIndex).Values);
                                BucketAdder.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, recordIndex)), bucket);
                            }
                            recordIndex++;
                        }
                    }
                }
            } finally {
                if (enumerator != null) {
                    InstanceHolder068.Invoke(enumerator);
                }
            }
            // This loop starts only after every element has been summed, so each bucket's Divisor
            // is final before Average is called.
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, K2ResultsReader.LocationBucket>> pairs = InstanceHolder009.Invoke(nodeBuckets);
            try {
                while (EnumeratorAdvancer.Invoke(pairs)) {
                    System.Collections.Generic.KeyValuePair<int, K2ResultsReader.LocationBucket> pair = PairEnumeratorCurrent.Invoke(pairs);
                    // Called once for each entry in the dictionary, through the bucket that
                    // MossHolder.Get reaches from the pair passed by ref.
                    MossHolder.Get(ref pair).Average();
                }
            } finally {
                if (pairs != null) {
                    InstanceHolder068.Invoke(pairs);
                }
            }
        }
    }
}
