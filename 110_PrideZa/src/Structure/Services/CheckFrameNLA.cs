/*
 * Turns the solver output of a frame nonlinear analysis (NLA or GMNIA) into per-load-case results
 * for a steel and reinforced-concrete structure model. Both entry points run the same three steps
 * in this order. EvaluateAnalysis records the solver status, load factor and reaction-plus-load
 * sum for each load case. SetCssMeshes builds the cross-section meshes, the 3D member surface
 * meshes, the rebar transformation data and an empty result slot for each FEM element.
 * EvaluateResults then fills those slots with stresses and strains read from the binary result
 * files. The shared analysis model's Directory is switched to each load case's solver folder
 * before that case's files are read.
 */
using System;
using System.IO;
using System.Windows;
using AnalysisModel;
using GALVENO;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ResultsStorage;
using GALVENO.Results;
using CI.ServiceTypes;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using PrideZa.AnalysisModelCreatorBase;
using PrideZa.AnalysisModelCreatorStructure;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.Structure.Results;
using ResultsReader;
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings;
using CI.ApplicationSettings.Concrete;
using CI.ProjectData;
using GALVENO.Results.Nlstress.Services;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Types;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Member;
using SyneLin.Connections.Structure.Member;
using static global::StructuralModelTools.Reinforcement3DOperations;
using GALVENO.Results.Nlstress;
using GALVENO.Results.ResultsProvider;
using SyneLin.IdeaProject;
using ReinforcedSection = GALVENO.Services.Concrete.ReinforcedSection;

namespace PrideZa.Structure.Services
{
	/// <summary>
	/// Implements the logic for evaluating the frame NLA/GMNIA results for a Structure model
	/// </summary>
	static class CheckFrameNLA
	{
		/// <summary>
		/// Runs the frame NLA results for a Structure analysis and returns analysis results
		/// </summary>
		/// <param name="model">Sructure model</param>
		/// <param name="femResults">Structure fem results</param>
		/// <returns>nlaAnalysisResults</returns>
		internal static FrameNLAAnalysisResults EvaluateFrameNLA(object model, FemResults femResults, IAppSettings appSettings)
		{
			// Both entry points use the same analysis model; only the per-load-case directory map
			// differs between them.
			var analysisModel = femResults.AnalysisModelFrameNLA;
			IDictionary<int, string> nasDirectories = femResults.FrameNlaNasDirectories;
			FrameNLAAnalysisResults nlaAnalysisResults = new FrameNLAAnalysisResults();
			// The order matters: EvaluateAnalysis creates Analysis, SetCssMeshes creates
			// ConcreteResults and the meshes, and EvaluateResults only fills load cases that
			// already have a ConcreteResults entry.
			EvaluateAnalysis(model, femResults, analysisModel, nlaAnalysisResults, nasDirectories);
			SetCssMeshes(model, analysisModel, nlaAnalysisResults);
			EvaluateResults(model, analysisModel, nlaAnalysisResults, nasDirectories, appSettings);
			// Analysis gets an entry only for load cases that had a directory and a readable
			// solver status, so null means that no load case had a solver run to report.
			if (nlaAnalysisResults.Analysis.Count == 0)
				return null;

			return nlaAnalysisResults;
		}

		/// <summary>
		/// Runs the same pipeline as EvaluateFrameNLA, but over the GMNIA directory map, and
		/// returns the same result type.
		/// </summary>
		internal static FrameNLAAnalysisResults EvaluateFrameGMNIA(object model, FemResults femResults, IAppSettings appSettings)
		{
			var analysisModel = femResults.AnalysisModelFrameNLA;
			IDictionary<int, string> nasDirectories = femResults.FrameGmniaNasDirectories;
			FrameNLAAnalysisResults nlaAnalysisResults = new FrameNLAAnalysisResults();
			EvaluateAnalysis(model, femResults, analysisModel, nlaAnalysisResults, nasDirectories);
			SetCssMeshes(model, analysisModel, nlaAnalysisResults);
			EvaluateResults(model, analysisModel, nlaAnalysisResults, nasDirectories, appSettings);
			if (nlaAnalysisResults.Analysis.Count == 0)
				return null;

			return nlaAnalysisResults;
		}

		/// <summary>
		/// For each real member and each of its 1D members, walks the FEM elements mapped from
		/// every structural element. Once per composite physical type id it builds a CssMesh of
		/// finite elements, bars, nodes and a 3D cross-section. It clones that section at each FEM
		/// element's begin and end LCS and triangulates between the two clones. Consecutive
		/// elements go into one SurfaceMesh for as long as the LCS stays continuous. Each FEM
		/// element also gets one Element1DResult slot per load case.
		/// </summary>
		private static void SetCssMeshes(object model, IAnalysisModel analysisModel, FrameNLAAnalysisResults nlaAnalysisResults)
		{
			// The dictionary is replaced on every call, so EvaluateResults only sees the load case
			// keys that are added further down in this method.
			nlaAnalysisResults.ConcreteResults = new Dictionary<int, ConcreteResults>();

			// The model must implement ISteelStructureModel, because structure is dereferenced
			// below without a null test.
			ISteelStructureModel structure = model as ISteelStructureModel;
			foreach (IDesignMemberInSubStructure realMember in analysisModel.Substructure.Geometry.RealMembers)
			{
				GALVENO.Services.Common.DesignMemberWrapper designMemberWrapper = new GALVENO.Services.Common.DesignMemberWrapper(realMember.DesignMember);
				IReinforcedDesignMember reinfDm = realMember.ReinforcedDesignMember;

				List<ReinforcedSectionRegion> rsRegions = new List<ReinforcedSectionRegion>();
				// Splits the design member into longitudinal reinforcement regions;
				// GetReinforcedSection later picks the region that contains an element's midpoint.
				CcmOperations.DesignMemberToRegions(realMember.DesignMember, reinfDm, ReinforcementSourceType.Auto, ReinforcementType.Longitudinal, 5, out rsRegions);

				IConnectedBeam beam = null;
				// Only the first connected beam of the matching substructure member supplies rebar
				// geometry. When no member matches, beam stays null and no rebar transformations
				// are built for this design member.
				IMemberInSubstructureModel member = structure.Geometry.MembersInSubstructure.FirstOrDefault(it => it.DesignMember.Id == realMember.Id);
				if (member != null)
					beam = member.Beams.Values.FirstOrDefault();

				// Caches rebar lookups by bar id for all 1D members of this design member, so a
				// successful beam.Rebars search runs once per bar id; failed searches are not
				// cached.
				Dictionary<int, RebarBase> idToRebar = new Dictionary<int, RebarBase>();

				foreach (IMember1D mem in realMember.DesignMember.Members.OfType<IMember1D>())
				{
					int layerId = 1;

					// This state is carried from one FEM element to the next. moved says whether a
					// new surface segment must start, csdCurrentLcs is the end LCS of the previous
					// composite element, crossSectionPrevCurrentLcs is its end section, and
					// previousNode is its end node.
					bool moved = true;
					IMatrix44 csdCurrentLcs = null;
					CrossSection3D crossSectionPrevCurrentLcs = null;
					FemSurface previousFemSurface = null;
					int previousNode = 0;

					// These accumulate the current continuous surface segment. They are flushed
					// into memSurface whenever a new segment starts, and once more after the
					// member's last element.
					List<IPoint3D> nodeListTotal = new List<IPoint3D>();
					List<IndexTriangle> trianglesTotal = new List<IndexTriangle>();
					List<int> namesTotal = new List<int>();
					List<TransformationNodes> nodeMapTotalCsd = new List<TransformationNodes>();
					List<Tuple<int, int>> edgesTotal = new List<Tuple<int, int>>();
					Dictionary<int, IList<CrossSection3D>> mapDepended = new Dictionary<int, IList<CrossSection3D>>();

					MemberSurfaceMesh memSurface = new MemberSurfaceMesh();
					memSurface.MemberId = mem.Id;
					// Dictionary.Add throws on a duplicate key, so each member id may appear only
					// once across all design members processed in one run.
					nlaAnalysisResults.MemberMeshes.Add(mem.Id, memSurface);

					LongReinfTransformation longReinfTransformation = new LongReinfTransformation();
					longReinfTransformation.MemberId = mem.Id;
					nlaAnalysisResults.LongReinfTransformation.Add(mem.Id, longReinfTransformation);

					foreach (IElement1D elem1D in mem.Elements1D)
					{
						// Structural elements with no mapped FEM elements are skipped; posx is
						// measured from the start of each structural element.
						if (analysisModel.MapStructureElem1D.TryGetValue(elem1D.Id, out IList<IFemElement1D> femElems))
						{
							double posx = 0;
							foreach (AnalysisModel.IFemElement1D femElem in femElems)
							{
								int idBNode = femElem.IdBeginNode;
								int idENode = femElem.IdEndNode;
								IPoint3D begNode = analysisModel.MapedNodes[idBNode];
								IPoint3D endNode = analysisModel.MapedNodes[idENode];
								double lam = 0;
								IMatrix44 lcsCurrentLcs = csdCurrentLcs;
								// lam receives the relative position of the FEM begin node on the
								// structural element's segment, using a tolerance of 0.0001; it
								// selects the centroidal LCS, with eccentricities, at that point.
								elem1D.LineSegment.IsPointOnSegment(begNode, out lam, 0.0001, 0.0001);
								// A new segment always starts on the first composite element, or
								// after a non-composite element has reset csdCurrentLcs. Otherwise
								// a segment starts only when the begin LCS differs from the
								// previous end LCS by more than 1e-10, for example at a kink or an
								// eccentricity jump.
								if (lcsCurrentLcs == null)
								{
									lcsCurrentLcs = elem1D.GetCentroidalLcsOnPositionWithEccentricities(lam);
									moved = true;
								}
								else
								{
									lcsCurrentLcs = elem1D.GetCentroidalLcsOnPositionWithEccentricities(lam);
									moved = !csdCurrentLcs.EqualsTo(lcsCurrentLcs, 0.0000000001);
								}
								double lam2 = 0;
								elem1D.LineSegment.IsPointOnSegment(endNode, out lam2, 0.0001, 0.0001);
								// This is the end LCS of the current FEM element, used for its end
								// cross-section and for the end node's rebar transformation.
								IMatrix44 lcsCurrentLcs2 = elem1D.GetCentroidalLcsOnPositionWithEccentricities(lam2);

								// analysisModel must be an AnalysisModelK2 here. Only
								// PhysicalType1DComp types get a mesh; elements of any other type
								// keep idMesh 0.
								PhysicalType1DGeneral phys = (analysisModel as AnalysisModelK2).PhysicalTypes1D.FirstOrDefault(it => it.ID == femElem.IdPhysicalType1D);
								int idMesh = 0;
								if (phys is PhysicalType1DComp pc)
								{
									idMesh = femElem.IdPhysicalType1D;
									// Meshes are shared per physical type id, so every element
									// with the same composite section reuses the CssMesh built
									// from the first such element met.
									if (!nlaAnalysisResults.CssMeshes.TryGetValue(femElem.IdPhysicalType1D, out CssMesh mesh))
									{
										// The reinforced section is looked up at the midpoint
										// (0.5) of this structural element, converted to an
										// absolute distance along the design member.
										var memPosx = designMemberWrapper.GetMemberRelativePosition(elem1D, 0.5, true, out IMember1D elemMember) * designMemberWrapper.Length;
										var rs = GetReinforcedSection(rsRegions, memPosx, designMemberWrapper.Length);
										mesh = new CssMesh();
										mesh.ReinforcedSection = rs;
										mesh.Id = femElem.IdPhysicalType1D;
										HashSet<int> nodes = new HashSet<int>();
										// The component index j is stored as Inx; EvaluateResults
										// uses Inx as the point index into the results read for
										// each FEM element.
										for (int j = 0; j < pc.Components.Count; j++)
										{
											var comp = pc.Components[j];
											// Each finite-element component becomes a
											// CssFemElement with its node ids. MapElementsToNodes
											// records, for every node, the Inx of each element
											// that touches it.
											if (comp.CompType == Physical1DCompType.G3DCompSubTypeFiniteElement)
											{
												CssFemElement fe = new CssFemElement();
												fe.Id = comp.CompId;
												fe.Inx = j;
												fe.MatId = comp.IdMaterial;
												foreach (int i in comp.NodeIds)
												{
													nodes.Add(i);
													fe.AddNode(i);
													IList<int> eleList;
													if(!mesh.MapElementsToNodes.TryGetValue(i, out eleList))
													{
														eleList = new List<int>();
														mesh.MapElementsToNodes.Add(i, eleList);
													}
													eleList.Add(fe.Inx);
												}
												
												mesh.Elements.Add(fe);
											}
											else if (comp.CompType == Physical1DCompType.G3DCompSubTypeOther)
											{
												// Any other component becomes a bar. Its diameter
												// comes from the first rebar group that knows the
												// bar id, and keeps its default when no group does.
												Bar bar = new Bar();
												bar.Id = comp.CompId;
												bar.Inx = j;
												bar.Centre = comp.CentreOfGravity;
												bar.MatId = comp.IdMaterial;
												if (reinfDm != null)
												{
													foreach (var item in reinfDm.RebarSingleGroupList)
													{
														var reb = item.Value.GetRebarSingle(bar.Id);
														if (reb != null)
														{
															bar.Diameter = reb.Diameter;
															break;
														}
													}
												}

												mesh.Bars.Add(bar);
											}
										}
										// Only nodes referenced by finite-element components are
										// copied from pc.MeshNodes.
										foreach (int i in nodes)
										{
											mesh.Nodes.Add(i, pc.MeshNodes[i]);
										}

										// This 3D cross-section, built from the composite type and
										// the element's begin section, is the template cloned at
										// each FEM node below.
										CrossSection3D cssc = ResultsTools.TransformCssTo3D(pc, elem1D.CrossSectionBegin);
										mesh.CrossSection3D = cssc;

										nlaAnalysisResults.CssMeshes.Add(idMesh, mesh);
									}
									// ccd starts as the previous element's end section and is
									// replaced only when a new segment starts; it serves as the
									// begin section for triangulation.
									CrossSection3D ccd = crossSectionPrevCurrentLcs;
									FemSurface femSurface = new FemSurface();
									femSurface.FemId = femElem.ID;
									femSurface.ElementId = elem1D.Id;
									// This is a provisional index of the SurfaceMesh the element
									// will land in; it is set again after a flush, because the
									// flush adds one mesh.
									femSurface.BaseMeshIndex = memSurface.BaseMesh.Count;
									// For each bar, records where its rebar geometry crosses the
									// plane normal to the LCS x axis: at the begin node only when
									// a new segment starts, and always at the end node.
									foreach (var item in mesh.Bars)
									{
										// Only cache misses search beam.Rebars, and only when a
										// beam exists. A rebar matched by UniqueId, either
										// directly or inside a RebarGroup, is used when it is a
										// RebarBase.
										if (!idToRebar.TryGetValue(item.Id, out RebarBase rb) && beam != null)
										{
											IRebar rebarFind = null;
											foreach (KeyValuePair<int, IRebar> rebar in beam.Rebars)
											{
												RebarSingle single = rebar.Value as RebarSingle;
												if (single != null)
												{
													if (single.UniqueId != item.Id)
														continue;
													rebarFind = single;
													break;
												}
												RebarGroup group = rebar.Value as RebarGroup;
												if (group != null)
												{
													foreach (SyneLin.Connections.Model.IRebarSingle rebarInGroup in group.Rebars)
													{
														if (rebarInGroup.UniqueId == item.Id)
														{
															rebarFind = rebarInGroup;
															break;
														}
													}
													if (rebarFind != null)
														break;
												}
											};
											rb = rebarFind as RebarBase;
											if (rb != null)
											{
												idToRebar.Add(item.Id, rb);
											}
										}

										if (rb != null)
										{
											for (int j = 0; j < rb.Geometry.Count; j++)
											{
												IRebarGeometry rebGeom = rb.Geometry[j];
												// Begin-node entries are added only at segment
												// starts. Because TryGetValue is checked first, the
												// LCS stored for a node id is the one from the first
												// element that reached that node.
												if (moved)
												{
													if (!longReinfTransformation.Transformation.TryGetValue(idBNode, out TransformationBars transb))
													{
														transb = new TransformationBars(idBNode, lcsCurrentLcs, new Dictionary<int, IList<BarPosition>>()); ;
														longReinfTransformation.Transformation.Add(idBNode, transb);
													}
													List<PlaneIntersectionOperation.PlaneIntersection> intersnB = new List<PlaneIntersectionOperation.PlaneIntersection>();
													if (PlaneIntersectionOperation.GetFirstPlaneIntersection(rebGeom.Geometry, lcsCurrentLcs.AxisX, lcsCurrentLcs.Origin, out intersnB))
													{
														// Only the first intersection is used; its
														// RelativePosition along the rebar geometry is
														// stored together with the geometry index j.
														double len = intersnB[0].RelativePosition;
														if (!transb.DependentBars.TryGetValue(rb.UniqueId, out IList<BarPosition> barPositions))
														{
															barPositions = new List<BarPosition>();
															transb.DependentBars.Add(rb.UniqueId, barPositions);
														}
														barPositions.Add(new BarPosition(rb.UniqueId, j, len));
													}
												
												}

												if (!longReinfTransformation.Transformation.TryGetValue(idENode, out TransformationBars transeB))
												{
													transeB = new TransformationBars(idENode, lcsCurrentLcs2, new Dictionary<int, IList<BarPosition>>()); ;
													longReinfTransformation.Transformation.Add(idENode, transeB);
												}
												List<PlaneIntersectionOperation.PlaneIntersection> intersnE = new List<PlaneIntersectionOperation.PlaneIntersection>();
												if (PlaneIntersectionOperation.GetFirstPlaneIntersection(rebGeom.Geometry, lcsCurrentLcs2.AxisX, lcsCurrentLcs2.Origin, out intersnE))
												{
													double len = intersnE[0].RelativePosition;
													if (!transeB.DependentBars.TryGetValue(rb.UniqueId, out IList<BarPosition> barPositions))
													{
														barPositions = new List<BarPosition>();
														transeB.DependentBars.Add(rb.UniqueId, barPositions);
													}
													barPositions.Add(new BarPosition(rb.UniqueId, j, len));
												}
											}
										}
									}

									// The ids of the template's points are the reference ids that
									// MapNodes uses to link each cloned point back to its template
									// point.
									IList<IPoint3D> csdPoints = mesh.CrossSection3D.Points();

									// When moved is true, the segment accumulated so far is turned
									// into a SurfaceMesh before a new segment starts.
									if (moved)
									{
										if (trianglesTotal.Count > 0)
										{
											var mesh2 = new SurfaceMesh();
											mesh2.Vertices = nodeListTotal;
											Dictionary<int,int> mapRefs = new Dictionary<int,int>();
											// Triangles refer to point ids, so the ids are
											// remapped to vertex indices. For example, vertices
											// with ids 40, 41 and 42 map to 0, 1 and 2, and
											// triangle (41, 42, 40) becomes (1, 2, 0). Add throws
											// on a duplicate point id.
											for (int i = 0; i < nodeListTotal.Count; i++)
											{
												mapRefs.Add(((IModelItem)nodeListTotal[i]).Id, i);
											}
											foreach (IndexTriangle indexTriangle in trianglesTotal)
											{
												mesh2.Triangles.Add(new IndexTriangle { V1 = mapRefs[indexTriangle.V1], V2 = mapRefs[indexTriangle.V2], V3 = mapRefs[indexTriangle.V3] });
											}
											// The previous element's end section is attached to
											// its end node as a dependent shape of the flushed
											// segment.
											if (!mapDepended.TryGetValue(previousNode, out IList<CrossSection3D> listCss))
											{
												listCss = new List<CrossSection3D>();
												mapDepended.Add(previousNode, listCss); 
											}
											
											listCss.Add(crossSectionPrevCurrentLcs);
											memSurface.BaseMesh.Add(mesh2);
											// TriangleMaps is assigned the current segment's list
											// on each flush, while Edges, Transformation and
											// DependentShapes each gain one entry per segment.
											memSurface.TriangleMaps = namesTotal;
											memSurface.Edges.Add(edgesTotal);
											// Transformation is keyed by the new mesh's index;
											// ToDictionary throws if two TransformationNodes share
											// a node id.
											memSurface.Transformation.Add(memSurface.BaseMesh.Count - 1, nodeMapTotalCsd.ToDictionary(it => it.NodeId, it => it));
											memSurface.DependentShapes.Add(mapDepended);
										}

										// New lists are created for nodeListTotal, namesTotal,
										// mapDepended and edgesTotal, because memSurface now holds
										// those instances. trianglesTotal and nodeMapTotalCsd can
										// be cleared, because their contents were already copied
										// into mesh2.Triangles and the dictionary.
										trianglesTotal.Clear();
										nodeListTotal = new List<IPoint3D>();
										namesTotal = new List<int>();
										nodeMapTotalCsd.Clear();	
										mapDepended = new Dictionary<int, IList<CrossSection3D>>();
										edgesTotal = new List<Tuple<int, int>>();
										femSurface.BaseMeshIndex = memSurface.BaseMesh.Count;

										// A new begin section is cloned at the begin LCS. In
										// MapNodes, flag 0 marks a begin-side point and stores the
										// template point id found at the same index.
										ccd = mesh.CrossSection3D.Clone(lcsCurrentLcs, out layerId);
										var nodes = ccd.Points();
										for (int i = 0; i < nodes.Count; i++)
										{
											femSurface.MapNodes.Add(((IModelItem)nodes[i]).Id, Tuple.Create(0, ((IModelItem)csdPoints[i]).Id));
										}

										nodeListTotal.AddRange(nodes);
										nodeMapTotalCsd.Add(new TransformationNodes(idBNode, lcsCurrentLcs, nodes.Select(it => ((IModelItem)it).Id).ToList()));

										// The new begin section is registered as a dependent shape
										// of the begin node in the new segment.
										if(!mapDepended.TryGetValue(idBNode, out IList<CrossSection3D> listCss2))
										{
											listCss2 = new List<CrossSection3D>();
											mapDepended.Add(idBNode, listCss2);
										}

										listCss2.Add(ccd);
									}
									else if(previousFemSurface != null)
									{
										// In a continuous run, the previous element's end points
										// (flag 1) are reused as this element's begin points and
										// re-flagged 0, so no second begin section is cloned.
										foreach (var item in previousFemSurface.MapNodes)
										{
											if(item.Value.Item1 == 1)
											{
												femSurface.MapNodes.Add(item.Key, Tuple.Create(0, item.Value.Item2)); 
											}
										}
									}
									// The end section is always cloned at this element's end LCS;
									// flag 1 marks its points as end-side.
									CrossSection3D ccd2 = mesh.CrossSection3D.Clone(lcsCurrentLcs2, out layerId);

									var nodes2 = ccd2.Points();
									for (int i = 0; i < nodes2.Count; i++)
									{
										femSurface.MapNodes.Add(((IModelItem)nodes2[i]).Id, Tuple.Create(1, ((IModelItem)csdPoints[i]).Id));
									}

									nodeListTotal.AddRange(nodes2);
									nodeMapTotalCsd.Add(new TransformationNodes(idENode, lcsCurrentLcs2, nodes2.Select(it => ((IModelItem)it).Id).ToList()));

									// Triangles join the begin and end sections. The Triangles
									// tuple holds the inclusive index range inside trianglesTotal:
									// with 24 triangles already present and 16 new ones, it is
									// (24, 39).
									var trianglesElm = ResultsTools.CreateTriangles(ccd, ccd2, out IList<int> namesElm);

									femSurface.Triangles = Tuple.Create(trianglesTotal.Count, trianglesTotal.Count + trianglesElm.Count - 1);
									trianglesTotal.AddRange(trianglesElm);
									namesTotal.AddRange(namesElm);

									var edges = ResultsTools.CreateEdges(ccd, ccd2);
									edgesTotal.AddRange(edges);

									memSurface.FemSurface.Add(femElem.ID, femSurface);

									// This element's end state becomes the reference for the next
									// element's continuity test.
									csdCurrentLcs = lcsCurrentLcs2;
									crossSectionPrevCurrentLcs = ccd2;
									previousFemSurface = femSurface;
									previousNode = idENode;
								}
								else
								{
									// A non-composite element breaks the chain, so the next
									// composite element starts a new segment.
									csdCurrentLcs = null;
									crossSectionPrevCurrentLcs = null;
									previousFemSurface = null;
								}

								// Every mapped FEM element gets a result slot for each load case,
								// whether or not it has a mesh; EvaluateResults finds these slots
								// by FemElementId.
								foreach (ILoadCase lc in structure.Loading.LoadCases)
								{
									if (!nlaAnalysisResults.ConcreteResults.TryGetValue(lc.Id, out ConcreteResults concreteResul))
									{
										concreteResul = new ConcreteResults();
										nlaAnalysisResults.ConcreteResults.Add(lc.Id, concreteResul);
									}
									if (!concreteResul.ElementResults.TryGetValue(elem1D.Id, out IList<Element1DResult> element1DResults))
									{
										element1DResults = new List<Element1DResult>();
										concreteResul.ElementResults.Add(elem1D.Id, element1DResults);
									}

									Element1DResult elemRes = new Element1DResult();
									// Begin and End are distances from the start of the structural
									// element, built from running sums of the FEM element lengths.
									elemRes.Begin = posx;
									elemRes.End = posx + femElem.Length;
									elemRes.FemElementId = femElem.ID;
									elemRes.MeshId = idMesh;

									element1DResults.Add(elemRes);
								}

								posx += femElem.Length;

							}


						}
					}

					// Flushes the member's last open segment, in the same way as at a segment
					// change.
					if (trianglesTotal.Count > 0)
					{
						var mesh2 = new SurfaceMesh();
						mesh2.Vertices = nodeListTotal;
						Dictionary<int, int> mapRefs = new Dictionary<int, int>();
						for (int i = 0; i < nodeListTotal.Count; i++)
						{
							mapRefs.Add(((IModelItem)nodeListTotal[i]).Id, i);
						}
						foreach (IndexTriangle indexTriangle in trianglesTotal)
						{
							mesh2.Triangles.Add(new IndexTriangle { V1 = mapRefs[indexTriangle.V1], V2 = mapRefs[indexTriangle.V2], V3 = mapRefs[indexTriangle.V3] });
						}
						if (!mapDepended.TryGetValue(previousNode, out IList<CrossSection3D> listCss))
						{
							listCss = new List<CrossSection3D>();
							mapDepended.Add(previousNode, listCss);
						}

						listCss.Add(crossSectionPrevCurrentLcs);
						memSurface.TriangleMaps = namesTotal;
						memSurface.BaseMesh.Add(mesh2);
						memSurface.Edges.Add(edgesTotal);
						memSurface.Transformation.Add(memSurface.BaseMesh.Count - 1, nodeMapTotalCsd.ToDictionary(it => it.NodeId, it => it));
						memSurface.DependentShapes.Add(mapDepended);
					}	
					
				}
			}
		}

		/// <summary>
		/// Returns the section of the first region whose range contains posx; relative bounds are
		/// first scaled by dmLength. For example, a relative region from 0.2 to 0.6 on a member 10
		/// long covers 2 to 6, so posx 5 falls inside it. Both bounds are inclusive, so a shared
		/// endpoint goes to whichever region is listed first. Returns null when no region matches.
		/// </summary>
		private static ReinforcedSection.IReinforcedSection GetReinforcedSection(IList<ReinforcedSectionRegion> reinfSections, double posx, double dmLength)
		{
			foreach (var item in reinfSections)
			{
				var start = item.Relative ? item.StartPosition * dmLength : item.StartPosition;
				var end = item.Relative ? item.EndPosition * dmLength : item.EndPosition;

				if(start <= posx && posx <= end)
				{
					return item.ReinforcedSection; 
				}
			}

			return null;
		}

		/// <summary>
		/// A load case is processed only if it has ConcreteResults, a directory and a solver
		/// status. For such a case, reads the increment list from the .s99/.r99 files and the
		/// per-element seek table from the .s30 file. It then reads stresses and strains at the
		/// last increment from the .r30 file. Each FEM element yields two CssResults, holding
		/// per-node and per-bar values, limits and utilization ratios, plus rebar results placed by
		/// plane intersection.
		/// </summary>
		private static void EvaluateResults(object model, IAnalysisModel analysisModel, FrameNLAAnalysisResults nlaAnalysisResults, IDictionary<int, string> nasDirectories, IAppSettings appSettings)
		{
			ISteelStructureModel structure = model as ISteelStructureModel;
			// The concrete settings supply the K1, K2 and K3 factors used by GetMaterialLimits.
			var concreteSettings = appSettings.GetSettings(SettingsType.Concrete) as IConcreteSettings;

			foreach (ILoadCase lc in structure.Loading.LoadCases)
			{
				if (nlaAnalysisResults.ConcreteResults.TryGetValue(lc.Id, out ConcreteResults concreteResult))
				{
					var nas = string.Empty;
					if (nasDirectories.TryGetValue(lc.Id, out nas))
					{
						// Directory is set to the load case's folder before SolverStatus runs and
						// before any file of this load case is opened.
						analysisModel.Directory = nas;
						if (analysisModel.SolverStatus(out var ss))
						{
							var instatements = GetNumberIncrement(analysisModel);
							if (instatements == null)
								continue;

							// Builds the seek table for file number 30, which maps each FEM
							// element id to its point count and start offset in the matching .r30
							// file.
							var seekers = GetSeekElements(analysisModel, 30);
							FloatBlockFile fileR = new FloatBlockFile();
							// The format "{0:00}" turns 30 into "30", giving the ".r30" extension.
							string fileRName = analysisModel.NameSolverInputFileNoExt + string.Format(".r{0:00}", 30);
							fileR.OpenFile(fileRName, false);
							// The finally block disposes the result file even when reading or
							// mapping throws.
							try
							{

							foreach (IDesignMemberInSubStructure realMember in analysisModel.Substructure.Geometry.RealMembers)
							{
								GALVENO.Services.Common.DesignMemberWrapper designMemberWrapper = new GALVENO.Services.Common.DesignMemberWrapper(realMember.DesignMember);
								IReinforcedDesignMember reinfDm = realMember.ReinforcedDesignMember;

								IConnectedBeam beam = null;
								IMemberInSubstructureModel member = structure.Geometry.MembersInSubstructure.FirstOrDefault(it => it.DesignMember.Id == realMember.Id);
								if (member != null)
									beam = member.Beams.Values.FirstOrDefault();

								foreach (IMember1D mem in realMember.DesignMember.Members.OfType<IMember1D>())
								{
									int layerId = 1;
									foreach (IElement1D elem1D in mem.Elements1D)
									{
										// start and end are the absolute positions of the
										// structural element along the design member.
										var start = designMemberWrapper.GetRelativePosition(elem1D, 0, false) * designMemberWrapper.Length;
										var end = designMemberWrapper.GetRelativePosition(elem1D, 1, true) * designMemberWrapper.Length;
										// The slots looked up here were created by SetCssMeshes
										// for every load case and every structural element that
										// has mapped FEM elements.
										concreteResult.ElementResults.TryGetValue(elem1D.Id, out IList<Element1DResult> results1D);
										if (analysisModel.MapStructureElem1D.TryGetValue(elem1D.Id, out IList<IFemElement1D> femElems))
										{
											// This is the ratio of summed FEM length to the
											// element's span along the design member. For example,
											// FEM lengths summing to 4.0 over a span of 2.0 give
											// 2.0.
											double lengthElem1D = femElems.Sum(it => it.Length) / (end - start);
											double posx = 0;
											foreach (IFemElement1D femElem in femElems)
											{
												var resultForElement = results1D.FirstOrDefault(it => it.FemElementId == femElem.ID);
												// The indexer throws KeyNotFoundException when the
												// seek table has no entry for this FEM element.
												var femPositions = seekers[femElem.ID];
												// Only the last increment (Count - 1) is read, so
												// each check uses the final state of the nonlinear
												// analysis. GetNumberIncrement returns null when the
												// .s99 or .r99 file is absent, and the load case is
												// then skipped.
												var allEls = ReadAllElementPositionResult(fileR, femPositions, instatements.Count, instatements.Count - 1);
												// ReadAllElementPositionResult returns exactly two
												// positions. Position 0 is reported at 0.25 of the
												// element and position 1 at 0.75. UniqueId packs the
												// element id with the position, so element 12 gives
												// 192 and 193.
												int pt = 0;
												foreach (var elPos in allEls)
												{
													CssResult resultTemp = new CssResult();
													resultTemp.MeshId = resultForElement.MeshId;
													resultTemp.Position = pt == 0 ? 0.25 : 0.75;
													resultTemp.UniqueId = (femElem.ID << 4) + pt;

													// When no mesh exists for the slot's MeshId, no
													// CssResult is made for this position, but pt still
													// advances.
													if (!nlaAnalysisResults.CssMeshes.TryGetValue(resultForElement.MeshId, out CssMesh cssMesh))
													{
														pt++;
														continue;
													}

													IMatrix44 matPt = elem1D.GetCentroidalLcsOnPositionWithEccentricities(pt == 0 ? 0 : 1);


													var cc = cssMesh.CrossSection3D.Clone(out layerId);

													// Every value type starts as NaN, so the first real
													// value replaces it in GetMinimumValue and
													// GetMaximumValue.
													foreach (CheckValueType rt in Enum.GetValues(typeof(CheckValueType)))
													{
														resultTemp.Min.Values.Add(rt, float.NaN);
														resultTemp.Max.Values.Add(rt, float.NaN);
													}

													foreach (var cssFemElement in cssMesh.Elements)
													{
														DiagramLimits diagramLimits = null;
														// Compression, tension and prestressing check load
														// cases use material limits from GetMaterialLimits;
														// every other load case uses the ends of the
														// nonlinear material diagram. The load case must be
														// a LoadCase for the cast to succeed.
														if (((LoadCase)lc).CheckType == LoadCaseCheckType.LcCheckCompression || ((LoadCase)lc).CheckType == LoadCaseCheckType.LcCheckTension || ((LoadCase)lc).CheckType == LoadCaseCheckType.LcCheckPrestressing)
														{
															IMaterial mat = GetMaterial(cssMesh.ReinforcedSection, cssFemElement.Id);
															diagramLimits = GetMaterialLimits(((LoadCase)lc).CheckType, mat, concreteSettings);
														}
														else
														{
															diagramLimits = GetDiagramLimits(analysisModel.MaterialsNel.FirstOrDefault(it => it.ID == cssFemElement.MatId), analysisModel);
														}
														// All nodes of one finite element get the single
														// result point stored at the element's Inx.
														var resPt = elPos.Value[cssFemElement.Inx];
														foreach (KeyValuePair<int, CssNodeKey> vertexKeyValue in cssFemElement.Nodes)
														{
															ResultValue limitStress = new ResultValue();
															limitStress.Values.Add(CheckValueType.Stress, resPt.Stress);
															limitStress.Values.Add(CheckValueType.Strain, resPt.Strain);
															
															resultTemp.Min.Values[CheckValueType.Stress] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.Stress], resPt.Stress);
															resultTemp.Max.Values[CheckValueType.Stress] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.Stress], resPt.Stress);
															resultTemp.Min.Values[CheckValueType.Strain] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.Strain], resPt.Strain);
															resultTemp.Max.Values[CheckValueType.Strain] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.Strain], resPt.Strain);

															var strainDiag = diagramLimits.MinStrain;
															var stressDiag = diagramLimits.MinStress;
															// The sign of the strain selects the limit side:
															// zero or positive strain uses the Max limits,
															// negative strain uses the Min limits.
															if (resPt.Strain >= 0)
															{
																strainDiag = diagramLimits.MaxStrain;
																stressDiag = diagramLimits.MaxStress;
															}

															limitStress.Values.Add(CheckValueType.LimitStress, (float)stressDiag);
															limitStress.Values.Add(CheckValueType.LimitStrain, (float)strainDiag);

															resultTemp.Min.Values[CheckValueType.LimitStress] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.LimitStress], stressDiag);
															resultTemp.Max.Values[CheckValueType.LimitStress] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.LimitStress], stressDiag);
															resultTemp.Min.Values[CheckValueType.LimitStrain] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.LimitStrain], strainDiag);
															resultTemp.Max.Values[CheckValueType.LimitStrain] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.LimitStrain], strainDiag);

															// Utilization is the value divided by its limit. It
															// is NaN when the limit is NaN, as for the tension
															// side of concrete in GetMaterialLimits, and 0 when
															// the limit lies within 1e-9 of zero. Otherwise, for
															// example, stress -20 against limit -30 gives about
															// 0.667.
															var chkStress = double.IsNaN(stressDiag) ? float.NaN : stressDiag.IsZero(1e-9) ? 0 : (float)(resPt.Stress / stressDiag);
															var chkStrain = double.IsNaN(strainDiag) ? float.NaN : strainDiag.IsZero(1e-9) ? 0 : (float)(resPt.Strain / strainDiag);

															limitStress.Values.Add(CheckValueType.CheckStress, chkStress);
															limitStress.Values.Add(CheckValueType.CheckStrain, chkStrain);


															resultTemp.Min.Values[CheckValueType.CheckStress] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.CheckStress], chkStress);
															resultTemp.Max.Values[CheckValueType.CheckStress] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.CheckStress], chkStress);
															resultTemp.Min.Values[CheckValueType.CheckStrain] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.CheckStrain], chkStrain);
															resultTemp.Max.Values[CheckValueType.CheckStrain] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.CheckStrain], chkStrain);

															// Summary carries the raw stress, and its minimum
															// and maximum are tracked like the other values.
															limitStress.Values.Add(CheckValueType.Summary, resPt.Stress);
															resultTemp.Min.Values[CheckValueType.Summary] = GetMinimumValue(resultTemp.Min.Values[CheckValueType.Summary], resPt.Stress);
															resultTemp.Max.Values[CheckValueType.Summary] = GetMaximumValue(resultTemp.Max.Values[CheckValueType.Summary], resPt.Stress);

															resultTemp.Values.Add(vertexKeyValue.Value, limitStress);
														}
													}

													// Bars get the same set of values, keyed by bar id,
													// but they are not added to the Min/Max
													// accumulation.
													foreach (Bar bar in cssMesh.Bars)
													{
														DiagramLimits diagramLimits = null;
														if (((LoadCase)lc).CheckType == LoadCaseCheckType.LcCheckCompression || ((LoadCase)lc).CheckType == LoadCaseCheckType.LcCheckTension || ((LoadCase)lc).CheckType == LoadCaseCheckType.LcCheckPrestressing)
														{
															IMaterial mat = GetMaterial(cssMesh.ReinforcedSection, bar.Id);
															diagramLimits = GetMaterialLimits(((LoadCase)lc).CheckType, mat, concreteSettings);
														}
														else
														{
															diagramLimits = GetDiagramLimits(analysisModel.MaterialsNel.FirstOrDefault(it => it.ID == bar.MatId), analysisModel);
														}
														var resPt = elPos.Value[bar.Inx];
														ResultValue limitStress = new ResultValue();
														limitStress.Values.Add(CheckValueType.Stress, resPt.Stress);
														limitStress.Values.Add(CheckValueType.Strain, resPt.Strain);

														var strainDiag = diagramLimits.MinStrain;
														var stressDiag = diagramLimits.MinStress;
														if (resPt.Strain >= 0)
														{
															strainDiag = diagramLimits.MaxStrain;
															stressDiag = diagramLimits.MaxStress;
														}
														limitStress.Values.Add(CheckValueType.LimitStress, (float)stressDiag);
														limitStress.Values.Add(CheckValueType.LimitStrain, (float)strainDiag);
														limitStress.Values.Add(CheckValueType.CheckStress, double.IsNaN(stressDiag) ? float.NaN : stressDiag.IsZero(1e-9) ? 0 : (float)(resPt.Stress / stressDiag));
														limitStress.Values.Add(CheckValueType.CheckStrain, double.IsNaN(strainDiag) ? float.NaN : strainDiag.IsZero(1e-9) ? 0 : (float)(resPt.Strain / strainDiag));
														limitStress.Values.Add(CheckValueType.Summary, resPt.Stress);

														resultTemp.BarValues.Add(bar.Id, limitStress);
													}

													resultForElement.CssResults.Add(resultTemp);
													concreteResult.AddCssResult(resultTemp);

													// Relative position of the result point on the
													// element's segment: posx plus this position's share
													// of the scaled FEM length, divided by the segment
													// length. With posx 0, FEM length 1.0, scale 1.0,
													// position 0.25 and segment length 4.0, it is
													// 0.0625.
													var valuePointS = (posx + femElem.Length * lengthElem1D * resultTemp.Position) / elem1D.LineSegment.GetLength();
													Vector3D tgPt = new Vector3D();
													IPoint3D ppt = new Point3D();
													// The tangent and the point at that position define
													// the cutting plane used to find where each rebar's
													// geometry is crossed.
													elem1D.LineSegment.GetTangentOnSegment(valuePointS, out tgPt);
													elem1D.LineSegment.GetPointOnSegment(valuePointS, out ppt);

													foreach (var item in resultTemp.BarValues)
													{
														if (!concreteResult.LongReinfResult.TryGetValue(item.Key, out LongReinfResult longReinfR))
														{
															longReinfR = new LongReinfResult();
															longReinfR.Id = item.Key;
															concreteResult.LongReinfResult.Add(item.Key, longReinfR);
														}

														// The rebar is found with the same search as in
														// SetCssMeshes, but without the cache; bars of a
														// member with no beam get an empty LongReinfResult.
														if (beam != null)
														{
															IRebar rebarFind = null;
															foreach (KeyValuePair<int, IRebar> rebar in beam.Rebars)
															{
																RebarSingle single = rebar.Value as RebarSingle;
																if (single != null)
																{
																	if (single.UniqueId != item.Key)
																		continue;
																	rebarFind = single;
																	break;
																}
																RebarGroup group = rebar.Value as RebarGroup;
																if (group != null)
																{
																	foreach (SyneLin.Connections.Model.IRebarSingle rebarInGroup in group.Rebars)
																	{
																		if (rebarInGroup.UniqueId == item.Key)
																		{
																			rebarFind = rebarInGroup;
																			break;
																		}
																	}
																	if (rebarFind != null)
																		break;
																}
															}
															RebarBase rb = rebarFind as RebarBase;
															if (rb != null)
															{
																for (int j = 0; j < rb.Geometry.Count; j++)
																{
																	IRebarGeometry rebGeom = rb.Geometry[j];
																	List<PlaneIntersectionOperation.PlaneIntersection> intersnB = new List<PlaneIntersectionOperation.PlaneIntersection>();
																	if (PlaneIntersectionOperation.GetFirstPlaneIntersection(rebGeom.Geometry, tgPt, ppt, out intersnB))
																	{
																		double len = intersnB[0].RelativePosition;
																		if (!longReinfR.Parts.TryGetValue(j, out ReinfPart longReinfPart))
																		{
																			longReinfPart = new ReinfPart();
																			longReinfR.Parts.Add(j, longReinfPart);
																		}
																		// Results for one rebar part, taken from many
																		// cross-sections, are collected under the relative
																		// position where each section crosses it.
																		longReinfPart.Values.Add(len, item.Value);
																	}
																}
															}
														}
													}

													pt++;
												}

											// posx advances by the scaled FEM length, so it stays
											// in the same units as the numerator of valuePointS.
											posx += lengthElem1D * femElem.Length;
										}
									}
								}
								}
							}
							}
							finally
							{
								fileR.Dispose();
							}
							fileR = null;
						}
					}
				}
			}
		}


		/// <summary>
		/// NaN-aware minimum: a NaN accumulator takes the new value, and a NaN new value is
		/// ignored. For example, (NaN, 3) gives 3, (3, NaN) gives 3 and (3, 1) gives 1.
		/// </summary>
		static private float GetMinimumValue(float value, float newValue)
		{
			if(float.IsNaN(value))
			{
				return newValue;
			}
			else if(!float.IsNaN(newValue))
			{
				return Math.Min(value, newValue);
			}

			return value;
		}

		/// <summary>
		/// The double overload narrows newValue to float and handles NaN in the same way.
		/// </summary>
		static private float GetMinimumValue(float value, double newValue)
		{
			if (float.IsNaN(value))
			{
				return (float)newValue;
			}
			else if (!double.IsNaN(newValue))
			{
				return Math.Min(value, (float)newValue);
			}

			return value;
		}

		/// <summary>
		/// NaN-aware maximum, the counterpart of GetMinimumValue: (NaN, 3) gives 3 and (1, 3) gives
		/// 3.
		/// </summary>
		static private float GetMaximumValue(float value, float newValue)
		{
			if (float.IsNaN(value))
			{
				return newValue;
			}
			else if (!float.IsNaN(newValue))
			{
				return Math.Max(value, newValue);
			}

			return value;
		}

		/// <summary>
		/// The double overload narrows newValue to float before comparing it.
		/// </summary>
		static private float GetMaximumValue(float value, double newValue)
		{
			if (float.IsNaN(value))
			{
				return (float)newValue;
			}
			else if (!double.IsNaN(newValue))
			{
				return Math.Max(value, (float)newValue);
			}

			return value;
		}


		/// <summary>
		/// Looks for componentId first among the cross-section components, then among the bars of
		/// the longitudinal reinforcement groups, and returns null when neither has it. rs must not
		/// be null.
		/// </summary>
		private static IMaterial GetMaterial(ReinforcedSection.IReinforcedSection rs, int componentId)
		{
			var m = rs.CrossSection.Components.Items.FirstOrDefault(it => it.Id == componentId);
			if (m != null)
				return m.Material;
			foreach (var group in rs.LongReinf.Groups)
			{
				foreach (var bar in group.Bars)
				{
					if (bar.Id == componentId)
						return bar.Material;
				}
			}

			return null;
		}

		/// <summary>
		/// One entry of the .sNN seek table: the number of result points of a FEM element and its
		/// start offset in the .rNN file.
		/// </summary>
		struct FileSeekFemElem1D
		{
			public int NumPoints;
			public long Seek;
		}

		/// <summary>
		/// The table is read as 64-bit values. The first value is the row count, the header is two
		/// values wide, and each row that follows holds three values: FEM id, point count and
		/// offset. Add throws on a duplicate FEM id, and Convert.ToInt32 throws OverflowException
		/// for an offset beyond the int range.
		/// </summary>
		private static IDictionary<int, FileSeekFemElem1D> GetSeekElements(IAnalysisModel analysisModel, int fileNumber)
		{
			Dictionary<int, FileSeekFemElem1D> elementSeek = new Dictionary<int, FileSeekFemElem1D>();
			Int64BlockReader fileS = new Int64BlockReader();
			string fileSName = analysisModel.NameSolverInputFileNoExt + string.Format(".s{0:00}", fileNumber);
			fileS.OpenFile(fileSName);

			var sizeRec = new long[3];

			int offsetIn64 = 0;
			// Reads the two header values, of which only the first, the row count, is used.
			fileS.Read(sizeRec, offsetIn64, 2);
			long size = sizeRec[0];
			offsetIn64 += Int64BlockReader.SizeIn64Lenght;
			offsetIn64 += Int64BlockReader.SizeIn64Lenght;
			for (int i = 0; i < size; i++)
			{
				fileS.Read(sizeRec, offsetIn64, 3);
				FileSeekFemElem1D seek;
				int feid = Convert.ToInt32(sizeRec[0]);
				seek.NumPoints = Convert.ToInt32(sizeRec[1]);
				seek.Seek = Convert.ToInt32(sizeRec[2]);
				offsetIn64 += Int64BlockReader.SizeIn64Lenght;
				offsetIn64 += Int64BlockReader.SizeIn64Lenght;
				offsetIn64 += Int64BlockReader.SizeIn64Lenght;

				elementSeek.Add(feid, seek);
			}
			fileS.CloseFile();

			return elementSeek;
		}

		/// <summary>
		/// One result record of three floats, in file order: force, stress, strain.
		/// </summary>
		private class ResPoint
		{
			public ResPoint() { }

			public float Force { get; set; }
			public float Stress { get; set; }
			public float Strain { get; set; }
		}

		/// <summary>
		/// Reads two positions, j 0 and 1, each with NumPoints points. Each point holds one record
		/// of three 4-byte floats per increment, laid out in the order position, point, increment.
		/// Only the requested increment is read.
		/// </summary>
		private static IDictionary<int, IDictionary<int, ResPoint>> ReadAllElementPositionResult(FloatBlockFile fileR, FileSeekFemElem1D seeker, int totalIncrements, int increment)
		{
			IDictionary<int, IDictionary<int, ResPoint>> allResults = new Dictionary<int, IDictionary<int, ResPoint>>();
			int currentPosition = Convert.ToInt32(seeker.Seek);
			const int blockLen = 3; //force stress strain
			for (int j = 0; j < 2; j++)
			{
				IDictionary<int,ResPoint> position = new Dictionary<int, ResPoint>();
				allResults.Add(j, position);
				for (int i = 0; i < seeker.NumPoints; i++)
				{
					float[] arr = new float[blockLen];
					// With Seek 1000, 3 increments, 2 points, j 1, i 0 and increment 2, the offset
					// is 1000 + 72 + 0 + 24 = 1096.
					int offset = currentPosition + 4 * blockLen * totalIncrements * j * seeker.NumPoints + 4 * blockLen * totalIncrements * i + 4 * blockLen * increment;
					fileR.Read(arr, offset, blockLen);
					position.Add(i, new ResPoint{Force=arr[0], Stress = arr[1], Strain = arr[2]});
				}
			}

			return allResults;
		}

		/// <summary>
		/// Holds the limits on the compression (Min) and tension (Max) side; every field stays 0
		/// unless it is set.
		/// </summary>
		private class DiagramLimits
		{
			public double MinStrain;
			public double MinStress;
			public double MaxStrain;
			public double MaxStress;
		}

		/// <summary>
		/// Picks interior diagram points rather than the ends. On the negative side it takes the
		/// third most negative point when there are more than three points, else the last one. On
		/// the positive side it takes the third point from the end, else the second from the end,
		/// else the last. It throws when a side is empty.
		/// </summary>
		[Obsolete("DO NOT DELETE")]
		private static DiagramLimits GetDiagramLimitsOld(IMaterialNonlinearity material, IAnalysisModel analysisModel)
		{
			DiagramLimits res = new DiagramLimits();
			if (material != null)
			{
				var md = analysisModel.MaterialsDiagram.FirstOrDefault(it => it.ID == material.TID);
				if (md != null)
				{
					var dt = new List<Point>(md.Values.Where(it => it.X.IsLesserOrEqual(0, 1e-10)).OrderBy(it => it.X));
					var dtp = new List<Point>(md.Values.Where(it => it.X.IsGreaterOrEqual(0, 1e-10)).OrderBy(it => it.X));

					var point = dt[dt.Count > 3 ? 2 : dt.Count - 1];

					res.MinStress = point.Y;
					res.MinStrain = point.X;

					point = dtp[dtp.Count > 3 ? dtp.Count - 3 : dtp.Count >= 2 ? dtp.Count - 2 : dtp.Count - 1];

					res.MaxStress = point.Y;
					res.MaxStrain = point.X;
				}
			}

			return res;
		}

		/// <summary>
		/// Uses the diagram's extremes: the most negative point for Min and the largest positive
		/// point for Max. Both filters include X within 1e-10 of 0, so a point at 0 falls on both
		/// sides. A side with fewer than two points, or a missing material or diagram, gives zero
		/// limits, which lead to utilization 0.
		/// </summary>
		private static DiagramLimits GetDiagramLimits(IMaterialNonlinearity material, IAnalysisModel analysisModel)
		{
			DiagramLimits res = new DiagramLimits();
			if (material != null)
			{
				var md = analysisModel.MaterialsDiagram.FirstOrDefault(it => it.ID == material.TID);
				if (md != null)
				{
					var dt = new List<Point>(md.Values.Where(it => it.X.IsLesserOrEqual(0, 1e-10)).OrderBy(it => it.X));
					var dtp = new List<Point>(md.Values.Where(it => it.X.IsGreaterOrEqual(0, 1e-10)).OrderBy(it => it.X));

					var point = dt.Count > 1 ? dt[0] : new Point(0, 0);

					res.MinStress = point.Y;
					res.MinStrain = point.X;

					point = dtp.Count > 1 ? dtp[dtp.Count-1] : new Point(0, 0);

					res.MaxStress = point.Y;
					res.MaxStrain = point.X;
				}
			}

			return res;
		}

		/// <summary>
		/// Concrete materials get only a compression limit: -fck×K1 for compression, -fck for
		/// tension and -fck×K2 for prestressing; fck 30 with K1 0.6 gives -18. Reinforcement gets
		/// symmetric limits: ±fyk×K3 for compression and ±fyk for tension and prestressing. Each
		/// strain limit is stress/E, and unset sides stay NaN. A null material keeps all limits at
		/// 0.
		/// </summary>
		private static DiagramLimits GetMaterialLimits(LoadCaseCheckType loadType, IMaterial material, IConcreteSettings concreteSettings)
		{
			DiagramLimits res = new DiagramLimits();
			if (material != null)
			{
				res.MinStress = double.NaN;
				res.MinStrain = double.NaN;
				res.MaxStress = double.NaN;
				res.MaxStrain = double.NaN;
				var des = material as GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN;
				double fc;
				if (des != null)
				{
					fc = des.Fck;
					switch (loadType)
					{
						case LoadCaseCheckType.LcCheckCompression:
							res.MinStress = -fc * concreteSettings.K1;
							res.MinStrain = res.MinStress / material.E;
							break;
						case LoadCaseCheckType.LcCheckTension:
							res.MinStress = -fc;
							res.MinStrain = res.MinStress / material.E;
							break;
						case LoadCaseCheckType.LcCheckPrestressing:
							res.MinStress = -fc * concreteSettings.K2;
							res.MinStrain = res.MinStress / material.E;
							break;
						default:
							break;
					}
				}
				else
				{
					GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN reinf = material as GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN;
					if (reinf != null)
					{
						double fyk = reinf.Fyk;
						switch (loadType)
						{
							case LoadCaseCheckType.LcCheckCompression:
								res.MinStress = -fyk * concreteSettings.K3;
								res.MinStrain = res.MinStress / material.E;
								res.MaxStress = fyk * concreteSettings.K3;
								res.MaxStrain = res.MaxStress / material.E;
								break;
							case LoadCaseCheckType.LcCheckTension:
							case LoadCaseCheckType.LcCheckPrestressing:
								res.MinStress = -fyk;
								res.MinStrain = res.MinStress / material.E;
								res.MaxStress = fyk;
								res.MaxStrain = res.MaxStress / material.E;
								break;
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Returns one float per increment, read from the start of the .r99 file; the list length
		/// equals the first 64-bit value of the .s99 file. Returns null when either file is
		/// missing, and EvaluateResults then skips the load case.
		/// </summary>
		private static IList<float> GetNumberIncrement(IAnalysisModel analysisModel)
		{
			if (analysisModel == null)
				return null;
			string fileSN = analysisModel.NameSolverInputFileNoExt + ".s99";
			string fileRN = analysisModel.NameSolverInputFileNoExt + ".r99";
			if (!File.Exists(fileSN) || !File.Exists(fileRN))
				return null;
			Int64BlockReader fileS = new Int64BlockReader();
			fileS.OpenFile(fileSN);

			long[] numbEl = new long[1];
			fileS.Read(numbEl, 0, 1);
			int numbElem = (int)numbEl[0];
			int len = 2;
			var sizeRec = new long[numbElem * len + 1];
			fileS.Read(sizeRec, 0, numbElem * len + 1);

			List<int> elemOffset = new List<int>();
			for (int i = 0; i < numbElem; i++)
			{
				elemOffset.Add((int)sizeRec[len + len * i - 1]);
			}

			fileS.CloseFile();

			FloatBlockFile fileR = new FloatBlockFile();
			fileR.OpenFile(fileRN, false);

			len = 1;
			var fileDat = new float[numbElem * len];
			fileR.Read(fileDat, 0, numbElem);
			IList<float> factors = new List<float>();
			for (int j = 0; j < fileDat.Length; j++)
			{
				factors.Add(fileDat[j]);
			}

			fileR.CloseFile();

			return factors;
		}

		/// <summary>
		/// Looks for the first deformed part, in this order: beam plates, connection plates, then
		/// welds. Returns a beam caption, a plate name or a fixed weld text, or an empty string
		/// when nothing is deformed. Nodal deformations are read once, at result index 0.
		/// </summary>
		[Obsolete("DO NOT DELETE")]
		private static string SingularParts(object model, FemResults femResults)
		{
			ISteelStructureModel structure = model as ISteelStructureModel;
			IGeneralResultsReader reader = femResults.SolverManager.GetReader(TypeResults.NodalDeformation);
			reader.ResultSettings = femResults.ResultsData.ResultsSettings;
			IDictionary<int, IPoint3D> pointsDef = reader.NodesDxyzConnection(femResults.AnalysisModel, null, 0);

			foreach (IMemberInSubstructureModel member in structure.Geometry.MembersInSubstructure)
			{
				foreach (IConnectedBeam beam in member.Beams.Values)
				{
					foreach (KeyValuePair<int, IPlate> plKeyValue in beam.Plates)
					{
						if (ConModeler.ConnectionPlugIn.CheckDispatcher.PlateDeformed(plKeyValue.Value.UniqueId, pointsDef, femResults.AnalysisModel))
						{
							return Structure.Properties.Resources.PartType_Beam + " - " + beam.Name;
						}
					}
				}
			}

			foreach (SyneLin.Connections.Structure.IConnInSubstructModel conn in structure.Geometry.Connections)
			{
				foreach (IPlate plate in conn.Parts.Values)
				{
					if (ConModeler.ConnectionPlugIn.CheckDispatcher.PlateDeformed(plate.UniqueId, pointsDef, femResults.AnalysisModel))
					{
						return plate.GetPlateName();
					}
				}
			}

			// Welds
			IDictionary<int, IList<int>> nodeMap = StructureAnalysisOperations.Rbe3Tree(femResults.AnalysisModel);

			// Web welds are skipped, and flange welds are checked on both plate ids. Any other
			// weld is checked on the one plate id chosen by its Local3DStress flag, using the node
			// map from Rbe3Tree.
			foreach (SyneLin.Connections.Structure.IConnInSubstructModel conn in structure.Geometry.Connections)
			{
				foreach (KeyValuePair<int, IWeld> weldKeyValue in conn.Welds)
				{
					IWeld weld = weldKeyValue.Value;
					if (weld == null)
						continue;
					if (weld.WeldType.HasFlag(WeldTypeCode.WebWelding))
					{
						continue;
					}
					if (weld.WeldType.HasFlag(WeldTypeCode.FlangeWelding))
					{
						int plState = StructureAnalysisOperations.GetProperWeldPlateId(weld.UniqueId, true);
						int plElevation = StructureAnalysisOperations.GetProperWeldPlateId(weld.UniqueId, false);

						if (ConModeler.ConnectionPlugIn.CheckDispatcher.WeldDeformed(plState, pointsDef, nodeMap, femResults.AnalysisModel)
							|| ConModeler.ConnectionPlugIn.CheckDispatcher.WeldDeformed(plElevation, pointsDef, nodeMap, femResults.AnalysisModel))
						{
							return "TODO weld caption";
						}
						continue;
					}
					bool local3DStress = weld.WeldType.HasFlag(WeldTypeCode.Local3DStress);
					if (ConModeler.ConnectionPlugIn.CheckDispatcher.WeldDeformed(StructureAnalysisOperations.GetProperWeldPlateId(weld.UniqueId, local3DStress), pointsDef, nodeMap, femResults.AnalysisModel))
					{
						return "TODO weld caption";
					}
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Adds one AnalysisResult for each load case that has a directory and a solver status. A
		/// singularity stop gets 0 percent and a message. Otherwise the result gets the load
		/// factor, and Sum is set to the reaction resultant plus the applied load resultant.
		/// Analysis.Add throws on a duplicate load case id.
		/// </summary>
		private static void EvaluateAnalysis(object model, FemResults femResults, AnalysisModel.IAnalysisModel analysisModel, FrameNLAAnalysisResults nlaAnalysisResults, IDictionary<int, string> nasDirectories)
		{
			ISteelStructureModel structure = model as ISteelStructureModel;

			nlaAnalysisResults.Analysis = new Dictionary<int, AnalysisResult>();
			foreach (ILoadCase lc in structure.Loading.LoadCases)
			{
				var nas = string.Empty;
				if (nasDirectories.TryGetValue(lc.Id, out nas))
				{
					analysisModel.Directory = nas;
					if (analysisModel.SolverStatus(out var ss))
					{
						AnalysisResult analysisResult = new AnalysisResult(lc.Id);

						nlaAnalysisResults.Analysis.Add(analysisResult.LoadCaseId, analysisResult);

						if (ss.StopReason == StopReasonType.Singularity)
						{
							analysisResult.AppliedLoadPercentage = 0;
							analysisResult.Message = Structure.Properties.Resources.Singularity;
						}
						else
						{
							// GetLoadFactor and ReactionResultant read from the directory set just
							// above, so they report this load case.
							analysisResult.AppliedLoadPercentage = GetLoadFactor(analysisModel, femResults);

							CI.Geometry3D.Vector3D analysisModelReaction = ReactionResultant(analysisModel);
							CI.Geometry3D.Vector3D steelStructureModelLoad = LoadResultant(lc, structure);
							analysisResult.Sum = new CI.Geometry3D.Vector3D(analysisModelReaction);
							analysisResult.Sum += steelStructureModelLoad;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds up the three overloads, each chosen by the type of the list passed to it: line
		/// loads, point loads on lines, and surface loads.
		/// </summary>
		private static CI.Geometry3D.Vector3D LoadResultant(ILoadCase lc, ISteelStructureModel steelStructureModel)
		{
			CI.Geometry3D.Vector3D sum = new CI.Geometry3D.Vector3D();
			Vector3D sumSurface = LoadResultant(lc.LoadsOnLine, steelStructureModel);
			Vector3D sumLine = LoadResultant(lc.PointLoadsOnLine, steelStructureModel);
			Vector3D sumPoint = LoadResultant(lc.LoadsOnSurface, steelStructureModel);
			return sum + sumSurface + sumLine + sumPoint;
		}

		/// <summary>
		/// Each surface load's force is its area times its Fx, Fy and Fz. A load in global axes is
		/// added directly. A load in local axes is rotated by the LCS of the plate whose geometry
		/// matches, and is left out when no plate matches.
		/// </summary>
		private static CI.Geometry3D.Vector3D LoadResultant(IList<GALVENO.StructModel.Loading.ILoadOnSurface> loadsOnSurface, ISteelStructureModel steelStructureModel)
		{
			CI.Geometry3D.Vector3D sum = new CI.Geometry3D.Vector3D();
			foreach (GALVENO.StructModel.Loading.ILoadOnSurface load in loadsOnSurface)
			{
				double area = CI.Geometry3D.GeomOperation.GetArea(load.Geometry.Outline);
				CI.Geometry3D.Vector3D loadValues = new Vector3D(area * load.Fx, area * load.Fy, area * load.Fz);
				if (load.Direction == GALVENO.StructModel.Loading.LoadDirection.LdrLCS)
				{
					IPlate loadedPlate = PlateSubstructure(steelStructureModel, load.ReferencedGeometry);
					if (loadedPlate != null)
					{
						Vector3D globalVector = loadedPlate.LCS.TransformToGCS(loadValues);
						sum += globalVector;
					}
				}
				else
				{
					sum += loadValues;
				}
			}
			return sum;
		}

		/// <summary>
		/// Returns the first beam plate, across all substructure members, whose geometry Equals the
		/// given region; returns null when none does.
		/// </summary>
		private static IPlate PlateSubstructure(ISteelStructureModel structure, IRegion3D geometry)
		{
			foreach (IMemberInSubstructureModel mem in structure.Geometry.MembersInSubstructure)
			{
				foreach (KeyValuePair<int, IConnectedBeam> beam in mem.Beams)
				{
					foreach (KeyValuePair<int, IPlate> p in beam.Value.Plates)
					{
						if (geometry.Equals(p.Value.Geometry))
							return p.Value;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Point loads in global axes are added as they are. Loads in local axes are rotated by the
		/// element LCS at relative position 0.01, and are left out when no element owns the
		/// segment.
		/// </summary>
		private static CI.Geometry3D.Vector3D LoadResultant(IList<GALVENO.StructModel.Loading.IPointLoadOnLine> pointLoadsOnLine, ISteelStructureModel steelStructureModel)
		{
			CI.Geometry3D.Vector3D sum = new CI.Geometry3D.Vector3D();
			foreach (GALVENO.StructModel.Loading.IPointLoadOnLine load in pointLoadsOnLine)
			{
				double lam = 0;
				int inxt = 0;
				ISegment3D sg = load.GeometryPolyLine.GetSegmentAtPosition(load.RelativePosition, out lam, out inxt);
				IElement1D el1d = GetElem1D(sg, steelStructureModel);
				if (load.Direction == GALVENO.StructModel.Loading.LoadDirection.LdrLCS)
				{
					if (el1d != null)
					{
						Vector3D loadGCS = (el1d.GetLcsOnPosition(0.01) as Matrix44).TransformToGCS(new Vector3D(load.Fx, load.Fy, load.Fz));
						sum += loadGCS;
					}
				}
				else
				{
					sum.DirectionX += load.Fx;
					sum.DirectionY += load.Fy;
					sum.DirectionZ += load.Fz;
				}
			}
			return sum;
		}

		/// <summary>
		/// Integrates each covered segment as a trapezoid: covered length × (Bimp + Eimp) / 2. For
		/// example, a fully covered segment of length 4 with values 2 and 4 gives 12. Every segment
		/// uses the same Bimp and Eimp values, and loads in local axes are rotated like point
		/// loads.
		/// </summary>
		private static CI.Geometry3D.Vector3D LoadResultant(IList<GALVENO.StructModel.Loading.ILoadOnLine> loadsOnLine, ISteelStructureModel steelStructureModel)
		{
			CI.Geometry3D.Vector3D sum = new CI.Geometry3D.Vector3D();
			foreach (GALVENO.StructModel.Loading.ILoadOnLine load in loadsOnLine)
			{
				double lam = 0;
				int inxt = 0;
				double lam1t = 0;
				int inxt1 = 0;
				load.GeometryPolyLine.GetSegmentAtPosition(load.RelativeBeginPosition, out lam, out inxt);
				load.GeometryPolyLine.GetSegmentAtPosition(load.RelativeEndPosition, out lam1t, out inxt1);
				for (int i = inxt; i <= inxt1; i++)
				{
					ISegment3D sg = load.GeometryPolyLine[i];
					IElement1D el1d = GetElem1D(sg, steelStructureModel);
					double len = sg.GetLength();
					double beginPos = i == inxt ? lam : 0;
					double endPos = i == inxt1 ? lam1t : 1;
					double length = len * (endPos - beginPos);
					double fxt = (length * (load.Bimp.X + load.Eimp.X)) * 0.5;
					double fyt = (length * (load.Bimp.Y + load.Eimp.Y)) * 0.5;
					double fzt = (length * (load.Bimp.Z + load.Eimp.Z)) * 0.5;
					if (load.Direction == GALVENO.StructModel.Loading.LoadDirection.LdrLCS)
					{
						if (el1d != null)
						{
							Vector3D loadGCS = (el1d.GetLcsOnPosition(0.01) as Matrix44).TransformToGCS(new Vector3D(fxt, fyt, fzt));
							sum += loadGCS;
						}
					}
					else
					{
						sum.DirectionX += fxt;
						sum.DirectionY += fyt;
						sum.DirectionZ += fzt;
					}
				}
			}
			return sum;
		}

		/// <summary>
		/// Matches the segment by reference with == on the interface. Every member item must be an
		/// IMember1D, because the cast result is dereferenced. Returns null when no element owns
		/// the segment.
		/// </summary>
		private static IElement1D GetElem1D(ISegment3D sg, ISteelStructureModel steelStructureModel)
		{
			foreach (IMemberInSubstructureModel mem in steelStructureModel.Geometry.MembersInSubstructure)
			{
				foreach (IModelItem memRes in mem.DesignMember.DesignMember.Members)
				{
					foreach (IElement1D el1d in (memRes as IMember1D).Elements1D)
					{
						if (el1d.LineSegment == sg)
						{
							return el1d;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the reaction resultant from the solver files of the model's current directory and
		/// uses the first three floats as X, Y and Z.
		/// </summary>
		internal static CI.Geometry3D.Vector3D ReactionResultant(IAnalysisModel analysisModel)
		{
			SolverK2Files reactionReader = new SolverK2Files();
			reactionReader.OpenReactionFiles(analysisModel);
			float[] factors = reactionReader.ReactionResultant(analysisModel);
			reactionReader.CloseReactionFiles();
			return new Vector3D(factors[0], factors[1], factors[2]);
		}

		/// <summary>
		/// Keeps the strain and stress of the plate with the largest maximum stress. Both stay 0
		/// when the list is empty or no maximum stress is above 0.
		/// </summary>
		[Obsolete("DO NOT DELETE")]
		private static void GetMaxValues(IAnalysisModel analysisModel, SolverK2Files resFiles, IList<int> plateIds, out double maxStraind, out double maxStressd)
		{
			maxStraind = 0;
			maxStressd = 0;
			for (int i = 0; i < plateIds.Count; i++)
			{
				float maxStrain, maxStress;
				resFiles.GetMaxCriteriaValues(analysisModel, plateIds[i], out maxStrain, out maxStress);
				if (maxStressd < maxStress)
				{
					maxStraind = maxStrain;
					maxStressd = maxStress;
				}
			}
		}

		/// <summary>
		/// Reads the load factor through the solver manager's LoadFactor reader, using the current
		/// result settings; EvaluateAnalysis stores this value as AppliedLoadPercentage.
		/// </summary>
		private static double GetLoadFactor(IAnalysisModel analysisModel, FemResults femResults)
		{
			IGeneralResultsReader reactionReader = femResults.SolverManager.GetReader(TypeResults.LoadFactor);
			reactionReader.ResultSettings = femResults.ResultsData.ResultsSettings;
			return reactionReader.GetLoadFactor(analysisModel);
		}
	}
}
