namespace PrideZa.SMember
{
    using AnalysisModel;
    using CI.Common.CheckMember;
    using CI.DataModel;
    using CI.Geometry3D;
    using CI.GraphicModel.Strategy.RegionStrategy;
    using GALVENO.Results;
    using GALVENO.StructModel.Structure;
    using IRebarSingle = GALVENO.StructModel.Structure.IRebarSingle;
    using SyneLin.Connections;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.Structure;
    using SyneLin.Presentation.Scene3D;
    using SyneLin.ResultsConnectionPresenter;
    using PrideZa.Diagnostics;
    using PrideZa.Structure;
    using PrideZa.Structure.Presentation;
    using PrideZa.Structure.Results;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    internal class ActionQueue : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    { 
        private static readonly IIdeaLogger rootCategory = BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(49560), default(LoggerCreationOptions));

        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            bool flag = false;
            ISteelStructureModel idea = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
            ReinforcedDesignMember rdm = (setup != null ? ToolbarManagerDirectorySerializer.UpdateDirectory(setup) : null) as ReinforcedDesignMember;
            if (rdm != null)
            {
                // The member is matched by comparing the design member's id with the id of the
                // setup's member.
                IConnectedBeam connectedBeam = Enumerable.FirstOrDefault<IConnectedBeam>(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(Enumerable.FirstOrDefault<IMemberInSubstructureModel>(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(idea)), member => ResourceLoader.UpdateDirectory(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(member))) == ResourceLoader.UpdateDirectory(EmulatorEventArgsDirectorySerializer.UpdateDirectory(rdm))))));
                IEnumerator<KeyValuePair<int, IRebar>> orderedEnumerator = StreamSettingsDirectorySerializer.UpdateDirectory((connectedBeam == null) ? null : ProjectTreeDirectorySerializer.UpdateDirectory(connectedBeam));
                try
                {
                    while (ConditionStream.UpdateDirectory(orderedEnumerator))
                    {
                        KeyValuePair<int, IRebar> rebar = DialogFactoryDirectorySerializer.UpdateDirectory(orderedEnumerator);
                        // A cached item is removed only if it matches the rebar both by type and
                        // by id. Other cached items stay in the scene.
                        IModelItem modelItem = QueueFactoryDirectorySerializer.UpdateDirectory(cache, new Predicate<IModelItem>(item => SolutionListXmlFileInvoker.UpdateDirectory(TreeNodeDictionaryDirectorySerializer.UpdateDirectory(DeploymentDesigner.UpdateDirectory(item)), TreeNodeDictionaryDirectorySerializer.UpdateDirectory(DeploymentDesigner.UpdateDirectory(ConditionOptionsDirectorySerializer.UpdateDirectory(ref rebar)))) && ResourceLoader.UpdateDirectory(item) == ProjectStreamXmlFileInvoker.UpdateDirectory(ConditionOptionsDirectorySerializer.UpdateDirectory(ref rebar))));
                        if (modelItem != null)
                        {
                            // The item is taken out of the target and the cache together, so the
                            // two stay in step.
                            bool removedFromTarget = DomainTreeDirectorySerializer.UpdateDirectory(target, modelItem);
                            bool removedFromCache = StreamCollectionDirectorySerializer.UpdateDirectory(cache, modelItem);
                        }
                    }
                }
                finally
                {
                    if (orderedEnumerator != null)
                    {
                        PageAttribute.UpdateDirectory(orderedEnumerator);
                    }
                }
                flag = true;
            }
            else if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
            {
                // Without a member, everything cached is removed from the target, and then the
                // cache is emptied.
                bool removedAll = PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }
            ConcreteDrawingSettings drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
            ConcretePresentationValueType valueType = AssemblyStack.UpdateDirectory(ref drawingSettings);
            // Presentation value types 6 to 9 leave the view with no reinforcement items at all.
            // The stale items have already been removed above, so this return does not leave old
            // bars on screen.
            if ((int)valueType >= 6 && (int)valueType <= 9)
            {
                return;
            }
            bool drawDeformed = ActivatorSerializerXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
            FrameNLAAnalysisResults frameNLAAnalysisResult = null;
            string str = null;
            if (VectorOptions.UpdateDirectory(idea) != null)
            {
                frameNLAAnalysisResult = PluginDictionary.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                bool resultsFound = AddinFactoryXmlFileInvoker.UpdateDirectory(DirectoryListXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), ref str);
                SetupAnalysisType analysisType = SolutionFactory.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                // For analysis type 10 the results and the string from the first lookup are
                // replaced by those from a second source.
                if (DirectoryTable.UpdateDirectory(ref analysisType) == (SolverAnalysisType)10)
                {
                    frameNLAAnalysisResult = DirectoryOptions.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                    bool secondResultsFound = AddinFactoryXmlFileInvoker.UpdateDirectory(ToolboxHelperXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), ref str);
                }
                IAnalysisModel analysisModel = null;
                if (drawDeformed)
                {
                    analysisModel = ComponentInvokerXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                    // Without an analysis model, deformation is turned off after logging, and bars
                    // are drawn undeformed.
                    if (analysisModel == null)
                    {
                        DatabaseStream.UpdateDirectory(ActionQueue.rootCategory, Page.UpdateDirectory(49402), null);
                        drawDeformed = false;
                    }
                    else
                    {
                        ContextXmlFileInvoker.UpdateDirectory(analysisModel, str);
                    }
                }
                SolverK2Files k2File = null;
                if (drawDeformed)
                {
                    k2File = PluginXmlFileInvoker.UpdateDirectory();
                    XmlFileLayoutXmlFileInvoker.UpdateDirectory(k2File, analysisModel);
                }
                CheckValueType checkValueType = 0;
                drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                // Value type 0 keeps checkValueType 0. Any other type is mapped to CheckValueType
                // by its enum name, so both enums must share member names.
                if (AssemblyStack.UpdateDirectory(ref drawingSettings) != 0)
                {
                    Type type = Condition.UpdateDirectory(typeof(CheckValueType).TypeHandle);
                    drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                    valueType = AssemblyStack.UpdateDirectory(ref drawingSettings);
                    checkValueType = (CheckValueType)FileOptionsXmlFileInvoker.UpdateDirectory(type, valueType.ToString());
                }
                Tuple<double, double> valueRange = DriveSetDirectorySerializer.UpdateDirectory(frameNLAAnalysisResult, AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), checkValueType);
                Isobands isobands = null;
                // Check values 5 and 6 take their bands from the results. All others use 20 bands
                // spread over the computed value range.
                if (checkValueType == ((CheckValueType)6) || checkValueType == ((CheckValueType)5))
                {
                    isobands = OptionsCollectionDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))));
                }
                else
                {
                    isobands = OutlineResolverDirectorySerializer.UpdateDirectory(20);
                    LineLayoutDirectorySerializer.UpdateDirectory(isobands, ProcessInfoXmlFileInvoker.UpdateDirectory(valueRange), PackageDesignerXmlFileInvoker.UpdateDirectory(valueRange), 1d, false, 16);
                }
                IDictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>> dictDictionary = OptionsContextDirectorySerializer.UpdateDirectory();
                // flag is set only when a ReinforcedDesignMember was given. Only that member is
                // drawn, and the return below skips the loop over all members.
                if (flag)
                {
                    ReinforcedDesignMember reinfMem = (setup != null ? ToolbarManagerDirectorySerializer.UpdateDirectory(setup) : null) as ReinforcedDesignMember;
                    IMemberInSubstructureModel memberInSubstructureModel = Enumerable.FirstOrDefault<IMemberInSubstructureModel>(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(idea)), member => ResourceLoader.UpdateDirectory(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(member))) == ResourceLoader.UpdateDirectory(EmulatorEventArgsDirectorySerializer.UpdateDirectory(reinfMem)));
                    IConnectedBeam memberBeam = Enumerable.FirstOrDefault<IConnectedBeam>(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(memberInSubstructureModel)));
                    IDictionary<int, Tuple<IPoint3D, DeformationVector>> tupleDictionary = null;
                    if (drawDeformed)
                    {
                        tupleDictionary = this.GetNodeDeformations(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(memberInSubstructureModel)), frameNLAAnalysisResult, analysisModel, k2File, dictDictionary);
                    }
                    IEnumerator<KeyValuePair<int, IRebar>> orderedEnumerator1 = StreamSettingsDirectorySerializer.UpdateDirectory((memberBeam == null) ? null : ProjectTreeDirectorySerializer.UpdateDirectory(memberBeam));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(orderedEnumerator1))
                        {
                            KeyValuePair<int, IRebar> keyValuePair = DialogFactoryDirectorySerializer.UpdateDirectory(orderedEnumerator1);
                            IRebarStirrup rebarStirrup = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair) as IRebarStirrup;
                            if (rebarStirrup != null)
                            {
                                IRebar rebar = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair);
                                if (drawDeformed)
                                {
                                    rebar = this.DeformStirrup(rebarStirrup, tupleDictionary, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                }
                                XmlFileTokenXmlFileInvoker.UpdateDirectory(target, rebar as IModelItem);
                                ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, rebar as IModelItem);
                            }
                            IRebarGroup rebarGroup = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair) as IRebarGroup;
                            if (rebarGroup != null)
                            {
                                IEnumerator<IRebarSingle> orderedEnumerator2 = CommandTokenDirectorySerializer.UpdateDirectory(PageLayoutDirectorySerializer.UpdateDirectory(rebarGroup));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(orderedEnumerator2))
                                    {
                                        IRebarSingle rebarSingle = WindowCollectionDirectorySerializer.UpdateDirectory(orderedEnumerator2);
                                        IList<Tuple<IList<BarPosition>, int, IMatrix44>> tuples = null;
                                        if (drawDeformed)
                                        {
                                            DirectoryFactoryDirectorySerializer.UpdateDirectory(dictDictionary, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle), ref tuples);
                                        }
                                        // Bars with no longitudinal result are not drawn at all,
                                        // even when deformation is off.
                                        LongReinfResult longReinfResult = this.GetLongReinfResult(frameNLAAnalysisResult, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle));
                                        if (longReinfResult == null)
                                        {
                                            continue;
                                        }
                                        Tuple<IRebarSingle, IList<IList<ResultValue>>> tuple = this.CreateDeformedRebar(rebarSingle, longReinfResult, tuples, tupleDictionary, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                        if (tuple != null)
                                        {
                                            // One value per result entry, in the same order as the
                                            // split segments, so colours line up with segments.
                                            IList<double> nums = this.GetValues(ConfigStreamDirectorySerializer.UpdateDirectory(tuple), checkValueType);
                                            LongReinfResultsVM longReinfResultsVM = NetworkSettingsDirectorySerializer.UpdateDirectory(ResourceSettingsDirectorySerializer.UpdateDirectory(tuple), nums, isobands);
                                            XmlFileTokenXmlFileInvoker.UpdateDirectory(target, longReinfResultsVM);
                                            ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, longReinfResultsVM);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (orderedEnumerator2 != null)
                                    {
                                        PageAttribute.UpdateDirectory(orderedEnumerator2);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (orderedEnumerator1 != null)
                        {
                            PageAttribute.UpdateDirectory(orderedEnumerator1);
                        }
                    }
                    return;
                }
                IEnumerator<IMemberInSubstructureModel> memberInSubstructureModels = ActivityTree.UpdateDirectory(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(idea)));
                try
                {
                    while (ConditionStream.UpdateDirectory(memberInSubstructureModels))
                    {
                        IMemberInSubstructureModel memberInSubstructureModel1 = BitmapTable.UpdateDirectory(memberInSubstructureModels);
                        IConnectedBeam connectedBeam1 = Enumerable.FirstOrDefault<IConnectedBeam>(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(memberInSubstructureModel1)));
                        // A member without a connected beam is skipped, and the members after it
                        // are still drawn.
                        if (connectedBeam1 == null)
                        {
                            continue;
                        }
                        IDictionary<int, Tuple<IPoint3D, DeformationVector>> tupleDictionary1 = null;
                        // dictDictionary is filled as a side effect of GetNodeDeformations and is
                        // shared by every member in this loop, so bar ids must not clash across
                        // members.
                        if (drawDeformed)
                        {
                            tupleDictionary1 = this.GetNodeDeformations(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(memberInSubstructureModel1)), frameNLAAnalysisResult, analysisModel, k2File, dictDictionary);
                        }
                        IEnumerator<KeyValuePair<int, IRebar>> orderedEnumerator3 = StreamSettingsDirectorySerializer.UpdateDirectory(ProjectTreeDirectorySerializer.UpdateDirectory(connectedBeam1));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(orderedEnumerator3))
                            {
                                KeyValuePair<int, IRebar> keyValuePair1 = DialogFactoryDirectorySerializer.UpdateDirectory(orderedEnumerator3);
                                IRebarStirrup rebarStirrup1 = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair1) as IRebarStirrup;
                                if (rebarStirrup1 != null)
                                {
                                    IRebar rebar1 = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair1);
                                    if (drawDeformed)
                                    {
                                        rebar1 = this.DeformStirrup(rebarStirrup1, tupleDictionary1, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                    }
                                    XmlFileTokenXmlFileInvoker.UpdateDirectory(target, rebar1 as IModelItem);
                                    ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, rebar1 as IModelItem);
                                }
                                IRebarGroup rebarGroup1 = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair1) as IRebarGroup;
                                if (rebarGroup1 != null)
                                {
                                    IEnumerator<IRebarSingle> orderedEnumerator4 = CommandTokenDirectorySerializer.UpdateDirectory(PageLayoutDirectorySerializer.UpdateDirectory(rebarGroup1));
                                    try
                                    {
                                        while (ConditionStream.UpdateDirectory(orderedEnumerator4))
                                        {
                                            IRebarSingle rebarSingle1 = WindowCollectionDirectorySerializer.UpdateDirectory(orderedEnumerator4);
                                            IList<Tuple<IList<BarPosition>, int, IMatrix44>> tuples1 = null;
                                            if (drawDeformed)
                                            {
                                                bool barPositionsFound = DirectoryFactoryDirectorySerializer.UpdateDirectory(dictDictionary, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle1), ref tuples1);
                                            }
                                            LongReinfResult longReinfResult1 = this.GetLongReinfResult(frameNLAAnalysisResult, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle1));
                                            if (longReinfResult1 != null)
                                            {
                                                Tuple<IRebarSingle, IList<IList<ResultValue>>> tuple1 = this.CreateDeformedRebar(rebarSingle1, longReinfResult1, tuples1, tupleDictionary1, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                                if (tuple1 != null)
                                                {
                                                    IList<double> nums1 = this.GetValues(ConfigStreamDirectorySerializer.UpdateDirectory(tuple1), checkValueType);
                                                    LongReinfResultsVM longReinfResultsVM1 = NetworkSettingsDirectorySerializer.UpdateDirectory(ResourceSettingsDirectorySerializer.UpdateDirectory(tuple1), nums1, isobands);
                                                    XmlFileTokenXmlFileInvoker.UpdateDirectory(target, longReinfResultsVM1);
                                                    ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, longReinfResultsVM1);
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (orderedEnumerator4 != null)
                                        {
                                            PageAttribute.UpdateDirectory(orderedEnumerator4);
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (orderedEnumerator3 != null)
                            {
                                PageAttribute.UpdateDirectory(orderedEnumerator3);
                            }
                        }
                    }
                }
                finally
                {
                    if (memberInSubstructureModels != null)
                    {
                        PageAttribute.UpdateDirectory(memberInSubstructureModels);
                    }
                }
            }
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private LongReinfResult GetLongReinfResult(FrameNLAAnalysisResults analysisResults, int rebarId)
        {
            Dictionary<int, ConcreteResults>.Enumerator orderedEnumerator = SymbolOptionsDirectorySerializer.UpdateDirectory(StreamProvider.UpdateDirectory(analysisResults));
            LongReinfResult longReinfResult = null;
            try
            {
                while (DeviceStreamDirectorySerializer.UpdateDirectory(ref orderedEnumerator))
                {
                    KeyValuePair<int, ConcreteResults> keyValuePair = ControlTableDirectorySerializer.UpdateDirectory(ref orderedEnumerator);
                    // The first ConcreteResults entry holding a non-null result for this id wins.
                    // Later entries are not read.
                    if (SymbolSiteDirectorySerializer.UpdateDirectory(ResourceCollectionDirectorySerializer.UpdateDirectory(ToolboxService.UpdateDirectory(ref keyValuePair)), rebarId, ref longReinfResult))
                    {
                        if (longReinfResult != null)
                        {
                            return longReinfResult;
                        }
                    }
                }
            }
            finally
            {
                orderedEnumerator.Dispose();
            }
            return null;
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private Tuple<IRebarSingle, IList<IList<ResultValue>>> CreateDeformedRebar(IRebarSingle sourceRebar, LongReinfResult longReinfResult, IList<Tuple<IList<BarPosition>, int, IMatrix44>> barTransformations, IDictionary<int, Tuple<IPoint3D, DeformationVector>> nodeDeformations, double scale)
        {
            RebarSingle rebarSingle = XmlFileContextDirectorySerializer.UpdateDirectory(sourceRebar);
            List<IList<ResultValue>> resultValues = DirectoryConverterDirectorySerializer.UpdateDirectory();
            MenuDirectorySerializer.UpdateDirectory(rebarSingle, DriveInvokerDirectorySerializer.UpdateDirectory(sourceRebar));
            // The copy must have as many geometries as the result has entries. Otherwise geometry
            // indexes would not match result indexes, and the bar is dropped with null.
            if (DriveDirectorySerializer.UpdateDirectory(DialogStreamDirectorySerializer.UpdateDirectory(rebarSingle)) != ViewQueueDirectorySerializer.UpdateDirectory(ImageLoaderDirectorySerializer.UpdateDirectory(longReinfResult)))
            {
                return null;
            }
            Vector3D axisX = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisX, 1, 0, 0);
            Vector3D axisY = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisY, 0, 1, 0);
            Vector3D axisZ = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisZ, 0, 0, 1);
            int geometryIndex = 0;
            while (geometryIndex < DriveDirectorySerializer.UpdateDirectory(BookmarkProviderDirectorySerializer.UpdateDirectory(sourceRebar)))
            {
                List<ResultValue> resultValues1 = MemoryHelperDirectorySerializer.UpdateDirectory();
                StoreAttributeDirectorySerializer.UpdateDirectory(resultValues, resultValues1);
                IRebarGeometry rebarGeometry = ImageConverterDirectorySerializer.UpdateDirectory(DialogStreamDirectorySerializer.UpdateDirectory(rebarSingle), geometryIndex);
                List<KeyValuePair<double, ResultValue>> keyValuePairs = Enumerable.ToList<KeyValuePair<double, ResultValue>>(Enumerable.OrderBy<KeyValuePair<double, ResultValue>, double>(StoreSetDirectorySerializer.UpdateDirectory(AssistantOptionsDirectorySerializer.UpdateDirectory(ImageLoaderDirectorySerializer.UpdateDirectory(longReinfResult), geometryIndex)), (KeyValuePair<double, ResultValue> x) => DirectoryLoaderDirectorySerializer.UpdateDirectory(ref x)));
                // A geometry without result values is left unsplit and adds an empty result list.
                if (AssistantManagerDirectorySerializer.UpdateDirectory(keyValuePairs) != 0)
                {
                    // The cut points are held in a set with a 1E-08 tolerance, so near-duplicate
                    // positions collapse. Relative positions 0 and 1 bound the bar. Midpoints
                    // between consecutive result positions split it so each piece carries one
                    // result. For example, results at 0.2 and 0.6 give cuts 0, 0.4 and 1.
                    SortedSet<double> nums = PageResolverDirectorySerializer.UpdateDirectory(MethodResolverDirectorySerializer.UpdateDirectory(1E-08));
                    bool flag = ConnectionTableDirectorySerializer.UpdateDirectory(nums, 0);
                    int num = 0;
                    while (num < AssistantManagerDirectorySerializer.UpdateDirectory(keyValuePairs) - 1)
                    {
                        KeyValuePair<double, ResultValue> keyValuePair = StoreSiteDirectorySerializer.UpdateDirectory(keyValuePairs, num + 1);
                        double nextPosition = DirectoryLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair);
                        keyValuePair = StoreSiteDirectorySerializer.UpdateDirectory(keyValuePairs, num);
                        bool cutAdded = ConnectionTableDirectorySerializer.UpdateDirectory(nums, (nextPosition + DirectoryLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair)) / 2);
                        num++;
                    }
                    if (barTransformations != null)
                    {
                        IEnumerator<Tuple<IList<BarPosition>, int, IMatrix44>> orderedEnumerator = PackageFactoryDirectorySerializer.UpdateDirectory(barTransformations);
                        try
                        {
                            while (ConditionStream.UpdateDirectory(orderedEnumerator))
                            {
                                IList<BarPosition> barPositions = ViewHelperDirectorySerializer.UpdateDirectory(ActivityResolverDirectorySerializer.UpdateDirectory(orderedEnumerator));
                                IEnumerator<BarPosition> enumerator = ToolboxContextDirectorySerializer.UpdateDirectory(Enumerable.Where<BarPosition>(barPositions, (BarPosition x) => RegistrySiteDirectorySerializer.UpdateDirectory(x) == geometryIndex));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(enumerator))
                                    {
                                        BarPosition barPosition3 = ActionContextDirectorySerializer.UpdateDirectory(enumerator);
                                        // Bar positions that carry a transformation are added as
                                        // cuts as well, so each of them lands on a segment joint
                                        // that can be moved.
                                        ConnectionTableDirectorySerializer.UpdateDirectory(nums, ClientTokenDirectorySerializer.UpdateDirectory(barPosition3));
                                    }
                                }
                                finally
                                {
                                    if (enumerator != null)
                                    {
                                        PageAttribute.UpdateDirectory(enumerator);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (orderedEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(orderedEnumerator);
                            }
                        }
                    }
                    ConnectionTableDirectorySerializer.UpdateDirectory(nums, 1);
                    double barLength = NodeAttribute.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry));
                    IList<ISegment3D> segment3DS = MenuStackDirectorySerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry), nums);
                    // The geometry's segments are cleared here and refilled below with the split
                    // segments, so segment3DS is the only copy during the loop.
                    StubServiceDirectorySerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry));
                    double lengthSoFar = 0;
                    int resultIndex = 0;
                    IDictionary<double, Tuple<int, int>> dictionaries = DomainDictionaryDirectorySerializer.UpdateDirectory(SymbolTokenDirectorySerializer.UpdateDirectory(1E-08));
                    IDictionary<int, double> nums2 = ConfigManagerDirectorySerializer.UpdateDirectory();
                    int segmentIndex = 0;
                    while (segmentIndex < AspectProviderDirectorySerializer.UpdateDirectory(segment3DS))
                    {
                        ISegment3D segment3D = PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, segmentIndex);
                        // This is the relative start of segment segmentIndex, keyed to the pair (previous
                        // index, this index). The first segment yields key 0 mapped to (-1, 0).
                        double relativePosition = lengthSoFar / barLength;
                        VectorTreeDirectorySerializer.UpdateDirectory(dictionaries, relativePosition, Tuple.Create<int, int>(segmentIndex - 1, segmentIndex));
                        PcitureSerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry), segment3D);
                        double segmentLength = TreeNodeFactory.UpdateDirectory(segment3D);
                        PluginSetDirectorySerializer.UpdateDirectory(nums2, segmentIndex, segmentLength);
                        // The segment midpoint picks its result. The scan moves forward while the
                        // distance to the next result position shrinks. Because both lists are
                        // ascending, resultIndex never moves back and the whole pass is linear.
                        relativePosition = (lengthSoFar + segmentLength / 2) / barLength;
                        KeyValuePair<double, ResultValue> keyValuePair1 = StoreSiteDirectorySerializer.UpdateDirectory(keyValuePairs, resultIndex);
                        double bestGap = MenuHelper.UpdateDirectory(relativePosition - DirectoryLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair1));
                        int candidateIndex = resultIndex + 1;
                        while (candidateIndex < AssistantManagerDirectorySerializer.UpdateDirectory(keyValuePairs))
                        {
                            KeyValuePair<double, ResultValue> keyValuePair2 = StoreSiteDirectorySerializer.UpdateDirectory(keyValuePairs, candidateIndex);
                            // The scan stops once the next result is not closer than the current
                            // one within 1E-10. On a tie the earlier result is kept.
                            if (DockingPaneCollection.UpdateDirectory(MenuHelper.UpdateDirectory(relativePosition - DirectoryLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair2)), bestGap, 1E-10))
                            {
                                resultIndex = candidateIndex - 1;
                                break;
                            }
                            else
                            {
                                keyValuePair1 = keyValuePair2;
                                bestGap = MenuHelper.UpdateDirectory(relativePosition - DirectoryLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair2));
                                candidateIndex++;
                            }
                        }
                        PaneSerializerDirectorySerializer.UpdateDirectory(resultValues1, AspectContextDirectorySerializer.UpdateDirectory(ref keyValuePair1));
                        lengthSoFar = lengthSoFar + segmentLength;
                        segmentIndex++;
                    }
                    // Relative position 1 maps to (last index, -1) so a transformation at the bar
                    // end can be found.
                    VectorTreeDirectorySerializer.UpdateDirectory(dictionaries, 1, Tuple.Create<int, int>(AspectProviderDirectorySerializer.UpdateDirectory(segment3DS) - 1, -1));
                    if (barTransformations != null)
                    {
                        IMatrix44 matrix44 = null;
                        DeformationVector deformationVector = new DeformationVector();
                        int previousSegment = -1;
                        IList<Tuple<BarPosition, int, IMatrix44>> tuples = AssistantSiteDirectorySerializer.UpdateDirectory();
                        IEnumerator<Tuple<IList<BarPosition>, int, IMatrix44>> orderedEnumerator1 = PackageFactoryDirectorySerializer.UpdateDirectory(barTransformations);
                        try
                        {
                            while (ConditionStream.UpdateDirectory(orderedEnumerator1))
                            {
                                Tuple<IList<BarPosition>, int, IMatrix44> tuple = ActivityResolverDirectorySerializer.UpdateDirectory(orderedEnumerator1);
                                IList<BarPosition> barPositions1 = ViewHelperDirectorySerializer.UpdateDirectory(tuple);
                                IEnumerator<BarPosition> enumerator1 = ToolboxContextDirectorySerializer.UpdateDirectory(Enumerable.Where<BarPosition>(barPositions1, (BarPosition x) => RegistrySiteDirectorySerializer.UpdateDirectory(x) == geometryIndex));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(enumerator1))
                                    {
                                        BarPosition barPosition7 = ActionContextDirectorySerializer.UpdateDirectory(enumerator1);
                                        StubDirectorySerializer.UpdateDirectory(tuples, Tuple.Create<BarPosition, int, IMatrix44>(barPosition7, ActivatorSetDirectorySerializer.UpdateDirectory(tuple), ResourceTypeDirectorySerializer.UpdateDirectory(tuple)));
                                    }
                                }
                                finally
                                {
                                    if (enumerator1 != null)
                                    {
                                        PageAttribute.UpdateDirectory(enumerator1);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (orderedEnumerator1 != null)
                            {
                                PageAttribute.UpdateDirectory(orderedEnumerator1);
                            }
                        }
                        // Positions are processed in increasing relative position along the bar.
                        // The interpolation between consecutive positions assumes this order.
                        IEnumerator<Tuple<BarPosition, int, IMatrix44>> orderedEnumerator2 = FileProviderDirectorySerializer.UpdateDirectory(Enumerable.OrderBy<Tuple<BarPosition, int, IMatrix44>, double>(tuples, (Tuple<BarPosition, int, IMatrix44> x) => ClientTokenDirectorySerializer.UpdateDirectory(RegistryListDirectorySerializer.UpdateDirectory(x))));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(orderedEnumerator2))
                            {
                                Tuple<BarPosition, int, IMatrix44> tuple1 = MemoryLoaderDirectorySerializer.UpdateDirectory(orderedEnumerator2);
                                Tuple<int, int> segmentIndices = null;
                                // Only positions that fell exactly, within 1E-08, on a cut point
                                // inserted earlier have a key in dictionaries. Others are ignored.
                                if (ContextScopeDirectorySerializer.UpdateDirectory(dictionaries, ClientTokenDirectorySerializer.UpdateDirectory(RegistryListDirectorySerializer.UpdateDirectory(tuple1)), ref segmentIndices))
                                {
                                    Tuple<IPoint3D, DeformationVector> tuple2 = null;
                                    if (ActionConverterDirectorySerializer.UpdateDirectory(nodeDeformations, AssistantTokenDirectorySerializer.UpdateDirectory(tuple1), ref tuple2))
                                    {
                                        IPoint3D point3D = null;
                                        // A negative Item1 means the position is the bar start,
                                        // which has no segment before it. The point is then taken
                                        // from the following segment instead.
                                        if (SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) < 0)
                                        {
                                            point3D = XmlFileLoader.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices)));
                                        }
                                        else
                                        {
                                            point3D = LineService.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices)));
                                        }
                                        IPoint3D point3D1 = ToolbarTypeDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1), point3D);
                                        Matrix44 matrix441 = EditorConverterDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1));
                                        IPoint3D point3D2 = ProcessEditorDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1));
                                        double dx = WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Dx * scale;
                                        DeformationVector deformationVector1 = WindowResolverDirectorySerializer.UpdateDirectory(tuple2);
                                        double dy = deformationVector1.Dy * scale;
                                        ActionQueueDirectorySerializer.UpdateDirectory(matrix441, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(point3D2, SymbolHelper.UpdateDirectory(dx, dy, WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Dz * scale))));
                                        ToolboxSerializer.UpdateDirectory(matrix441, WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Rx * scale, axisX);
                                        ToolboxSerializer.UpdateDirectory(matrix441, WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Ry * scale, axisY);
                                        ToolboxSerializer.UpdateDirectory(matrix441, WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Rz * scale, axisZ);
                                        IMatrix44 segmentTransformation = QueueLayout.UpdateDirectory(matrix441, point3D1);
                                        // Both segments meeting at the position get the same
                                        // transformation so the deformed bar stays joined there.
                                        // The index checks handle the -1 used at the bar start and
                                        // end.
                                        if (SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) >= 0 && SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) < AspectProviderDirectorySerializer.UpdateDirectory(segment3DS))
                                        {
                                            LineTableDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices)), segmentTransformation);
                                        }
                                        if (FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) >= 0 && FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) < AspectProviderDirectorySerializer.UpdateDirectory(segment3DS))
                                        {
                                            ConnectionSettingsDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices)), segmentTransformation);
                                        }
                                        // Deformed positions lie between the previous position's
                                        // segment (previousSegment) and this position's segment. The segments
                                        // in between are not pinned by any node, so their joints
                                        // are moved by linear interpolation over accumulated
                                        // length. For example, with previousSegment = 0, Item1 = 2 and
                                        // segment lengths 1, 1, 2, gapLength is 4 and the two inner
                                        // joints get fractions 0.25 and 0.5.
                                        if (previousSegment >= 0 && SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) != previousSegment)
                                        {
                                            double gapLength = 0;
                                            int lengthIndex = previousSegment;
                                            while (lengthIndex <= SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices))
                                            {
                                                gapLength = gapLength + SelectionLayoutDirectorySerializer.UpdateDirectory(nums2, lengthIndex);
                                                lengthIndex++;
                                            }
                                            double runningLength = 0;
                                            IPoint3D point3D3 = ProcessEditorDirectorySerializer.UpdateDirectory(matrix44);
                                            Vector3D vector3D1 = DeviceConverter.UpdateDirectory(ProcessEditorDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1)), point3D3);
                                            Vector3D vector3D2 = QueueCollection.UpdateDirectory(StubTreeXmlFileInvoker.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1)), StubTreeXmlFileInvoker.UpdateDirectory(matrix44));
                                            Vector3D vector3D3 = QueueCollection.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1)), SelectionStackXmlFileInvoker.UpdateDirectory(matrix44));
                                            Vector3D vector3D4 = QueueCollection.UpdateDirectory(GroupManagerXmlFileInvoker.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(tuple1)), GroupManagerXmlFileInvoker.UpdateDirectory(matrix44));
                                            DeformationVector deformationVector6 = new DeformationVector();
                                            float dx1 = WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Dx - deformationVector.Dx;
                                            float dy1 = WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Dy - deformationVector.Dy;
                                            float dz = WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Dz - deformationVector.Dz;
                                            float rx = WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Rx - deformationVector.Rx;
                                            float ry = WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Ry - deformationVector.Ry;
                                            ControlStackDirectorySerializer.UpdateDirectory(ref deformationVector6, dx1, dy1, dz, rx, ry, WindowResolverDirectorySerializer.UpdateDirectory(tuple2).Rz - deformationVector.Rz);
                                            int jointIndex = previousSegment;
                                            while (jointIndex < SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices))
                                            {
                                                runningLength = runningLength + SelectionLayoutDirectorySerializer.UpdateDirectory(nums2, jointIndex);
                                                IPoint3D point3D4 = LineService.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, jointIndex));
                                                // Fraction runningLength / gapLength blends the previous
                                                // position's matrix and deformation toward the
                                                // current one. At fraction 0 the joint follows the
                                                // previous position, and at fraction 1 it follows
                                                // this one.
                                                IPoint3D point3D5 = DeploymentLoader.UpdateDirectory(point3D3, OutlineSet.UpdateDirectory(vector3D1, runningLength / gapLength));
                                                Matrix44 matrix449 = QueueSettingsDirectorySerializer.UpdateDirectory();
                                                ActionQueueDirectorySerializer.UpdateDirectory(matrix449, OptionsStack.UpdateDirectory(point3D5));
                                                MethodQueueDirectorySerializer.UpdateDirectory(matrix449, NetworkSetDirectorySerializer.UpdateDirectory(StubTreeXmlFileInvoker.UpdateDirectory(matrix44), OutlineSet.UpdateDirectory(vector3D2, runningLength / gapLength)));
                                                ComponentAttributeDirectorySerializer.UpdateDirectory(matrix449, NetworkSetDirectorySerializer.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(matrix44), OutlineSet.UpdateDirectory(vector3D3, runningLength / gapLength)));
                                                TemplateScopeDirectorySerializer.UpdateDirectory(matrix449, NetworkSetDirectorySerializer.UpdateDirectory(GroupManagerXmlFileInvoker.UpdateDirectory(matrix44), OutlineSet.UpdateDirectory(vector3D4, runningLength / gapLength)));
                                                point3D1 = ViewResolver.UpdateDirectory(matrix449, point3D4);
                                                deformationVector1 = deformationVector;
                                                // The deformation is interpolated as previous plus
                                                // fraction times the difference computed above. It
                                                // must use the previous position's vector, which is
                                                // why deformationVector is only overwritten after
                                                // this block.
                                                ViewStreamDirectorySerializer.UpdateDirectory(ref deformationVector1, deformationVector6, (float)(runningLength / gapLength));
                                                Matrix44 matrix4410 = PackageListDirectorySerializer.UpdateDirectory(matrix449);
                                                ActionQueueDirectorySerializer.UpdateDirectory(matrix4410, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(AspectStackDirectorySerializer.UpdateDirectory(matrix449), SymbolHelper.UpdateDirectory(deformationVector1.Dx * scale, deformationVector1.Dy * scale, deformationVector1.Dz * scale))));
                                                ToolboxSerializer.UpdateDirectory(matrix4410, deformationVector1.Rx * scale, axisX);
                                                ToolboxSerializer.UpdateDirectory(matrix4410, deformationVector1.Ry * scale, axisY);
                                                ToolboxSerializer.UpdateDirectory(matrix4410, deformationVector1.Rz * scale, axisZ);
                                                segmentTransformation = QueueLayout.UpdateDirectory(matrix4410, point3D1);
                                                LineTableDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, jointIndex), segmentTransformation);
                                                // Each inner joint is the end of segment jointIndex and
                                                // the start of segment jointIndex + 1. Setting both to
                                                // the same transformation keeps the polyline
                                                // connected.
                                                ConnectionSettingsDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(segment3DS, jointIndex + 1), segmentTransformation);
                                                jointIndex++;
                                            }
                                        }
                                        // These three values carry state to the next position in
                                        // bar order. The next iteration's interpolation depends on
                                        // them, so they must be updated only after the gap has
                                        // been filled.
                                        deformationVector = WindowResolverDirectorySerializer.UpdateDirectory(tuple2);
                                        // When the position sits at the bar end, Item2 is -1 and
                                        // the segment before it is used instead. previousSegment then never
                                        // goes negative once set.
                                        previousSegment = ((FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) >= 0) ? FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) : SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices));
                                        matrix44 = ControlScopeDirectorySerializer.UpdateDirectory(tuple1);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (orderedEnumerator2 != null)
                            {
                                PageAttribute.UpdateDirectory(orderedEnumerator2);
                            }
                        }
                    }
                }
                int previousGeometryIndex = geometryIndex;
                geometryIndex = previousGeometryIndex + 1;
            }
            return Tuple.Create<IRebarSingle, IList<IList<ResultValue>>>(rebarSingle, resultValues);
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private IList<double> GetValues(IList<IList<ResultValue>> resultValues, CheckValueType checkValueType)
        {
            IList<double> nums = ConnectionTreeDirectorySerializer.UpdateDirectory();
            IEnumerator<IList<ResultValue>> orderedEnumerator = DatabaseDesignerDirectorySerializer.UpdateDirectory(resultValues);
            float num = 0;
            try
            {
                while (ConditionStream.UpdateDirectory(orderedEnumerator))
                {
                    IEnumerator<ResultValue> orderedEnumerator1 = PageDirectorySerializer.UpdateDirectory(RegistryTableDirectorySerializer.UpdateDirectory(orderedEnumerator));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(orderedEnumerator1))
                        {
                            // num is reused across entries, so each appended value is whatever the
                            // call left in num.
                            bool flag = ViewCollection.UpdateDirectory(Assistant.UpdateDirectory(EditorQueueDirectorySerializer.UpdateDirectory(orderedEnumerator1)), checkValueType, ref num);
                            DialogCollectionDirectorySerializer.UpdateDirectory(nums, num);
                        }
                    }
                    finally
                    {
                        if (orderedEnumerator1 != null)
                        {
                            PageAttribute.UpdateDirectory(orderedEnumerator1);
                        }
                    }
                }
            }
            finally
            {
                if (orderedEnumerator != null)
                {
                    PageAttribute.UpdateDirectory(orderedEnumerator);
                }
            }
            return nums;
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private IDictionary<int, Tuple<IPoint3D, DeformationVector>> GetNodeDeformations(IDesignMember designMember, FrameNLAAnalysisResults analysisResults, IAnalysisModel analysisModel, SolverK2Files k2Files, IDictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>> barTransformations)
        {
            IDictionary<int, Tuple<IPoint3D, DeformationVector>> valueTuples = WindowInvokerDirectorySerializer.UpdateDirectory();
            List<IMember1D> member1Ds = Enumerable.ToList<IMember1D>(Enumerable.OfType<IMember1D>(WindowList.UpdateDirectory(designMember)));
            LongReinfTransformation longReinfTransformation = null;
            IList<IFemElement1D> femElement1Ds = null;
            TransformationBars bar = default(TransformationBars);
            TransformationBars bar1 = default(TransformationBars);
            IList<Tuple<IList<BarPosition>, int, IMatrix44>> tuples = null;
            IList<Tuple<IList<BarPosition>, int, IMatrix44>> tuples1 = null;
            // Every end node is added once. The first element touching a node decides its point
            // and deformation, and later elements skip it.
            for (int i = 0; i < FormTypeDirectorySerializer.UpdateDirectory(member1Ds); i++)
            {
                IMember1D member1D = AddinLayoutDirectorySerializer.UpdateDirectory(member1Ds, i);
                bool flag = ActionOptionsDirectorySerializer.UpdateDirectory(SolutionTableDirectorySerializer.UpdateDirectory(analysisResults), ResourceLoader.UpdateDirectory(member1D), ref longReinfTransformation);
                for (int j = 0; j < TextFileQueueXmlFileInvoker.UpdateDirectory(ServerType.UpdateDirectory(member1D)); j++)
                {
                    int num = ResourceLoader.UpdateDirectory(FunctionDesigner.UpdateDirectory(ServerType.UpdateDirectory(member1D), j));
                    bool femElementsFound = ReferenceAttributeDirectorySerializer.UpdateDirectory(MenuSetXmlFileInvoker.UpdateDirectory(analysisModel), num, ref femElement1Ds);
                    IEnumerator<IFemElement1D> orderedEnumerator = ControlHelperXmlFileInvoker.UpdateDirectory(femElement1Ds);
                    try
                    {
                        while (ConditionStream.UpdateDirectory(orderedEnumerator))
                        {
                            IFemElement1D femElement1D = DomainTypeXmlFileInvoker.UpdateDirectory(orderedEnumerator);
                            if (!ConfigDesignerDirectorySerializer.UpdateDirectory(valueTuples, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D)))
                            {
                                IPoint3D point3D = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D));
                                // Only deformation set 0 of the node is read.
                                DeformationVector deformationVector = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(k2Files, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D)), 0);
                                BookmarkSettingsDirectorySerializer.UpdateDirectory(valueTuples, ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D), Tuple.Create<IPoint3D, DeformationVector>(point3D, deformationVector));
                                if (longReinfTransformation != null)
                                {
                                    if (OptionsDesignerDirectorySerializer.UpdateDirectory(StubScopeDirectorySerializer.UpdateDirectory(longReinfTransformation), ResourceTableXmlFileInvoker.UpdateDirectory(femElement1D), ref bar))
                                    {
                                        IEnumerator<KeyValuePair<int, IList<BarPosition>>> orderedEnumerator1 = FunctionTokenDirectorySerializer.UpdateDirectory(OutlineDesignerDirectorySerializer.UpdateDirectory(bar));
                                        try
                                        {
                                            while (ConditionStream.UpdateDirectory(orderedEnumerator1))
                                            {
                                                KeyValuePair<int, IList<BarPosition>> keyValuePair = AddinEditorDirectorySerializer.UpdateDirectory(orderedEnumerator1);
                                                // A list is created on first use of a rebar id.
                                                // Transformations from every node are appended to
                                                // it, so one bar can collect many positions.
                                                if (!DirectoryFactoryDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair), ref tuples))
                                                {
                                                    tuples = IconScopeDirectorySerializer.UpdateDirectory();
                                                    DeploymentDesignerDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair), tuples);
                                                }
                                                AssemblyContextDirectorySerializer.UpdateDirectory(tuples, Tuple.Create<IList<BarPosition>, int, IMatrix44>(AddinStackDirectorySerializer.UpdateDirectory(ref keyValuePair), XmlFileOptionsDirectorySerializer.UpdateDirectory(bar), ContextSiteDirectorySerializer.UpdateDirectory(bar)));
                                            }
                                        }
                                        finally
                                        {
                                            if (orderedEnumerator1 != null)
                                            {
                                                PageAttribute.UpdateDirectory(orderedEnumerator1);
                                            }
                                        }
                                    }
                                }
                            }
                            if (!ConfigDesignerDirectorySerializer.UpdateDirectory(valueTuples, PathSetXmlFileInvoker.UpdateDirectory(femElement1D)))
                            {
                                IPoint3D point3D1 = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), PathSetXmlFileInvoker.UpdateDirectory(femElement1D));
                                DeformationVector deformationVector1 = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(k2Files, PathSetXmlFileInvoker.UpdateDirectory(femElement1D)), 0);
                                BookmarkSettingsDirectorySerializer.UpdateDirectory(valueTuples, PathSetXmlFileInvoker.UpdateDirectory(femElement1D), Tuple.Create<IPoint3D, DeformationVector>(point3D1, deformationVector1));
                                if (longReinfTransformation != null)
                                {
                                    if (OptionsDesignerDirectorySerializer.UpdateDirectory(StubScopeDirectorySerializer.UpdateDirectory(longReinfTransformation), PathSetXmlFileInvoker.UpdateDirectory(femElement1D), ref bar1))
                                    {
                                        IEnumerator<KeyValuePair<int, IList<BarPosition>>> orderedEnumerator2 = FunctionTokenDirectorySerializer.UpdateDirectory(OutlineDesignerDirectorySerializer.UpdateDirectory(bar1));
                                        try
                                        {
                                            while (ConditionStream.UpdateDirectory(orderedEnumerator2))
                                            {
                                                KeyValuePair<int, IList<BarPosition>> keyValuePair1 = AddinEditorDirectorySerializer.UpdateDirectory(orderedEnumerator2);
                                                if (!DirectoryFactoryDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair1), ref tuples1))
                                                {
                                                    tuples1 = IconScopeDirectorySerializer.UpdateDirectory();
                                                    DeploymentDesignerDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref keyValuePair1), tuples1);
                                                }
                                                AssemblyContextDirectorySerializer.UpdateDirectory(tuples1, Tuple.Create<IList<BarPosition>, int, IMatrix44>(AddinStackDirectorySerializer.UpdateDirectory(ref keyValuePair1), XmlFileOptionsDirectorySerializer.UpdateDirectory(bar1), ContextSiteDirectorySerializer.UpdateDirectory(bar1)));
                                            }
                                        }
                                        finally
                                        {
                                            if (orderedEnumerator2 != null)
                                            {
                                                PageAttribute.UpdateDirectory(orderedEnumerator2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (orderedEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(orderedEnumerator);
                        }
                    }
                }
            }
            return valueTuples;
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private IRebarStirrup DeformStirrup(IRebarStirrup sourceStirrup, IDictionary<int, Tuple<IPoint3D, DeformationVector>> nodeDeformations, double scale)
        {
            // With no node deformations the source stirrup is returned as is, not copied.
            if (CommandDesignerDirectorySerializer.UpdateDirectory(nodeDeformations) == 0)
            {
                return sourceStirrup;
            }
            RebarStirrup rebarStirrup = DatabaseStreamDirectorySerializer.UpdateDirectory(sourceStirrup);
            Vector3D axisX = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisX, 1, 0, 0);
            Vector3D axisY = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisY, 0, 1, 0);
            Vector3D axisZ = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisZ, 0, 0, 1);
            DeformationVector deformationDelta = new DeformationVector();
            IEnumerator<IRebarGeometry> enumerator = MethodEventArgsDirectorySerializer.UpdateDirectory(DialogStreamDirectorySerializer.UpdateDirectory(rebarStirrup));
            try
            {
                while (ConditionStream.UpdateDirectory(enumerator))
                {
                    IRebarGeometry rebarGeometry = FileSetDirectorySerializer.UpdateDirectory(enumerator);
                    IPoint3D startPoint = ProcessEditorDirectorySerializer.UpdateDirectory(AssemblyTableDirectorySerializer.UpdateDirectory(rebarGeometry));
                    // These are the distances to the nearest and second-nearest nodes. Infinity
                    // marks slots not yet filled.
                    double nearestDistance = Double.PositiveInfinity;
                    double secondDistance = Double.PositiveInfinity;
                    Tuple<IPoint3D, DeformationVector> nearest = Tuple.Create<IPoint3D, DeformationVector>(PaneTypeXmlFileInvoker.UpdateDirectory(), new DeformationVector());
                    Tuple<IPoint3D, DeformationVector> secondNearest = Tuple.Create<IPoint3D, DeformationVector>(PaneTypeXmlFileInvoker.UpdateDirectory(), new DeformationVector());
                    IEnumerator<Tuple<IPoint3D, DeformationVector>> orderedEnumerator = SelectionTreeDirectorySerializer.UpdateDirectory(TextFileInfoDirectorySerializer.UpdateDirectory(nodeDeformations));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(orderedEnumerator))
                        {
                            Tuple<IPoint3D, DeformationVector> current = PageAttributeDirectorySerializer.UpdateDirectory(orderedEnumerator);
                            double nodeDistance = ClientProviderDirectorySerializer.UpdateDirectory(startPoint, SolutionScopeDirectorySerializer.UpdateDirectory(current));
                            if (nodeDistance < nearestDistance)
                            {
                                // An unfilled nearest slot is not moved down, so the second slot
                                // never takes an infinite distance from the first.
                                if (!DeviceCollectionDirectorySerializer.UpdateDirectory(nearestDistance))
                                {
                                    secondNearest = nearest;
                                    secondDistance = nearestDistance;
                                }
                                nearest = current;
                                nearestDistance = nodeDistance;
                            }
                            else if (nodeDistance < secondDistance)
                            {
                                secondNearest = current;
                                secondDistance = nodeDistance;
                            }
                        }
                    }
                    finally
                    {
                        if (orderedEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(orderedEnumerator);
                        }
                    }
                    double distanceSum = nearestDistance + secondDistance;
                    // A near-zero sum of both distances leaves this geometry undeformed.
                    if (BitmapProvider.UpdateDirectory(distanceSum, 1E-09))
                    {
                        continue;
                    }
                    DeformationVector nearestDeformation = WindowResolverDirectorySerializer.UpdateDirectory(nearest);
                    DeformationVector secondDeformation = WindowResolverDirectorySerializer.UpdateDirectory(secondNearest);
                    ControlStackDirectorySerializer.UpdateDirectory(ref deformationDelta, secondDeformation.Dx - nearestDeformation.Dx, secondDeformation.Dy - nearestDeformation.Dy, secondDeformation.Dz - nearestDeformation.Dz, secondDeformation.Rx - nearestDeformation.Rx, secondDeformation.Ry - nearestDeformation.Ry, secondDeformation.Rz - nearestDeformation.Rz);
                    DeformationVector deformationVector = WindowResolverDirectorySerializer.UpdateDirectory(nearest);
                    // The weight is the distance to the nearest node over the sum of both
                    // distances. For distances 1 and 3 the result is nearest plus 0.25 of the
                    // difference toward the second.
                    ViewStreamDirectorySerializer.UpdateDirectory(ref deformationVector, deformationDelta, (float)(nearestDistance / distanceSum));
                    Matrix44 matrix44 = EditorConverterDirectorySerializer.UpdateDirectory(AssemblyTableDirectorySerializer.UpdateDirectory(rebarGeometry));
                    ActionQueueDirectorySerializer.UpdateDirectory(matrix44, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(ProcessEditorDirectorySerializer.UpdateDirectory(AssemblyTableDirectorySerializer.UpdateDirectory(rebarGeometry)), SymbolHelper.UpdateDirectory(deformationVector.Dx * scale, deformationVector.Dy * scale, deformationVector.Dz * scale))));
                    ToolboxSerializer.UpdateDirectory(matrix44, deformationVector.Rx * scale, axisX);
                    ToolboxSerializer.UpdateDirectory(matrix44, deformationVector.Ry * scale, axisY);
                    ToolboxSerializer.UpdateDirectory(matrix44, deformationVector.Rz * scale, axisZ);
                    // The cache is per geometry. A point key shared by adjacent segments is
                    // transformed once, and both segments get the same result.
                    IDictionary<IPoint3D, IPoint3D> point3Ds = BookmarkAttributeDirectorySerializer.UpdateDirectory();
                    StubServiceDirectorySerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry));
                    for (int i = 0; i < DialogQueueDirectorySerializer.UpdateDirectory(ActivatorProviderDirectorySerializer.UpdateDirectory(rebarGeometry)); i++)
                    {
                        ISegment3D segment3D = DirectoryProvider.UpdateDirectory(ActivatorProviderDirectorySerializer.UpdateDirectory(rebarGeometry), i);
                        // Segments are copied, so the source stirrup's geometry is left unchanged.
                        ISegment3D segment3D1 = ControlSerializerDirectorySerializer.UpdateDirectory(segment3D, false);
                        ConnectionSettingsDirectorySerializer.UpdateDirectory(segment3D1, ActionQueue.TransformPoint(matrix44, XmlFileLoader.UpdateDirectory(segment3D), point3Ds));
                        LineTableDirectorySerializer.UpdateDirectory(segment3D1, ActionQueue.TransformPoint(matrix44, LineService.UpdateDirectory(segment3D), point3Ds));
                        IArcSegment3D arcSegment3D = segment3D as IArcSegment3D;
                        if (arcSegment3D != null)
                        {
                            NodeEditorDirectorySerializer.UpdateDirectory(segment3D1 as IArcSegment3D, ActionQueue.TransformPoint(matrix44, ConfigLoader.UpdateDirectory(arcSegment3D), point3Ds));
                        }
                        PcitureSerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry), segment3D1);
                    }
                    // This is cleared after the segments change, for the geometry's derived data.
                    PackageHelperDirectorySerializer.UpdateDirectory(rebarGeometry, null);
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    PageAttribute.UpdateDirectory(enumerator);
                }
            }
            return rebarStirrup;
        }

        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static IPoint3D TransformPoint(IMatrix44 matrix, IPoint3D point, IDictionary<IPoint3D, IPoint3D> transformedPoints)
        {
            IPoint3D point3D = null;
            if (!ConfigEditorDirectorySerializer.UpdateDirectory(transformedPoints, point, ref point3D))
            {
                point3D = OptionsOptionsDirectorySerializer.UpdateDirectory(matrix, point);
                ConnectionScopeDirectorySerializer.UpdateDirectory(transformedPoints, point, point3D);
            }
            return point3D;
        }
    }
}
