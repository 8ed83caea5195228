/*
 * Builds result view models for a member whose material is concrete. ExecuteTask checks the model
 * kind, the material and the chosen presentation value, then gathers result objects and an
 * analysis model. It walks every 1D member of every design member and turns that member's surface
 * mesh into three-vertex FemElement2D elements with per-vertex values and outline segments. The
 * per-member view models are collected first and then rebuilt with one value range shared by all
 * of them, before being handed to the target model and the cache. SetDeformationValues fills
 * vertex values from node deformations, TransformSurfaceMesh moves mesh nodes by scaled
 * deformations, and GetTransformedShapes with TransformPoint reproduces cross-section segments
 * under a deformation matrix, reusing one transformed point per source point.
 */
namespace PrideZa.SMember
{
    using AnalysisModel;
    using CI.DataModel;
    using CI.Geometry3D;
    using CI.GraphicModel.Mesh;
    using GALVENO.Results;
    using GALVENO.StructModel;
    using SyneLin.Connections.Structure;
    using SyneLin.Presentation.Scene3D;
    using SyneLin.ResultsConnectionPresenter;
    using PrideZa.Structure;
    using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Results;
    using RC = PrideZa.Structure.Results;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Scene builder task with no fields. Every working collection, bound and setting lives in
    /// locals of ExecuteTask, so a single instance can run the task repeatedly without carrying
    /// state from one call to the next.
    /// </summary>
    internal class ResourceType : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Nothing is set up here; each call to ExecuteTask reads everything it needs from its
        /// source, setup, target and cache arguments.
        /// </summary>
        public ResourceType()
        {
        }

        /// <summary>
        /// Executes the task.
        /// </summary>
        /// <param name="source">Scene source.</param>
        /// <param name="setup">Setup for the task.</param>
        /// <param name="target">Target model.</param>
        /// <param name="cache">Cache.</param>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // This cache step runs before any model or material check, so it happens for every
            // source, including those that the later guards reject. The two follow-up calls run
            // only when the first call on the cache returns a count above zero.
            if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
            {
                PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }

            // The rest of the task runs only for a Member structure model. Any other model kind
            // leaves the target untouched apart from the cache step above.
            if (StructureModelType.Member == ActionStackXmlFileInvoker.UpdateDirectory(source))
            {
                // Only the Concrete material goes on. For every other material the method ends
                // here without adding anything to the target.
                if (SyneLin.WsLibCssService.MaterialType.Concrete == BitmapEventArgsXmlFileInvoker.UpdateDirectory(source))
                {
                    var drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                    // A drawing setting of None means no value was chosen for display, so the task
                    // returns before it reads any results.
                    if (ConcretePresentationValueType.None == AssemblyStack.UpdateDirectory(ref drawingSettings))
                    {
                        return;
                    }

                    // The three reads below form a null chain. The check results are asked for
                    // only when the structure results exist, and aSMemberResult is asked for only
                    // when the check results exist, so a missing link anywhere leaves
                    // aSMemberResult null.
                    RC.Results structureResults = TreeNodeSiteXmlFileInvoker.UpdateDirectory(source);
                    SMemberCheckResults checkResults = structureResults == null ? null : ActivatorEventArgs.ExitAddin(structureResults);
                    FrameNLAAnalysisResults aSMemberResult = checkResults == null ? null : PluginDictionary.UpdateDirectory(checkResults);
                    // Starts as null and is filled by reference in the call below. It is used
                    // later when the analysis model is prepared, and it may be overwritten by the
                    // Combinations2dof branch.
                    string nameOfPathwayV23 = null;
                    AddinFactoryXmlFileInvoker.UpdateDirectory(
                        DirectoryListXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))),
                        AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)),
                        ref nameOfPathwayV23);

                    var analysisSetup = SolutionFactory.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                    // For the Combinations2dof analysis type the results are read again. This time
                    // DirectoryOptions replaces PluginDictionary and ToolboxHelperXmlFileInvoker
                    // replaces DirectoryListXmlFileInvoker, which overwrites aSMemberResult and
                    // nameOfPathwayV23 from the first pass.
                    if (DirectoryTable.UpdateDirectory(ref analysisSetup) == SolverAnalysisType.Combinations2dof)
                    {
                        structureResults = TreeNodeSiteXmlFileInvoker.UpdateDirectory(source);
                        checkResults = structureResults == null ? null : ActivatorEventArgs.ExitAddin(structureResults);
                        aSMemberResult = checkResults == null ? null : DirectoryOptions.UpdateDirectory(checkResults);
                        AddinFactoryXmlFileInvoker.UpdateDirectory(
                            ToolboxHelperXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))),
                            AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)),
                            ref nameOfPathwayV23);
                    }

                    //Nothing to show
                    if (aSMemberResult == null)
                    {
                        return;
                    }

                    // Defaults for when the drawing setting has no matching check value type. In
                    // that case currentType stays Cracking and the legend stays FailureRatio.
                    ResultsOnSurfaceMeshVM.TypeOfLegend typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.FailureRatio;
                    CheckValueType currentType = CheckValueType.Cracking;
                    drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                    // The presentation value is mapped to a CheckValueType by its enum name. For
                    // example, a setting named Anchors parses to CheckValueType.Anchors. A name
                    // with no matching member makes TryParse return false and leaves Cracking in
                    // place.
                    if (Enum.TryParse(AssemblyStack.UpdateDirectory(ref drawingSettings).ToString(), out CheckValueType result))
                    {
                        currentType = result;
                    }
                    // Span, Cracking and Deflection use the FailureRatio legend, while Anchors and
                    // Reinforcement use Other. Any other parsed type keeps the initial
                    // FailureRatio.
                    switch (currentType)
                    {
                        case CheckValueType.Span:
                        case CheckValueType.Cracking:
                        case CheckValueType.Deflection:
                            typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.FailureRatio;
                            break;
                        case CheckValueType.Anchors:
                        case CheckValueType.Reinforcement:
                            typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.Other;
                            break;
                    }

                    // One fixed opacity is used both for each member's view model and for the
                    // final rebuild.
                    double opacity = 0.2;
                    // Comes from the setup. It decides whether node transformations are collected,
                    // whether deformations are computed, and whether mesh nodes and section
                    // segments are moved before drawing.
                    bool addedDeformation = ActivatorSerializerXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
                    IAnalysisModel analysisModel = ComponentInvokerXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                    // Without an analysis model there are no FEM elements to match the axis nodes
                    // against, so nothing is drawn.
                    if (analysisModel == null)
                    {
                        return;
                    }

                    ContextXmlFileInvoker.UpdateDirectory(analysisModel, nameOfPathwayV23);
                    drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                    var drawingSetting = AssemblyStack.UpdateDirectory(ref drawingSettings);
                    // True for the four deformation values: Displacement and its x, y and z parts.
                    // For these, vertex values come from node deformations instead of concrete
                    // results, and the legend becomes MitigationRatio whatever the switch above
                    // picked.
                    var isSilver = ConcretePresentationValueType.Displacement == drawingSetting
                        || ConcretePresentationValueType.d_dx == drawingSetting
                        || ConcretePresentationValueType.d_dy == drawingSetting
                        || ConcretePresentationValueType.d_dz == drawingSetting;
                    if (isSilver)
                    {
                        typeOfLegend = ResultsOnSurfaceMeshVM.TypeOfLegend.MitigationRatio;
                    }

                    // Stays null unless deformation is drawn or isSilver holds. Its only use below
                    // sits inside the same condition, so it is never passed on while unassigned.
                    var converter = null as SolverK2Files;
                    if (addedDeformation || isSilver)
                    {
                        converter = PluginXmlFileInvoker.UpdateDirectory();
                        XmlFileLayoutXmlFileInvoker.UpdateDirectory(converter, analysisModel);
                    }

                    // The as cast yields null when the source model is not an
                    // ISteelStructureModel. It is passed to the member walk below without a check.
                    var residenceAddress = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;

                    ConcreteResults concreteResults = default;
                    // The concrete results are filled by reference. If the call reports failure
                    // the task returns before any member is processed, and nothing is added to the
                    // target.
                    if (!DeviceTokenXmlFileInvoker.UpdateDirectory(StreamProvider.UpdateDirectory(aSMemberResult), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), ref concreteResults))
                    {
                        return;
                    }

                    // Running bounds start at the extremes. double.MinValue is the most negative
                    // double, not the smallest positive one. They are shared across all members.
                    // If no value is ever folded in, both sentinels reach the view models
                    // unchanged.
                    double minValue = double.MaxValue;
                    double maxValue = double.MinValue;

                    // Collects one view model per member that has a surface mesh. They are only
                    // added to the target after the loop, once the bounds cover every member.
                    IList<ResultsOnSurfaceMeshVM> resultsOnSurfaceMeshes = DialogTokenDirectorySerializer.UpdateDirectory();
                    foreach (GALVENO.StructModel.Structure.IDesignMemberInSubStructure designMember in StubOptions.UpdateDirectory(NodeService.UpdateDirectory(DirectoryStackXmlFileInvoker.UpdateDirectory(residenceAddress))))
                    {
                        foreach (GALVENO.StructModel.Structure.IMember1D member in WindowList.UpdateDirectory(ControlStream.UpdateDirectory(designMember)).OfType<GALVENO.StructModel.Structure.IMember1D>())
                        {
                            MemberSurfaceMesh memberSurfaceMesh = default;
                            // Members for which no surface mesh is found are skipped and produce
                            // no view model.
                            if (ReferenceProviderDirectorySerializer.UpdateDirectory(DriveManagerDirectorySerializer.UpdateDirectory(aSMemberResult), ResourceLoader.UpdateDirectory(member), ref memberSurfaceMesh))
                            {
                                // Fresh collections for each member. Elements, nodes, values,
                                // deformations, transformations and lines never mix between
                                // members, while minValue and maxValue do.
                                IList<IAnalysisElemBase> analysisElements = PluginStackDirectorySerializer.UpdateDirectory();
                                IDictionary<int, IPoint3D> nodes = DriveSerializerDirectorySerializer.UpdateDirectory();
                                IDictionary<int, ElementValuesBase> surfaceMeshValuesForResultsVm = StoreManagerDirectorySerializer.UpdateDirectory();
                                IDictionary<int, DeformationVector> deformation = StubTokenDirectorySerializer.UpdateDirectory();
                                IList<TransformationNodes> transformation = SelectionInfoDirectorySerializer.UpdateDirectory();
                                IList<ISegment3D> lines = ActivatorInvokerDirectorySerializer.UpdateDirectory();
                                IDictionary<int, HashSet<int>> pathPoints = ConditionTableDirectorySerializer.UpdateDirectory();
                                HashSet<int> surfacePoints = PcitureCollectionXmlFileInvoker.UpdateDirectory();

                                // Node transformations are only gathered when the deformed shape
                                // is drawn. They feed the node move after the face loop.
                                if (addedDeformation)
                                {
                                    foreach (var graph in ImageTreeDirectorySerializer.UpdateDirectory(memberSurfaceMesh))
                                    {
                                        var groupedElements = graph;
                                        foreach (KeyValuePair<int, TransformationNodes> item in TemplateSettingsDirectorySerializer.UpdateDirectory(ref groupedElements))
                                        {
                                            var transformationItem = item;
                                            MenuConverterDirectorySerializer.UpdateDirectory(transformation, BuilderSetDirectorySerializer.UpdateDirectory(ref transformationItem));
                                        }
                                    }
                                }

                                // Add nodes {}
                                for (int i = 0; i < ComponentResolverDirectorySerializer.UpdateDirectory(MenuItemHelperDirectorySerializer.UpdateDirectory(memberSurfaceMesh)); ++i)
                                {
                                    foreach (var item in ContextResolverDirectorySerializer.UpdateDirectory(ClientQueueDirectorySerializer.UpdateDirectory(MenuItemHelperDirectorySerializer.UpdateDirectory(memberSurfaceMesh), i)))
                                    {
                                        NodeDesignerDirectorySerializer.UpdateDirectory(nodes, ResourceLoader.UpdateDirectory(item as IModelItem), item);
                                    }
                                }

                                // Add deformation data to nodes
                                foreach (var graph in ConnectionListDirectorySerializer.UpdateDirectory(memberSurfaceMesh))
                                {
                                    var axisNode = graph;
                                    var node1D = PluginScopeDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode));
                                    var femId = SolutionEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode));
                                    // Finds the analysis element whose id equals this axis node's
                                    // FEM id. FirstOrDefault gives null when none matches, and the
                                    // first match wins when several do.
                                    var analysisElem = ClientSiteDirectorySerializer.UpdateDirectory(analysisModel).FirstOrDefault(m => PackageQueueDirectorySerializer.UpdateDirectory(m) == femId);
                                    if (addedDeformation || isSilver)
                                    {
                                        // Add start node deformation
                                        if (!OutlineEventArgsDirectorySerializer.UpdateDirectory(deformation, ResourceTableXmlFileInvoker.UpdateDirectory(analysisElem)))
                                        {
                                            // Runs only when the deformation dictionary test for
                                            // the start node fails. A start node shared by
                                            // neighbouring elements is then not computed again
                                            // once its entry exists.
                                            PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), ResourceTableXmlFileInvoker.UpdateDirectory(analysisElem));
                                            // The deformation is read from the converter for the
                                            // start node, with index 0 passed as the second
                                            // argument, and is then stored under that node's key.
                                            var deformationCoords = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(converter, ResourceTableXmlFileInvoker.UpdateDirectory(analysisElem)), 0);
                                            ContextStackDirectorySerializer.UpdateDirectory(
                                                deformation,
                                                ResourceTableXmlFileInvoker.UpdateDirectory(analysisElem),
                                                deformationCoords);
                                        }

                                        // Add end node deformation
                                        if (!OutlineEventArgsDirectorySerializer.UpdateDirectory(deformation, PathSetXmlFileInvoker.UpdateDirectory(analysisElem)))
                                        {
                                            // Handles the end node in the same way as the start
                                            // node, so both ends of every matched element get a
                                            // deformation entry before any face values are set.
                                            PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), PathSetXmlFileInvoker.UpdateDirectory(analysisElem));
                                            DeformationVector deformationCoords = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(converter, PathSetXmlFileInvoker.UpdateDirectory(analysisElem)), 0);
                                            ContextStackDirectorySerializer.UpdateDirectory(
                                                deformation,
                                                PathSetXmlFileInvoker.UpdateDirectory(analysisElem),
                                                deformationCoords);
                                        }

                                    }

                                    // Add lines of current 1D element
                                    ISurfaceMesh element3DNodes = ClientQueueDirectorySerializer.UpdateDirectory(MenuItemHelperDirectorySerializer.UpdateDirectory(memberSurfaceMesh), FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode)));

                                    bool hasEntryzw = EditorResolverXmlFileInvoker.UpdateDirectory(surfacePoints, FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode)));
                                    HashSet<int> elementPoints = null;
                                    // Get-or-create on pathPoints: when no set exists under this
                                    // axis node's key, a new one is made and stored. The final
                                    // loop over pathPoints therefore visits every key reached
                                    // here.
                                    if (!WindowProviderDirectorySerializer.UpdateDirectory(pathPoints, FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode)), ref elementPoints))
                                    {
                                        elementPoints = PcitureCollectionXmlFileInvoker.UpdateDirectory();
                                        ConfigStackDirectorySerializer.UpdateDirectory(pathPoints, FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode)), elementPoints);
                                    }
                                    bool hasSet = EditorResolverXmlFileInvoker.UpdateDirectory(elementPoints, ResourceTableXmlFileInvoker.UpdateDirectory(analysisElem));
                                    bool isLoc = EditorResolverXmlFileInvoker.UpdateDirectory(elementPoints, PathSetXmlFileInvoker.UpdateDirectory(analysisElem));

                                    // Deformation values replace result values here. Each face
                                    // takes its vertex values from the start and end node
                                    // deformations. The continue then skips the result-based loop
                                    // below for this axis node.
                                    if (isSilver)
                                    {
                                        var transformations = MethodTokenDirectorySerializer.UpdateDirectory(ImageTreeDirectorySerializer.UpdateDirectory(memberSurfaceMesh), FormDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode)));
                                        var startTransformation = PartitionConverterDirectorySerializer.UpdateDirectory(transformations, ResourceTableXmlFileInvoker.UpdateDirectory(analysisElem));
                                        var endTransformation = PartitionConverterDirectorySerializer.UpdateDirectory(transformations, PathSetXmlFileInvoker.UpdateDirectory(analysisElem));
                                        // The range is inclusive at both ends. For example, a
                                        // start of 4 and an end of 6 gives three faces with
                                        // indexes 4, 5 and 6.
                                        for (int index = SymbolInvokerDirectorySerializer.UpdateDirectory(BookmarkEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode))); index <= FunctionEventArgsDirectorySerializer.UpdateDirectory(BookmarkEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode))); ++index)
                                        {
                                            var nodeId = NetworkTokenDirectorySerializer.UpdateDirectory(DockingPaneConverterDirectorySerializer.UpdateDirectory(element3DNodes), index);
                                            // Each face gets its three vertices from the mesh
                                            // entry for nodeId, then its index, the false flag,
                                            // and a place in analysisElements.
                                            var node = new FemElement2D();

                                            // Set material
                                            TemplateTreeDirectorySerializer.UpdateDirectory(
                                                node,
                                                ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(element3DNodes), ActivityLoaderDirectorySerializer.UpdateDirectory(nodeId)) as IModelItem));
                                            ActionLoaderDirectorySerializer.UpdateDirectory(
                                                node,
                                                ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(element3DNodes), DriveFactoryDirectorySerializer.UpdateDirectory(nodeId)) as IModelItem));
                                            XmlFileProviderDirectorySerializer.UpdateDirectory(node, ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(element3DNodes), ClientInvokerDirectorySerializer.UpdateDirectory(nodeId)) as IModelItem));
                                            ComponentDirectorySerializer.UpdateDirectory(node, index);
                                            EmulatorResolverDirectorySerializer.UpdateDirectory(node, false);
                                            PathDirectorySerializer.UpdateDirectory(analysisElements, node);

                                            // Set values
                                            var values = ServerLoaderDirectorySerializer.UpdateDirectory();
                                            // Maps each vertex key to its position, 0, 1 or 2, and
                                            // to the one values object shared by this face.
                                            // SetDeformationValues uses this map to write into the
                                            // right slot.
                                            Dictionary<int, Tuple<int, ElementValues>> valuePointIndexToIndexAndValues = OptionsManagerDirectorySerializer.UpdateDirectory();
                                            MenuSerializerDirectorySerializer.UpdateDirectory(valuePointIndexToIndexAndValues, ContextSettingsDirectorySerializer.UpdateDirectory(node), Tuple.Create(0, values));
                                            MenuSerializerDirectorySerializer.UpdateDirectory(valuePointIndexToIndexAndValues, DockingPaneEditorDirectorySerializer.UpdateDirectory(node), Tuple.Create(1, values));
                                            MenuSerializerDirectorySerializer.UpdateDirectory(valuePointIndexToIndexAndValues, TemplateDictionaryDirectorySerializer.UpdateDirectory(node), Tuple.Create(2, values));

                                            // Called once with the start transformation and once
                                            // with the end one. A vertex listed by both is written
                                            // twice, end after start, and both values are folded
                                            // into the bounds.
                                            SetDeformationValues(drawingSetting, valuePointIndexToIndexAndValues, deformation, startTransformation, ref minValue, ref maxValue);
                                            SetDeformationValues(drawingSetting, valuePointIndexToIndexAndValues, deformation, endTransformation, ref minValue, ref maxValue);

                                            // The face's values are stored under the face index.
                                            // Faces from the other branch use the same dictionary.
                                            ResourceServiceDirectorySerializer.UpdateDirectory(surfaceMeshValuesForResultsVm, index, values);
                                        }
                                        continue;
                                    }

                                    // This is null when no result matches the FEM id. The face
                                    // loop below then stores the faces without values.
                                    Element1DResult currentResult = ComponentListDirectorySerializer.UpdateDirectory(XmlFileCollection.UpdateDirectory(concreteResults), node1D).FirstOrDefault(i => ReferenceTokenDirectorySerializer.UpdateDirectory(i) == femId);

                                    // Same inclusive face range as in the deformation branch, but
                                    // here the values come from the concrete results for this FEM
                                    // id.
                                    for (int index = SymbolInvokerDirectorySerializer.UpdateDirectory(BookmarkEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode))); index <= FunctionEventArgsDirectorySerializer.UpdateDirectory(BookmarkEventArgsDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode))); ++index)
                                    {
                                        var nodeId = NetworkTokenDirectorySerializer.UpdateDirectory(DockingPaneConverterDirectorySerializer.UpdateDirectory(element3DNodes), index);
                                        var node = new FemElement2D();

                                        // Set material
                                        TemplateTreeDirectorySerializer.UpdateDirectory(
                                            node,
                                            ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(element3DNodes), ActivityLoaderDirectorySerializer.UpdateDirectory(nodeId)) as IModelItem));
                                        ActionLoaderDirectorySerializer.UpdateDirectory(
                                            node,
                                            ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(element3DNodes), DriveFactoryDirectorySerializer.UpdateDirectory(nodeId)) as IModelItem));
                                        XmlFileProviderDirectorySerializer.UpdateDirectory(node,
                                            ResourceLoader.UpdateDirectory(ToolbarInvokerDirectorySerializer.UpdateDirectory(ContextResolverDirectorySerializer.UpdateDirectory(element3DNodes), ClientInvokerDirectorySerializer.UpdateDirectory(nodeId)) as IModelItem));
                                        ComponentDirectorySerializer.UpdateDirectory(node, index);
                                        EmulatorResolverDirectorySerializer.UpdateDirectory(node, false);
                                        PathDirectorySerializer.UpdateDirectory(analysisElements, node);

                                        // Set values
                                        var values = ServerLoaderDirectorySerializer.UpdateDirectory();
                                        // Pairs each vertex position, 0 to 2, with that vertex
                                        // key. The loop below can then write each value into its
                                        // slot.
                                        List<Tuple<int, int>> vertexIndices = VectorLoaderDirectorySerializer.UpdateDirectory();
                                        ResourceQueueDirectorySerializer.UpdateDirectory(vertexIndices, Tuple.Create(0, ContextSettingsDirectorySerializer.UpdateDirectory(node)));
                                        ResourceQueueDirectorySerializer.UpdateDirectory(vertexIndices, Tuple.Create(1, DockingPaneEditorDirectorySerializer.UpdateDirectory(node)));
                                        ResourceQueueDirectorySerializer.UpdateDirectory(vertexIndices, Tuple.Create(2, TemplateDictionaryDirectorySerializer.UpdateDirectory(node)));
                                        foreach (var tuple in vertexIndices)
                                        {
                                            // Without a matching result the loop stops at once.
                                            // The face keeps an empty values object, which is
                                            // still stored below.
                                            if (currentResult == null)
                                            {
                                                break;
                                            }

                                            // The stress index is derived from the axis node and
                                            // the vertex key. Its first part selects the section
                                            // result and its second part selects the point within
                                            // the face's start nodes.
                                            var c_i_stress_index = ComponentFactoryDirectorySerializer.UpdateDirectory(AddinDictionaryDirectorySerializer.UpdateDirectory(ViewDictionaryDirectorySerializer.UpdateDirectory(ref axisNode)), FunctionEventArgsDirectorySerializer.UpdateDirectory(tuple));
                                            CssResult isObtainedFromSVAndForSection = ReferenceResolverDirectorySerializer.UpdateDirectory(DeploymentStream.UpdateDirectory(currentResult), SymbolInvokerDirectorySerializer.UpdateDirectory(c_i_stress_index));
                                            var pnodesStart = EmulatorSerializerDirectorySerializer.UpdateDirectory(DeploymentTypeDirectorySerializer.UpdateDirectory(memberSurfaceMesh), index);
                                            ResultValue resultValue = default;
                                            // A value is written only when a result value is found
                                            // for that point. A vertex with no result keeps no
                                            // value and does not change the bounds.
                                            if (StreamResolverDirectorySerializer.UpdateDirectory(TextFileStackXmlFileInvoker.UpdateDirectory(isObtainedFromSVAndForSection), DirectoryServiceDirectorySerializer.UpdateDirectory(pnodesStart, FunctionEventArgsDirectorySerializer.UpdateDirectory(c_i_stress_index)), ref resultValue))
                                            {
                                                // The value is taken for currentType, the check type
                                                // parsed above, so the displayed quantity follows
                                                // the drawing setting.
                                                var value = FormTableDirectorySerializer.UpdateDirectory(Assistant.UpdateDirectory(resultValue), currentType);
                                                MenuInfoDirectorySerializer.UpdateDirectory(values, SymbolInvokerDirectorySerializer.UpdateDirectory(tuple), DiskStreamDirectorySerializer.UpdateDirectory(FunctionEventArgsDirectorySerializer.UpdateDirectory(tuple), value));
                                                minValue = RegistryAttributeDirectorySerializer.UpdateDirectory(minValue, value);
                                                maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, value);
                                            }
                                        }

                                        ResourceServiceDirectorySerializer.UpdateDirectory(surfaceMeshValuesForResultsVm, index, values);
                                    }
                                }

                                // Calculate bounds of values of containing meshes
                                PathDictionaryDirectorySerializer.UpdateDirectory(surfaceMeshValuesForResultsVm, out double minX, out double maxY);

                                // Without deformation the original node positions are used.
                                // Otherwise the nodes are moved with the collected transformations
                                // and deformations, scaled by the coefficient from the setup.
                                var nodesTrans = nodes;
                                if (addedDeformation)
                                {
                                    // Calculate new position of nodes  if there is deformation available
                                    nodesTrans = NetworkSiteDirectorySerializer.UpdateDirectory(nodes, transformation, deformation, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                }

                                // Edge lines are built from nodesTrans, so they follow the
                                // deformed positions whenever deformation is drawn.
                                foreach (int surfaceId in surfacePoints)
                                {
                                    foreach (var tuple in RegistryServiceDirectorySerializer.UpdateDirectory(PackageSiteDirectorySerializer.UpdateDirectory(memberSurfaceMesh), surfaceId))
                                    {
                                        NodeResolverDirectorySerializer.UpdateDirectory(lines, DockingPaneSerializer.UpdateDirectory(PageContextXmlFileInvoker.UpdateDirectory(nodesTrans, SymbolInvokerDirectorySerializer.UpdateDirectory(tuple)), PageContextXmlFileInvoker.UpdateDirectory(nodesTrans, FunctionEventArgsDirectorySerializer.UpdateDirectory(tuple))));
                                    }
                                }

                                // Each pathPoints entry adds its cross-section outlines. Only load
                                // case ids that have sections for that key add lines.
                                foreach (var par in pathPoints)
                                {
                                    var pathEntry = par;
                                    var sectionsById = PluginEventArgsDirectorySerializer.UpdateDirectory(ViewEventArgsDirectorySerializer.UpdateDirectory(memberSurfaceMesh), NetworkDirectorySerializer.UpdateDirectory(ref pathEntry));
                                    var node = MethodTokenDirectorySerializer.UpdateDirectory(ImageTreeDirectorySerializer.UpdateDirectory(memberSurfaceMesh), NetworkDirectorySerializer.UpdateDirectory(ref pathEntry));
                                    foreach (int loadCaseId in GroupQueueDirectorySerializer.UpdateDirectory(ref pathEntry))
                                    {
                                        IList<CrossSection3D> sections = null;
                                        if (EmulatorScopeDirectorySerializer.UpdateDirectory(sectionsById, loadCaseId, ref sections))
                                        {
                                            TransformationNodes transf = PartitionConverterDirectorySerializer.UpdateDirectory(node, loadCaseId);
                                            // When deformation is not drawn, a freshly constructed
                                            // DeformationVector is passed, and the false flag in
                                            // the call below tells the shape step that no
                                            // deformation is wanted.
                                            DeformationVector defo = addedDeformation ? ConfigConverterDirectorySerializer.UpdateDirectory(deformation, loadCaseId) : new DeformationVector();

                                            MethodLoaderDirectorySerializer.UpdateDirectory(lines, sections, transf, defo, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)), addedDeformation);
                                        }
                                    }
                                }

                                // Add fem surface component
                                ResultsOnSurfaceMeshVM resultsOnSurfaceMeshVM = FileDirectorySerializer.UpdateDirectory(analysisElements, nodesTrans, surfaceMeshValuesForResultsVm, lines, minValue, maxValue, typeOfLegend, opacity);
                                ContextTypeDirectorySerializer.UpdateDirectory(resultsOnSurfaceMeshes, resultsOnSurfaceMeshVM);
                            }
                        }
                    }

                    // Second pass. Each view model is rebuilt from its own elements, nodes,
                    // values, lines and legend, but with the final minValue and maxValue, so all
                    // members share one colour range. Only these rebuilt models reach the target
                    // and the cache.
                    foreach (var resultsOnSurfaceMesh in resultsOnSurfaceMeshes)
                    {
                        ResultsOnSurfaceMeshVM resultOnSurfaceMeshWithScene = FileDirectorySerializer.UpdateDirectory(
                            PcitureOptionsDirectorySerializer.UpdateDirectory(resultsOnSurfaceMesh),
                            XmlFileQueueDirectorySerializer.UpdateDirectory(resultsOnSurfaceMesh),
                            PluginFactoryDirectorySerializer.UpdateDirectory(resultsOnSurfaceMesh),
                            ConditionDirectorySerializer.UpdateDirectory(resultsOnSurfaceMesh),
                            minValue,
                            maxValue,
                            ViewDesignerDirectorySerializer.UpdateDirectory(resultsOnSurfaceMesh),
                            opacity);
                        XmlFileTokenXmlFileInvoker.UpdateDirectory(target, resultOnSurfaceMeshWithScene);
                        ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, resultOnSurfaceMeshWithScene);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one deformation-based value into each vertex that the transformation lists and
        /// that the face map holds. Vertices outside the map are skipped. The deformation is looked
        /// up once, under the transformation's key, so every vertex gets the same value.
        /// Displacement uses the ContextStream result of the (Dx, Dy, Dz) vector, while d_dx, d_dy
        /// and d_dz take the matching part. Any other value type writes 0. Each written value is
        /// also folded into the running bounds passed by reference.
        /// </summary>
        private static void SetDeformationValues(ConcretePresentationValueType valueType, IDictionary<int, Tuple<int, ElementValues>> valuePointIndexToIndexAndValues, IDictionary<int, DeformationVector> deformations, RC.TransformationNodes transformationNodes, ref double minValue, ref double maxValue)
        {
            DeformationVector toolEntity = ConfigConverterDirectorySerializer.UpdateDirectory(deformations, ProcessSerializerDirectorySerializer.UpdateDirectory(transformationNodes));
            foreach (int node in ReferenceListDirectorySerializer.UpdateDirectory(transformationNodes))
            {
                Tuple<int, ElementValues> resultValue = null;
                if (ServerCollectionDirectorySerializer.UpdateDirectory(valuePointIndexToIndexAndValues, node, ref resultValue))
                {
                    double value = 0;
                    switch (valueType)
                    {
                        case ConcretePresentationValueType.Displacement:
                            Vector3D displacement = new Vector3D(toolEntity.Dx, toolEntity.Dy, toolEntity.Dz);
                            value = ContextStream.UpdateDirectory(ref displacement);
                            break;
                        case ConcretePresentationValueType.d_dx:
                            value = toolEntity.Dx;
                            break;
                        case ConcretePresentationValueType.d_dy:
                            value = toolEntity.Dy;
                            break;
                        case ConcretePresentationValueType.d_dz:
                            value = toolEntity.Dz;
                            break;
                    }

                    // The value goes into the tuple's shared values object, at the tuple's vertex
                    // position.
                    MenuInfoDirectorySerializer.UpdateDirectory(MenuItemCollectionDirectorySerializer.UpdateDirectory(resultValue), StoreStreamDirectorySerializer.UpdateDirectory(resultValue), DiskStreamDirectorySerializer.UpdateDirectory(node, value));
                    minValue = RegistryAttributeDirectorySerializer.UpdateDirectory(minValue, value);
                    maxValue = OutlineOptionsXmlFileInvoker.UpdateDirectory(maxValue, value);
                }
            }
        }

        /// <summary>
        /// Transforms nodes
        /// </summary>
        /// <param name="nodes">Nodes of surface mesh.</param>
        /// <param name="transformation">Transformation.</param>
        /// <param name="deformation">Deformation.</param>
        /// <param name="coeff">Coeff.</param>
        /// <returns>IDictionary of IPoint3D.</returns>
        public static IDictionary<int, IPoint3D> TransformSurfaceMesh(IDictionary<int, IPoint3D> nodes, IList<RC.TransformationNodes> transformation, IDictionary<int, DeformationVector> deformation, double coeff)
        {
            // Returns new points only for node ids listed in some transformation. Mesh nodes
            // listed in none are not in the result. The input dictionary is read and not written.
            Dictionary<int, IPoint3D> nodeResults = DriveSerializerDirectorySerializer.UpdateDirectory();
            Vector3D xAxis = default;
            // Unit axes for the three rotations are built once, then reused for every
            // transformation.
            FormSiteXmlFileInvoker.UpdateDirectory(ref xAxis, 1.0, 0.0, 0.0);
            Vector3D yAxis = default;
            FormSiteXmlFileInvoker.UpdateDirectory(ref yAxis, 0.0, 1.0, 0.0);
            Vector3D zAxis = default;
            FormSiteXmlFileInvoker.UpdateDirectory(ref zAxis, 0.0, 0.0, 1.0);

            foreach (RC.TransformationNodes trans in transformation)
            {
                DeformationVector deformationVector =
                    ConfigConverterDirectorySerializer.UpdateDirectory(deformation, ProcessSerializerDirectorySerializer.UpdateDirectory(trans));
                // The shift starts from the transformation's own matrix. The translation and the
                // rotations below are scaled by coeff. For example, with coeff 100 a Dx of 0.002
                // becomes a shift of 0.2.
                Matrix44 shift = EditorConverterDirectorySerializer.UpdateDirectory(ClientResolverDirectorySerializer.UpdateDirectory(trans));
                ActionQueueDirectorySerializer.UpdateDirectory(shift, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(ProcessEditorDirectorySerializer.UpdateDirectory(ClientResolverDirectorySerializer.UpdateDirectory(trans)), SymbolHelper.UpdateDirectory(deformationVector.Dx * coeff, deformationVector.Dy * coeff, deformationVector.Dz * coeff))));
                // Rotations are applied about x, then y, then z. Rotations do not commute, so
                // changing this order would change the deformed shape for larger angles.
                ToolboxSerializer.UpdateDirectory(shift, deformationVector.Rx * coeff, xAxis);
                ToolboxSerializer.UpdateDirectory(shift, deformationVector.Ry * coeff, yAxis);
                ToolboxSerializer.UpdateDirectory(shift, deformationVector.Rz * coeff, zAxis);

                foreach (int axisNodeId in ReferenceListDirectorySerializer.UpdateDirectory(trans))
                {
                    var nodeInit = PageContextXmlFileInvoker.UpdateDirectory(nodes, axisNodeId);
                    // The original node is first passed through the transformation matrix and then
                    // through the shift. The new point then takes the ResourceLoader value of the
                    // original node, as an IModelItem.
                    IPoint3D node = QueueLayout.UpdateDirectory(shift, ToolbarTypeDirectorySerializer.UpdateDirectory(ClientResolverDirectorySerializer.UpdateDirectory(trans), nodeInit));
                    FileConverter.UpdateDirectory(node as IModelItem, ResourceLoader.UpdateDirectory(nodeInit as IModelItem));
                    SymbolSettingsDirectorySerializer.UpdateDirectory(nodeResults, axisNodeId, node);
                }
            }
            return nodeResults;
        }

        public static void GetTransformedShapes(IList<ISegment3D> lines, IList<CrossSection3D> sections, RC.TransformationNodes transformation, DeformationVector deformation, double coeff, bool deformed)
        {
            // Cache of transformed points shared by every segment of all sections in this call.
            // Segments that share a point object get one transformed point instead of several.
            IDictionary<IPoint3D, IPoint3D> deformedModelTrans = BookmarkAttributeDirectorySerializer.UpdateDirectory();
            Matrix44 shift = EditorConverterDirectorySerializer.UpdateDirectory(ClientResolverDirectorySerializer.UpdateDirectory(transformation));

            // Only a deformed shape builds the translation and the rotations. Otherwise the matrix
            // is left unchanged and is not used, because undeformed segments are added as they
            // are.
            if (deformed)
            {
                ActionQueueDirectorySerializer.UpdateDirectory(shift, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(ProcessEditorDirectorySerializer.UpdateDirectory(ClientResolverDirectorySerializer.UpdateDirectory(transformation)), SymbolHelper.UpdateDirectory(deformation.Dx * coeff, deformation.Dy * coeff, deformation.Dz * coeff))));
                ToolboxSerializer.UpdateDirectory(shift, deformation.Rx * coeff, new Vector3D(1.0, 0.0, 0.0));
                ToolboxSerializer.UpdateDirectory(shift, deformation.Ry * coeff, new Vector3D(0.0, 1.0, 0.0));
                ToolboxSerializer.UpdateDirectory(shift, deformation.Rz * coeff, new Vector3D(0.0, 0.0, 1.0));
            }

            // Each section component adds two sets of segments: those of its outline and those of
            // each of its component lines. Both sets are treated alike.
            foreach (CrossSection3D section in sections)
            {
                foreach (CrossSectionComponent3D component in ConnectionStreamDirectorySerializer.UpdateDirectory(section))
                {
                    foreach (ISegment3D segment in DatabaseProvider.UpdateDirectory(EditorTypeDirectorySerializer.UpdateDirectory(BookmarkSetDirectorySerializer.UpdateDirectory(component))))
                    {
                        if (deformed)
                        {
                            // The deformed segment is a copy made with false as the second
                            // argument. Its start and end points are replaced by transformed ones,
                            // so the original segment is not changed.
                            var sd = ControlSerializerDirectorySerializer.UpdateDirectory(segment, false);
                            ConnectionSettingsDirectorySerializer.UpdateDirectory(sd, TransformPoint(shift, ClientResolverDirectorySerializer.UpdateDirectory(transformation), XmlFileLoader.UpdateDirectory(segment), deformedModelTrans));
                            LineTableDirectorySerializer.UpdateDirectory(sd, TransformPoint(shift, ClientResolverDirectorySerializer.UpdateDirectory(transformation), LineService.UpdateDirectory(segment), deformedModelTrans));
                            // Arcs also carry an intermediate point, which is moved as well. The
                            // copy is cast back with as, so this relies on the copy of an arc
                            // being an arc.
                            if (segment is IArcSegment3D arc)
                            {
                                NodeEditorDirectorySerializer.UpdateDirectory(sd as IArcSegment3D, TransformPoint(shift, ClientResolverDirectorySerializer.UpdateDirectory(transformation), ConfigLoader.UpdateDirectory(arc), deformedModelTrans));
                            }

                            NodeResolverDirectorySerializer.UpdateDirectory(lines, sd);
                            // The continue skips the plain add below, so a deformed segment is
                            // never added alongside its original.
                            continue;
                        }

                        NodeResolverDirectorySerializer.UpdateDirectory(lines, segment);
                    }

                    foreach (ComponentLine3D lineKey in ServerQueueDirectorySerializer.UpdateDirectory(component))
                    {
                        foreach (ISegment3D segment in DatabaseProvider.UpdateDirectory(EditorTypeDirectorySerializer.UpdateDirectory(lineKey)))
                        {
                            if (deformed)
                            {
                                // Same copy and transform steps as for the outline segments,
                                // applied to this component line's segments.
                                var sd = ControlSerializerDirectorySerializer.UpdateDirectory(segment, false);
                                ConnectionSettingsDirectorySerializer.UpdateDirectory(sd, TransformPoint(shift, ClientResolverDirectorySerializer.UpdateDirectory(transformation), XmlFileLoader.UpdateDirectory(segment), deformedModelTrans));
                                LineTableDirectorySerializer.UpdateDirectory(sd, TransformPoint(shift, ClientResolverDirectorySerializer.UpdateDirectory(transformation), LineService.UpdateDirectory(segment), deformedModelTrans));
                                if (segment is IArcSegment3D arc)
                                {
                                    NodeEditorDirectorySerializer.UpdateDirectory(sd as IArcSegment3D, TransformPoint(shift, ClientResolverDirectorySerializer.UpdateDirectory(transformation), ConfigLoader.UpdateDirectory(arc), deformedModelTrans));
                                }

                                NodeResolverDirectorySerializer.UpdateDirectory(lines, sd);
                                continue;
                            }

                            NodeResolverDirectorySerializer.UpdateDirectory(lines, segment);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Memoised transform. The first call for a point applies the transformation matrix and
        /// then the shift and stores the result. Later calls for the same key return that stored
        /// point. For example, two segments that share an end point both get the same transformed
        /// point.
        /// </summary>
        private static IPoint3D TransformPoint(IMatrix44 shift, IMatrix44 transformation, IPoint3D point, IDictionary<IPoint3D, IPoint3D> transformedPoints)
        {
            IPoint3D result = null;
            if (!ConfigEditorDirectorySerializer.UpdateDirectory(transformedPoints, point, ref result))
            {
                result = OptionsOptionsDirectorySerializer.UpdateDirectory(shift, ToolbarTypeDirectorySerializer.UpdateDirectory(transformation, point));
                ConnectionScopeDirectorySerializer.UpdateDirectory(transformedPoints, point, result);
            }

            return result;
        }
    }
}
