/*
 * Builds linear buckling results from solved FEM output. For each load case it collects positive
 * load factors by mode number, and then it builds a triangulated base surface for every 1D member.
 * EvaluateStabilityInternal drives both steps. Before reading factors through the solver's LBA
 * reader, it points the shared analysis model at each load case's LBA result directory in turn, so
 * Directory is left set to the last processed case. SetMemberBaseSurface then sweeps
 * cross-sections along each structural element, placing sections at FEM nodes and joining
 * consecutive sections with triangle ribbons and edges.
 */
namespace PrideZa.Structure.Services
{
    using AnalysisModel;
    using SyneLin.Connections.Structure;
    using GALVENO;
    using GALVENO.Results;
    using CI.DataModel;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using PrideZa.Structure;
    using PrideZa.Structure.Presentation.ResultsData;
    using PrideZa.Structure.Results;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.Geometry3D;

    internal static class CheckStability
    {
        /// <summary>
        /// Evaluate stability
        /// </summary>
        internal static StabilityAnalysisResults EvaluateStabilityInternal(object model, FemResults femResults)
        {
            // model must implement ISteelStructureModel; otherwise typedModel is null and the load
            // case loop throws NullReferenceException.
            ISteelStructureModel typedModel = model as ISteelStructureModel;

            //-------------------------------------
            StabilityAnalysisResults stabilityAnalysisResults = new StabilityAnalysisResults
            {
                EigenValues = new Dictionary<int, EigenArray>(),
            };

            foreach (ILoadCase loadCase in typedModel.Loading.LoadCases)
            {
                // Load cases without an LBA result directory are skipped and get no eigenvalue
                // entry.
                if (femResults.LbaNasDirectories.TryGetValue(loadCase.Id, out string lbaNasDir))
                {
                    // Directory is set on the shared analysis model, so the solver status check
                    // and the reader below work on this load case.
                    femResults.AnalysisModel.Directory = lbaNasDir;

                    // Only cases whose solver status call returns true are read; the status output
                    // value is discarded.
                    if (femResults.AnalysisModel.SolverStatus(out _))
                    {
                        // Reading Load Factors
                        IList<double> loadFactors = GetLoadFactors(femResults);

                        if (loadFactors.Count > 0)
                        {
                            // The first value returned by the reader is dropped, so stored mode
                            // numbers count from the second value read.
                            loadFactors.RemoveAt(0);
                        }

                        // With no factor left the load case gets no entry, so every stored
                        // array holds at least mode 1.
                        if (loadFactors.Count == 0)
                            continue;

                        EigenArray eigenArray = new EigenArray();
                        stabilityAnalysisResults.EigenValues.Add(loadCase.Id, eigenArray);

                        // Each positive factor is stored under its 1-based index in the trimmed
                        // list. Example: read [a, -2.0, 3.5, 4.1] becomes [-2.0, 3.5, 4.1], which
                        // stores mode 2 = 3.5 and mode 3 = 4.1; mode 1 is absent because -2.0 is
                        // not positive.
                        for (int i = 0; i < loadFactors.Count; i++)
                        {
                            if (loadFactors[i] > 0)
                            {
                                int index = i + 1;
                                eigenArray.Add(index, loadFactors[i]);
                            }
                        }
                        // When no factor is positive, the first one is stored as mode 1 so the
                        // load case still has a value.
                        if (!eigenArray.Any())
                        {
                            eigenArray.Add(1, loadFactors[0]);
                        }
                    }
                }

            }

            // When no load case produced eigenvalues, the method returns null rather than an empty
            // result, and no member surfaces are built.
            if (stabilityAnalysisResults.EigenValues.Count == 0)
            {
                return null;
            }

            // get the base surface of member.
            SetMemberBaseSurface(typedModel, femResults.AnalysisModel, stabilityAnalysisResults);

            return stabilityAnalysisResults;
        }

        /// <summary>
        /// Get Load factors from file.
        /// </summary>
        /// <param name="femResults">femResults.</param>
        /// <returns></returns>
        private static IList<double> GetLoadFactors(FemResults femResults)
        {
            // The reader gets the result settings from femResults and the analysis model whose
            // Directory the caller has just set, so this must run after that assignment.
            IGeneralResultsReader loadFactorsReader = femResults.SolverManager.GetReader(TypeResults.LBA);

            loadFactorsReader.ResultSettings = femResults.ResultsData.ResultsSettings;

            return loadFactorsReader.GetLoadFactors(femResults.AnalysisModel);
        }

        /// <summary>
        /// Evaluate surface for every element and set him to appropriate member in the project.
        /// </summary>
        private static void SetMemberBaseSurface(object model, IAnalysisModel analysisModel, StabilityAnalysisResults stabilityAnalysisResults)
        {
            // For each 1D member of every real design member, builds one MemberSurface holding one
            // ElementSurface per structural element. MemberSurfaces.Add throws if two members
            // share an id.
            ISteelStructureModel typedModel = model as ISteelStructureModel;

            if (stabilityAnalysisResults.MemberSurfaces == null)
            {
                stabilityAnalysisResults.MemberSurfaces = new Dictionary<int, MemberSurface>();
            }

            foreach (IDesignMemberInSubStructure baseMember in typedModel.Substructure.Geometry.RealMembers)
            { 
                foreach (IMember1D member in baseMember.DesignMember.Members.OfType<IMember1D>())
                {

                    // nextId is shared by every section cloned or interpolated for this member and
                    // advanced by reference, so one counter supplies the vertex ids of the whole
                    // member.
                    int nextId = 1;
                    MemberSurface memberSurface = new MemberSurface()
                    {
                        MemberId = member.Id
                    };

                    // create crosssections for all members
                    IDictionary<int, CrossSection3D> crossSections = ResultsTools.CreateCrossSections3D(member);

                    foreach (IElement1D structureElem1D in member.Elements1D)
                    {
                        CrossSection3D crossSectionBegin = crossSections[structureElem1D.CrossSectionBegin.Id];
                        CrossSection3D crossSectionEnd = crossSections[structureElem1D.CrossSectionEnd.Id];
                        // When the begin and end sections differ, the section is interpolated at
                        // each node position; otherwise the section is copied at the node's
                        // coordinate system.
                        bool varSection = structureElem1D.CrossSectionBegin.Id != structureElem1D.CrossSectionEnd.Id;
                        // create element surface
                        ElementSurface elementSurface = new ElementSurface() { ElementId = structureElem1D.Id };

                        // temporary use mesh as two lists of points and triangles

                        IList<IPoint3D> baseVertices = new List<IPoint3D>();

                        IList<IndexTriangle> baseTriangles = new List<IndexTriangle>();

                        IList<Tuple<int, int>> baseEdges = new List<Tuple<int, int>>();

                        // An element with no mapped FEM elements keeps an empty mesh and no edges.
                        if (analysisModel.MapStructureElem1D.TryGetValue(structureElem1D.Id, out IList<IFemElement1D> femElements))
                        {
                            // These two are carried across the FEM elements of one structural
                            // element. lastBeginCs holds the previous end section, which is reused
                            // as the next begin section so a shared node is not sectioned twice.
                            IMatrix44 lastCentroidalLcs = null;
                            CrossSection3D lastBeginCs = null;
                            
                            foreach (IFemElement1D femElement1D in femElements)
                            {
                                int femBeginNode = femElement1D.IdBeginNode;
                                int femEndNode = femElement1D.IdEndNode;
                                // get femNodes
                                IPoint3D beginNode = analysisModel.MapedNodes[femBeginNode];
                                IPoint3D endNode = analysisModel.MapedNodes[femEndNode];

                                // get crosssection at begin location of element1D and assign it to all nodes of
                                // fem element between two consecutive nodes of a structure element. 
                                double positionBegin = 0;
                                double positionEnd = 0;

                                IMatrix44 beginCentroidalLcs = lastCentroidalLcs;
                                bool calculateBeginCs = false;
                                if (beginCentroidalLcs == null)
                                {
                                    // Fills positionBegin with the node's position along the
                                    // element's line segment, using 0.0001 tolerances; the
                                    // returned bool is ignored.
                                    GeomOperation.IsPointOnSegment(
                                        structureElem1D.LineSegment,
                                        beginNode,
                                        ref positionBegin,
                                        0.0001,
                                        0.0001,
                                        false);

                                    beginCentroidalLcs = structureElem1D.GetCentroidalLcsOnPositionWithEccentricities(positionBegin);
                                    calculateBeginCs = true;
                                }

                                GeomOperation.IsPointOnSegment(
                                    structureElem1D.LineSegment,
                                    endNode,
                                    ref positionEnd,
                                    0.0001,
                                    0.0001,
                                    false);

                                IMatrix44 endCentroidalLcs = structureElem1D.GetCentroidalLcsOnPositionWithEccentricities(positionEnd);

                                CrossSection3D beginCs = lastBeginCs;
                                CrossSection3D endCs = null;

                                // Only the first FEM element adds a begin section, its vertices
                                // and its transformation, because later elements start from the
                                // previous end section.
                                if (calculateBeginCs)
                                {
                                    if (varSection)
                                    {
                                        beginCs = CrossSection3D.Interpolate(crossSectionBegin, crossSectionEnd, positionBegin, beginCentroidalLcs, ref nextId);
                                    }
                                    else
                                    {
                                        beginCs = crossSectionBegin.Clone(beginCentroidalLcs, ref nextId);
                                    }

                                    IList<IPoint3D> vertices = beginCs.Points();
                                    baseVertices.AddRange(vertices);
                                    IList<int> femNodesIdsAtCs = vertices.Select(it => ((IModelItem)it).Id).ToList();
                                    // Transformation links the FEM node to its local coordinate
                                    // system and to the ids of the section vertices placed there.
                                    elementSurface.Transformation.Add(femBeginNode, new TransformationNodes(femBeginNode, beginCentroidalLcs, femNodesIdsAtCs));

                                    if (!elementSurface.DependentShapes.TryGetValue(femBeginNode, out IList<CrossSection3D> crossSections3D))
                                    {
                                        crossSections3D = new List<CrossSection3D>();
                                        elementSurface.DependentShapes.Add(femBeginNode, crossSections3D);
                                    }

                                    crossSections3D.Add(beginCs);
                                }

                                if (varSection)
                                {
                                    // An end section is created for every FEM element, so each
                                    // node after the first gets the section of the FEM element
                                    // that ends there.
                                    endCs = CrossSection3D.Interpolate(crossSectionBegin, crossSectionEnd, positionEnd, endCentroidalLcs, ref nextId);
                                }
                                else
                                {
                                    endCs = crossSectionEnd.Clone(endCentroidalLcs, ref nextId);
                                }

                                IList<IPoint3D> verticesEnd = endCs.Points();
                                baseVertices.AddRange(verticesEnd);
                                IList<int> femNodesIdsAtCsEnd = verticesEnd.Select(it => ((IModelItem)it).Id).ToList();
                                elementSurface.Transformation.Add(femEndNode, new TransformationNodes(femEndNode, endCentroidalLcs, femNodesIdsAtCsEnd));

                                if (!elementSurface.DependentShapes.TryGetValue(femEndNode, out IList<CrossSection3D> crossSections3DEnd))
                                {
                                    crossSections3DEnd = new List<CrossSection3D>();
                                    elementSurface.DependentShapes.Add(femEndNode, crossSections3DEnd);
                                }

                                crossSections3DEnd.Add(endCs);

                                // create ribbon
                                IList<IndexTriangle> ribbon = ResultsTools.CreateTriangles(beginCs, endCs, out IList<int> _);
                                baseTriangles.AddRange(ribbon);

                                // add edges
                                IList<Tuple<int, int>> edges = ResultsTools.CreateEdges(beginCs, endCs);
                                baseEdges.AddRange(edges);

                                // lastCentroidalLcs takes the begin LCS only to mark that a begin
                                // section exists; its value is not read again.
                                lastCentroidalLcs = beginCentroidalLcs;
                                lastBeginCs = endCs;
                            }

                        }

                        SurfaceMesh baseMesh = new SurfaceMesh();

                        baseMesh.Vertices = baseVertices;

                        // convert IndexTriangle to TriangleIndexSurface
                        Dictionary<int, int> baseVertexIndexMap = new Dictionary<int, int>();
                        for (int i = 0; i < baseVertices.Count; i++)
                        {
                            baseVertexIndexMap.Add(((IModelItem)baseVertices[i]).Id, i);
                        }

                        foreach (IndexTriangle t in baseTriangles)
                        {
                            baseMesh.Triangles.Add(new IndexTriangle { V1 = baseVertexIndexMap[t.V1], V2 = baseVertexIndexMap[t.V2], V3 = baseVertexIndexMap[t.V3] });
                        }

                        elementSurface.Edges.AddRange(baseEdges);
                        elementSurface.BaseMesh = baseMesh;

                        // Element surfaces are keyed by structural element id within the member
                        // surface.
                        memberSurface.ElementSurface.Add(structureElem1D.Id, elementSurface);
                    }

                    stabilityAnalysisResults.MemberSurfaces.Add(memberSurface.MemberId, memberSurface);
                }
            }
        }
    }
}
