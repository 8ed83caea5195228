/*
 * Gathers per-node or per-location values for a 2D result type and reads point reactions, node
 * displacements and base shear forces through the shared solverFiles object.
 * CollectSelectedResults reads one record list per element and merges the records into buckets
 * under the result location held by JadeHolder. The three public readers first run the same
 * existence check on a path built from the analysis model, then call ResultFileAppender before
 * reading. PointReactions and NodesDxyzConnection end with InstanceHolder139.Get(this) after their
 * read; GetBaseShearForces instead ends with InstanceHolder7 on solverFiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel;

namespace Singletons
{
    internal partial class K2ResultsReader : IGeneralResultsReader, IDisposable
    {
        /// <summary>
        /// Fills nodeBuckets, or keyBuckets for BottomCenter, with the records of each 2D element
        /// of item, and adds to buckets already in the dictionaries. Nothing is added when the
        /// check on item fails, or when the result type is not ShellStresses, MembraneStresses or
        /// PlateStrains.
        /// </summary>
        private void CollectSelectedResults(IModelItem item, IDictionary<int, LocationBucket> nodeBuckets, IDictionary<LocationBucket.BucketKey, LocationBucket> keyBuckets, IAnalysisModel analysisModel)
        {
            // Each new bucket's size is InstanceHolder031(solverFiles) times this count. With 4
            // and 6, for example, a bucket holds 24 values.
            int componentCount = GetComponentCount();
            if (InstanceHolder1273.Invoke(InstanceHolder1423.Invoke(analysisModel), ItemIdentity.Invoke(item)))
            {
                IList<IFemElement2D> elements = InstanceHolder030.Invoke(InstanceHolder1423.Invoke(analysisModel), ItemIdentity.Invoke(item));
                // The element list is passed by ref, so the call may replace the list that is
                // enumerated below.
                WrenHolder.Invoke(InstanceHolder1423.Invoke(analysisModel), ItemIdentity.Invoke(item), ref elements);
                IEnumerator<IFemElement2D> elementEnumerator = InstanceHolder091.Invoke(elements);
                // The finally block runs InstanceHolder068 on the enumerator even when reading or
                // bucketing throws partway through the elements.
                try
                {
                    while (EnumeratorAdvancer.Invoke(elementEnumerator))
                    {
                        IFemElement2D element = InstanceHolder136.Invoke(elementEnumerator);
                        // Stays null when the result type matches none of the three branches
                        // below, and the element is then skipped.
                        IList<SolverK2Files.DeformationRecord> records = null;
                        if (InstanceHolder0142.Invoke(JadeHolder.Get(this)) == TypeResults.ShellStresses)
                        {
                            records = solverFiles.ReadShellStresses(element);
                        }
                        else if (InstanceHolder0142.Invoke(JadeHolder.Get(this)) == TypeResults.MembraneStresses)
                        {
                            records = solverFiles.ReadMembraneStresses(element);
                        }

                        // This test is separate from the else-if chain above. Since the type has a
                        // single value, at most one of the three reads runs.
                        if (InstanceHolder0142.Invoke(JadeHolder.Get(this)) == TypeResults.PlateStrains)
                        {
                            records = solverFiles.ReadPlateStrains(element);
                        }

                        // An element with no records adds no buckets and adds nothing to any
                        // divisor.
                        if (records != null && System.Linq.Enumerable.Any<SolverK2Files.DeformationRecord>(records))
                        {
                            // Every case except ResultsPlate ends with continue, which moves on to
                            // the next element. Only ResultsPlate reaches the loop after the
                            // switch.
                            Results2DLocation location = InstanceHolder1092.Invoke(LocationSettingAccess.Invoke(JadeHolder.Get(this)));
                            switch (location)
                            {
                                case Results2DLocation.TopCenter:
                                    // The loop runs to a count taken from the element, not to the
                                    // record count. It expects at least that many records, one per
                                    // position, and uses each record's InstanceHolder0342 value as
                                    // the node key.
                                    for (int i = 0; i < InstanceHolder0072.Invoke(element); i++)
                                    {
                                        LocationBucket bucket;
                                        // For a key already present, Divisor counts one more
                                        // contribution, the values are added, and the bucket is
                                        // stored back under the same key. Three records for one
                                        // node leave Divisor at 3.
                                        if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, i)), out bucket))
                                        {
                                            int previous = bucket.Divisor;
                                            bucket.Divisor = previous + 1;
                                            bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                            InstanceHolder26.Invoke(nodeBuckets, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, i)), bucket);
                                            continue;
                                        }

                                        // A node seen for the first time gets a bucket with
                                        // Divisor 1, its first id set from the record and its
                                        // second id set to 0.
                                        bucket = new LocationBucket(InstanceHolder031.Invoke(solverFiles) * componentCount);
                                        bucket.Divisor = 1;
                                        NodeFirstIdSetter.Invoke(bucket.Node, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, i)));
                                        NodeSecondIdSetter.Invoke(bucket.Node, 0);
                                        bucket.Divisor = 1;
                                        bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                        BucketAdder.Invoke(nodeBuckets, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, i)), bucket);
                                    }

                                    continue;
                                case Results2DLocation.BottomCenter:
                                    // No merging happens here. Each record makes its own bucket,
                                    // with both node ids taken from the record, and that bucket
                                    // goes into keyBuckets instead of nodeBuckets.
                                    for (int i = 0; i < RecordCounter.Invoke(records); i++)
                                    {
                                        var key = new LocationBucket.BucketKey();
                                        var bucket = new LocationBucket(InstanceHolder031.Invoke(solverFiles) * componentCount);
                                        bucket.Divisor = 1;
                                        NodeFirstIdSetter.Invoke(bucket.Node, InstanceHolder0342.Invoke(InstanceHolder134.Invoke(records, i)));
                                        NodeSecondIdSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)));
                                        bucket.Divisor = 1;
                                        bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                        LichenHolder.Invoke(keyBuckets, key, bucket);
                                    }

                                    continue;
                                // Records are keyed by their InstanceHolder066 value, so records
                                // from different elements that share that value go into one
                                // bucket.
                                case Results2DLocation.Average:
                                    // records is already known to be non-null at this point, so
                                    // this branch never returns early.
                                    if (records == null)
                                    {
                                        continue;
                                    }

                                    for (int i = 0; i < RecordCounter.Invoke(records); i++)
                                    {
                                        if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)), out LocationBucket bucket))
                                        {
                                            int previous = bucket.Divisor;
                                            bucket.Divisor = previous + 1;
                                            bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                            // The first id is 0 for averaged buckets, and the
                                            // second id holds the key. The first id is reset on
                                            // every merge, as well as on creation.
                                            NodeFirstIdSetter.Invoke(bucket.Node, 0);
                                            NodeSecondIdSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)));
                                            InstanceHolder26.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)), bucket);
                                            continue;
                                        }

                                        // A first record for a key makes a bucket with Divisor 1
                                        // and the key as its second id.
                                        bucket = new LocationBucket(InstanceHolder031.Invoke(solverFiles) * componentCount);
                                        bucket.Divisor = 1;
                                        NodeFirstIdSetter.Invoke(bucket.Node, 0);
                                        NodeSecondIdSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)));
                                        bucket.Divisor = 1;
                                        bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                        BucketAdder.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)), bucket);
                                    }

                                    continue;
                                default:
                                    continue;
                                case Results2DLocation.ResultsPlate:
                                    break;
                            }

                            // ResultsPlate keys by the same record value as Average, but it sets
                            // the first id from the current element through Element1DIdResolver. A
                            // bucket shared by several elements keeps the id of the last element
                            // that added to it.
                            if (records != null)
                            {
                                for (int i = 0; i < RecordCounter.Invoke(records); i++)
                                {
                                    if (InstanceHolder1082.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)), out LocationBucket bucket))
                                    {
                                        int previous = bucket.Divisor;
                                        bucket.Divisor = previous + 1;
                                        bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                        NodeFirstIdSetter.Invoke(bucket.Node, Element1DIdResolver.Invoke(element));
                                        NodeSecondIdSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)));
                                        InstanceHolder26.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)), bucket);
                                        continue;
                                    }

                                    bucket = new LocationBucket(InstanceHolder031.Invoke(solverFiles) * componentCount);
                                    bucket.Divisor = 1;
                                    NodeFirstIdSetter.Invoke(bucket.Node, Element1DIdResolver.Invoke(element));
                                    NodeSecondIdSetter.Invoke(bucket.Node, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)));
                                    bucket.Divisor = 1;
                                    bucket.Add(InstanceHolder134.Invoke(records, i).Values);
                                    BucketAdder.Invoke(nodeBuckets, InstanceHolder066.Invoke(InstanceHolder134.Invoke(records, i)), bucket);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (elementEnumerator != null)
                    {
                        InstanceHolder068.Invoke(elementEnumerator);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a dictionary keyed by constraint node id, with six values per node. When the
        /// path check fails, the dictionary comes back as InstanceHolder75.Get() produced it, with
        /// no entries added.
        /// </summary>
        public IDictionary<int, float[]> PointReactions(IStructuralModel structuralModel, IAnalysisModel analysisModel, GALVENO.Results.IResultsLocation resultsLocation)
        {
            IDictionary<int, float[]> reactions = InstanceHolder75.Get();
            if (QuarryHolder.Get(FilePathComposer.Get(InstanceHolder0902.Invoke(analysisModel), NumberFactory.Create(1), InstanceHolder039.Invoke(analysisModel), NumberFactory.Create(355))))
            {
                string resultsPath = PathBuilder.Get(InstanceHolder0902.Invoke(analysisModel), InstanceHolder039.Invoke(analysisModel));
                // The results file has to be appended to solverFiles before any read below,
                // because every read goes through solverFiles.
                ResultFileAppender.Invoke(solverFiles, 1001L, InstanceHolder73.Invoke(analysisModel), resultsPath, JadeHolder.Get(this), null, null, false, null);
                IList<IIdentSection> sections = null;
                // sections and factors are passed by ref to each read, so one call can fill them
                // and later constraints reuse them.
                IList<double> factors = InstanceHolder1133.Get();
                IEnumerator<ISinglePointConstraint> constraintEnumerator = SinglePointConstraintEnumerator.Invoke(InstanceHolder0192.Invoke(analysisModel));
                try
                {
                    while (EnumeratorAdvancer.Invoke(constraintEnumerator))
                    {
                        ISinglePointConstraint constraint = InstanceHolder24.Invoke(constraintEnumerator);
                        IPoint3D point = null;
                        // A constraint whose node id gives no point from InstanceHolder1193 is
                        // skipped.
                        if (InstanceHolder1193.Invoke(InstanceHolder016.Invoke(analysisModel), ConstraintNodeIdResolver.Invoke(constraint), out point))
                        {
                            ResObjectSelectItem selectItem = WispHolder.Get((object)point as IModelItem);
                            MarlinHolder.Invoke(selectItem, ConstraintNodeIdResolver.Invoke(constraint));
                            // A new array is made for each constraint, so the arrays stored in the
                            // dictionary are never shared between nodes.
                            float[] values = new float[6];
                            IndexLookup.Invoke(solverFiles, InstanceHolder0142.Invoke(JadeHolder.Get(this)), selectItem);
                            InstanceHolder087.Invoke(solverFiles, structuralModel, analysisModel, JadeHolder.Get(this), selectItem, ref values, ref sections, ref factors);
                            // When two constraints name the same node, only the first one's values
                            // are kept. The values for later ones are read but then dropped.
                            if (!ReactionKeyChecker.Invoke(reactions, ConstraintNodeIdResolver.Invoke(constraint)))
                            {
                                LatticeHolder.Invoke(reactions, ConstraintNodeIdResolver.Invoke(constraint), values);
                            }
                        }
                    }
                }
                finally
                {
                    if (constraintEnumerator != null)
                    {
                        InstanceHolder068.Invoke(constraintEnumerator);
                    }
                }
            }

            // Runs whether or not the path check passed, before the result is returned.
            InstanceHolder139.Get(this);
            return reactions;
        }

        /// <summary>
        /// Returns null when the path check fails. Otherwise it returns displacement points for one
        /// load case or one shape, each with coefficient 1.
        /// </summary>
        public IDictionary<int, IPoint3D> NodesDxyzConnection(IAnalysisModel analysisModel, GALVENO.Results.IResultsLocation resultsLocation, int shapeInx)
        {
            IDictionary<int, IPoint3D> displacements = null;
            if (QuarryHolder.Get(FilePathComposer.Get(InstanceHolder0902.Invoke(analysisModel), NumberFactory.Create(1), InstanceHolder039.Invoke(analysisModel), NumberFactory.Create(355))))
            {
                string resultsPath = PathBuilder.Get(InstanceHolder0902.Invoke(analysisModel), InstanceHolder039.Invoke(analysisModel));
                ResultFileAppender.Invoke(solverFiles, 1001L, InstanceHolder73.Invoke(analysisModel), resultsPath, JadeHolder.Get(this), null, null, false, null);
            }
            else
            {
                return displacements;
            }

            // displacements is still null here, so this block runs on every path that gets this
            // far.
            if (displacements == null || DisplacementCounter.Invoke(displacements) == 0)
            {
                IList<LoadCaseCoefficient> coefficients = InstanceHolder1243.Get();
                LoadCaseCoefficient coefficient = CoefficientFactory.Get();
                // A spectral analysis reads the shape given by shapeInx, and any other type reads
                // load case 0. With shapeInx 3, for example, the list holds one coefficient with
                // index 3 and factor 1.
                if (InstanceHolder73.Invoke(analysisModel) == SolverAnalysisType.Spectral)
                {
                    coefficient.IndexLoadCase = shapeInx;
                    coefficient.Coefficient = 1f;
                    CoefficientAdder.Invoke(coefficients, coefficient);
                }
                else
                {
                    coefficient.IndexLoadCase = 0;
                    coefficient.Coefficient = 1f;
                    CoefficientAdder.Invoke(coefficients, coefficient);
                }

                // The deformations are combined by the coefficients and then turned into points
                // keyed by node.
                IDictionary<int, DeformationVector> deformations = ReadNodeDeformations(analysisModel, coefficients);
                displacements = ToDisplacementPoints(deformations);
            }

            InstanceHolder139.Get(this);
            return displacements;
        }

        /// <summary>
        /// Needs an array of at least six entries, or the zeroing below throws. When the path check
        /// fails, the caller gets six zeros back.
        /// </summary>
        public void GetBaseShearForces(IAnalysisModel analysisModel, int shearPlateId, ref float[] baseShearForces)
        {
            baseShearForces[0] = 0f;
            baseShearForces[1] = 0f;
            baseShearForces[2] = 0f;
            baseShearForces[3] = 0f;
            baseShearForces[4] = 0f;
            baseShearForces[5] = 0f;
            if (QuarryHolder.Get(FilePathComposer.Get(InstanceHolder0902.Invoke(analysisModel), NumberFactory.Create(1), InstanceHolder039.Invoke(analysisModel), NumberFactory.Create(355))))
            {
                string resultsPath = PathBuilder.Get(InstanceHolder0902.Invoke(analysisModel), InstanceHolder039.Invoke(analysisModel));
                ResultFileAppender.Invoke(solverFiles, 1001L, InstanceHolder73.Invoke(analysisModel), resultsPath, JadeHolder.Get(this), null, null, false, null);
                // InstanceHolder18 writes into the array through ref after the results file is
                // appended, and InstanceHolder7 is then called on solverFiles. Unlike the other
                // readers, this method does not call InstanceHolder139.
                InstanceHolder18.Invoke(solverFiles, analysisModel, shearPlateId, ref baseShearForces);
                InstanceHolder7.Invoke(solverFiles);
            }
        }
    }
}
