/*
 * Builds beam finite elements for every member of a design member by splitting each element's line
 * segment at sorted parameter points, turning each point into a node and joining consecutive
 * distinct nodes. Connection nodes from the analysis model seed the list of nodes passed to node
 * generation. Each beam gets a physical type, member category, name, local axes and materials. It
 * is then added to the model's 1D element list and, if given, to the caller's list. The end nodes
 * of each element are offered as support candidates.
 */
using AnalysisModel;
using AnalysisModelCreator;
using GALVENO;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using StructModel = GALVENO.StructModel;

namespace PrideZa.AnalysisModelCreatorStructure
{
	public partial class StructureAnalysisDispatcher
	{
        #region FemGenerator Methods

        private void AddFemElements1D(
			ConnectionAnalysisDispatch connectionGenerator,
			IDesignMemberInSubStructure designMember,
			IList<IPointSupportNode> supports,
			IElementsList elementList)
		{
			IList<IPoint3D> pts = analysisModel.GetConnectionNodes();

			// Every connection point must be a Node with a unique Id: a non-Node point
			// dereferences null here, and a repeated Id makes ToDictionary throw.
			IDictionary<int, Node> localIdNodeDict = pts.ToDictionary(b => (b as Node).Id, b => b as Node);

			List<Node> connectedNodes = new List<Node>();
			connectedNodes.AddRange(localIdNodeDict.Values);

			foreach (IMember1D e in designMember.StructureItems)
			{
				// A member made of several elements splits each element into 5 parts; a
				// single-element member uses 10, giving parameters 0, 0.1, … 1.0.
				int divisionFemElement = (e.Elements.Count() > 1) ? 5 : 10;

				IList<Node> modelNodes = new List<Node>();
				foreach (IElement1D element1D in e.Elements)
				{
					IList<double> segmentPts = GetSegmentsParameters(element1D, true);
					IList<IFemElement1D> physmemberList;
					// The FEM list is created and registered once per element and then filled in
					// place, so later beams land in the registered list.
					if (!analysisModel.TryGetPhysMemberByUnsynchronizableElement(element1D, out physmemberList))
					{
						physmemberList = new List<IFemElement1D>();

						analysisModel.SetElementsByUnsynchronizableElement(element1D, physmemberList);
					}

					IPoint3D pointStart = element1D.Segment.StartPoint;
					IPoint3D pointEnd = element1D.Segment.EndPoint;
					IList<Node> modelMember1DNodes = new List<Node>();
					IPoint3D pointToAdd = null;
					ISegment3D segment = new LineSegment3D(pointStart, pointEnd);

					// define nodes
					double ratio = 1.0 / divisionFemElement;

					for (int i = 0; i <= divisionFemElement; i++)
					{
						double segmentPt = i * ratio;
						segmentPts.Add(segmentPt);
					}

					// Sorting merges parameters from GetSegmentsParameters with the uniform ones
					// so the nodes follow the segment in order.
					segmentPts.BubbleSort(b => b);

					foreach (var tPart in segmentPts)
					{
						// A parameter that yields no point on the segment produces no node.
						if (segment.TryGetPointByParameter(tPart, out pointToAdd))
						{
							// Consecutive parameters, such as a repeated 0.5, can give the same
							// node.
							Node node = FemGenerateNode(pointToAdd, connectedNodes, analysisModel, connectionGenerator);
							modelNodes.Add(node);
							modelMember1DNodes.Add(node);
						}
					}

					for (int i = 0; i < modelMember1DNodes.Count() - 1; i++)
					{
						Node node1 = modelMember1DNodes[i];
						Node node2 = modelMember1DNodes[i + 1];

                        // Skips zero-length beams between two parameters that resolved to the same
                        // node.
                        if (node1.Id != node2.Id)
                        {
                            IFemElement1D newFemElement1D = FemGenerator.CreateFemElement1D(FemElement1DType.Beam);
                            physmemberList.Add(newFemElement1D);

                            newFemElement1D.FirstNodeId = node1.Id;
                            newFemElement1D.SecondNodeId = node2.Id;

                            PhysicalType1DGeneral physicalMember = PhysMemberGeneral(connectionGenerator, element1D.Material, analysisModel);
                            newFemElement1D.PhysicalType = physicalMember.Id;

                            newFemElement1D.MemberType = connectionGenerator.MemberTypeCategory;
                            newFemElement1D.NameOfMember = FormatName(node1, node2);

                            // Axes come from the whole element's endpoints, so every beam of one
                            // element shares the same orientation.
                            IMatrix44 matrix = connectionGenerator.CalculateLocalCoordinates(element1D, pointStart, pointEnd);

                            newFemElement1D.RotationMatrixVecX = matrix.GetVectorX().AsPoint;
                            newFemElement1D.RotationMatrixVecY = matrix.GetVectorY().AsPoint;
                            newFemElement1D.RotationMatrixVecZ = matrix.GetVectorZ().AsPoint;

                            // material
                            SetMaterials1D(newFemElement1D, matrix, element1D.Material, analysisModel.Settings);

                            analysisModel.FemModel.Elements1DAll.Add(newFemElement1D);

                            if (elementList != null)
                            {
                                elementList.Elements.Add(newFemElement1D.Id);
                            }
                        }
					}

					// supports
					Node startNode = modelMember1DNodes[0];
					// Assumes at least one parameter produced a node; an empty list makes indexing
					// at zero throw.
					Node endNode = modelMember1DNodes.Last();

					if (startNode != null)
					{
						// Each end node is tried against both the member's first start point and
						// its last end point.
						AddSupport(connectionGenerator, startNode, e.Elements.FirstOrDefault().Segment.StartPoint, supports);
						AddSupport(connectionGenerator, startNode, e.Elements.Last().Segment.EndPoint, supports);
					}

					if (endNode != null)
					{
						AddSupport(connectionGenerator, endNode, e.Elements.Last().Segment.EndPoint, supports);
						AddSupport(connectionGenerator, endNode, e.Elements.FirstOrDefault().Segment.StartPoint, supports);
					}
				}
			}
		}
        #endregion
    }
}
