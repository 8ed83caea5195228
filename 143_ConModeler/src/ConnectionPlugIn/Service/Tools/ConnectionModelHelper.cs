/*
 * Helpers that read a connection model and derive values from it. They give weld strengths, welds
 * grouped by beam and operation, weld-to-beam pairs, anchor grids grouped by concrete block, bolt
 * and slot points in global coordinates, plate angles, dictionaries re-keyed by unique id, bolt
 * assembly data, and the parts tied to an operation. GetSortedWelds builds on GetWeldBeamPairs,
 * GetIsEdgeWeld and IsColdFormed, and the dictionary from GetBoltsInGcs is the input that
 * GetBoltsInGcsInplate expects. No state is kept between calls, so the methods can be called in
 * any order.
 */
using AnalysisModelCreatorConnection;
using GALVENO;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using ConModeler.ConnectionPlugIn.Service.Connections.Commands;
using ConModeler.ConnectionPlugIn.Service.Services;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.MprlService;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Modules.CssCrossSections;
using PrideZa.ConDesignProposerCommon.Commands;
using PrideZa.ConDesignProposerCommon.Data;
using PrideZa.ConDesignProposerCommon.Model;
using PrideZa.Diagnostics;
using PrideZa.Translation;
using PrideZa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WinVector = System.Windows.Vector;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Every member is static and reads only its arguments; CalculatePlateAngle and
    /// GetUniqueIdWelds are extension methods on IPlate and on a weld dictionary.
    /// </summary>
    public static class ConnectionModelHelper
    {
        /// <summary>
        /// Returns the lowest ultimate strength among the weld material and the two welded plates,
        /// each evaluated at its own thickness or weld size. The weld must have at least two
        /// connected parts, because indexes 0 and 1 are read directly.
        /// </summary>
        public static double WeldFu(IWeld wld)
        {
            double value = 0;
            IPlate pl1 = wld.ConnectedParts[0] as IPlate;
            IPlate pl2 = wld.ConnectedParts[1] as IPlate;
            // If either of the first two connected parts is not a plate, the plate strengths are
            // ignored and only the weld material is used, at a fixed thickness of 0.01.
            if (pl2 == null || pl1 == null)
            {
                value = AnalysisModelCreatorOperations.GetMaterialFu(wld.Material, 0.01);
            }
            else
            {
                double plateFu = AnalysisModelCreatorOperations.GetMaterialFu(pl1.Material, pl1.Thickness);
                double plate2Fu = AnalysisModelCreatorOperations.GetMaterialFu(pl2.Material, pl2.Thickness);
                double weldFu = AnalysisModelCreatorOperations.GetMaterialFu(wld.Material, wld.Size);

                // Example: plate strengths of 360e6 and 430e6 with a weld strength of 470e6 give
                // 360e6, so the weakest part governs.
                value = System.Math.Min(plateFu, System.Math.Min(plate2Fu, weldFu));
            }
            return value;
        }

        /// <summary>
        /// Returns the weld's own material name without comparing it with the plate materials,
        /// unlike WeldFu.
        /// </summary>
        public static string GetCriticalMaterialName(IWeld wld)
        {
            return wld.Material.Name;
        }

        /// <summary>
        /// Get sorted welds based on beam and its operation order
        /// </summary>
        /// <param name="connectionModel"></param>
        /// <param name="unsortedWelds"></param>
        public static IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> GetSortedWelds(IConnectionModel connectionModel, IList<IWeld> unsortedWelds)
        {
            // Only welds with UseMPC set, not of rod type, paired with a beam, judged edge welds,
            // and lying on an uncoiled or cold-formed beam reach the result, grouped first by beam
            // and then by OperationId. Every other UseMPC weld is appended to the caller's
            // unsortedWelds list, which this method mutates. Null welds and welds without UseMPC
            // go to neither collection.
            IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> retval = new Dictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>>();

            // The weld-to-beam pairs are built once up front, so each weld below needs only a
            // dictionary lookup instead of a search over the plates.
            IDictionary<IWeld, IConnectedBeam> weldedBeams = GetWeldBeamPairs(connectionModel);

            foreach (var weldPair in connectionModel.Welds)
            {
                if (weldPair.Value == null)
                {
                    continue;
                }
                IWeld weld = weldPair.Value;
                if (!weld.UseMPC)
                {
                    continue;
                }
                // Rod welds are routed to the unsorted list before the beam lookup, so they are
                // never grouped by beam even when a rod beam was paired with them.
                if (weldPair.Value.WeldType.HasFlag(WeldTypeCode.Rod))
                {
                    unsortedWelds.Add(weldPair.Value);
                    continue;
                }
                IConnectedBeam beam;
                if (!weldedBeams.TryGetValue(weldPair.Value, out beam))
                {
                    unsortedWelds.Add(weldPair.Value); // put it somehow to the end
                    continue;
                }

                if (!GetIsEdgeWeld(weldPair.Value, beam))
                {
                    unsortedWelds.Add(weldPair.Value);
                    continue;
                }

                if (!beam.IsUncoiled && !ConnectionModelHelper.IsColdFormed(beam))
                {
                    unsortedWelds.Add(weldPair.Value);
                    continue;
                }

                // The per-beam and per-operation containers are created lazily on first use.
                // Within one operation, welds keep the enumeration order of connectionModel.Welds.
                IDictionary<int, IList<IWeld>> d_w = null;
                if (!retval.TryGetValue(beam, out d_w))
                {
                    d_w = new Dictionary<int, IList<IWeld>>();
                    retval.Add(beam, d_w);
                }

                IList<IWeld> l_w = null;
                if (!d_w.TryGetValue(weld.OperationId, out l_w))
                {
                    l_w = new List<IWeld>();
                    d_w.Add(weld.OperationId, l_w);
                }
                l_w.Add(weld);
            }

            return retval;
        }



        /// <summary>
        /// A weld counts as an edge weld only on an uncoiled or cold-formed beam. It is then
        /// rejected only when it has a related plate edge that is collinear with the beam's local X
        /// axis; a weld with no related edge is accepted.
        /// </summary>
        public static bool GetIsEdgeWeld(IWeld weld, IConnectedBeam beam)
        {
            if (beam.IsUncoiled || ConnectionModelHelper.IsColdFormed(beam))
            {
                // selected weld can be an edge weld, but but this condition depended on the edge direction
                if (weld.Geometry.RelatedPltEdge != null && GeomOperation.IsCollinear(weld.Geometry.RelatedPltEdge.GetVectorX(), beam.LCS.AxisX))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the ER cross-section type is treated as cold-formed; every other type returns
        /// false.
        /// </summary>
        public static bool IsColdFormed(IConnectedBeam edgeBeam)
        {
            if (edgeBeam.CrossSection.CrossSectionType == CrossSectionType.ER)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For any weld on the model, returns the first beam of the weld. If a connded plate or none immediate beam is found, nothing is returned
        /// </summary>
        /// <param name="connectionModel"></param>
        public static IDictionary<IWeld, IConnectedBeam> GetWeldBeamPairs(IConnectionModel connectionModel)
        {
            // Welds that touch a beam directly take their beam from GetRODparts and are dropped if
            // that lookup fails. Other welds take the beam owning their second plate first, then
            // the beam owning their first plate. Welds skipped for null or missing UseMPC, and
            // welds with no beam found, are left out of the result.
            IDictionary<IWeld, IConnectedBeam> retval = new Dictionary<IWeld, IConnectedBeam>();
            foreach (var wldPair in connectionModel.Welds)
            {
                IWeld wld = wldPair.Value;
                if (wld == null)
                {
                    continue;
                }

                if (!wld.UseMPC)
                {
                    continue;
                }

                if (RodWelded(wld))
                {
                    IConnectedBeam extremitiesBeam = null;
                    IPlate rodPlate = null;
                    if (AnalysisModelCreatorOperations.GetRODparts(wld, ref extremitiesBeam, ref rodPlate))
                    {
                        retval.Add(wld, extremitiesBeam);
                    }
                    continue;
                }

                // The second connected part is tried first. A beam found this way is accepted
                // without the direction test applied to the first-part fallback below.
                IConnectedBeam beam = AnalysisModelCreatorOperations.GetPlateBeam((wld.ConnectedParts[1] as IPlate), connectionModel);
                if (beam == null)
                {
                    beam = AnalysisModelCreatorOperations.GetPlateBeam((wld.ConnectedParts[0] as IPlate), connectionModel);
                    if (beam != null)
                    {
                        // The fallback beam is discarded when the first segment of the weld line
                        // runs along the beam axis, so such welds end up unpaired.
                        IVector3D weldVec = wld.Geometry.Line1[0].GetVectorX();
                        if (GeomOperation.IsCollinear(beam.LCS.AxisX, weldVec))
                        {
                            beam = null;
                        }
                    }
                }

                if (beam == null)
                {
                    continue;
                }
                retval.Add(wld, beam);
            }
            return retval;
        }

        /// <summary>
        /// True if any connected part, at any position, is a beam; an empty parts list gives false.
        /// </summary>
        public static bool RodWelded(IWeld wld)
        {
            foreach (IWeldable obj in wld.ConnectedParts)
            {
                if (obj is IConnectedBeam)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects distinct non-null base plates in the order they are first met. The list
        /// Contains check drops repeats, and empty input gives an empty list.
        /// </summary>
        public static IList<IPlate> BasePlates(IList<IAnchorGrid> agrids)
        {
            IList<IPlate> retval = new List<IPlate>();
            foreach (var agrid in agrids)
            {
                if (agrid.BasePlate == null)
                {
                    continue;
                }

                if (retval.Contains(agrid.BasePlate))
                {
                    continue;
                }

                retval.Add(agrid.BasePlate);
            }
            return retval;
        }

        /// <summary>
        /// Get anchor grids placed on the same concrete block as the given grid
        /// </summary>
        /// <param name="agrid"></param>
        /// <param name="connectionModel"></param>
        public static IList<IAnchorGrid> AnchorGridsGroup(IAnchorGrid agrid, IConnectionModel connectionModel)
        {
            // Concrete blocks are compared with ==, which on interface types is reference
            // equality. The result includes the given grid itself when it is in the model, and
            // grids with a null block match a given grid whose block is also null.
            IList<IAnchorGrid> agrids = new List<IAnchorGrid>();
            foreach (var ag in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                if (agrid.ConcreteBlock != ag.ConcreteBlock)
                {
                    continue;
                }
                agrids.Add(ag);
            }
            return agrids;
        }

        /// <summary>
        /// Only anchor grids are searched. The first grid holding a fastener with that UniqueId is
        /// returned, or null when none matches.
        /// </summary>
        public static IAnchorGrid AnchorGrid(int selectedBoltID, IConnectionModel connectionModel)
        {
            foreach (var g in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                foreach (var fastener in g.Fasteners)
                {
                    if (selectedBoltID == fastener.UniqueId)
                    {
                        return g;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Is checking interaction for anchors? ( IConnector.BoltCapacityC ) - Serviceability bolt requirement
        /// </summary>
        public static bool AreAllBoltsShearTypesInteraction(IConnectionModel connectionModel)
        {
            // Only grids of type IBoltGrid are tested, and the first non-interaction grid ends the
            // scan. A model without bolt grids returns true.
            foreach (var grid in connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
            {
                if (grid.ApplyInteractionBolt != BoltShearType.Interaction)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false at the first anchor grid that is not straight, and true when every anchor
        /// grid is straight or there are none.
        /// </summary>
        public static bool AreAnchorsStraight(IConnectionModel connectionModel)
        {
            foreach (var g in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                if (g.AnchorTypeData != AnchorType.Straight)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Get dictionary with anchor blocks and list of anchor grids to check if anchors have all same data
        /// </summary>
        public static IDictionary<IConcreteBlock, IList<IAnchorGrid>> AnchoringBlocks(IConnectionModel connectionModel)
        {
            // Groups anchor grids by their concrete block, keeping the model's grid order within
            // each list. Every anchor grid needs a non-null block, because Dictionary rejects null
            // keys.
            IDictionary<IConcreteBlock, IList<IAnchorGrid>> blocks = new Dictionary<IConcreteBlock, IList<IAnchorGrid>>();
            foreach (var g in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                IList<IAnchorGrid> grids = null;
                if (blocks.TryGetValue(g.ConcreteBlock, out grids))
                {
                    grids.Add(g);
                }
                else
                {
                    grids = new List<IAnchorGrid>();
                    grids.Add(g);
                    blocks.Add(g.ConcreteBlock, grids);
                }
            }
            return blocks;
        }

        /// <summary>
        /// Flattens the per-connector point lists into one list and projects each point onto the XY
        /// plane of lcs along its local Z. Each projected point carries its connector id, so slot
        /// end points share the id of their bolt centre. Example: a point at local (0.1, 0.05,
        /// 0.02) becomes local (0.1, 0.05, 0) before being mapped back to global coordinates.
        /// </summary>
        public static IList<IPoint3D> GetBoltsInGcsInplate(IDictionary<int, IList<IPoint3D>> boltsInGcs, IMatrix44 lcs)
        {
            var interactionBoltsInPlate = new List<IPoint3D>();
            foreach (var item in boltsInGcs)
            {
                foreach (var point in item.Value)
                {
                    // it is point projected to the plate
                    IPoint3D boltInPlate = lcs.TransformToLCS(point);
                    // Zeroing the local Z is what does the projection; the local X and Y are kept.
                    boltInPlate.Z = 0;
                    IPoint3D boltInPlateProjected = lcs.TransformToGCS(boltInPlate);

                    (boltInPlateProjected as Point3D).Id = item.Key;
                    interactionBoltsInPlate.Add(boltInPlateProjected);
                }
            }
            return interactionBoltsInPlate;
        }

        /// <summary>
        /// Returns one entry per connector, keyed by UniqueId, so duplicate ids would make Add
        /// throw. Each entry holds the bolt centre, which is mapped from the grid position at Z = 0
        /// through the grid LCS. Two slot end points are added only when the checked plate is the
        /// grid's first connected plate and the hole is slotted (SizeFactor above 1).
        /// </summary>
        public static IDictionary<int, IList<IPoint3D>> GetBoltsInGcs(IList<IConnector> connectors, IFastenerGrid grid, IPlate checkedPlate)
        {
            IMatrix44 gridPlateLcs = null;
            // Only the first connected part is used to find the plate whose LCS orients the slots.
            IPlate connectedPlate = grid.ConnectedParts.FirstOrDefault().Plate;
            if (connectedPlate != null)
            {
                gridPlateLcs = connectedPlate.LCS;
            }

            double innerHoleRadius = GetHoleRadius(grid);
            IDictionary<int, IList<IPoint3D>> boltsInGcs = new Dictionary<int, IList<IPoint3D>>(connectors.Count);

            foreach (var connector in connectors)
            {
                IList<IPoint3D> retval = new List<IPoint3D>();

                Point positionInGrid = connector.PositionInGrid;
                Point3D point = new Point3D(positionInGrid.X, positionInGrid.Y, 0);

                IPoint3D pointInGcs = grid.LCS.TransformToGCS(point);
                retval.Add(pointInGcs);

                if ((checkedPlate == connectedPlate) && connector.Properties.SizeFactor > 1 && gridPlateLcs != null)
                {
                    // Because the copy is deep, the origin and rotation changes below stay in the
                    // slot frame and leave the plate's LCS untouched.
                    IMatrix44 matrixSlot = new Matrix44(gridPlateLcs);// creates deep copy
                    matrixSlot.Origin = pointInGcs;
                    matrixSlot.Rotate(connector.Properties.SlottedHoleAngle, matrixSlot.AxisZ);
                    // Example: an inner radius of 0.011 and a SizeFactor of 2 give a shift of
                    // 0.011*2*0.5 = 0.011 on each side of the centre. The shift runs along the
                    // slot axis, which is rotated by SlottedHoleAngle about the plate normal.
                    double posShift = innerHoleRadius * connector.Properties.SizeFactor * 0.5;

                    IPoint3D pointMinus = matrixSlot.TransformToGCS(new Point3D(posShift, 0, 0));
                    IPoint3D pointPlus = matrixSlot.TransformToGCS(new Point3D(-posShift, 0, 0));

                    retval.Add(pointMinus);
                    retval.Add(pointPlus);
                }
                boltsInGcs.Add(connector.UniqueId, retval);
            }
            return boltsInGcs;
        }

        /// <summary>
        /// The radius is half of the diameter plus a 0.001 clearance, unless BoreHole is larger
        /// than the diameter, in which case it is half of BoreHole. Example: a diameter of 0.020
        /// with no larger bore gives 0.0105, while a bore of 0.022 gives 0.011.
        /// </summary>
        public static double GetHoleRadius(IFastenerGrid grid)
        {
            const double defaultValue = 1.0;
            double dh;

            double clearance = defaultValue / 1000; // holeClearance is not defined for some grids = use 1mm
            dh = (grid.FastenerProperties.Diameter + clearance) * 0.5;
            if (grid.FastenerProperties.BoreHole > grid.FastenerProperties.Diameter)
            {
                dh = grid.FastenerProperties.BoreHole * 0.5;
            }

            return dh;
        }

        /// <summary>
        /// True as soon as the model holds at least one anchor grid.
        /// </summary>
        public static bool GetIsDataBp(IConnectionModel connectionModel)
        {
            return connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().Any();
        }

        /// <summary>
        /// Example: a plate on beam "B1" is named "B1-" followed by its short part-type name with
        /// sequence. A plate owned by no beam keeps its own Name.
        /// </summary>
        public static string GetPlateName(IPlate item, IConnectionModel connModel)
        {
            string result = string.Empty;
            string nameOfBeam = string.Empty;
            if (TryGetBeam(item, connModel, out nameOfBeam))
            {
                result = nameOfBeam + "-" + ConnectedBeamTools.GetPartTypeNameShortWithSequence(item);
            }
            else
            {
                result = item.Name;
            }

            return result;
        }

        /// <summary>
        /// Scans beams in the model's enumeration order and returns the first beam that holds this
        /// exact plate instance. On failure beamName is set to an empty string.
        /// </summary>
        public static bool TryGetBeam(IPlate item, IConnectionModel connModel, out string beamName)
        {
            foreach (var beamItem in connModel.Beams)
            {
                IConnectedBeam beam = beamItem.Value;
                foreach (var plateItem in beam.Plates)
                {
                    if (plateItem.Value == item)
                    {
                        beamName = beam.Name;
                        return true;
                    }
                }
            }

            beamName = string.Empty;
            return false;
        }

        /// <summary>
        /// Works on a copy of the plate LCS with its origin moved to zero, so only orientation
        /// matters and the plate itself is not changed. The copy is rotated about Z and then about
        /// Y using angles taken from the plate normal. The result is read from the rotated local X
        /// axis projected onto the global YZ plane. System.Windows.Vector.AngleBetween returns
        /// signed degrees, so the result is in degrees, and each rotation converts with /180*PI.
        /// </summary>
        public static double CalculatePlateAngle(this IPlate plate)
        {
            Matrix44 plInPlaneCS = new Matrix44(plate.LCS);
            GeomOperation.SetOrigin(plInPlaneCS, new System.Windows.Media.Media3D.Point3D(0, 0, 0));

            Vector3D zInPlate = new Vector3D(0, 0, 1);
            Vector3D pZInPlate = plInPlaneCS.TransformToGCS(zInPlate);

            WinVector pZVecXZ = new WinVector(pZInPlate.DirectionX, pZInPlate.DirectionZ);

            WinVector a = new WinVector(pZInPlate.DirectionX, pZInPlate.DirectionY);
            WinVector zM = new WinVector(1, 0);

            bool hasToXZ = true;
            bool hasToYZ = true;
            // A vertical normal has a zero-length XY projection and no defined angle, so the Z
            // rotation is skipped.
            if (a.Length.IsZero())
            {
                hasToYZ = false;
            }

            if (hasToYZ)
            {
                // This is the signed angle from the normal's XY projection to global X.
                double angleToRotateGlobalPlaneXZ = WinVector.AngleBetween(a, zM);
                plInPlaneCS.Rotate(angleToRotateGlobalPlaneXZ / 180 * Math.PI, Axis.Z);
                pZInPlate = plInPlaneCS.TransformToGCS(zInPlate);
            }

            pZVecXZ = new WinVector(pZInPlate.DirectionX, pZInPlate.DirectionZ);
            // The Y member of this 2D vector holds the normal's global Z component; when it is
            // zero, the Y rotation is skipped.
            if (pZVecXZ.Y.IsZero())
            {
                hasToXZ = false;
            }

            if (hasToXZ)
            {
                double angleToRotateGlobalPlaneXY = WinVector.AngleBetween(zM, pZVecXZ);
                plInPlaneCS.Rotate(angleToRotateGlobalPlaneXY / 180 * Math.PI, Axis.Y);
            }

            pZInPlate = plInPlaneCS.TransformToGCS(zInPlate);

            Vector3D pXInLocal = plInPlaneCS.TransformToGCS(new Vector3D(1, 0, 0));
            WinVector xM1 = new WinVector(1, 0);
            // The rotated local X is projected onto global Y and Z, and its angle is measured from
            // the Y direction.
            WinVector pXVecXY = new WinVector(pXInLocal.DirectionY, pXInLocal.DirectionZ);

            double angleFinal = System.Windows.Vector.AngleBetween(xM1, pXVecXY);

            // When that angle is zero, the rotated local Y axis projected onto the same plane is
            // measured from the Z direction instead.
            if (angleFinal.IsZero())
            {
                Vector3D pYInPlate = plInPlaneCS.TransformToGCS(new Vector3D(0, 1, 0));
                WinVector yM1 = new WinVector(0, 1);
                WinVector pYVecXY = new WinVector(pYInPlate.DirectionY, pYInPlate.DirectionZ);
                double angle2 = WinVector.AngleBetween(yM1, pYVecXY);

                return angle2;
            }

            return angleFinal;
        }

        /// <summary>
        /// Re-keys plates by their own UniqueId; two plates with the same UniqueId would make Add
        /// throw.
        /// </summary>
        public static IDictionary<int, IPlate> GetUniqueIdPlates(IDictionary<int, IPlate> items)
        {
            IDictionary<int, IPlate> retval = new Dictionary<int, IPlate>(items.Count);
            foreach (var item in items)
            {
                retval.Add(item.Value.UniqueId, item.Value);
            }
            return retval;
        }

        /// <summary>
        /// Get unique if welds, check plastification aplication as well
        /// </summary>
        public static IDictionary<int, IWeld> GetUniqueIdWelds(this IDictionary<int, IWeld> items, bool applyPlasticWeldElements)
        {
            // When plastic weld elements apply, filling the result is delegated entirely to
            // SetUniqueIdPlasticWelds. Otherwise welds are re-keyed by UniqueId, as for plates.
            IDictionary<int, IWeld> retval = new Dictionary<int, IWeld>(items.Count);
            if (applyPlasticWeldElements)
            {
                AnalysisModelCreatorOperations.SetUniqueIdPlasticWelds(items, retval);
                return retval;
            }

            foreach (var item in items)
            {
                retval.Add(item.Value.UniqueId, item.Value);
            }
            return retval;
        }

        /// <summary>
        /// Takes the lowest yield strength over all plates that have a material, each evaluated at
        /// its thickness. Starting from 1.0E9 means that a model with no such plates returns 1.0E9,
        /// while a null model returns 2.35E+8.
        /// </summary>
        public static double MaterialMinFy(IConnectionModel connectionModel)
        {
            if (connectionModel != null)
            {
                double minFy = 1.0E9;

                foreach (var item in connectionModel.AllPlates)
                {
                    if (item.Value.Material != null)
                    {
                        double tmpFy = AnalysisModelCreatorOperations.GetMaterialFy(item.Value.Material, item.Value.Thickness);
                        if (minFy > tmpFy)
                        {
                            minFy = tmpFy;
                        }
                    }
                }
                return minFy;
            }
            return 2.35E+8;
        }

        /// <summary>
        /// Without fastener data, the default bolt assembly name for the design code is looked up,
        /// and its data is used to build the assembly.
        /// </summary>
        public static Tuple<BoltAssemblyData, MaterialData> GetBoltAssemblyFromFastenerData(Unity.IUnityContainer container, FastenerMprlData mprlId, CodeType designCode, IMaterialContainerConversionTable convTable)
        {
            if (mprlId == null)
            {
                var defaultBoltAssemblyName = ConnectionModelHelperLite.GetDefaultBAName(designCode);
                mprlId = ConnectionModelHelperLite.GetFastenerDataByName(designCode, defaultBoltAssemblyName);
            }

            return ConnectionModelHelperLite.CreateBoltAssemblyFromFastenerData(container, mprlId, designCode, convTable);
        }

        /// <summary>
        /// Same construction as above, but the fastener data is always resolved from the given
        /// name.
        /// </summary>
        public static Tuple<BoltAssemblyData, MaterialData> GetBoltAssemblyDataByName(Unity.IUnityContainer container, string boltAssemblyName, CodeType designCode, IMaterialContainerConversionTable convTable)
        {
            var mprlId = ConnectionModelHelperLite.GetFastenerDataByName(designCode, boltAssemblyName);
            return ConnectionModelHelperLite.CreateBoltAssemblyFromFastenerData(container, mprlId, designCode, convTable);
        }

        /// <summary>
        /// Finds the table element whose name matches and returns null when there is none. It then
        /// loads that element as a bolt assembly and its bolt grade element, and builds material
        /// data from the grade name and table with Id 0 and type Bolt. The element found is assumed
        /// to be an IBoltAssembly.
        /// </summary>
        public static SyneLin.WsLibCssService.MaterialMprlData ExtractMaterialMprlData(SyneLin.WsLibCssService.FastenerMprlData mprlId, SyneLin.WsLibCssService.CodeType codeType)
        {
            var fastenerHeader = MprlSimpleService.GetMprlElements(mprlId.TableId).FirstOrDefault(ob => ob.Name == mprlId.Name);
            if (fastenerHeader == null)
            {
                return null;
            }

            var fastenerData = MprlSimpleService.GetMprlElement(mprlId.TableId, fastenerHeader.UniqueElementId) as SyneLin.MprlModel.Fasteners.IBoltAssembly;
            var materialData = MprlSimpleService.GetMprlElement(fastenerData.BoltGradeTableID, fastenerData.BoltGradeID);

            return new SyneLin.WsLibCssService.MaterialMprlData()
            {
                CountryCode = mprlId.CountryCode,
                Id = 0,
                Name = materialData.Name,
                TableId = fastenerData.BoltGradeTableID,
                Type = MaterialType.Bolt,
            };
        }



        /// <summary>
        /// Parts registered under the operation id are returned directly. Otherwise, for a positive
        /// id, the parts are derived from the operation's parameters, and only the first matching
        /// parameter type is used. Passing addBeamPlates as false makes beam-cut and base-plate
        /// operations return an empty list. The list may contain repeats.
        /// </summary>
        public static IList<IConnectionPart> GetPartsAssociatedWithOperation(IConnectionModel model, int opCommandID, bool addBeamPlates = true)
        {
            var retval = new List<IConnectionPart>();
            var items = model.PartsByOperationId(opCommandID);
            if (items.Any())
            {
                foreach (var item in items)
                {
                    retval.Add(item);
                }
            }
            else if (opCommandID > 0)
            {

                // An operation with no parameters yields an empty list.
                if (!model.Parameters.ContainsKey(opCommandID)) { return retval; }

                var parameters = model.Parameters[opCommandID];
                if (parameters is IPlateOpeningParam)
                {
                    retval.Add((parameters as IPlateOpeningParam).Plate);
                }
                else if (parameters is ICutPlateParam)
                {
                    retval.Add((parameters as ICutPlateParam).ModifiedPlate);
                }
                else if (parameters is ICutBeamByBeamParam)
                {
                    if (!addBeamPlates)
                    {
                        return retval;
                    }
                    var modifiedBeam = (parameters as ICutBeamByBeamParam).ModifiedObject;
                    if (modifiedBeam != null)
                    {
                        foreach (var item in modifiedBeam.Plates)
                        {
                            retval.Add(item.Value);
                        }
                    }
                }
                else if (parameters is IBasePlateParam)
                {
                    if (!addBeamPlates)
                    {
                        return retval;
                    }
                    var column = (parameters as IBasePlateParam).Column;
                    if (column != null)
                    {
                        foreach (var item in column.Plates)
                        {
                            retval.Add(item.Value);
                        }
                    }
                }
                else if (parameters is IGussetParam)
                {
                    IGussetParam gusset = parameters as IGussetParam;
                    // A gusset contributes its target plate only when it is connected to something
                    // and that plate is set.
                    if (gusset.ConnectedTo != ConnectedToType.None && gusset.ConnectedToPlate != null)
                    {
                        retval.Add(gusset.ConnectedToPlate);
                    }
                }
                else if (parameters is ICleatParam)
                {
                    // Matches beams whose OperationId, after subtracting 0x60000000 and the sub id
                    // shifted left 16 bits, equals the command id. Example: id 5 with sub id 1
                    // matches OperationId 0x60010005, and all plates of matching beams are added.
                    model.Beams.Values
                        .Where(b => (b.OperationId - 0x60000000 - (b.OperationSubId << 16)) == opCommandID) // cleat beams
                        .ForEach(c => c.Plates.Values.ForEach(p => retval.Add(p)));
                }
                else if (parameters is IAddedMemberParam)
                {
                    // Matches beams whose OperationId minus 0x40000000 equals the command id; for
                    // example, id 5 matches 0x40000005.
                    model.Beams.Values
                        .Where(b => (b.OperationId - 0x40000000) == opCommandID) // added member
                        .ForEach(c => c.Plates.Values.ForEach(p => retval.Add(p)));
                }
                else if (parameters is IConnectorGridParam)
                {
                    model.ConnectorGrids.Values
                        .Where(g => g.OperationId == opCommandID)
                        .ForEach(g =>
                        {
                            // The grid itself is listed only when it has no original fasteners.
                            // Its connected plates, and an anchor grid's base plate, are added
                            // either way.
                            if (!g.OriginalFasteners.Any())
                            {
                                retval.Add(g);
                            }
                            retval.AddRange(g.ConnectedParts.Select(cp => cp.Plate));
                            IAnchorGrid ag = g as IAnchorGrid;
                            if (ag != null && ag.BasePlate != null)
                            {
                                retval.Add(ag.BasePlate);
                            }
                        });
                }
            }
            return retval;
        }
    }
}
