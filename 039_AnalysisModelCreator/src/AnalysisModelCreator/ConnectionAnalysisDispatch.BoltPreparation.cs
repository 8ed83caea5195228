/*
 * Builds the finite-element representation of every non-anchor bolt grid in a connection. For each
 * pair of consecutive plates a grid passes through, one bush property is made and shared by all of
 * that pair's connectors. Each connector gets a 1D element between nodes meshed on the two plate
 * mid planes, and its ids are recorded in the model's bolt and connector maps. When bolt holes are
 * modelled, the hole nodes are tied to each bolt node by an RBE3 element built in ConnectToPlates
 * from contact points gathered by GetInternalContactPointsForHole.
 */
namespace AnalysisModelCreator
{
    using AnalysisModel;
    using CI.Common;
    using CI.Geometry3D;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Connection analysis dispatch
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        private void PrepareBolts(IAnalysisModel analysisModel, IConnectionModel connection)
        {
            // Anchor bolts are built before the loop, and the filter on the next line skips every
            // grid whose IsAnchor returns true, so no grid is processed twice.
            this.BuildAnchorBolts(connection);

            var boltGrids = connection.BoltGrids.OfType<IBoltGrid>().Where(b => !b.IsAnchor());
            foreach (var boltGrid in boltGrids)
            {
                var connectors = boltGrid.Connectors;
                var connectorBoltGrid = boltGrid;
                var isShearWithoutPreload = connectorBoltGrid != null
                    && connectorBoltGrid.BoltShearType == BoltShearType.ShearWithoutPreload;
                IDictionary<int, Node> boltNodes = new Dictionary<int, Node>(connectors.Count);
                IDictionary<int, Node> nextBoltNodes = new Dictionary<int, Node>(connectors.Count);
                // Stays true until the first plate pair that has connectors is finished. Only that
                // pair punches and connects the hole in its first plate, because every later
                // pair's first plate was already handled as the previous pair's next plate.
                var firstHole = true;
                // With n parts there are n - 1 segments. For example, three plates give iPlate 0
                // and 1, with plateIsLast true at 1. Fewer than two parts create nothing.
                for (var iPlate = 0; iPlate < boltGrid.Parts.Count - 1; iPlate++)
                {
                    var plateIsFirst = iPlate == 0;
                    var plateIsLast = iPlate == boltGrid.Parts.Count - 2;

                    var platesPair = boltGrid.Parts[iPlate].Plate;
                    var platesNextPair = boltGrid.Parts[iPlate + 1].Plate;
                    double stressArea = 0;
                    double sectionArea = 0;
                    // Each plate's volume is divided by its gross area. The pair member with the
                    // smaller product then supplies stressArea and sectionArea for the bush
                    // property.
                    var plateArea1 = platesPair.GetVolume() / platesPair.GrossArea;
                    var plateArea2 = platesNextPair.GetVolume() / platesNextPair.GrossArea;
                    var volume1 = plateArea1 * platesPair.GrossArea;
                    var volume2 = plateArea2 * platesNextPair.GrossArea;

                    if (volume1 < volume2)
                    {
                        stressArea = platesPair.GrossArea;
                        sectionArea = plateArea1;
                    }
                    else
                    {
                        stressArea = platesNextPair.GrossArea;
                        sectionArea = plateArea2;
                    }

                    // The gauge passed to the bush property is the mean of the two gross areas.
                    var gauge = (platesPair.GrossArea + platesNextPair.GrossArea) * 0.5;

                    if (!this.PlatesAreConnected(analysisModel, platesPair, platesNextPair))
                    {
                        this.ConnectPlates(analysisModel, platesPair, platesNextPair);
                    }

                    if (connectors.Any())
                    {
                        // One property is created per plate pair from the first connector and then
                        // reused by every connector of the pair through PropertyId. The id counter
                        // is advanced only after the property is registered.
                        var bush = this.PBush20(this.lastPropertyId, connectors[0], boltGrid, stressArea, sectionArea, gauge, analysisModel.MaterialsHelper().GetSteelMaterialElasticId());
                        this.CreateBush20Element(bush, connectors[0]);
                        analysisModel.BushPropertyHelper().AddBush20Property(bush);
                        this.lastPropertyId++;

                        boltNodes = nextBoltNodes;
                        nextBoltNodes = new Dictionary<int, Node>(connectors.Count);
                        var boltGridLcs = boltGrid.LCS as Matrix44;
                        foreach (var connector in connectors)
                        {
                            Point localPoint2d = connector.Position;
                            var localPoint = new Point3D(localPoint2d.X, localPoint2d.Y, 0);
                            var globalPoint = GeomOperation.TransformToGCS(boltGrid.LCS, localPoint);
                            IPoint3D pointOnPlate = new Point3D(globalPoint.X, globalPoint.Y, globalPoint.Z);
                            IPoint3D pointOnNextPlate = new Point3D(globalPoint.X, globalPoint.Y, globalPoint.Z);

                            // project the bolt axis point to the mid planes of both plates
                            var pointInPlateLcs = GeomOperation.TransformToLCS(platesPair.LCS, pointOnPlate);
                            pointInPlateLcs.Z = 0;
                            pointOnPlate = GeomOperation.TransformToGCS(platesPair.LCS, pointInPlateLcs);
                            var pointInNextPlateLcs = GeomOperation.TransformToLCS(platesNextPair.LCS, pointOnNextPlate);
                            pointInNextPlateLcs.Z = 0;
                            var projectedOnNextPlate = GeomOperation.TransformToGCS(platesNextPair.LCS, pointInNextPlateLcs);

                            Node boltNode;
                            if (!boltNodes.TryGetValue(connector.Id, out boltNode))
                            {
                                // create node to create bush element
                                boltNode = this.Mesh(pointOnPlate, analysisModel);
                            }

                            // Dictionary.Add throws if two connectors in a grid share an id.
                            var nextBoltNode = this.Mesh(projectedOnNextPlate, analysisModel);
                            nextBoltNodes.Add(connector.Id, nextBoltNode);

                            IFemElement1D element = new FemElement1D();
                            element.BeginNodeId = boltNode.Id;
                            element.EndNodeId = nextBoltNode.Id;
                            // The post-increment hands out a unique id and leaves the counter
                            // ready for the next element. RBE3 elements in ConnectToPlates draw
                            // from the same counter.
                            element.Id = this.lastElemen1DId++;

                            // The element orientation vector is the X axis of the bolt grid LCS.
                            var secondAxis = boltGridLcs.AxisX;
                            element.SecondAxisX = secondAxis.DirectionX;
                            element.SecondAxisY = secondAxis.DirectionY;
                            element.SecondAxisZ = secondAxis.DirectionZ;
                            element.PropertyId = bush.Id;
                            element.Length = GeomOperation.Distance(boltNode, nextBoltNode);
                            SetElementReleases(element, null, null, false);
                            analysisModel.Elements1D.Add(element);

                            var elementList = new List<IFemElement1D> { element };
                            // The key encodes the segment index. For example, connector 3 on
                            // segment 2 with an offset of 1000 gives 2003. Keys stay distinct only
                            // while connector ids are below elementIdOffset.
                            var boltElementId = connector.Id + (iPlate * this.elementIdOffset);
                            analysisModel.BoltElements.Add(boltElementId, elementList);

                            IList<int> boltElementIds;
                            // Collects, per connector, the keys of all its segment elements across
                            // every plate pair.
                            if (!analysisModel.ConnectorElementIds.TryGetValue(connector.Id, out boltElementIds))
                            {
                                boltElementIds = new List<int>();
                                analysisModel.ConnectorElementIds.Add(connector.Id, boltElementIds);
                            }

                            boltElementIds.Add(boltElementId);

                            if (this.meshSetup.ModelBoltHoles)
                            {
                                if (firstHole)
                                {
                                    var punchedId = this.PunchedMesh(analysisModel, connector, boltNode, platesPair);
                                    // Contact meshes are captured only for grids that are not
                                    // shear-without-preload. The punch, extra hole elements and
                                    // RBE3 tie still happen for both kinds.
                                    if (!isShearWithoutPreload)
                                    {
                                        this.CaptureObjectMesh(analysisModel, connector.Id, punchedId, platesPair, this.internalContactPoints, this.externalContactPoints);
                                    }

                                    this.CreateAdditionalElementsToHole(analysisModel, boltNode, platesPair, connector);
                                    var holePoints = this.GetInternalContactPointsForHole(connector.Id, platesPair, this.internalContactPoints, this.externalContactPoints);
                                    // The first plate is treated as outer only when it is part 0.
                                    // Depending elements are deleted only when the bolt's gripped
                                    // length exceeds 1.
                                    this.ConnectToPlates(boltNode, holePoints, plateIsFirst, connector.Bolt.GrippedLength() > 1, isShearWithoutPreload, analysisModel);
                                }

                                if (!isShearWithoutPreload)
                                {
                                    this.CaptureObjectMesh(analysisModel, connector.Id, nextBoltNode.MeshId, platesNextPair, this.internalContactPoints, this.externalContactPoints);
                                }

                                this.CreateAdditionalElementsToHole(analysisModel, nextBoltNode, platesNextPair, null);
                                var nextHolePoints = this.GetInternalContactPointsForHole(connector.Id, platesNextPair, this.internalContactPoints, this.externalContactPoints);
                                // The next plate is treated as outer only for the last pair, and
                                // its depending elements are never deleted.
                                this.ConnectToPlates(nextBoltNode, nextHolePoints, plateIsLast, false, isShearWithoutPreload, analysisModel);
                            }
                        }

                        firstHole = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns hole nodes for one bolt and plate, interleaved internal then external at each
        /// index. The list is empty if either map lacks the bolt id or the plate, or if the two
        /// lists differ in length. Each entry is cast with as, so a point that is not a Node
        /// becomes a null entry.
        /// </summary>
        private IList<Node> GetInternalContactPointsForHole(int boltId, IPlate plate, IDictionary<int, IDictionary<IPlate, IList<IPoint3D>>> internalContactPoints, IDictionary<int, IDictionary<IPlate, IList<IPoint3D>>> externalContactPoints)
        {
            var position = new List<Node>();

            IDictionary<IPlate, IList<IPoint3D>> internalDictionaryForIndex = null;
            if (internalContactPoints.TryGetValue(boltId, out internalDictionaryForIndex))
            {
                IDictionary<IPlate, IList<IPoint3D>> externalDictionaryForIndex = null;
                if (externalContactPoints.TryGetValue(boltId, out externalDictionaryForIndex))
                {
                    var isInternalDictionary = internalDictionaryForIndex.TryGetValue(plate, out var listInternal);
                    var isExternalDictionary = externalDictionaryForIndex.TryGetValue(plate, out var listExternal);

                    if (isInternalDictionary && isExternalDictionary && listInternal.Count == listExternal.Count)
                    {
                        for (var j = 0; j < listInternal.Count; j++)
                        {
                            position.Add(listInternal[j] as Node);
                            position.Add(listExternal[j] as Node);
                        }
                    }
                }
            }

            return position;
        }

        private void ConnectToPlates(
            Node boltNode,
            IList<Node> positionPair,
            bool isOuterPlate,
            bool deleteDependingElements,
            bool isShearWithoutPreload,
            IAnalysisModel analysisModel)
        {
            // Ties the bolt node to the hole nodes as the reference of an RBE3, with every
            // dependent node weighted 1.
            IRbe3 rbe3 = new Rbe3();
            analysisModel.Rbe3Elements.Add(rbe3);
            rbe3.Id = this.lastElemen1DId++;

            rbe3.ReferenceNodeId = boltNode.Id;
            // This default reference DoF remains in two cases: holes not modelled on a preloaded
            // grid, and an outer plate on a shear-without-preload grid.
            rbe3.ReferenceDoF = new DegreeOfFreedom(44);

            if (!isShearWithoutPreload)
            {
                // For preloaded grids with modelled holes, outer and inner plates get different
                // reference DoFs. Move behaviour is enabled, and the caller decides whether
                // depending elements are deleted.
                if (this.meshSetup.ModelBoltHoles)
                {
                    if (isOuterPlate)
                    {
                        rbe3.ReferenceDoF = new DegreeOfFreedom(266);
                    }
                    else
                    {
                        rbe3.ReferenceDoF = new DegreeOfFreedom(275);
                    }

                    rbe3.DoMoveBehavior = true;
                    (rbe3 as Rbe3).DeleteDependingElements = deleteDependingElements;
                }
            }
            else if (!isOuterPlate)
            {
                rbe3.ReferenceDoF = new DegreeOfFreedom(282);
                rbe3.DoMoveBehavior = true;
                (rbe3 as Rbe3).DeleteDependingElements = true;
            }

            // Records the RBE3 id in the dispatch's own list, in addition to the model's
            // Rbe3Elements collection.
            this.rbe3ElementIds.Add(rbe3.Id);

            // An empty position list yields an RBE3 with a reference node and no dependent nodes.
            foreach (var node in positionPair)
            {
                rbe3.SetNodeWithWeightFactor(node.Id, 1);
            }
        }
    }
}
