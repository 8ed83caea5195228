/*
 * Builds the scene contents for a structural member view by adding plates and solid blocks to a
 * target data model and, in parallel, to a cache list of model items. ExecuteTask first resolves a
 * substructure from the source, then walks the members of the steel model and adds, for each
 * connected beam, its plates and, for concrete material, its solid blocks. Before that walk, for
 * concrete sources shown transparently, AddConcreteResultBlocks may add blocks meshed from solver
 * results instead. When it gets that far, the ordinary concrete blocks are suppressed so the two
 * kinds are not both shown. Every item that is added goes to target and cache together, so the two
 * stay in step.
 */
namespace PrideZa.SMember
{
    using AnalysisModel;
    using CI.DataModel;
    using CI.Geometry3D;
    using GALVENO.Results;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Structure;
    using ConModeler.ConnectionPlugIn;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Structure;
    using SyneLin.Presentation.Scene3D;
    using SyneLin.WsLibCssService;
    using PrideZa.Structure;
    using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Results;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Scene builder task whose single public entry point is ExecuteTask; AddConcreteResultBlocks
    /// is a helper that only ExecuteTask calls.
    /// </summary>
    internal class MemoryLoader : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Adds items to target and cache from source according to setup; an Opaque transparency
        /// setting stops it before any plate or block is added.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // The two follow-up calls on target and cache run only when the value obtained from
            // the cache is positive; with zero both are skipped.
            if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
            {
                PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }
            // subModel comes back through the out parameter and is used only by the member filter
            // below.
            PcitureLoaderXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<ISubStructure>(), PathTypeXmlFileInvoker.UpdateDirectory(source), out ISubStructure subModel);
            // The as cast leaves steelModel null when the source model is not an
            // ISteelStructureModel.
            ISteelStructureModel steelModel = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
            // The cast to object makes this a reference comparison, so any overloaded != operator
            // on the result's type is bypassed.
            if ((object)VectorOptions.UpdateDirectory(steelModel) != null)
            {
                // Controls whether a beam's ordinary concrete solid blocks are added later; it
                // becomes false only when AddConcreteResultBlocks returns true.
                bool flag = true;
                // Result blocks are tried only when four conditions all hold: concrete material, a
                // true setting from the setup's presentation options, Transparent transparency,
                // and a presentation value other than eShowResult.
                if (BitmapEventArgsXmlFileInvoker.UpdateDirectory(source) == MaterialType.eConcrete)
                {
                    if (ActivatorSerializerXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)))
                    {
                        if (TextFileHelperDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup)) == eConnectionTransparency.Transparent)
                        {
                            // Held in a local because the next call takes it by ref.
                            var presentationSetting = PluginOptions.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
                            if (AssemblyStack.UpdateDirectory(ref presentationSetting) != ConcretePresentationValueType.eShowResult)
                            {
                                flag = !AddConcreteResultBlocks(source, setup, target, cache);
                            }
                        }
                    }
                }
                // Checked after the result-block attempt, but Transparent and Opaque cannot both
                // hold, so that attempt never happens before this return; any other transparency
                // value goes on to the member loop with flag still true.
                if (TextFileHelperDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(setup)) == eConnectionTransparency.Opaque)
                {
                    return;
                }
                foreach (IMemberInSubstructureModel meberModel in ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(steelModel)))
                {
                    // For eIdeaModel sources, members that match a design member of the
                    // substructure are skipped; for any other model type every member is
                    // processed.
                    if (ActionStackXmlFileInvoker.UpdateDirectory(source) != StructureModelType.eIdeaModel || !FormStream.UpdateDirectory(NodeService.UpdateDirectory(subModel)).Any((IDesignMemberInSubStructure designMember) => ControlStream.UpdateDirectory(designMember) == ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(meberModel))))
                    {
                        IConnectedBeam connectedBeam = XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(meberModel)).FirstOrDefault();
                        // A member without a connected beam is skipped, and later members still
                        // get their plates and blocks.
                        if (connectedBeam == null)
                        {
                            continue;
                        }
                        // Each plate of the beam is added to both target and cache.
                        foreach (KeyValuePair<int, IPlate> memberPlate in DialogCollectionXmlFileInvoker.UpdateDirectory(connectedBeam))
                        {
                            // The foreach variable is read-only and cannot be passed by ref, so it
                            // is copied into a local first.
                            KeyValuePair<int, IPlate> platePair = memberPlate;
                            XmlFileTokenXmlFileInvoker.UpdateDirectory(target, GroupHelperDirectorySerializer.UpdateDirectory(ref platePair) as IModelItem);
                            ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, GroupHelperDirectorySerializer.UpdateDirectory(ref platePair) as IModelItem);
                        }
                        // The material is read from entry 0 of the beam's data before flag is
                        // tested, so that lookup runs even when flag is false.
                        if (SymbolInfo.UpdateDirectory(DatabaseConverter.UpdateDirectory(CommandService.UpdateDirectory(ConfigLayout.UpdateDirectory(DatabaseDesignerXmlFileInvoker.UpdateDirectory(connectedBeam))), 0)) is IMatConcrete && flag)
                        {
                            foreach (ISolidBlock item in PartitionInvokerXmlFileInvoker.UpdateDirectory(connectedBeam))
                            {
                                XmlFileTokenXmlFileInvoker.UpdateDirectory(target, item as IModelItem);
                                ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, item as IModelItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without adding anything when the source is not an eIdeaModel or when the
        /// results, the nonlinear results or the analysis model are missing. Once past those checks
        /// it returns true, even if the solver output cannot be read or no member gets a mesh. So
        /// true means the result path was taken, not that blocks were added.
        /// </summary>
        private static bool AddConcreteResultBlocks(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (ActionStackXmlFileInvoker.UpdateDirectory(source) != StructureModelType.eIdeaModel)
            {
                return false;
            }
            if (ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)) == null)
            {
                return false;
            }
            ISteelStructureModel steelModel = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;

            PrideZa.Structure.Results.Results results = TreeNodeSiteXmlFileInvoker.UpdateDirectory(source);
            // Null-safe chain: a missing results object or missing check results leaves plateNla
            // null, which ends the method at the null check further down.
            SMemberCheckResults checkResults = results != null ? ActivatorEventArgs.ExitAddin(results) : null;
            FrameNLAAnalysisResults plateNla = checkResults != null ? PluginDictionary.UpdateDirectory(checkResults) : null;

            // solverInput is filled here and replaced in the GMNIA branch, so the later calls see
            // the input that matches the analysis type.
            AddinFactoryXmlFileInvoker.UpdateDirectory(DirectoryListXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), out string solverInput);
            SetupAnalysisType analysisType = SolutionFactory.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
            // For GMNIA both the nonlinear result set and the solver input are taken from other
            // sources. A missing GMNIA result set makes plateNla null even when the first one was
            // present.
            if (DirectoryTable.UpdateDirectory(ref analysisType) == SolverAnalysisType.GMNIA)
            {
                var results2 = TreeNodeSiteXmlFileInvoker.UpdateDirectory(source);
                SMemberCheckResults checkResults2 = results2 != null ? ActivatorEventArgs.ExitAddin(results2) : null;
                plateNla = checkResults2 != null ? DirectoryOptions.UpdateDirectory(checkResults2) : null;
                AddinFactoryXmlFileInvoker.UpdateDirectory(ToolboxHelperXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), out solverInput);
            }
            if (plateNla == null)
            {
                return false;
            }
            IAnalysisModel analysisModel = ComponentInvokerXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
            if (analysisModel == null)
            {
                return false;
            }
            // The solver input is applied to the analysis model before the solver files are
            // created and loaded from that model. The early returns all come before this point, so
            // no solver files exist on those paths.
            ContextXmlFileInvoker.UpdateDirectory(analysisModel, solverInput);
            SolverK2Files solverK1Files = PluginXmlFileInvoker.UpdateDirectory();
            XmlFileLayoutXmlFileInvoker.UpdateDirectory(solverK1Files, analysisModel);
            // Collects the blocks for all members; they are added to target and cache only after
            // the whole loop.
            IList<ISolidBlock> connectionStresses3D = SolutionTokenDirectorySerializer.UpdateDirectory();

            // When the solver output cannot be read, the member loop and the adding of blocks are
            // skipped, yet the method still returns true.
            if (DeviceTokenXmlFileInvoker.UpdateDirectory(StreamProvider.UpdateDirectory(plateNla), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), out var solverOutput))
            {
                // Visits each design member of the steel model's substructure and each IMember1D
                // among its parts.
                foreach (IDesignMemberInSubStructure realM in StubOptions.UpdateDirectory(NodeService.UpdateDirectory(DirectoryStackXmlFileInvoker.UpdateDirectory(steelModel))))
                {
                    foreach (IMember1D member in WindowList.UpdateDirectory(ControlStream.UpdateDirectory(realM)).OfType<IMember1D>())
                    {
                        // A member with no surface mesh in the nonlinear results is skipped.
                        if (ReferenceProviderDirectorySerializer.UpdateDirectory(DriveManagerDirectorySerializer.UpdateDirectory(plateNla), ResourceLoader.UpdateDirectory(member), out MemberSurfaceMesh memberMesh))
                        {
                            // These four collections are created fresh for each member, so nodes,
                            // deformations and elements never mix between members.
                            IList<IAnalysisElemBase> analysisElements = PluginStackDirectorySerializer.UpdateDirectory();
                            IDictionary<int, IPoint3D> nodes = DriveSerializerDirectorySerializer.UpdateDirectory();
                            IDictionary<int, DeformationVector> deformations = StubTokenDirectorySerializer.UpdateDirectory();
                            IList<TransformationNodes> transformationNodes = SelectionInfoDirectorySerializer.UpdateDirectory();
                            // Flattens the transformation nodes of every cross-section part into
                            // one list for the deformation step.
                            foreach (KeyValuePair<int, IDictionary<int, TransformationNodes>> transformationForCrosssecitonPart in ImageTreeDirectorySerializer.UpdateDirectory(memberMesh))
                            {
                                KeyValuePair<int, IDictionary<int, TransformationNodes>> partTransformations = transformationForCrosssecitonPart;
                                foreach (KeyValuePair<int, TransformationNodes> transformationPair in TemplateSettingsDirectorySerializer.UpdateDirectory(ref partTransformations))
                                {
                                    KeyValuePair<int, TransformationNodes> transformation = transformationPair;
                                    MenuConverterDirectorySerializer.UpdateDirectory(transformationNodes, BuilderSetDirectorySerializer.UpdateDirectory(ref transformation));
                                }
                            }
                            // Gathers the points of every part's mesh into nodes, keyed by each
                            // point's id.
                            for (int partIndex = 0; partIndex < ComponentResolverDirectorySerializer.UpdateDirectory(MenuItemHelperDirectorySerializer.UpdateDirectory(memberMesh)); partIndex++)
                            {
                                foreach (IPoint3D point3D in ContextResolverDirectorySerializer.UpdateDirectory(ClientQueueDirectorySerializer.UpdateDirectory(MenuItemHelperDirectorySerializer.UpdateDirectory(memberMesh), partIndex)))
                                {
                                    NodeDesignerDirectorySerializer.UpdateDirectory(nodes, ResourceLoader.UpdateDirectory(point3D as IModelItem), point3D);
                                }
                            }
                            // Each FEM surface refers to a 1D FEM element through femId; the first
                            // element in the analysis model with that id is used.
                            foreach (KeyValuePair<int, FemSurface> femElementPair in ConnectionListDirectorySerializer.UpdateDirectory(memberMesh))
                            {
                                KeyValuePair<int, FemSurface> surfacePair = femElementPair;
                                int index = PluginScopeDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref surfacePair));
                                int femId = SolutionEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref surfacePair));
                                IFemElement1D femElement1D = ClientSiteDirectorySerializer.UpdateDirectory(analysisModel).FirstOrDefault((IFemElement1D fem) => PackageQueueDirectorySerializer.UpdateDirectory(fem) == femId);
                                // A deformation is read from column 0 of the solver files only for
                                // a begin node that has none yet, so a node shared by adjacent
                                // surfaces is read once.
                                if (!OutlineEventArgsDirectorySerializer.UpdateDirectory(deformations, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D)))
                                {
                                    IPoint3D beginNode = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D));
                                    DeformationVector element = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(solverK1Files, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D)), 0);
                                    ContextStackDirectorySerializer.UpdateDirectory(deformations, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D), element);
                                }
                                // Same rule for the end node of the element.
                                if (!OutlineEventArgsDirectorySerializer.UpdateDirectory(deformations, PathSetXmlFileInvoker.UpdateDirectory(femElement1D)))
                                {
                                    IPoint3D endNode = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), PathSetXmlFileInvoker.UpdateDirectory(femElement1D));
                                    DeformationVector element = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(solverK1Files, PathSetXmlFileInvoker.UpdateDirectory(femElement1D)), 0);
                                    ContextStackDirectorySerializer.UpdateDirectory(deformations, PathSetXmlFileInvoker.UpdateDirectory(femElement1D), element);
                                }
                                // The cross-section part index stored on the surface selects both
                                // the part mesh and that part's transformations.
                                ISurfaceMesh mesh = ClientQueueDirectorySerializer.UpdateDirectory(MenuItemHelperDirectorySerializer.UpdateDirectory(memberMesh), FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref surfacePair)));
                                IDictionary<int, TransformationNodes> transformations = MethodTokenDirectorySerializer.UpdateDirectory(ImageTreeDirectorySerializer.UpdateDirectory(memberMesh), FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref surfacePair)));
                                TransformationNodes beginTransformation = PartitionConverterDirectorySerializer.UpdateDirectory(transformations, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D));
                                PartitionConverterDirectorySerializer.UpdateDirectory(transformations, PathSetXmlFileInvoker.UpdateDirectory(femElement1D));
                                // The bounds are inclusive: a surface whose range runs from 4 to 6
                                // gives triangles 4, 5 and 6.
                                for (int triangleIndex = SymbolInvokerDirectorySerializer.UpdateDirectory(BookmarkEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref surfacePair))); triangleIndex <= FunctionEventArgsDirectorySerializer.UpdateDirectory(BookmarkEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref surfacePair))); triangleIndex++)
                                {
                                    // Each triangle of the part mesh becomes a FemElement2D whose
                                    // three nodes are the ids of the mesh points at the triangle's
                                    // three vertex indexes. The element also gets the triangle
                                    // index and a false flag.
                                    IndexTriangle indexTriangle = NetworkTokenDirectorySerializer.UpdateDirectory(DockingPaneConverterDirectorySerializer.UpdateDirectory(mesh), triangleIndex);
                                    FemElement2D item = BuilderInfoDirectorySerializer.UpdateDirectory();
                                    TemplateTreeDirectorySerializer.UpdateDirectory(item, ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(mesh), ActivityLoaderDirectorySerializer.UpdateDirectory(indexTriangle)) as IModelItem));
                                    ActionLoaderDirectorySerializer.UpdateDirectory(item, ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(mesh), DriveFactoryDirectorySerializer.UpdateDirectory(indexTriangle)) as IModelItem));
                                    XmlFileProviderDirectorySerializer.UpdateDirectory(item, ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(mesh), ClientInvokerDirectorySerializer.UpdateDirectory(indexTriangle)) as IModelItem));
                                    ComponentDirectorySerializer.UpdateDirectory(item, triangleIndex);
                                    EmulatorResolverDirectorySerializer.UpdateDirectory(item, false);
                                    FemElement2D fem2D = item;
                                    PathDirectorySerializer.UpdateDirectory(analysisElements, fem2D);
                                }
                            }
                            // Combines the original nodes, the collected transformation nodes, the
                            // deformations and a value from the setup into the deformed node
                            // positions.
                            IDictionary<int, IPoint3D> deformedNodes = NetworkSiteDirectorySerializer.UpdateDirectory(nodes, transformationNodes, deformations, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                            // Both lists and the index map are created from their counts plus one:
                            // ten deformed nodes give 11.
                            List<IPoint3D> points = ActivityHelper.UpdateDirectory(ProcessManagerDirectorySerializer.UpdateDirectory(deformedNodes) + 1);
                            List<IndexTriangle> triangles = MemoryTokenDirectorySerializer.UpdateDirectory(PaneOptionsDirectorySerializer.UpdateDirectory(analysisElements) + 1);
                            Dictionary<int, int> nodeIndices = DeploymentTableDirectorySerializer.UpdateDirectory(ProcessManagerDirectorySerializer.UpdateDirectory(deformedNodes) + 1);
                            int pointIndex = 0;
                            // Points are appended in the enumeration order of deformedNodes, and
                            // nodeIndices maps each node id to its position. For ids 7, 3 and 12
                            // that gives 7→0, 3→1 and 12→2.
                            foreach (KeyValuePair<int, IPoint3D> deformedNode in deformedNodes)
                            {
                                KeyValuePair<int, IPoint3D> nodePair = deformedNode;
                                FunctionList.UpdateDirectory(points, NodeServiceDirectorySerializer.UpdateDirectory(ref nodePair));
                                RegistryHelperDirectorySerializer.UpdateDirectory(nodeIndices, FunctionQueueDirectorySerializer.UpdateDirectory(ref nodePair), pointIndex++);
                            }
                            // Each element's three node ids are translated through nodeIndices, so
                            // the triangle corners point into the points list rather than at node
                            // ids.
                            foreach (FemElement2D femElement in analysisElements)
                            {
                                IndexTriangle triangle = AssistantTreeDirectorySerializer.UpdateDirectory();
                                ControlEditorDirectorySerializer.UpdateDirectory(triangle, ToolboxSetDirectorySerializer.UpdateDirectory(nodeIndices, ContextSettingsDirectorySerializer.UpdateDirectory(femElement)));
                                ConnectionSiteDirectorySerializer.UpdateDirectory(triangle, ToolboxSetDirectorySerializer.UpdateDirectory(nodeIndices, DockingPaneEditorDirectorySerializer.UpdateDirectory(femElement)));
                                NetworkInfoDirectorySerializer.UpdateDirectory(triangle, ToolboxSetDirectorySerializer.UpdateDirectory(nodeIndices, TemplateDictionaryDirectorySerializer.UpdateDirectory(femElement)));
                                SymbolCollectionDirectorySerializer.UpdateDirectory(triangles, triangle);
                            }
                            // Finds the member model whose id matches the design member; when
                            // there is none, the block gets a null connected beam.
                            IMemberInSubstructureModel concreteMemberModel = ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(steelModel)).FirstOrDefault((IMemberInSubstructureModel memberModel) => ResourceLoader.UpdateDirectory(TemplateService.UpdateDirectory(memberModel)) == ResourceLoader.UpdateDirectory(realM));
                            // The deformed triangles and points form a surface mesh. That mesh is
                            // wrapped in a solid block tied to the member's first connected beam,
                            // and the block is queued in connectionStresses3D.
                            SurfaceMesh surfaceMesh = AssistantCollectionDirectorySerializer.UpdateDirectory();
                            DialogSetDirectorySerializer.UpdateDirectory(surfaceMesh, triangles);
                            VectorContextDirectorySerializer.UpdateDirectory(surfaceMesh, points);
                            ISurfaceMesh blockMesh = surfaceMesh;
                            SolidBlock concreteMemberBlock = ImageManagerXmlFileInvoker.UpdateDirectory();
                            MemoryContextXmlFileInvoker.UpdateDirectory(concreteMemberBlock, concreteMemberModel != null ? XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(concreteMemberModel)).FirstOrDefault() : null);
                            ISolidBlock solidBlock = concreteMemberBlock;
                            StubSettingsDirectorySerializer.UpdateDirectory(solidBlock, blockMesh);
                            AspectEditorDirectorySerializer.UpdateDirectory(connectionStresses3D, solidBlock);
                        }
                    }
                }

                // Every queued block is added to target and cache together, as ExecuteTask does
                // for plates.
                foreach (ISolidBlock solidBlockModel in connectionStresses3D)
                {
                    XmlFileTokenXmlFileInvoker.UpdateDirectory(target, solidBlockModel as IModelItem);
                    ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, solidBlockModel as IModelItem);
                }
            }
            // Every path that created the solver files reaches this call, whether or not the
            // solver output was read.
            GroupSiteXmlFileInvoker.UpdateDirectory(solverK1Files);
            return true;
        }
    }
}
