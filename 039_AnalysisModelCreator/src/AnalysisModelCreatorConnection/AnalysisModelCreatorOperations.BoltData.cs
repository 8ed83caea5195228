/*
 * Helpers for building connection-analysis data from a fastener grid and a connection model.
 * CreateBoltData copies bolt properties into a new BoltData, adds an anchor length for anchors in
 * contact with the plate, and may reduce BetaFactor from the thickness of unconnected plates.
 * Other helpers clone steel materials by their concrete type, map each RBE3 to the uids that
 * depend on it, and gather base plates with their concrete blocks. The last helpers return a
 * filtered sequence of anchor grids and the largest plate uid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.Canadian;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.RUS;
using GALVENO.StructModel.Libraries.Material.SIA;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using IAnalysisModel = AnalysisModel.IAnalysisModel;
using IRbe3 = AnalysisModel.IRbe3;

namespace AnalysisModelCreatorConnection
{
    public static partial class AnalysisModelCreatorOperations
    {
        /// <summary>
        /// Returns false as soon as the model has a part whose plate uid is absent from the bolt's
        /// parts while the bolt has connectors; returns true when every model plate is shared or
        /// the bolt has no connectors.
        /// </summary>
        private static bool HasUnlinkedConnectors(IFastenerGrid bolt, IFastenerGrid model)
        {
            IList<int> uids = bolt.Parts.Select(cp => cp.Plate.Uid).ToList();

            foreach (IConnectorGridPart connectorGridPart in model.Parts)
            {
                if (!uids.Contains(connectorGridPart.Plate.Uid))
                {
                    if (bolt.Connectors.Any())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static BoltData CreateBoltData(IConnectorProperties boltProperties, IFastenerGrid cng, bool isbp, bool applyBetapInfluence, IList<int> plateNotConnected, bool asd)
        {
            BoltData Bolt = new BoltData();
            Bolt.Diameter = boltProperties.DiameterOriginal();
            Bolt.DiameterDesign = boltProperties.DiameterDesign;
            Bolt.HoleDiameter = boltProperties.HoleDiameter;
            // Midpoint of the hole range, e.g. min 22 and max 24 give 23.
            Bolt.HoleDiameterSpan = 0.5 * (boltProperties.DiameterHoleMin + boltProperties.DiameterHoleMax);

            Bolt.AnchorLength = cng.EValue();
            Bolt.AnchorsCount = cng.Connectors.Count();
            Bolt.Yield = boltProperties.StressYield;
            Bolt.Hardening = boltProperties.StressHardening;
            Bolt.FatigueCoeffA = Bolt.GetFatigueCoeffA();
            Bolt.FatigueCoeffM = Bolt.GetFatigueCoeffM();
            Bolt.TenStrTolerance = Bolt.GetTenStrTolerance();
            // Starts at 1.0 and keeps that value unless the betap block below lowers it.
            Bolt.BetaFactor = 1.0;
            Bolt.IsALLY = asd;
            Bolt.MatElongationA = boltProperties.MatElongationA;
            Bolt.DiameterNominal = boltProperties.Diameter;
            Bolt.StressUltimate = boltProperties.StressUltimate;
            Bolt.StrainUltimate = boltProperties.StrainUltimate;


            if (cng is IAnchorGrid)
            {
                IAnchorGrid withAnchor = cng as IAnchorGrid;

                // Only anchors whose contact type is AnchorWithPlate get AnchorsLength. It is the
                // contact anchor length plus half the nominal diameter plus half the base plate
                // thickness, e.g. 100 + 20/2 + 30/2 = 125.
                if (withAnchor.Contact != null && withAnchor.Contact.ContactType == BasePlateContactType.AnchorWithPlate)
                {
                    IPlate basePlate = withAnchor.BasePlate();
                    Bolt.AnchorsLength = withAnchor.Contact.AnchorLength;
                    Bolt.AnchorsLength = (Bolt.AnchorsLength + boltProperties.Diameter * 0.5);
                    Bolt.AnchorsLength = (Bolt.AnchorsLength + basePlate.Thickness * 0.5);
                }
            }

            if (applyBetapInfluence)
            {
                // Grows to the thickest plate among the parts listed in plateNotConnected. Parts
                // with a null plate are skipped.
                double distPlate = 0.0;

                for (int index = 0; index < cng.Parts.Count(); index++)
                {

                    IPlate plate = cng.Parts[index].Plate;

                    if (plate != null)
                    {

                        if (plateNotConnected.Contains(plate.Uid))
                        {

                            distPlate = Math.Max(distPlate, plate.Thickness);
                        }
                    }
                }

                // With 3 or 5 parts, when both the first and the last plates are unconnected, the
                // thinner of those two replaces the maximum found above.
                if (cng.Parts.Count() == 3 || cng.Parts.Count() == 5)
                {

                    IPlate plate0 = cng.Parts[0].Plate;
                    IPlate plate2 = cng.Parts[cng.Parts.Count() - 1].Plate;
                    if (plateNotConnected.Contains(plate0.Uid))
                    {

                        if (plateNotConnected.Contains(plate2.Uid))
                        {

                            distPlate = Math.Min(plate0.Thickness, plate2.Thickness);
                        }
                    }
                }

                // Beta is reduced only when the governing thickness exceeds a third of the nominal
                // diameter. For d = 20 and t = 10, 10 > 6.67 gives 9·20 / (8·20 + 3·10) = 180 /
                // 190 ≈ 0.947.
                if (distPlate > boltProperties.Diameter / 3.0)
                {

                    Bolt.BetaFactor = (9.0 * boltProperties.Diameter) / (8.0 * boltProperties.Diameter + 3.0 * distPlate);

                    if (Bolt.BetaFactor > 1.0)
                    {
                        Bolt.BetaFactor = 1.0;
                    }
                }
            }

            // ShearLength is set only for the isbp case; otherwise it keeps whatever BoltData
            // starts with.
            if (isbp)
            {
                Bolt.ShearLength = true;
            }

            return Bolt;
        }

        /// <summary>
        /// Checks the concrete types in this order and calls that type's Clone. A null material or
        /// any other type falls through to null, so callers must handle a null result.
        /// </summary>
        public static IMatSteel CloneMaterial(IMatSteel material)
        {
            if (material is MatSteelECEN)
            {
                return MatSteelECEN.Clone(material as MatSteelECEN);
            }
            else if (material is MatSteelSIA)
            {
                return MatSteelSIA.Clone(material as MatSteelSIA);
            }
            else if (material is MatSteelASTM)
            {
                return MatSteelASTM.Clone(material as MatSteelASTM);
            }
            else if (material is MatSteelCAN)
            {
                return MatSteelCAN.Clone(material as MatSteelCAN);
            }
            else if (material is MatSteelAUS)
            {
                return MatSteelAUS.Clone(material as MatSteelAUS);
            }
            else if (material is MatSteelRUS)
            {
                return MatSteelRUS.Clone(material as MatSteelRUS);
            }
            else if (material is MatSteelCHN)
            {
                return MatSteelCHN.Clone(material as MatSteelCHN);
            }
            else if (material is MatSteelIND)
            {
                return MatSteelIND.Clone(material as MatSteelIND);
            }
            else if (material is MatSteelHKG)
            {
                return MatSteelHKG.Clone(material as MatSteelHKG);
            }
            return null;
        }

        /// <summary>
        /// Maps each RBE3 uid to the uids of the items that depend on it. ToDictionary throws if
        /// two RBE3s share a uid.
        /// </summary>
        public static IDictionary<int, IList<int>> Rbe3Tree(IAnalysisModel analysisysModel)
        {
            IDictionary<int, IList<int>> rbe3Tree = new Dictionary<int, IList<int>>();
            IList<IRbe3> rbe3List = analysisysModel.Rbe3s();
            IDictionary<int, IRbe3> temp = rbe3List.ToDictionary(x => x.Uid, x => x);
            foreach (IRbe3 item in analysisysModel.Rbe3s())
            {
                // The guard counter starts fresh for each root RBE3, so the 1000-visit limit
                // applies per walk, not to the whole model.
                int test = 0;
                AddRbe3Descendants(temp, item, rbe3Tree, ref test);
            }

            return rbe3Tree;
        }

        /// <summary>
        /// Depth-first walk. Each visit appends the node's direct dependents to its own entry, then
        /// recurses into those dependents that are themselves RBE3s. Dependents missing from the
        /// pool are recorded but not followed.
        /// </summary>
        private static void AddRbe3Descendants(IDictionary<int, IRbe3> rbe3Pool, IRbe3 rbe3, IDictionary<int, IList<int>> exist, ref int test)
        {
            // The shared counter stops the walk after 1001 visits. This ends the recursion if
            // dependencies form a cycle.
            if (test > 1000)
                return;

            test++;
            IList<int> temp;
            if (!exist.TryGetValue(rbe3.Uid, out temp))
            {
                temp = new List<int>();
                exist.Add(rbe3.Uid, temp);
            }

            // An RBE3 reached several times, from its own walk and from its ancestors' walks, has
            // its dependents appended on each visit. Lists can therefore contain repeated uids.
            temp.AddRange(rbe3.UidOfItemsDependingOn());
            foreach (int uid in rbe3.UidOfItemsDependingOn())
            {
                IRbe3 value;
                if (rbe3Pool.TryGetValue(uid, out value))
                {
                    AddRbe3Descendants(rbe3Pool, value, exist, ref test);
                }
            }
        }

        /// <summary>
        /// Returns true when either argument is null. Otherwise it compares the plate's member
        /// orientation with the block's reference Z direction within a 0.0001 tolerance.
        /// </summary>
        public static bool CommonDirrection(IPlate basePlate, IConcreteBlock concreteBlock)
        {
            if(basePlate != null)
            {
                if(concreteBlock != null)
                {
                    return ApproxEqual(basePlate.MemberOrientationDirection.GetVectorDirection(), concreteBlock.RefZDirection.GetVectorDirection(), 0.0001);
                }
            }
            
            return true;
        }

        /// <summary>
        /// Pairs every base plate, and any base block, with its grid's concrete block. When several
        /// grids share a plate, the first grid's block is kept.
        /// </summary>
        public static IDictionary<IPlate, IConcreteBlock> GetBasePlates(IConnectionModel connectionModel)
        {
            IDictionary<IPlate, IConcreteBlock> output = new Dictionary<IPlate, IConcreteBlock>();

            foreach (IAnchorGrid anchorGrid in connectionModel.AnchorGrids())
            {
                IPlate basePlate = anchorGrid.BasePlate();

                if (!output.ContainsKey(basePlate))
                {
                    output.Add(basePlate, anchorGrid.ConcreteBlock());
                }

                IPlate baseBlock = anchorGrid.BaseBlock();

                if (baseBlock != null && !output.ContainsKey(baseBlock))
                {
                    output.Add(baseBlock, anchorGrid.ConcreteBlock());
                }
            }

            return output;
        }

        public static IEnumerable<IAnchorGrid> GetBasePlateAnchorings(IConnectionModel model)
        {

            IEnumerable<IAnchorGrid> anchors = model.FastenerGrids.Items().OfType<IAnchorGrid>();
            // The result is a deferred LINQ query, so the filter runs each time the sequence is
            // enumerated.
            return anchors.Where((a) => a.BasePlates().Length > 0);
        }

        public static int GetMaxUidPlates(IConnectionModel connectionModel)
        {
            // The seed of 1 means an empty model, or one whose plate uids are all at most 1,
            // returns 1. The uid is read from each plate, not from the dictionary key.
            int maxUid = 1;

            foreach (KeyValuePair<int, IPlate> pair in connectionModel.Plates())
            {

                if (maxUid < pair.Value.Uid)
                {

                    maxUid = pair.Value.Uid;
                }
            }

            return maxUid;
        }
    }
}
