/*
 * Builds stepped internal-force diagrams for a chain of one-dimensional members from point
 * impulses, and collects the tendons stored in a structural model. CalculatePrimaryForces walks
 * the members in list order and carries end forces, end moments and a running impulse-moment
 * vector from one member into the next. Each impulse adds a recorded force state, and AddStep
 * inserts an extra point so that forces jump at that position. GetLastImpuls marks where the
 * carried state ends. GetAllTendons and GetAllocatedTendons return null, not an empty sequence,
 * when nothing is found.
 */
namespace StructuralModelTools
{
    using GALVENO;
    using GALVENO.Analysis;
    using CI.Common;
    using CI.DataModel;
    using CI.Geometry3D;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class StructuralModelOperations
    {
        [Obsolete("Pouze na test")]
        private static IDictionary<IMember1D, IList<IInternalForce>> CalculatePrimaryForces(
            IList<IMember1D> members,
            IList<ILoadInPoint> loadsInPoint,
            IList<ILoadOnLine> loadsOnLine,
            IDictionary<IMember1D, IList<double>> relativePositions,
            bool postTen)
        {
            Vector3D firstTempEndForces;
            Vector3D secondTempEndForces;
            Vector3D firstEndForcesTemp = default(Vector3D);
            Vector3D secondEndForcesTemp = default(Vector3D);
            Vector3D endForcesFromImpulsAgg = default(Vector3D);
            Vector3D impulsForcesTemp = default(Vector3D);
            Vector3D impulsMomentsTemp = default(Vector3D);

            // Maps each member to its force states; relativePositions receives a parallel list, so
            // both lists grow together, one position per force. Because this is a Dictionary
            // filled with Add, a member listed twice throws.
            IDictionary<IMember1D, IList<IInternalForce>> primaryForces =
            new System.Collections.Generic.Dictionary<IMember1D, IList<IInternalForce>>();
            // Impulses are sorted first so that the search for the last impulse and the per-member
            // order agree.
            loadsInPoint.BubbleSort(CompareImpulsPositions);
            ILoadInPoint lastImpuls = null;
            if (postTen)
            {
                // Only in the post-tensioned case is a last impulse chosen; otherwise lastImpuls
                // stays null and the reset branches below never run.
                lastImpuls = GetLastImpuls(loadsInPoint);
            }

            firstEndForcesTemp.Assign(0, 0, 0);
            secondEndForcesTemp.Assign(0, 0, 0);
            endForcesFromImpulsAgg.Assign(0, 0, 0);
            Vector3D endForcesFromImpulsMember;
            // Holds every processed impulse with its absolute position along the whole chain, so
            // later impulses add lever-arm moments from all earlier ones, including those on
            // earlier members.
            IList<System.Tuple<ILoadInPoint, double>> totalMomentFromImpulsFirstEnd = new List<System.Tuple<ILoadInPoint, double>>();
            // Sum of centre-line lengths of the members already processed, which turns a
            // member-local position into a chain position.
            double lengthAggregate = default(double);
            Vector3D v;
            v = default(Vector3D);
            int iMember = 0;
            IInternalForce lastInteralForceRes = null; // testovaci
            foreach (IMember1D member in members)
            {
                iMember++;

                IDictionary<int, IList<System.Tuple<double, double, IList<ILoadInPoint>>>> impulsAggregatedByPositions;
                // Returns this member's impulses in processing order; the aggregation output is
                // not used here.
                IList<ILoadInPoint> sortedImpulses = member.CreateLCS(loadsInPoint, loadsOnLine, null, out impulsAggregatedByPositions);
                IList<IInternalForce> primaryForceMem = new List<IInternalForce>();
                primaryForces.Add(member, primaryForceMem);
                IList<Double> positions = new List<double>();
                relativePositions.Add(member, positions);

                // The frame is taken just past the member start, at relative position 0.001, to
                // re-express the state carried from the previous member.
                Matrix44 lcs = member.GetCenterLineLCS(0.001) as Matrix44;

                firstTempEndForces = lcs * firstEndForcesTemp;
                secondTempEndForces = lcs * secondEndForcesTemp;
                v = lcs * endForcesFromImpulsAgg;
                secondTempEndForces = secondTempEndForces + v;
                // Starting state for this member: the carried forces plus the carried impulse
                // moment added to the second vector, with the same sign pattern used for impulses
                // below.
                InternalForce primaryForce = new InternalForce(firstTempEndForces.X, -firstTempEndForces.Y, -firstTempEndForces.Z, -secondTempEndForces.X, -secondTempEndForces.Y, -secondTempEndForces.Z);

                int iImp = 0;
                foreach (ILoadInPoint loadInPoint in sortedImpulses)
                {
                    iImp++;

                    double relPosPolyLine = (loadInPoint.position as IPointOnLine).RelativePosition;
                    InternalForce primaryForceTemp = new InternalForce();
                    Matrix44 transMatrix = member.GetCenterLineLCS(relPosPolyLine) as Matrix44;
                    impulsForcesTemp.Assign(loadInPoint.ImpulsFx, loadInPoint.ImpulsFy, loadInPoint.ImpulsFz);
                    impulsMomentsTemp.Assign(loadInPoint.ImpulsMx, loadInPoint.ImpulsMy, loadInPoint.ImpulsMz);
                    Vector3D firstEndForcesTempTrans = transMatrix * impulsForcesTemp;
                    Vector3D secondEndForcesTempTrans = transMatrix * impulsMomentsTemp;

                    InternalForce impulsForce = new InternalForce(firstEndForcesTempTrans.X, -firstEndForcesTempTrans.Y, -firstEndForcesTempTrans.Z, -secondEndForcesTempTrans.X, -secondEndForcesTempTrans.Y, -secondEndForcesTempTrans.Z);
                    Vector3D impulseMoment = new Vector3D(0, 0, 0);
                    // Example: with a first member of length 10, an impulse at absolute position 3
                    // on the second member gets impulsPos 13.
                    double impulsPos = (loadInPoint.position as IPointOnLine).AbsolutePosition + lengthAggregate;

                    // For each earlier impulse, its force in the current frame times the distance
                    // adds to My and Mz. Example: an earlier impulse at chain position 4 and this
                    // one at 13 give lenDif 9, so My drops by 9 times the transformed Fz.
                    foreach (Tuple<ILoadInPoint, double> prevImpuls in totalMomentFromImpulsFirstEnd)
                    {
                        Vector3D vecLengthImp = (transMatrix * new Vector3D(prevImpuls.Item1.ImpulsFx, prevImpuls.Item1.ImpulsFy, prevImpuls.Item1.ImpulsFz));
                        double lenImp = prevImpuls.Item2;
                        double lenDif = impulsPos - lenImp;
                        impulseMoment.Y = impulseMoment.Y - vecLengthImp.Z * lenDif;
                        impulseMoment.Z = impulseMoment.Z - vecLengthImp.Y * lenDif;
                    }

                    // Only the change since the previous impulse is added, because earlier
                    // contributions are already inside primaryForce; v then keeps the new total.
                    endForcesFromImpulsMember = impulseMoment - v;
                    v = impulseMoment;
                    impulsForce.Mx = impulsForce.Mx + endForcesFromImpulsMember.X;
                    impulsForce.My = impulsForce.My + endForcesFromImpulsMember.Y;
                    impulsForce.Mz = impulsForce.Mz + endForcesFromImpulsMember.Z;

                    if (loadInPoint == lastImpuls) // Odecteni vlivu kabelu - prechod z natazeny stav na stav po predeni
                    {
                        // At the last impulse the accumulated state is kept without this impulse's
                        // contribution.
                        primaryForceTemp = primaryForce.Copy();
                    }
                    else
                    {
                        primaryForceTemp = (primaryForce + impulsForce);
                    }

                    // Before the new state, AddStep records the previous forces with the new
                    // moments at the same position. This makes a jump in the force diagram; it
                    // also happens for the first impulse of a later member, since
                    // lastInteralForceRes carries over.
                    if (lastInteralForceRes != null)
                    {
                        AddStep(lastInteralForceRes, primaryForceTemp, primaryForceMem, positions, relPosPolyLine);
                    }

                    primaryForceMem.Add(primaryForceTemp);
                    positions.Add(relPosPolyLine);
                    primaryForce = primaryForceTemp.Copy();

                    // Vector-times-matrix, the reverse order of the products above, so the next
                    // member's frame can re-express these carried values.
                    firstEndForcesTemp = ((new Vector3D(primaryForceTemp.Fx, primaryForceTemp.Fy, primaryForceTemp.Fz)) * (transMatrix));
                    secondEndForcesTemp = ((new Vector3D(primaryForceTemp.Mx, primaryForceTemp.My, primaryForceTemp.Mz)) * (transMatrix));
                    endForcesFromImpulsAgg = ((v) * (transMatrix));
                    lastInteralForceRes = primaryForceTemp;
                    totalMomentFromImpulsFirstEnd.Add(new System.Tuple<ILoadInPoint, double>(loadInPoint, impulsPos));

                    // After the last impulse a zero state is added just past it, at +0.000001, and
                    // the carried values are cleared. Later members then start from zero; break
                    // skips this member's remaining impulses.
                    if (loadInPoint == lastImpuls)
                    {
                        primaryForceTemp = new InternalForce();
                        primaryForceMem.Add(primaryForceTemp);
                        relPosPolyLine = relPosPolyLine + 0.000001;
                        positions.Add(relPosPolyLine);
                        firstEndForcesTemp = new Vector3D(0, 0, 0);
                        secondEndForcesTemp = new Vector3D(0, 0, 0);
                        endForcesFromImpulsAgg = new Vector3D(0, 0, 0);
                        break;
                    }
                }

                lengthAggregate = lengthAggregate + member.CenterLineLength();
            }

            return primaryForces;
        }

        /// <summary>
        /// Scans the sorted list backwards and returns the latest impulse whose internal forces
        /// exceed the 0.000001 tolerance, or null if the list is empty or all are zero.
        /// </summary>
        private static ILoadInPoint GetLastImpuls(IList<ILoadInPoint> loadsInPoint)
        {
            for (int i = loadsInPoint.Count - 1; i >= 0; i--)
            {
                ILoadInPoint impuls = loadsInPoint[i];
                if (!impuls.HasZeroInternalcForces(0.000001))
                {
                    return impuls;
                }
            }

            return null;
        }

        /// <summary>
        /// Only Fx, Fy and Fz are changed: Fy and Fz are negated into a vector, multiplied by lcs,
        /// then by centroidalLcs. Fz is negated back, Fy is stored as computed, and the moments
        /// stay from the copy.
        /// </summary>
        private static IInternalForce TransformToCentroidal(Matrix44 centroidalLcs, Matrix44 lcs, IInternalForce primaryForce)
        {
            Vector3D firstForceTemp = new Vector3D(primaryForce.Fx, -primaryForce.Fy, -primaryForce.Fz);
            Vector3D firstForceGlobal = firstForceTemp * lcs;
            Vector3D firstForceCentral = centroidalLcs * firstForceGlobal;
            InternalForce primCentr = (primaryForce as InternalForce).Copy();
            primCentr.Fx = firstForceCentral.X;
            primCentr.Fy = firstForceCentral.Y;
            primCentr.Fz = -firstForceCentral.Z;
            return primCentr;
        }

        /// <summary>
        /// Like the overload below, but takes the moments as numbers. A null first argument adds
        /// nothing to either list, so forces and positions stay the same length.
        /// </summary>
        private static void AddStep(IInternalForce primaryForceTemp, double mx, double my, double mz, IList<IInternalForce> primaryForces, IList<double> relativePosition, double relPosPolyLine)
        {
            if (primaryForceTemp != null)
            {
                IInternalForce primForce = (primaryForceTemp as InternalForce).Copy();
                primForce.Mx = mx;
                primForce.My = my;
                primForce.Mz = mz;
                primaryForces.Add(primForce);
                double intervalTemporary = relPosPolyLine;
                relativePosition.Add(intervalTemporary);
            }
        }

        /// <summary>
        /// Copies the forces of primaryForceTemp and takes the moments of primaryForce, then
        /// appends the copy and its position.
        /// </summary>
        private static void AddStep(IInternalForce primaryForceTemp, IInternalForce primaryForce, IList<IInternalForce> primaryForces, IList<double> relativePosition, double relPosPolyLine)
        {
            if (primaryForceTemp != null)
            {
                IInternalForce primForce = primaryForceTemp.Copy();
                primForce.Mx = primaryForce.Mx;
                primForce.My = primaryForce.My;
                primForce.Mz = primaryForce.Mz;
                primaryForces.Add(primForce);
                double intervalTemporary = relPosPolyLine;
                relativePosition.Add(intervalTemporary);
            }
        }

        /// <summary>
        /// Gets all tendons in the model.
        /// </summary>
        /// <param name="structuralModel">Structural model.</param>
        /// <returns>A list of tendons, or null if there are none.</returns>
        public static IEnumerable<ITendon> GetAllTendons(IStructuralModel structuralModel)
        {
            // Looks up the bonded and pretensioned containers separately; each may be missing.
            IContainerStorage srorage = structuralModel;
            bool bondedTendonExists = srorage.TryGetContainer<IBondedTendon>(out var bondedTendons);
            bool pretensionedTendonExists = srorage.TryGetContainer<IPretensionedTendon>(out var pretensionedTendons);
            if (bondedTendonExists && pretensionedTendonExists)
            {
                // Concat is deferred, so both containers are read only when the result is
                // enumerated.
                return bondedTendons.Concat(pretensionedTendons.Cast<ITendon>());
            }
            else if (bondedTendonExists)
            {
                return bondedTendons;
            }
            else if (pretensionedTendonExists)
            {
                return pretensionedTendons;
            }

            // Null when neither container exists, so callers must check for null rather than for
            // emptiness.
            return null;
        }

        private static IEnumerable<ITendon> GetAllocatedTendons(IMember1D member, IEnumerable<ITendon> allTendons)
        {
            // Passes on the null that GetAllTendons returns when the model has no tendons.
            if (allTendons == null)
            {
                return null;
            }

            IEnumerable<ITendon> allocatedTendons = allTendons.Where((t) => IsTendonAllocatedToMember(member, t));
            // Where is deferred: Any runs the predicate until it finds a match, and each later
            // enumeration runs it again. Null is returned when no tendon belongs to the member.
            return allocatedTendons.Any() ? allocatedTendons : null;
        }
    }
}
