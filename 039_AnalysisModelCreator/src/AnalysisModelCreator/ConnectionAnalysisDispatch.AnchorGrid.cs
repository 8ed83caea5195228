/*
 * Builds the finite-element model of a base plate's anchor grid. For each anchor it places a node
 * in the base plate and a top node above it, and joins them with a chain of bush, beam and bush.
 * It then ties the plate nodes into the plate mesh and passes the top nodes to the
 * elastomeric-bearing builder. Property ids and 1D element ids come from shared counters
 * (lastPropertyId, lastElemen1DId) that each creation step advances. The upper bush of each anchor
 * is stored under the connector id, and the lower bush under that id plus elementIdOffset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using AnalysisModel;
using AnalysisModelMesher;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using CI.BasicTypes;
using SyneLin.Connections;
using PrideZa.Diagnostics;
using CI.Material;
using PrideZa.ConnectionBasicTypes;
using CI.StructuralElements;
using System.Collections.Concurrent;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        #region Shear
        /// <summary>
        /// existingNodes, when given, maps connector ids to plate nodes already in the mesh. Those
        /// nodes are reused instead of creating new ones.
        /// </summary>
        private void AddAnchorGridElements(IAnchorGrid anchorGrid, IAnalysisModel analysisModel, IDictionary<int, Node> existingNodes)
        {
            IList<IConnector> rowConnectors = anchorGrid.RowConnectors;
            // This runs before the connector check, so it is called even for a grid with no
            // anchors.
            this.CfmPresumedContactStress(connectionModel);

            // Nothing is added unless the grid has anchors and a foundation.
            if (rowConnectors.Any())
            {
                IPlate basePlate = anchorGrid.BasePlate;
                double criticalPlateOffset = 0;
                if (anchorGrid.Foundation != null)
                {
                    // The critical-plate offset is nonzero only when shear is carried without a
                    // welded lug and contact covers all vertical sides and the bottom. It raises
                    // every top node by that amount.
                    if (anchorGrid.ShearForceTransferMethod == ShearForceTransferMethods.WithoutWeldedShearLug && anchorGrid.Contact != null)
                        if (anchorGrid.Contact.BasePlateContactType == BasePlateContactType.AllVerticalSidesAndBottomUniformStress || anchorGrid.Contact.BasePlateContactType == BasePlateContactType.AllVerticalSidesAndBottomInCfmArea)
                            criticalPlateOffset = GetBScriticalPlate(anchorGrid.Contact);

                    // Maps each plate node to its anchor radius for CreateElementsForPlate.
                    // Dictionary.Add throws if two connectors resolve to the same existing node.
                    IDictionary<Node, double> plateNodes = new Dictionary<Node, double>(rowConnectors.Count);

                    IList<Node> topNodes = new List<Node>(rowConnectors.Count);
                    double rigidLinkSize = sizeOfRigidLink(basePlate.MaterialObj, basePlate.Thickness);
                    // One bush property, sized from the first connector, is shared by every anchor
                    // in the grid.
                    IPBush21 bushProperty = BuildConnectionModel(lastPropertyId, rowConnectors[0], anchorGrid, true, basePlate.Thickness, rigidLinkSize, analysisModel.PlateMaterial.E);
                    analysisModel.ElasticMaterials.Add(bushProperty);

                    // Each new property takes the current counter value, so the counter must
                    // advance after each one to keep ids unique.
                    lastPropertyId++;
                    PhysicalType1D linkProperty = CreateConnectorLinkProperty(lastPropertyId, rowConnectors[0], analysisModel);
                    (analysisModel as AnalysisModelK2).Materials.Add(linkProperty);
                    lastPropertyId++;

                    // Same axes as the grid LCS, but with its origin moved to the base-plate
                    // origin. Heights below are measured from the plate.
                    Matrix44 localMatrix = new Matrix44(anchorGrid.LCS);
                    localMatrix.SetOrigin(basePlate.Region.Origin);

                    foreach (IConnector connector in rowConnectors)
                    {
                        // The connector's position in the grid plane; its own Z is dropped and set
                        // to 0.
                        Point3D barPoint = new Point3D(connector.BarCoordinates.X, connector.BarCoordinates.Y, 0);
                        IPoint3D worldPoint = anchorGrid.LCS.ToWorldCoordinates(barPoint);

                        IPoint3D connectorPoint = new Point3D(worldPoint.X, worldPoint.Y, worldPoint.Z);
                        double radius = 0.5 * connector.BoltAssembly.Diameter;


                        Node plateNode = null;
                        if (existingNodes == null)
                        {
                            plateNode = CreateNode(connectorPoint, analysisModel);
                            plateNodes.Add(plateNode, radius);
                        }
                        else
                        {
                            // A connector id missing from existingNodes gets a fresh node. Only
                            // the dictionary passed to CreateElementsForPlate decides whether
                            // plate nodes are meshed.
                            if (!existingNodes.TryGetValue(connector.Id, out plateNode))
                                plateNode = CreateNode(connectorPoint, analysisModel);
                            plateNodes.Add(plateNode, radius);
                        }

                        // plate top, translate centroide to local
                        IPoint3D topPoint = localMatrix.TransformToLCS(connectorPoint);
                        // Example: thickness 20, offset 0 and shank diameter 16 give a top height
                        // of 10 + 0 + 8 = 18 above the plate origin.
                        topPoint.Z = 0.5 * basePlate.Thickness + criticalPlateOffset + 0.5 * connector.BoltAssembly.ShankDiameter;

                        // translate back to world
                        topPoint = localMatrix * topPoint;
                        Node topNode = CreateNode(topPoint, analysisModel);

                        // Interior nodes sit at 10 % and 90 % of the way from plate node to top
                        // node. With the example above and a plate node at local Z 0, they fall at
                        // 1.8 and 16.2.
                        double lowerFactor = 0.1;
                        double upperFactor = 0.9;
                        IPoint3D lowerPoint = new Point3D(plateNode.X + (topNode.X - plateNode.X) * lowerFactor,
                                            plateNode.Y + (topNode.Y - plateNode.Y) * lowerFactor,
                                            plateNode.Z + (topNode.Z - plateNode.Z) * lowerFactor);
                        IPoint3D upperPoint = new Point3D(plateNode.X + (topNode.X - plateNode.X) * upperFactor,
                                            plateNode.Y + (topNode.Y - plateNode.Y) * upperFactor,
                                            plateNode.Z + (topNode.Z - plateNode.Z) * upperFactor);

                        // create node
                        Node lowerNode = CreateNode(lowerPoint, analysisModel);
                        Node upperNode = CreateNode(upperPoint, analysisModel);

                        topNodes.Add(topNode);


                        // The chain runs plate to lower (spring location 0), lower to upper
                        // (beam), and upper to top (spring location 1).
                        IFemElement1D lowerBush = CreateBushElement(0, plateNode, lowerNode, localMatrix, bushProperty.Id, analysisModel);
                        IFemElement1D middleBeam = CreateBeamElement(lowerNode, upperNode, localMatrix, linkProperty.Id, analysisModel);
                        IFemElement1D upperBush = CreateBushElement(1, upperNode, topNode, localMatrix, bushProperty.Id, analysisModel);


                        IList<IFemElement1D> upperElements = new List<IFemElement1D>();
                        upperElements.Add(upperBush);
                        // Add throws if this connector id already has an entry, so each connector
                        // may pass through here only once.
                        analysisModel.ConnectorsBarElements.Add(connector.Id, upperElements);

                        // The offset key holds the lower bushes. It may already exist, so the list
                        // is appended to rather than replaced.
                        int offsetId = connector.Id + elementIdOffset;
                        if (analysisModel.ConnectorsBarElements.TryGetValue(offsetId, out IList<IFemElement1D> lowerElements))
                        {
                            lowerElements.Add(lowerBush);
                        }
                        else
                        {
                            IList<IFemElement1D> newElements = new List<IFemElement1D>();
                            newElements.Add(lowerBush);
                            analysisModel.ConnectorsBarElements.Add(offsetId, newElements);
                        }

                        // Records both keys, the connector id and the offset id, under which this
                        // connector's bar elements are stored.
                        if (!analysisModel.ConnectorsElementIds.TryGetValue(connector.Id, out IList<int> elementIds))
                        {
                            elementIds = new List<int>();
                            analysisModel.ConnectorsElementIds.Add(connector.Id, elementIds);
                        }
                        elementIds.Add(connector.Id);
                        elementIds.Add(offsetId);

                        // With contacts enabled, each plate node also gets contact points and a
                        // bolt-shear connection to the base plate.
                        if (meshSetup.UseContacts)
                        {
                            GetContactPoints(analysisModel, connector.Id, plateNode.N, basePlate, internalContactPoints, externalContactPoints);
                            ConnectBoltShear(analysisModel, plateNode, basePlate, null);
                        }
                    }

                    // Plate nodes are meshed as new nodes only when the caller supplied no
                    // existing nodes.
                    bool createPlateNodes = existingNodes == null;
                    CreateElementsForPlate(plateNodes, basePlate, createPlateNodes, BoltShearType.None, analysisModel);

                    // The top nodes of all anchors are handed on together after the loop.
                    CreateElementsForElastomericBearing(topNodes, analysisModel, 1);
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates a spring element between two nodes, oriented by the local Z axis. springLocation
        /// is stored on the CBush as given: 0 for the lower bush and 1 for the upper.
        /// </summary>
        private AnalysisModel.IFemElement1D CreateBushElement(double springLocation, Node startNode, Node endNode, Matrix44 localMatrix, int propertyId, IAnalysisModel analysisModel)
        {
            IFemElement1D element = new CBush();
            element.NodeI = startNode.Id;
            element.NodeJ = endNode.Id;
            // Post-increment: the element takes the current counter value and the counter moves on
            // for the next element.
            element.Id = lastElemen1DId++;
            IFemElement1D elementForCsy = element;
            {
                // Every orientation vector is derived from the same local Z axis, so all anchors
                // share one element frame.
                Vector3D axis = localMatrix.AxisZ;
                elementForCsy.FixedCSYDirection = (axis.GetAsDirection());
                IFemElement1D elementForCsx = element; axis = localMatrix.AxisZ; elementForCsx.UpdateCsx(axis.GetPerpendicularDirection());
                IFemElement1D elementForCsy2 = element; axis = localMatrix.AxisZ; elementForCsy2.SetCsy2(axis.GetNormalDirection());
                element.IdProperties = propertyId;
                element.Length = startNode.DistanceFrom(endNode);
                // The element is registered locally before it is added to the model's Elements1D
                // list.
                AddFeElementToLocalDictUsingMon(element, null, null, false);

                (element as CBush).SpringLocation = springLocation;

                analysisModel.Elements1D.Add(element);
                return element;
            }
        }

        /// <summary>
        /// Creates a beam element between two nodes, set up like the bush element but without a
        /// spring location. It uses the connector link property.
        /// </summary>
        private AnalysisModel.IFemElement1D CreateBeamElement(Node startNode, Node endNode, Matrix44 localMatrix, int propertyId, IAnalysisModel analysisModel)
        {
            IFemElement1D element = new PhysicalBarElement1D(FemElement1DType.Beam);
            element.NodeI = startNode.Id;
            element.NodeJ = endNode.Id;
            element.Id = lastElemen1DId++;
            IFemElement1D elementForCsy = element;
            {
                Vector3D axis = localMatrix.AxisZ;
                elementForCsy.FixedCSYDirection = (axis.GetAsDirection());
                IFemElement1D elementForCsx = element; axis = localMatrix.AxisZ; elementForCsx.UpdateCsx(axis.GetPerpendicularDirection());
                IFemElement1D elementForCsy2 = element; axis = localMatrix.AxisZ; elementForCsy2.SetCsy2(axis.GetNormalDirection());
                element.IdProperties = propertyId;
                element.Length = startNode.DistanceFrom(endNode);
                AddFeElementToLocalDictUsingMon(element, null, null, false);

                analysisModel.Elements1D.Add(element);
                return element;
            }
        }
    }
}
