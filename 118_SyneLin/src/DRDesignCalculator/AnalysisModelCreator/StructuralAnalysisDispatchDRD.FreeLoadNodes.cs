/*
 * Builds extra analysis nodes for free loads on a deck-style model and spreads a load to them
 * through chains of truss elements with load-dependent sections. CreateFreeLoadNodes divides a
 * four-point area into strips, chains nodes along each strip with trusses and gives each truss a
 * general physical type whose Inclination carries its share of the area load.
 * CreateNodesAlongDirection places a row of nodes across a direction at one node. Both methods add
 * to the shared analysisModel and nodeCounter, then pass each new node through the same zero-sum
 * force routine of the given AnalysisFreeLoad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using GALVENO;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private IList<AnalysisModel.Node> CreateFreeLoadNodes(PointData pointData, double requiredMaxMeshSide, DRMaterial material, IDictionary<Tuple<int, double>, PhysicalType1DGeneral> physicalSections, IdeaMesher.AnalysisFreeLoad analysisFreeLoad)
        {
            // Only the strip base nodes go into this list; the nodes inside each strip are not
            // returned. When the load is zero the list stays empty.
            var newNodes = new List<Node>();

            Vector sideVector = pointData.Points[2] - pointData.Points[3];
            double balkRightOffset = sideVector.Length;
            sideVector = pointData.Points[0] - pointData.Points[1];
            double balkLeftOffset = sideVector.Length;

            // FuncLinear gives a target spacing, and the right side is then split into the fewest
            // whole steps that fit it.
            double requiredHorizontalSideOfBalk = FuncLinear(1.0 / 3.0, requiredMaxMeshSide, balkRightOffset, 1);
            // Truncation can give zero when the right side is shorter than the computed mesh side.
            // At least one division is kept, so the divisions that follow stay finite.
            int numberOfHorizontalSides = Math.Max(1, (int)(balkRightOffset / requiredHorizontalSideOfBalk));

            // The left side gets the same number of steps, so left station i pairs with right
            // station i even when the two sides differ in length.
            double leftOffsetMainStep = balkLeftOffset / numberOfHorizontalSides;
            requiredHorizontalSideOfBalk = balkRightOffset / numberOfHorizontalSides;   // now regular

            Vector leastVectorStep_LeftRight = pointData.Points[1] - pointData.Points[0];
            leastVectorStep_LeftRight.Normalize();
            Vector lineBalkVectorInc_right = pointData.Points[2] - pointData.Points[3];
            lineBalkVectorInc_right.Normalize();
            Point a = pointData.Points[0];
            Point d = pointData.Points[3];
            // The perpendicular to the P0→P1 side is cut with the right side's line. The distance
            // from P0 to that crossing sets how many nodes each strip gets.
            Vector lineBalkProlongVector = MathTool.GetPerpendicular(leastVectorStep_LeftRight) * -1.0;
            Point lineBalkProlongVectorEnd = MathTool.GetLineIntersection(a, lineBalkProlongVector, d, lineBalkVectorInc_right);

            sideVector = a - lineBalkProlongVectorEnd;
            double longOfArea = sideVector.Length;
            double mikroVertSideLengthBalk = FuncLinear(2.0 / 3.0, requiredMaxMeshSide, longOfArea, 0);
            // Truncation can give zero here. The inner loop then adds no strip nodes or trusses,
            // and only base nodes are made.
            int numberOfVerticalSidesArea = (int)(longOfArea / mikroVertSideLengthBalk);

            double areaLoad = pointData.Load.Value;
            if (MathTool.IsNotEqual(areaLoad, 0.0, 1e-08))
            {
                // Each of the n divisions gets an equal share. The n+1 stations include both ends,
                // which are halved below.
                areaLoad /= numberOfHorizontalSides;
                lineBalkProlongVector.Normalize();

                var leftLine = new List<Node>();
                for (int iHorSide = 0; iHorSide <= numberOfHorizontalSides; iHorSide++)
                {
                    double ficHorByHors = iHorSide * leftOffsetMainStep;
                    double ficHorByPerp = iHorSide * requiredHorizontalSideOfBalk;

                    Point prolongOfBaseNode_left = a + leastVectorStep_LeftRight * ficHorByHors;
                    // The strip runs from station i on the left side to station i on the right
                    // side.
                    Vector balkVector = (d + lineBalkVectorInc_right * ficHorByPerp) - prolongOfBaseNode_left;

                    Node balkNode_left = new Node(prolongOfBaseNode_left.X, prolongOfBaseNode_left.Y, 0.0);
                    balkNode_left.Id = ++nodeCounter;
                    analysisModel.Nodes.Add(balkNode_left);
                    leftLine.Add(balkNode_left);
                    newNodes.Add(balkNode_left);

                    // Cosine between the strip and the perpendicular, so slanted strips get a
                    // larger value after the division below.
                    double cosOfBalk = (balkVector * lineBalkProlongVector) / balkVector.Length;

                    for (int jVerShot = 0; jVerShot < numberOfVerticalSidesArea; jVerShot++)
                    {
                        // Fraction (j+1)/m, so the last strip node lies on the right side.
                        Point balkShotPoint_left = prolongOfBaseNode_left + balkVector * ((double)(jVerShot + 1) / (double)numberOfVerticalSidesArea);
                        // Linear taper along the strip. For m = 3 and a share of 6 it gives 6, 4,
                        // 2, or 3, 2, 1 at the two end stations.
                        double inkForProl = areaLoad * ((double)(numberOfVerticalSidesArea - jVerShot) / (double)numberOfVerticalSidesArea);
                        if (iHorSide == 0 || iHorSide == numberOfHorizontalSides)
                        {
                            inkForProl /= 2.0;
                        }
                        inkForProl /= cosOfBalk;

                        // If the material has no iso copy, this strip gets no nodes or trusses,
                        // although its base node was already added.
                        if (materialIsoCopyMap.TryGetValue(material, out MaterialIso isoMaterial))
                        {
                            // Sections are reused for an equal material id and exact double value,
                            // so equal shares share one physical type.
                            if (!physicalSections.TryGetValue(Tuple.Create(isoMaterial.IomId, inkForProl), out PhysicalType1DGeneral physicalSection))
                            {
                                physicalSection = new PhysicalType1DGeneral();
                                physicalSection.Id = Tracer.GetNextId();
                                physicalSection.MaterialId = isoMaterial.IomId;
                                physicalSection.Inclination = inkForProl;

                                analysisModel.PhysicalTypeGeneralGuids.Add(physicalSection);
                                Tracer.Register(physicalSection, physicalSection.Id);
                                physicalSections.Add(Tuple.Create(isoMaterial.IomId, inkForProl), physicalSection);
                            }

                            Node balkSlotNode_left = new Node(balkShotPoint_left.X, balkShotPoint_left.Y, 0.0);
                            balkSlotNode_left.Id = ++nodeCounter;
                            analysisModel.Nodes.Add(balkSlotNode_left);
                            leftLine.Add(balkSlotNode_left);

                            FemElement1D newElSc = new FemElement1D(FemElement1DType.Truss);
                            newElSc.Id = bondCalculator.GetNextId();
                            newElSc.BeginNode = balkNode_left.Id;
                            newElSc.EndNode = balkSlotNode_left.Id;
                            newElSc.PhysicalType = physicalSection.Id;
                            newElSc.Lcs = MathTool.CreateLcs(balkNode_left, balkSlotNode_left);
                            analysisModel.Elements1D.Add(newElSc);
                            bondCalculator.Register(newElSc, newElSc.Id);
                            // Each truss starts where the previous one ended, chaining the strip
                            // from base to right side.
                            balkNode_left = balkSlotNode_left;
                        }
                    }
                }

                foreach (Node nodeOfLeftLine in leftLine)
                {
                    // Load a single node, read the resulting nodal forces, and clear them before
                    // the next node, so each node is handled on its own. The same argument 2 is
                    // used by all three calls.
                    analysisFreeLoad.SetForceInNode(nodeOfLeftLine, 1.0, 2);
                    IList<ForceInNode> rForce = analysisFreeLoad.GetForcesInNode(2, 1e-05);
                    if (rForce.Count() > 0)
                    {
                        var sumrF = rForce.Sum(w => w.Force.Fz);
                        if (!Double.IsNaN(sumrF))
                        {
                            if (!MathTool.nuleZero(sumrF, 1.0E-9))
                            {
                                // Subtracting the mean makes the forces sum to zero. For example,
                                // Fz values 3, 1, −1 (sum 3) become 2, 0, −2.
                                rForce.ForEach(x => x.Force.Fz -= (sumrF / rForce.Count()));
                                IdeaMesher.AnalysisFreeLoad.BuildForceInNodeForAll(nodeOfLeftLine, nodeOfLeftLine, rForce, analysisModel, null, true);
                            }
                        }
                    }
                    analysisFreeLoad.RemoveAllLoads(2);
                }
            }
            return newNodes;
        }

        private IList<AnalysisModel.Node> CreateNodesAlongDirection(Node node1, Vector vector, double requiredMaxMeshSide, IdeaMesher.AnalysisFreeLoad analysisFreeLoad)
        {
            var newNodes = new List<Node>();

            // The span of the row equals the mesh side, and FuncLinear sets the step within it.
            double p = requiredMaxMeshSide;
            double prolongFic = FuncLinear(1.0 / 3.0, requiredMaxMeshSide, p, 1);
            // The truncated count gives count+1 nodes with the first at offset 0. The row may end
            // short of the full span.
            int numberofProlongSides = (int)(p / prolongFic);

            Vector vectorNormalized = MathTool.GetPerpendicular(vector);
            vectorNormalized.Normalize();
            var baseNodePoint = new Point((node1.X), (node1.Y));
            // Starting half a span back centres the row on node1 when the steps fill the whole
            // span.
            var balkPoint = baseNodePoint - (vectorNormalized * requiredMaxMeshSide) / 2.0;
            var balkLine = new List<Node>();

            for (int verShot = 0; verShot <= numberofProlongSides; verShot++)
            {
                double shotOffset = verShot * prolongFic;
                Point balkSlotPoint2D = balkPoint + vectorNormalized * shotOffset;
                // Nodes are placed at z = 0 whatever node1's Z is.
                var balkSlotNode = new Node(balkSlotPoint2D.X, balkSlotPoint2D.Y, 0.0);
                balkSlotNode.Id = ++nodeCounter;
                analysisModel.Nodes.Add(balkSlotNode);

                balkLine.Add(balkSlotNode);

                newNodes.Add(balkSlotNode);
            }
            // The same single-node, zero-sum force step as in CreateFreeLoadNodes, applied to
            // every node of the row.
            foreach (Node nodeOfLeftLine in balkLine)
            {
                analysisFreeLoad.SetForceInNode(nodeOfLeftLine, 1.0, 2);
                IList<ForceInNode> rForce = analysisFreeLoad.GetForcesInNode(2, 1e-05);
                if (rForce.Count() > 0)
                {
                    var sumrF = rForce.Sum(w => w.Force.Fz);
                    if (!Double.IsNaN(sumrF))
                    {
                        if (!MathTool.nuleZero(sumrF, 1.0E-9))
                        {
                            rForce.ForEach(x => x.Force.Fz -= (sumrF / rForce.Count()));

                            IdeaMesher.AnalysisFreeLoad.BuildForceInNodeForAll(nodeOfLeftLine, nodeOfLeftLine, rForce, analysisModel, null, true);
                        }
                    }
                }
                analysisFreeLoad.RemoveAllLoads(2);
            }
            return newNodes;
        }
    }
}
