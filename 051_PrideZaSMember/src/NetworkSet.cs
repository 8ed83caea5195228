/*
 * Runs as a scene-builder step for a member scene. It applies the same cache pre-step as the point
 * task, resolves a substructure from source, and hands each of its design members to a call with
 * target and then a call with cache. Unless the setup's transparency is Hidden, it walks the
 * members of the steel model's substructure and, for each connected member, adds solid blocks and
 * one or two StrutVM items cut from that member's polyline. For concrete models that show detailed
 * Results, AddDeformedMembers adds outlines moved by FEM deformations that the setup scales.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AnalysisModel;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>
	/// Holds no fields, so every call works only from its four arguments and whatever those calls
	/// reach.
	/// </summary>
	internal class NetworkSet : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		/// <summary>
		/// The order is fixed: cache pre-step, then design members, then the Hidden exit, then
		/// neighbouring members, and last the deformed-member pass. A return at the Hidden check
		/// skips everything after the design members.
		/// </summary>
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			// Starts null and is filled only through the ref argument at the next lookup. If that
			// lookup leaves it null, the method ends after the pre-step.
			ISubStructure subStructure = null;
			// Here the pre-step is gated on a positive result from a call on cache rather than on
			// Any.
			if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
			{
				PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
				DriveTokenXmlFileInvoker.UpdateDirectory(cache);
			}
			// Takes the ISubStructure container from source together with a second value read from
			// source, and writes the match into subStructure by ref.
			PcitureLoaderXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<ISubStructure>(), PathTypeXmlFileInvoker.UpdateDirectory(source), ref subStructure);
			if (subStructure != null && NodeService.UpdateDirectory(subStructure) != null)
			{
				// Enumerable.Concat keeps every item of the first sequence before the second and
				// does not drop duplicates. A member present in both is therefore handed on twice.
				IEnumerator<IDesignMemberInSubStructure> designMemberEnumerator = PathCollection.UpdateDirectory(Enumerable.Concat<IDesignMemberInSubStructure>(StubOptions.UpdateDirectory(NodeService.UpdateDirectory(subStructure)), FormStream.UpdateDirectory(NodeService.UpdateDirectory(subStructure))));
				try
				{
					while (designMemberEnumerator.MoveNext())
					{
						// Each IDesignMemberInSubStructure is turned into its IDesignMember before
						// the target and cache calls, which run in that order throughout this
						// file.
						IDesignMember member = ControlStream.UpdateDirectory(designMemberEnumerator.Current);
						XmlFileTokenXmlFileInvoker.UpdateDirectory(target, member);
						ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, member);
					}
				}
				finally
				{
					if (designMemberEnumerator != null)
					{
						designMemberEnumerator.Dispose();
					}
				}
				// With Hidden transparency only the design members reach target and cache. No
				// blocks, struts or deformed members are added.
				if (TextFileHelperDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup)) == eConnectionTransparency.Hidden)
				{
					return;
				}
				// The as cast leaves structureModel null for any model that is not an
				// ISteelStructureModel. The neighbour pass runs only when the next lookup is
				// non-null.
				ISteelStructureModel structureModel = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
				if (VectorOptions.UpdateDirectory(structureModel) != null)
				{
					IEnumerator<IMemberInSubstructureModel> neighbourEnumerator = ActivityTree.UpdateDirectory(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(structureModel)));
					try
					{
						while (neighbourEnumerator.MoveNext())
						{
							IMemberInSubstructureModel memberSubstructure = neighbourEnumerator.Current;
							// A null node list skips this member without touching target or cache.
							IList<IPointSupportNode> connectedNodes = FileHelperDirectorySerializer.UpdateDirectory(memberSubstructure, BitmapTokenDirectorySerializer.UpdateDirectory(VectorOptions.UpdateDirectory(structureModel)));
							if (connectedNodes != null)
							{
								bool hasNodes = ConditionLayoutDirectorySerializer.UpdateDirectory(connectedNodes) != 0;
								// Because of the && short-circuit, isConnected is true only when
								// hasNodes is true and the member's connected type is anything but
								// ConnectedMemberType.None.
								bool isConnected = hasNodes && PluginDesigner.UpdateDirectory(TemplateService.UpdateDirectory(memberSubstructure)) != ConnectedMemberType.None;
								if (hasNodes && isConnected)
								{
									// Only the first connected beam is used. An empty sequence
									// gives null, and the continue below then skips the member.
									IConnectedBeam connectedBeam = XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(memberSubstructure)).FirstOrDefault<IConnectedBeam>();
									if (connectedBeam == null)
									{
										// Skips only this neighbouring member when it has no
										// connected beam; the remaining members are still
										// processed.
										continue;
									}
									// Only the ConnectedBeam class gets blocks or struts. Any
									// other IConnectedBeam implementation produces nothing.
									if (connectedBeam is ConnectedBeam beamModel)
									{
										// Blocks are added only when the model is not Concrete but
										// the material found at index 0 is IMatConcrete. For
										// example, a steel model holding a concrete beam gets its
										// blocks, while a concrete model never does.
										if (ActionStackXmlFileInvoker.UpdateDirectory(source) != StructureModelType.Concrete && SymbolInfo.UpdateDirectory(DatabaseConverter.UpdateDirectory(CommandService.UpdateDirectory(ConfigLayout.UpdateDirectory(ResourceListDirectorySerializer.UpdateDirectory(beamModel))), 0)) is IMatConcrete)
										{
											IEnumerator<ISolidBlock> blockEnumerator = ProjectInvokerXmlFileInvoker.UpdateDirectory(DirectoryAttributeDirectorySerializer.UpdateDirectory(beamModel));
											try
											{
												while (blockEnumerator.MoveNext())
												{
													ISolidBlock solidBlock = blockEnumerator.Current;
													XmlFileTokenXmlFileInvoker.UpdateDirectory(target, solidBlock as IModelItem);
													ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, solidBlock as IModelItem);
												}
											}
											finally
											{
												if (blockEnumerator != null)
												{
													blockEnumerator.Dispose();
												}
											}
										}
										// The strut polyline comes from the neighbouring member's
										// own design member, not from the beam.
										IPolyLine3D pline = DeviceQueueDirectorySerializer.UpdateDirectory(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(memberSubstructure)));
										// Non-concrete models cut the polyline with two planes.
										// Concrete models take the whole polyline as one strut in
										// the else branch.
										if (ActionStackXmlFileInvoker.UpdateDirectory(source) != StructureModelType.Concrete)
										{
											// Both cut parameters stay 0.0 when their split
											// returns null, and the strut choice below relies on
											// that default.
											double firstParam = 0.0;
											double secondParam = 0.0;
											double positionParam = 0.0;
											// The first plane is built from a point of the beam's
											// first segment and a second value derived from that
											// point and a point of its last segment.
											Plane3D plane = StubFactoryXmlFileInvoker.UpdateDirectory(OptionsStack.UpdateDirectory(XmlFileLoader.UpdateDirectory(DatabaseProvider.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel)).First<ISegment3D>())), DomainListXmlFileInvoker.UpdateDirectory(OptionsStack.UpdateDirectory(XmlFileLoader.UpdateDirectory(DatabaseProvider.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel)).First<ISegment3D>())), OptionsStack.UpdateDirectory(LineService.UpdateDirectory(DatabaseProvider.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel)).Last<ISegment3D>()))));
											Tuple<IPolyLine3D, IPolyLine3D> firstSplit = DatabaseTreeXmlFileInvoker.UpdateDirectory(pline, plane);
											// Uses the last segment's point with the same derived
											// second argument, giving a second cut plane.
											Plane3D secondPlane = StubFactoryXmlFileInvoker.UpdateDirectory(OptionsStack.UpdateDirectory(LineService.UpdateDirectory(DatabaseProvider.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel)).Last<ISegment3D>())), DomainListXmlFileInvoker.UpdateDirectory(OptionsStack.UpdateDirectory(XmlFileLoader.UpdateDirectory(DatabaseProvider.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel)).First<ISegment3D>())), OptionsStack.UpdateDirectory(LineService.UpdateDirectory(DatabaseProvider.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel)).Last<ISegment3D>()))));
											Tuple<IPolyLine3D, IPolyLine3D> secondSplit = DatabaseTreeXmlFileInvoker.UpdateDirectory(pline, secondPlane);
											if (firstSplit != null)
											{
												// Writes into firstParam, with tolerance 0.0001, the
												// parameter on pline of the last point of one part
												// of the first split.
												ComponentService.UpdateDirectory(pline, LineService.UpdateDirectory(DatabaseProvider.UpdateDirectory(IconDictionaryXmlFileInvoker.UpdateDirectory(firstSplit)).Last<ISegment3D>()), ref firstParam, 0.0001);
											}
											if (secondSplit != null)
											{
												ComponentService.UpdateDirectory(pline, LineService.UpdateDirectory(DatabaseProvider.UpdateDirectory(IconDictionaryXmlFileInvoker.UpdateDirectory(secondSplit)).Last<ISegment3D>()), ref secondParam, 0.0001);
											}
											ComponentService.UpdateDirectory(pline, OptionsTypeXmlFileInvoker.UpdateDirectory(PcitureConverterDirectorySerializer.UpdateDirectory(beamModel), WindowLayoutDirectorySerializer.UpdateDirectory(beamModel)), ref positionParam, 0.0001);
											// A beam value strictly between 1E-06 and 0.999999
											// yields two struts, covering parameters 0 to
											// firstParam and secondParam to 1. For example, 0.5
											// yields two struts, while 0.0 or 1.0 goes to the
											// single-strut branch.
											if (WindowLayoutDirectorySerializer.UpdateDirectory(beamModel) > 1E-06 && WindowLayoutDirectorySerializer.UpdateDirectory(beamModel) < 0.999999)
											{
												StrutVM firstStrut = PackageInfoDirectorySerializer.UpdateDirectory(PcitureHelperDirectorySerializer.UpdateDirectory(pline, 0.0, firstParam));
												// Each strut is first linked to the neighbouring
												// member's design member and only then handed to
												// target and cache.
												ActionResolverDirectorySerializer.UpdateDirectory(firstStrut, TemplateService.UpdateDirectory(memberSubstructure));
												XmlFileTokenXmlFileInvoker.UpdateDirectory(target, firstStrut);
												ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, firstStrut);
												StrutVM secondStrut = PackageInfoDirectorySerializer.UpdateDirectory(PcitureHelperDirectorySerializer.UpdateDirectory(pline, secondParam, 1.0));
												ActionResolverDirectorySerializer.UpdateDirectory(secondStrut, TemplateService.UpdateDirectory(memberSubstructure));
												XmlFileTokenXmlFileInvoker.UpdateDirectory(target, secondStrut);
												ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, secondStrut);
											}
											else
											{
												// Picks the end that lies outside the cuts. With
												// firstParam 0.8 and secondParam 0.2 the strut
												// covers 0 to 0.2. When neither split succeeded,
												// both values are 0, so 0 > 0 is false and the strut
												// covers 0 to 1, the whole polyline.
												StrutVM strut = PackageInfoDirectorySerializer.UpdateDirectory(firstParam > secondParam ? PcitureHelperDirectorySerializer.UpdateDirectory(pline, 0.0, secondParam) : PcitureHelperDirectorySerializer.UpdateDirectory(pline, secondParam, 1.0));
												ActionResolverDirectorySerializer.UpdateDirectory(strut, TemplateService.UpdateDirectory(memberSubstructure));
												XmlFileTokenXmlFileInvoker.UpdateDirectory(target, strut);
												ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, strut);
											}
										}
										else
										{
											// Concrete models get one strut over the full
											// polyline, with no cutting.
											StrutVM strut = PackageInfoDirectorySerializer.UpdateDirectory(pline);
											ActionResolverDirectorySerializer.UpdateDirectory(strut, TemplateService.UpdateDirectory(memberSubstructure));
											XmlFileTokenXmlFileInvoker.UpdateDirectory(target, strut);
											ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, strut);
										}
									}
								}
							}
						}
					}
					finally
					{
						if (neighbourEnumerator != null)
						{
							neighbourEnumerator.Dispose();
						}
					}
					// The deformed pass needs all of these: a Concrete model, a true flag from the
					// setup, Results transparency, a value type other than Checks, the Detailed
					// results level, and an analysis type other than ComponentCapacities.
					if (ActionStackXmlFileInvoker.UpdateDirectory(source) == StructureModelType.Concrete && ActivatorSerializerXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)) && TextFileHelperDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup)) == eConnectionTransparency.Results)
					{
						ConcreteDrawingSettings concreteSettings = PluginOptions.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
						if (AssemblyStack.UpdateDirectory(ref concreteSettings) != ConcretePresentationValueType.Checks)
						{
							// concreteSettings is passed by ref, so it is re-read from setup
							// first. This keeps the second query from seeing any change the first
							// call made to the local.
							concreteSettings = PluginOptions.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
							if (AddinOptions.UpdateDirectory(ref concreteSettings) == ResultsLevel.Detailed)
							{
								SetupAnalysisType analysisType = PartitionTreeDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup));
								// Because ComponentCapacities is excluded here, only
								// ConnectionCapacities and Weld_ComponentCapacities can switch
								// AddDeformedMembers to its capacity analysis model.
								if (DirectoryTable.UpdateDirectory(ref analysisType) != SolverAnalysisType.ComponentCapacities)
								{
									this.AddDeformedMembers(source, setup, target, cache);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds deformed outlines for the substructure's members from FEM results of the setup's
		/// load case. It resolves the substructure again from source rather than receiving it, and
		/// the debugger attributes make the debugger step over it.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void AddDeformedMembers(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			ISubStructure subStructure = null;
			// Stays null until the by-ref call that checks the analysis model fills it.
			ISolverStatus solverStatus = null;
			PcitureLoaderXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<ISubStructure>(), PathTypeXmlFileInvoker.UpdateDirectory(source), ref subStructure);
			if (subStructure != null && NodeService.UpdateDirectory(subStructure) != null)
			{
				// Acts as the default analysis model, replaced below for the three capacity
				// analysis types.
				IAnalysisModel analysisModel = DomainStackXmlFileInvoker.ExitAddin(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
				SetupAnalysisType analysisType = PartitionTreeDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup));
				// Each DirectoryTable call takes analysisType by ref, so the value is re-read from
				// setup before every comparison.
				bool isCapacityAnalysis = DirectoryTable.UpdateDirectory(ref analysisType) == SolverAnalysisType.ConnectionCapacities;
				if (!isCapacityAnalysis)
				{
					analysisType = PartitionTreeDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup));
					isCapacityAnalysis = DirectoryTable.UpdateDirectory(ref analysisType) == SolverAnalysisType.ComponentCapacities;
				}
				if (!isCapacityAnalysis)
				{
					analysisType = PartitionTreeDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup));
					isCapacityAnalysis = DirectoryTable.UpdateDirectory(ref analysisType) == SolverAnalysisType.Weld_ComponentCapacities;
				}
				if (isCapacityAnalysis)
				{
					analysisModel = ComponentInvokerXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
				}
				// With no analysis model nothing is added to target or cache.
				if (analysisModel == null)
				{
					return;
				}
				FemResults femResults = ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source));
				// Takes the first load case whose id equals the one in the setup. If none matches,
				// loadCase is null and the rest of the method is skipped, result bars included.
				ILoadCase loadCase = ((IEnumerable<ILoadCase>)BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel))).FirstOrDefault((ILoadCase lc) => ResourceLoader.UpdateDirectory(lc) == PartitionFactoryDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup)));
				// Stays 0, so the first deformation entry of each node is always the one used.
				int resultIndex = 0;
				// Multiplies each deformation component. For example, Dx 0.002 with scale 100
				// moves a point 0.2 along x.
				double deformationScale = SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
				List<LoadCaseCoefficient> loadCaseCoefficients = QueueAttributeDirectorySerializer.UpdateDirectory();
				LoadCaseCoefficient loadCaseCoefficient = MethodDesignerDirectorySerializer.UpdateDirectory();
				loadCaseCoefficient.IndexLoadCase = 0;
				loadCaseCoefficient.Coefficient = 1f;
				GroupLayoutDirectorySerializer.UpdateDirectory(loadCaseCoefficients, loadCaseCoefficient);
				if (loadCase != null)
				{
					ActivityConverterXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(setup), 0.0);
					List<ResultsBeamDrawData3D> resultBars = PartitionSiteXmlFileInvoker.UpdateDirectory();
					string resultLocation = string.Empty;
					bool resultsLoaded;
					analysisType = PartitionTreeDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup));
					// Picks the result source from femResults by analysis type: Undefined uses one
					// source, Weld_ComponentCapacities a second, and every other type a third.
					// Each writes resultLocation by ref.
					if (DirectoryTable.UpdateDirectory(ref analysisType) == SolverAnalysisType.Undefined)
					{
						resultsLoaded = AddinFactoryXmlFileInvoker.UpdateDirectory(DiskFactoryXmlFileInvoker.UpdateDirectory(femResults), ResourceLoader.UpdateDirectory(loadCase), ref resultLocation);
					}
					else
					{
						analysisType = PartitionTreeDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup));
						if (DirectoryTable.UpdateDirectory(ref analysisType) == SolverAnalysisType.Weld_ComponentCapacities)
						{
							resultsLoaded = AddinFactoryXmlFileInvoker.UpdateDirectory(ToolboxHelperXmlFileInvoker.UpdateDirectory(femResults), ResourceLoader.UpdateDirectory(loadCase), ref resultLocation);
						}
						else
						{
							resultsLoaded = AddinFactoryXmlFileInvoker.UpdateDirectory(DirectoryListXmlFileInvoker.UpdateDirectory(femResults), ResourceLoader.UpdateDirectory(loadCase), ref resultLocation);
						}
					}
					if (resultsLoaded)
					{
						// The location must be set on the model before the status check on the
						// next line.
						ContextXmlFileInvoker.UpdateDirectory(analysisModel, resultLocation);
						// Members are processed only when that check succeeds and the model's
						// element map holds at least one entry.
						if (NodeLayoutXmlFileInvoker.UpdateDirectory(analysisModel, ref solverStatus) && MenuSetXmlFileInvoker.UpdateDirectory(analysisModel).Any<KeyValuePair<int, IList<IFemElement1D>>>())
						{
							// Created and filled from the analysis model, then read for node
							// deformations. It is passed to a final call once every member is
							// done, on this branch only.
							SolverK2Files solverK2Files = PluginXmlFileInvoker.UpdateDirectory();
							XmlFileLayoutXmlFileInvoker.UpdateDirectory(solverK2Files, analysisModel);
							// Only the second design-member sequence is used here, unlike
							// ExecuteTask, which concatenates both.
							IEnumerator<IDesignMemberInSubStructure> designMemberEnumerator = PathCollection.UpdateDirectory(FormStream.UpdateDirectory(NodeService.UpdateDirectory(subStructure)));
							try
							{
								while (designMemberEnumerator.MoveNext())
								{
									IDesignMemberInSubStructure designMember = designMemberEnumerator.Current;
									// Collects one outline per 1D member of this design member.
									IList<IPolyLine3D> outlines = OutlineStreamDirectorySerializer.UpdateDirectory(WindowManager.UpdateDirectory(WindowList.UpdateDirectory(ControlStream.UpdateDirectory(designMember))));
									IEnumerator<IModelItem> member1DEnumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(ControlStream.UpdateDirectory(designMember)));
									try
									{
										while (member1DEnumerator.MoveNext())
										{
											// The explicit cast throws InvalidCastException for
											// any item that is not an IMember1D.
											IMember1D member = (IMember1D)member1DEnumerator.Current;
											// A fresh outline gathers the deformed segments of
											// every FEM element under every element of this
											// member, in enumeration order.
											IPolyLine3D outline = SelectionContextXmlFileInvoker.UpdateDirectory();
											IEnumerator<IElement1D> elementEnumerator = ConfigOptions.UpdateDirectory(ServerType.UpdateDirectory(member));
											try
											{
												while (elementEnumerator.MoveNext())
												{
													IElement1D element = elementEnumerator.Current;
													// Looks up the FEM elements mapped to this element's
													// id in the analysis model's element map.
													IEnumerator<IFemElement1D> femElementEnumerator = ControlHelperXmlFileInvoker.UpdateDirectory(ConfigSerializerXmlFileInvoker.UpdateDirectory(MenuSetXmlFileInvoker.UpdateDirectory(analysisModel), ResourceLoader.UpdateDirectory(element)));
													try
													{
														while (femElementEnumerator.MoveNext())
														{
															IFemElement1D femElem1d = femElementEnumerator.Current;
															// Start and end points come from the analysis
															// model's nodes. The same node ids then select the
															// deformation lists in the solver files.
															IPoint3D startPoint = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), ResourceTableXmlFileInvoker.UpdateDirectory(femElem1d));
															IPoint3D endPoint = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), PathSetXmlFileInvoker.UpdateDirectory(femElem1d));
															IList<DeformationVector> startDeformations = LineQueueXmlFileInvoker.UpdateDirectory(solverK2Files, ResourceTableXmlFileInvoker.UpdateDirectory(femElem1d));
															IList<DeformationVector> endDeformations = LineQueueXmlFileInvoker.UpdateDirectory(solverK2Files, PathSetXmlFileInvoker.UpdateDirectory(femElem1d));
															DeformationVector startDeformation = BookmarkTreeXmlFileInvoker.UpdateDirectory(startDeformations, resultIndex);
															DeformationVector endDeformation = BookmarkTreeXmlFileInvoker.UpdateDirectory(endDeformations, resultIndex);
															// Offsets each end by its scaled deformation vector.
															// The segment between the two moved points is then
															// appended to the outline.
															IPoint3D deformedStart = DeploymentLoader.UpdateDirectory(startPoint, new Vector3D(startDeformation.Dx * deformationScale, startDeformation.Dy * deformationScale, startDeformation.Dz * deformationScale));
															IPoint3D deformedEnd = DeploymentLoader.UpdateDirectory(endPoint, new Vector3D(endDeformation.Dx * deformationScale, endDeformation.Dy * deformationScale, endDeformation.Dz * deformationScale));
															ISegment3D segment = DockingPaneSerializer.UpdateDirectory(deformedStart, deformedEnd);
															PcitureSerializer.UpdateDirectory(outline, segment);
														}
													}
													finally
													{
														if (femElementEnumerator != null)
														{
															femElementEnumerator.Dispose();
														}
													}
												}
											}
											finally
											{
												if (elementEnumerator != null)
												{
													elementEnumerator.Dispose();
												}
											}
											LineLoaderDirectorySerializer.UpdateDirectory(outlines, outline);
										}
									}
									finally
									{
										if (member1DEnumerator != null)
										{
											member1DEnumerator.Dispose();
										}
									}
									// A design member with no collected outlines produces no
									// DeformedMemberVM.
									if (ComponentInfoDirectorySerializer.UpdateDirectory(outlines) > 0)
									{
										DeformedMemberVM deformedMember = TemplateResolverDirectorySerializer.UpdateDirectory(ControlStream.UpdateDirectory(designMember), outlines, CommandTableDirectorySerializer.UpdateDirectory(), GroupSetDirectorySerializer.UpdateDirectory());
										XmlFileTokenXmlFileInvoker.UpdateDirectory(target, deformedMember);
										ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, deformedMember);
									}
								}
							}
							finally
							{
								if (designMemberEnumerator != null)
								{
									designMemberEnumerator.Dispose();
								}
							}
							GroupSiteXmlFileInvoker.UpdateDirectory(solverK2Files);
						}
					}
					// List<T>.Enumerator is a struct, so it cannot be null and is disposed without
					// a null check.
					List<ResultsBeamDrawData3D>.Enumerator resultBarEnumerator = MethodFactoryXmlFileInvoker.UpdateDirectory(resultBars);
					try
					{
						while (resultBarEnumerator.MoveNext())
						{
							ResultsBeamDrawData3D bar = resultBarEnumerator.Current;
							// Each bar is called with 0.0 and a value from the setup before the
							// target and cache calls.
							BookmarkFactoryXmlFileInvoker.UpdateDirectory(bar, 0.0, ConfigOptionsXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(setup)));
							XmlFileTokenXmlFileInvoker.UpdateDirectory(target, bar);
							ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, bar);
						}
					}
					finally
					{
						resultBarEnumerator.Dispose();
					}
				}
			}
		}
	}
}
