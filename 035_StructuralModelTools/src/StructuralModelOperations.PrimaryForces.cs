/*
 * Turns point loads lying on 1D members into per-member internal forces, paired index by index
 * with relative positions along each member. The main PrimaryForces overload gathers optional
 * time-dependent cross-section results and a construction stage matching the load case. It hands
 * the force computation to another overload, then pads each member's lists with AdaptEmptySpaces,
 * and unloads the results it loaded. The obsolete path groups point loads by GroupID, handles
 * bonded tendon groups before pretensioned ones, and merges each group's forces with JoinForces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.ReinforcedSection;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Custom;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        /// <summary>
        /// For each member, collects the RelativeDistance of every point load whose position lies
        /// on that member's line, in the order the loads appear in the list; a member with no such
        /// loads gets an empty list.
        /// </summary>
        public static IDictionary<IMember1D, IList<double>> GetRelativePositions(IList<IMember1D> members, IList<ILoadInPoint> prestresLcLoadsInPoint)
        {
            IDictionary<IMember1D, IList<double>> relativePositions = new Dictionary<IMember1D, IList<double>>();
            foreach (IMember1D member1D in members)
            {
                IList<ILoadInPoint> prestressInPoints = GetLoadsOnMember(member1D.Line, prestresLcLoadsInPoint);

                IList<double> relativePosition = new List<double>();

                // Dictionary.Add throws if the same member appears twice in the input list.
                relativePositions.Add(member1D, relativePosition);
                foreach (var prestressInPoint in prestresLcLoadsInPoint)
                {
                    IPointOnLine iPointOnLine = prestressInPoint.Position as IPointOnLine;
                    // Casting to object makes this a reference comparison, so only the very same
                    // line instance matches, not an equal copy.
                    if ((object)member1D.Line == iPointOnLine.Line)
                    {
                        relativePosition.Add(iPointOnLine.RelativeDistance);
                    }
                }
            }

            return relativePositions;
        }

        /// <summary>
        /// Pairs the i-th eccentricity point with the i-th load found on the member's line, up to
        /// the shorter of the two lists. The point's X becomes EccentricityY and its Z becomes
        /// EccentricityZ. A member missing from tendonEcc makes the indexer throw.
        /// </summary>
        [Obsolete]
        public static void SetEccentricitiesLoadImpulses(IList<IMember1D> members,
            IDictionary<IMember1D, IList<IPoint3D>> tendonEcc,
            IList<ILoadInPoint> loadsInPoint)
        {
            foreach (IMember1D iMember1D in members)
            {
                IList<IPoint3D> point3Ds = tendonEcc[iMember1D];
                IList<ILoadInPoint> prestressInPoints = GetLoadsOnMember(iMember1D.Line, loadsInPoint);
                for (int i = 0, n = Math.Min(point3Ds.Count, prestressInPoints.Count); i < n; i++)
                {
                    prestressInPoints[i].EccentricityY = point3Ds[i].X;
                    prestressInPoints[i].EccentricityZ = point3Ds[i].Z;
                }
            }
        }

        /// <summary>
        /// Buckets point loads by GroupID, keeping input order inside each bucket; an empty input
        /// gives an empty dictionary.
        /// </summary>
        private static IDictionary<int, IList<ILoadInPoint>> CreateGroups(IList<ILoadInPoint> loadsInPoint)
        {
            IDictionary<int, IList<ILoadInPoint>> groupIdLoadInPoints = new Dictionary<int, IList<ILoadInPoint>>();
            foreach (ILoadInPoint loadInPoint in loadsInPoint)
            {
                if (groupIdLoadInPoints.ContainsKey(loadInPoint.GroupID))
                {
                    groupIdLoadInPoints[loadInPoint.GroupID].Add(loadInPoint);
                }
                else
                {
                    IList<ILoadInPoint> newGroup = new List<ILoadInPoint>();
                    newGroup.Add(loadInPoint);
                    groupIdLoadInPoints.Add(loadInPoint.GroupID, newGroup);
                }
            }

            return groupIdLoadInPoints;
        }

        /// <summary>
        /// Forwards unchanged to the obsolete four-argument PrimaryForces.
        /// </summary>
        [Obsolete]
        public static IDictionary<IMember1D, IList<IInternalForce>> PrimaryForcesWholeWraper(
            IList<IMember1D> members, IList<ILoadInPoint> loadsInPoint,
            IDictionary<IMember1D, IList<double>> relativePositions, IStructuralModel structuralModel)
        {
            return PrimaryForces(members, loadsInPoint, relativePositions, structuralModel);
        }

        [Obsolete]
        public static IDictionary<IMember1D, IList<IInternalForce>> PrimaryForces(IList<IMember1D> members,
            IList<ILoadInPoint> loadsInPoint, IDictionary<IMember1D, IList<double>> relativePositions,
            IStructuralModel structuralModel)
        {
            IDictionary<IMember1D, IList<IInternalForce>> primaryForces = new Dictionary<IMember1D, IList<IInternalForce>>();
            // Grouping by GroupID lets each tendon id below look up its own loads in one
            // dictionary access; tendon ids with no matching group are skipped.
            IDictionary<int, IList<ILoadInPoint>> loadsInPointGroupId = CreateGroups(loadsInPoint);
            foreach (int iBondedTendonId in GetLoadGroupsFromContainer(structuralModel.DataModel
                .GetContainer<IBondedTendon>().Items.Values, members))
            {
                if (loadsInPointGroupId.TryGetValue(iBondedTendonId, out IList<ILoadInPoint> groupPrestressLoadsInPoint))
                {
                    // A fresh dictionary per tendon group keeps one group's positions apart from
                    // another's until JoinForces merges them into relativePositions.
                    IDictionary<IMember1D, IList<double>> relativePositionsWithAdditional = new Dictionary<IMember1D, IList<double>>();

                    IDictionary<IMember1D, IList<IInternalForce>> bondedTendonForces
                        = PrimaryForces(members, groupPrestressLoadsInPoint, relativePositionsWithAdditional,
                            true);

                    if (bondedTendonForces.Count > 0)
                    {
                        AdaptEmptySpaces(bondedTendonForces, relativePositionsWithAdditional);
                        JoinForces(primaryForces, relativePositions, bondedTendonForces, relativePositionsWithAdditional);
                    }
                }
            }

            // Same steps as the bonded pass, but with the flag set to false for pretensioned
            // tendons; bonded groups are therefore merged first.
            foreach (int iBondedTendonId in GetLoadGroupsFromContainer(structuralModel.DataModel
                .GetContainer<IPretensionedTendon>().Items.Values, members))
            {
                if (loadsInPointGroupId.TryGetValue(iBondedTendonId, out IList<ILoadInPoint> groupPrestressLoadsInPoint))
                {
                    IDictionary<IMember1D, IList<double>> relativePositionsWithAdditional = new Dictionary<IMember1D, IList<double>>();

                    IDictionary<IMember1D, IList<IInternalForce>> bondedTendonForces
                        = PrimaryForces(members, groupPrestressLoadsInPoint, relativePositionsWithAdditional,
                            false);

                    if (bondedTendonForces.Count > 0)
                    {
                        AdaptEmptySpaces(bondedTendonForces, relativePositionsWithAdditional);
                        JoinForces(primaryForces, relativePositions, bondedTendonForces, relativePositionsWithAdditional);
                    }
                }
            }

            return primaryForces;
        }

        /// <summary>
        /// Works out the forces of one load case from its point loads, member loads and loads with
        /// their own extremes. With a null serviceInputParam, no TDA results or construction stage
        /// are looked up, and null is passed for both.
        /// </summary>
        public static IDictionary<IMember1D, IList<IInternalForce>> PrimaryForces(
            IList<IMember1D> members, 
            ILoadCase loadCase,
            IDictionary<IMember1D, IList<double>> relativePositions,
            IStructuralModel structuralModel,
            IDictionary<IMember1D, IList<double>> membersPositions, 
            IServiceInputParam serviceInputParam)
        {
            ILoadCase loadCaseLocal = loadCase;

            ICssTdaResults cssTdaResults = null;
            IConstructionStage usedConstructStage = null;
            ISolverResultManager solverResultManagers = null;


            if (serviceInputParam != null)
            {

                solverResultManagers = serviceInputParam.CrossSection.GetSolverResultManager();
                if (solverResultManagers != null)
                {
                    cssTdaResults = solverResultManagers.GetCssTdaResults(serviceInputParam, false);
                }

                IContainer<IConstructionStage> cssConstructionStage =
                serviceInputParam.StructuralModel.DataModel.GetContainer<IConstructionStage>();
                if (cssConstructionStage != null)
                {
                    // Takes the first construction stage that MatchesConstructionStage accepts for
                    // this load case, or null when none does.
                    usedConstructStage = cssConstructionStage.Items.Values
                        .FirstOrDefault(x => MatchesConstructionStage(x, loadCaseLocal));
                }
            }



            // The returned dictionary and relativePositions must stay index-aligned per member,
            // because AdaptEmptySpaces pads both together.
            IDictionary<IMember1D, IList<IInternalForce>> primaryForces = PrimaryForces(members,
                loadCaseLocal.GetLoadInPointsOnMembers(), loadCaseLocal.GetLoadsOnMembers(),
                relativePositions, loadCaseLocal.GetLoadsWithOwnExtremes(), membersPositions, cssTdaResults,
                usedConstructStage);

            AdaptEmptySpaces(primaryForces, relativePositions);

            // cssTdaResults can only be non-null when solverResultManagers was found, so this call
            // never runs on a null manager; results are released only if they were loaded here.
            if (cssTdaResults != null)
            {
                solverResultManagers.UnloadResults();
            }

            return primaryForces;
        }



        /// <summary>
        /// Pads each member's force list so it spans the member, always adding one freshly created
        /// internal force for each position added, which keeps index i of positions matching index
        /// i of forces. Members that have no entry in the position dictionary are left unchanged.
        /// </summary>
        private static void AdaptEmptySpaces(IDictionary<IMember1D, IList<IInternalForce>> forcesGroup, IDictionary<IMember1D, IList<double>> relativePositionsGrop)
        {
            foreach (var dictionaryEntry in forcesGroup)
            {
                IMember1D member1D = dictionaryEntry.Key;
                var internalForces = dictionaryEntry.Value;
                if (internalForces.Count == 0)
                {
                    if (relativePositionsGrop.TryGetValue(member1D, out var relativePositions))
                    {
                        // Adding 0.1 ten times gives about 0.9999999999999999, not exactly 1, so
                        // the 1.001 limit still lets the end point in. The loop adds 11 positions
                        // (0, 0.1, …, ~1.0) and stops at about 1.1.
                        for (double position = 0; position <= 1.001; position += 0.1)
                        {
                            relativePositions.Add(position);
                            IInternalForce internalForce = Analysis.Factory.CreateInternalForces();
                            internalForces.Add(internalForce);
                        }
                    }
                }
                else if (relativePositionsGrop.TryGetValue(member1D, out var relativePositions))
                {
                    // Reads the first and last entries as the smallest and largest positions, so
                    // the list is expected to be in ascending order already.
                    if (relativePositions.Count > 0)
                    {
                        double minDistance = relativePositions[0];
                        double maxDistance = relativePositions[relativePositions.Count - 1];
                        double min = 0;
                        double max = 1;

                        // Tolerance of 0.001 treats a first position such as 0.0005 as already at
                        // the start. For positions [0.2, 0.5, 0.8] both ends are missing, and the
                        // list becomes [0.2, 0.5, 0.8, 0, 1] with two new forces.
                        if (minDistance > 0.001)
                        {
                            // Appended at the end rather than inserted in order, so a later reader
                            // cannot assume the list is still sorted.
                            relativePositions.Add(min);
                            IInternalForce internalForce = Analysis.Factory.CreateInternalForces();
                            internalForces.Add(internalForce);
                        }

                        if (maxDistance < 0.999)
                        {
                            relativePositions.Add(max);
                            IInternalForce internalForce = Analysis.Factory.CreateInternalForces();
                            internalForces.Add(internalForce);
                        }
                    }
                }
            }
        }
    }
}
