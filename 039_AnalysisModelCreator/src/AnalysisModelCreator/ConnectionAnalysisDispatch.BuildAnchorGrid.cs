/*
 * Builds the analysis-model elements for an anchor grid on a base plate with a foundation. All
 * anchors share one bush property. Each connector gets a start node at its circle center and an
 * end node in the plate, linked by a bush element. Start nodes come from knownNodes by connector
 * id when that map is given and are created otherwise. Bolt beams and plate contact links are
 * added per connector when meshSetup asks for them, and spring bolts and end-node connections
 * follow the loop.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using AM = AnalysisModel;

namespace AnalysisModelCreator
{
    /// <summary>
    /// Class for creation of connection analysis model.
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        private void BuildAnchorGridElements(SyneLin.Connections.Model.IAnchorGrid bolts, AM.IAnalysisModel am, IDictionary<int, AM.Node> knownNodes)
        {
            IList<SyneLin.Connections.Model.IConnector> bArr = bolts.Connectors;
            if (bArr.Any())
            {
                SyneLin.Connections.Model.IPlate plate = ConnectionUtil.GetBasePlate(bolts);
                var ancheredToConcrete = false;
                double plateOffset = 0.0;
                // Nothing is built without a foundation, even when connectors exist.
                if (bolts.Foundation != null)
                {
                    // Anchors take shear only with the Anchors transfer method, and this flag
                    // feeds the bush property.
                    if (bolts.ShearForceTransfer == SyneLin.Connections.Data.ShearForceTransferMethods.Anchors)
                        ancheredToConcrete = true;

                    IDictionary<AM.Node, double> bushess = new Dictionary<AM.Node, double>(bArr.Count);
                    IList<AM.Node> endNodes = new List<AM.Node>(bArr.Count);
                    int supportPropertyId = 0;
                    double extraLength = MaterialUtility.GetAnchorExtraLength(plate.BlindBoltEnabled, plate.Thickness);
                    // One bush property is made from the first connector and reused through
                    // supportPropertyId for every bush element, so all anchors get that
                    // connector's stiffness; lastPropertyId is advanced once it is used.
                    AM.IPBush20 bushss = CreateBushForConnector(lastPropertyId, bArr[0], bolts, ancheredToConcrete, plate.Thickness, extraLength, am.Setup.AnchorStiffnessFactor);
                    assignBushToConnector(bushss, bArr[0]);
                    am.PBushs.Add(bushss);
                    lastPropertyId++;
                    supportPropertyId = bushss.Id;

                    Matrix44 plateSystem = new Matrix44(bolts.LCS);
                    // The plate frame is the grid LCS moved to the plate layout origin, and it
                    // places end nodes in plate coordinates.
                    plateSystem.Translate(plate.Layout.Origin);

                    foreach (SyneLin.Connections.Model.IConnector b1 in bArr)
                    {
                        System.Windows.Point pt = b1.CircleCenter;

                        // Circle centers are 2D points in the grid LCS and lie in its Z = 0 plane.
                        var ip3d = new CI.Geometry3D.Point3D(pt.X, pt.Y, 0.0);

                        IPoint3D p2 = bolts.LCS.TransformToGlobal(ip3d);

                        var ppp = new CI.Geometry3D.Point3D(p2.X, p2.Y, p2.Z);

                        double boltRadius = b1.BoltAssembly.Diameter * 0.5;

                        AM.Node startNode = null;
                        if (knownNodes == null)
                        {
                            startNode = createNode(ppp, am);
                            // Dictionary.Add throws if two connectors end up on the same start
                            // node.
                            bushess.Add(startNode, boltRadius);
                        }
                        else
                        {
                            if (!knownNodes.TryGetValue(b1.Id, out startNode))
                                startNode = createNode(ppp, am);
                            bushess.Add(startNode, boltRadius);
                        }

                        // the end node lies in the plate - calculation of end node point in plate coordinates
                        IPoint3D endPoint = plateSystem.TransformToLocal(ppp);
                        // With plateOffset at 0.0, a plate 20 thick and a head height of 10 give Z
                        // = 20 + 0 + 5 = 25 above the plate origin.
                        endPoint.Z = plate.Thickness + plateOffset + b1.BoltAssembly.HeadHeight * 0.5;

                        // The contact offset overrides that height and keeps the end node just
                        // above the plate plane.
                        if (applyContactOffset)
                            endPoint.Z = 0.001;

                        endPoint = plateSystem.TransformToGlobal(endPoint);
                        AM.Node endNode = createNode(endPoint, am);
                        endNodes.Add(endNode);

                        AM.IFemElement1D bush1Element = CreateBushElement(0.5, startNode, endNode, plateSystem, supportPropertyId, am);
                        IList<AM.IFemElement1D> connectorElements = new List<AM.IFemElement1D>(1);
                        connectorElements.Add(bush1Element);
                        // Any elements stored earlier under this connector id are replaced.
                        am.ConnectorElements[b1.Id] = connectorElements;

                        IList<int> tt;
                        if (!am.ConnectionPartsInfo.TryGetValue(b1.Id, out tt))
                        {
                            tt = new List<int>();
                            am.ConnectionPartsInfo.Add(b1.Id, tt);
                        }

                        // The connector's own id is appended to its parts list, and the list is
                        // created on first use.
                        tt.Add(b1.Id);
                        if (meshSetup.CreateBoltBeams)
                        {
                            //create a beam at the end of a plate
                            int newid = createAnchorBeam(am, b1, startNode, plate);
                            createBeamsForPlate(am, b1.Id, newid, plate, internalContactPoints, externalContactPoints);
                            createBeam(am, startNode, plate, null);

                            // Only connectors with a ContactRatio above 1.0 get their start node
                            // linked to plate nodes.
                            if (b1.BoltAssembly.ContactRatio > 1.0)
                            {
                                IList<AM.Node> nodes = getNodesInPlate(b1.Id, plate, internalContactPoints, externalContactPoints);
                                boltConnectionAndContactPlate(startNode, nodes, true, true, false, am);
                            }
                        }
                    }

                    // Tells createSpringBolt whether every start node was newly created here.
                    bool newNodes = knownNodes == null;
                    createSpringBolt(bushess, plate, newNodes, SyneLin.Connections.Data.BoltShearType.Interaction, am);
                    // End nodes are joined to each other only after all connectors are placed.
                    AnalysisModelUtility.ConnectNodes(endNodes, am, 1);
                }
            }
        }
    }
}
