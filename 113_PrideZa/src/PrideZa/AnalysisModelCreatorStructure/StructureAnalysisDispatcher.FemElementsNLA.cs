/*
 * Builds the finite element mesh for nonlinear analysis. Each member's element centrelines are
 * split at evenly spaced points and at reinforcement-section positions, existing nodes are
 * resolved, each element is handed to the generator and supports are attached at the ends. Other
 * methods build and swap material diagrams between a ULS set and a simplified SLS set, drive model
 * generation, and collect weld translations. Most methods read the structure and analysisModel
 * fields, so GenerateAnalysModel or GenerateAnalysModelFrameLIN must set them first.
 * CreateDiagramMaps must run while MaterialDiagram_List still holds the original diagrams, before
 * UpdateMaterialDiagram clears it.
 */
using SyneLin.Connections.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using GALVENO;
using GALVENO.StructModel.Members;
using GALVENO.StructModel.Section;
using AnalysisModelCreator.StructureTools;
using AnalysisModelCreator;
using AnalysisModel;
using AnalysisModel.SupportingMethods;
using AnalysisModelCreator.Barrel;
using AnalysisModelCreator.GeometryTools;
using AnalysisModelCreator.SupportingClasses;
using AnalysisModel.FrameJoints;
using AnalysisModel.loads;
using AnalysisModel.LoadCases;
using AnalysisModelCreator.Framework.SupportingMethods;
using System.Windows;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using GALVENO.StructModel;
using PrideZa.AnalysisModelCreatorStructure;

namespace PrideZa.AnalysisModelCreatorStructure
{
    public partial class StructureAnalysisDispatcher
    {
        private void AddFemElementsNLA(IAnalysisModel analysisModel, ConnectionAnalysisDispatch connectionGenerator, List<IMember1D> members, IEnumerable<IInitialImperfectionOfPoint> initialImperfections, IList<ReinfSetionBox> reinfSections, IAnalysisModelSetupNLA setupNLA, IList<IPointSupportNode> supports, bool nla)
        {
            StructuralAnalysisDispatch gen = connectionGenerator;
            // Every node already in the model is keyed by Id, so ToDictionary throws if two nodes
            // share an Id.
            Dictionary<int, Node> nodes = analysisModel.Nodes.ToDictionary(b => (b as Node).Id, b => b as Node);
            List<Node> nodesFromConn = new List<Node>();
            // This pool starts with every existing node and is handed to GetNode for each mesh
            // point.
            nodesFromConn.AddRange(nodes.Values);
            // Relative reinforcement locations are scaled by this combined length of all members.
            double matLength = GetMembersLength(members);
            // Both counters keep running across all members and are never reset. lengthOfPrevious
            // is the length before the current element, and lengthOfMemberTotal is the length up
            // to and including it.
            double lengthOfPrevious = 0;
            double lengthOfMemberTotal = 0;
            foreach (IMember1D member in members)
            {

                IEnumerator<IElement1D> elements = member.Children.GetEnumerator();

                while (elements.MoveNext())
                {
                    IElement1D child  = elements.Current;

                    IElement1D element = child;
                      if (element.Centreline != null)
                        {
                            // The total grows before the reinforcement check, so the range tested
                            // covers the current element.
                            lengthOfMemberTotal += element.Centreline.Length;
                        
                            int minimalNumber = setupNLA.LargestDiscretizationBothEnds;
                            // The element count is the length divided by the target size, rounded
                            // up and raised to the minimum. For example, length 2.5 and size 0.5
                            // give 5 elements, and a minimum of 8 lifts that to 8, giving
                            // parameters 0, 0.125, …, 1.0.
                            int numberElem = (int)Math.Ceiling((element.Centreline.Length)/setupNLA.TargetedEndmemberSize);
                            numberElem = numberElem < minimalNumber ? minimalNumber : numberElem;
                            IList<Node> nodesOnLine = new List<Node>();
                            // The positions from RebarColumn start the parameter list, and the
                            // evenly spaced ones are added after them.
                            IList<double> rebarPosition = RebarColumn(element, true);
                            IPoint3D fromConn = null;
                            var memberSegment = element.Centreline;
                            var  s = (1.0 / numberElem);
                            for (int i = 0; i <= numberElem; i++)
                            {
                                var ss = i * s;
                                rebarPosition.Add(ss);
                            }

                            double lengthToTheP = element.Centreline.Length;
                            foreach (ReinfSetionBox reinfSection in reinfSections)
                            {
                                // A relative location is a fraction of matLength. Otherwise the
                                // stored value is used directly as a length along the chain of
                                // members.
                                double LengOfRebarInblock = reinfSection.IsRelative ? matLength * reinfSection.RelativeLocation : reinfSection.RelativeLocation;

                                // Only sections that fall between the start and end of this
                                // element along the chain are added.
                                if ((lengthOfPrevious <= LengOfRebarInblock) && LengOfRebarInblock <= lengthOfMemberTotal)
                                {
                                    // The chain position is turned into a local parameter along
                                    // this element. For example, previous 3.0, rebar at 4.0 and
                                    // element length 2.0 give 0.5.
                                    double rebaroffset2 = (LengOfRebarInblock - lengthOfPrevious) / lengthToTheP;
                                    rebarPosition.Add(rebaroffset2);
                                }
                            }
                            // Sorting puts the nodes in centreline order. Duplicate parameters are
                            // kept, for example an end that is both a grid point and a section
                            // location.
                            rebarPosition.BubbleSort(b => b);
                            foreach (double par in rebarPosition)
                            {
                                // Parameters for which GetPointAt returns false add no node.
                                if (memberSegment.GetPointAt(par, out fromConn))
                                {

                                    Node existingNode = GetNode(fromConn, nodesFromConn, analysisModel, connectionGenerator);
                                    nodesOnLine.Add(existingNode);
                                }
                            }
                            gen.AddFemElementNLA(analysisModel, nodesOnLine, element, initialImperfections,
                                reinfSections, setupNLA, matLength, lengthOfPrevious, nla);

                            //////////////////////////////////////supports

                            Node supportNode1 = nodesOnLine.ElementAt(0);
                            Node supportNode2 = nodesOnLine.ElementAt(nodesOnLine.Count - 1);
                            if(supportNode1 != null)
                            {                            
                                // Each end node is checked against both the first child's start
                                // and the last child's end, so a support at either end of the
                                // member is found for either node.
                                UnitySupportOnPoint(connectionGenerator, supportNode1, member.Children.FirstOrDefault().Centreline.StartPoint, supports);
                                UnitySupportOnPoint(connectionGenerator, supportNode1, member.Children.Last().Centreline.EndPoint, supports);
                            }
                            if (supportNode2 != null)
                            {
                                UnitySupportOnPoint(connectionGenerator, supportNode2, member.Children.Last().Centreline.EndPoint, supports);
                                UnitySupportOnPoint(connectionGenerator, supportNode2, member.Children.FirstOrDefault().Centreline.StartPoint, supports);
                            }

                            // The previous length advances only for elements that have a
                            // centreline, matching the total added above.
                            lengthOfPrevious += element.Centreline.Length;
                        }

                }
            }
        }

        public void UpdateMaterialDiagram(bool uls, IDictionary<int, Tuple<IMaterialDiagram, IMaterialDiagram>> diagramsMap)
        {
            // The list is rebuilt with one diagram per material, in the order of Materials. A
            // material Id missing from diagramsMap throws KeyNotFoundException.
            analysisModel.MaterialDiagram_List.Clear();
            foreach (var m in analysisModel.Materials)
            {
                IList<IMaterialDiagram> materialDiagram_List = analysisModel.MaterialDiagram_List;
                IMaterialDiagram item;
                if (!uls)
                {
                    // Item2 holds the simplified diagram from CreateDiagramMaps, and Item1 holds
                    // the original.
                    item = diagramsMap[m.Value].Item2;
                }
                else
                {
                    item = diagramsMap[m.Value].Item1;
                }
                materialDiagram_List.Add(item);
            }
        }

        public IDictionary<int, Tuple<IMaterialDiagram, IMaterialDiagram>> CreateDiagramMaps()
        {
            var res = new Dictionary<int, Tuple<IMaterialDiagram, IMaterialDiagram>>();
            foreach (var matDiagram in analysisModel.MaterialDiagram_List)
            {
                var d = new
                {
                    matDiagram = matDiagram
                };
                // The material whose Id matches the diagram is found here. First throws if there
                // is no match.
                var mat = analysisModel.Materials.First(o => o.Value == matDiagram.Id).Key;


                //Limits of tension
                const double targetPrecisionSLS = 0.1;

                MaterialDiagram materialDiagram = new MaterialDiagram();
                materialDiagram.Id = d.matDiagram.Id;

                // Concrete is linear in compression with slope Fyd and zero in tension. With Fyd
                // 20 the points are (-0.1, -2), (0, 0) and (0.1, 0).
                if (mat is IMatConcrete)
                {
                    materialDiagram.DiagramPoints.Add(new Point(-0.1, mat.Fyd * -0.1));
                    materialDiagram.DiagramPoints.Add(new Point(0.0, 0.0));
                    materialDiagram.DiagramPoints.Add(new Point(targetPrecisionSLS, 0.0));
                }
                else if (mat is IMatPrestressSteel)
                {
                    // Prestressing steel is the mirror of concrete: zero in compression and linear
                    // with slope Fyd in tension.
                    materialDiagram.DiagramPoints.Add(new Point(-targetPrecisionSLS, 0.0));
                    materialDiagram.DiagramPoints.Add(new Point(0.0, 0.0));
                    materialDiagram.DiagramPoints.Add(new Point(0.1, mat.Fyd * 0.1));
                }
                else
                {
                    // Any other material is linear and symmetric with slope Fyd on both sides.
                    materialDiagram.DiagramPoints.Add(new Point(-targetPrecisionSLS, mat.Fyd * -targetPrecisionSLS));
                    materialDiagram.DiagramPoints.Add(new Point(0.0, 0.0));
                    materialDiagram.DiagramPoints.Add(new Point(targetPrecisionSLS, mat.Fyd * targetPrecisionSLS));
                }

                // The map is keyed by diagram Id, so a repeated Id makes Add throw.
                res.Add(d.matDiagram.Id, new Tuple<IMaterialDiagram, IMaterialDiagram>(d.matDiagram, materialDiagram));
            }
            return res;
        }

        public bool GenerateAnalysModelFrameLIN(IGeometricalModel structure, IAnalysisModel analysisModel, ILoadingModel loadModel)
        {
            // These fields are shared with the other methods, which read them later.
            this.structure = structure;
            this.analysisModel = analysisModel;
            this.loadModel = loadModel;

            //Class for analytical members
            ConnectionAnalysisDispatch connectionGenerator = new ConnectionAnalysisDispatch();

            foreach(var c in structure.GetMemberInSubstructureModel())
            {
              // Only supports belonging to this substructure member are passed on, so each member
              // group is meshed with its own supports.
              IList<IPointSupportNode> supports = GetSupportsOfMember(c, structure.Supports);
              AddFemElementsLIN(connectionGenerator, c.Members, supports, null);
            }
            // Returns true whenever the loop completes.
            return true;
        }

        public void GenerateAnalysModel(IGeometricalModel structure, IAnalysisModel analysisModel, ILoadingModel loadModel)
        {
            this.structure = structure;
            this.analysisModel = analysisModel;
            this.loadModel = loadModel;

            //Class for analytical members
            ConnectionAnalysisDispatch connectionGenerator = new ConnectionAnalysisDispatch();
            // Legend elements are registered for the materials before any generation path runs.
            connectionGenerator.AddLegendElements(analysisModel.Materials);

            // The frame path and the single uniform member path each end generation when they
            // return true. Only when both return false are connections generated and the NLA frame
            // built.
            if (GenerateAnalysModelFrame(connectionGenerator))
                return;

            if (GenerateAnalysModelOneUniformMember())
                return;

            connectionGenerator.GenerateConnection(analysisModel);
            GenerateAnalysModelFrameNLA(connectionGenerator);
        }
        public void RemoveGapNonlinearity(IAnalysisModel analysisModel)
        {
            // Each bush behaviour force is reset by passing true to SetPBushBehaviourForce.
            foreach (var bushBehaviorForce in analysisModel.PBushBehaviourForces)
                BehaviourForceGenerationNonLin.SetPBushBehaviourForce(bushBehaviorForce, true);
        }
        public void ResSetPlasticWeldsEccentricity(IDictionary<int, Vector3D> mappedTranslationWelds, IAnalysisModel analysisModel)
        {
            //Class for analytical members
            ConnectionAnalysisDispatch connectionGenerator = new ConnectionAnalysisDispatch();
            // This uses the structure field, so a generation method must have run. The call is
            // repeated once per connection with the same model and map, and the connection itself
            // is not passed.
            foreach (IConnInSubstructModel connection in structure.GetConnection())
            {
                connectionGenerator.SetPlasticWeldsEccentricity(analysisModel, mappedTranslationWelds);
            }
        }
        public IDictionary<int, Vector3D> SetPlasticWeldsEccentricity(IGeometricalModel structure, IAnalysisModel analysisModel)
        {
            IDictionary<int, Vector3D> mappedTranslationWelds = new Dictionary<int, Vector3D>();
            //Class for analytical members
            ConnectionAnalysisDispatch connectionGenerator = new ConnectionAnalysisDispatch();
            foreach (IConnInSubstructModel connection in structure.GetConnection())
            {
                // Each connection's eccentricity is set first, and then its translations are
                // merged into the shared dictionary, which collects entries from all connections.
                connectionGenerator.SetPlasticWeldsEccentricity(connection, analysisModel);
                connectionGenerator.GetMappedTranslationWelds(mappedTranslationWelds);
            }
            return mappedTranslationWelds;
        }
    }
}
