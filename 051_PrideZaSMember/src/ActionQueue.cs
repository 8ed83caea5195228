/*
 * Rebuilds the reinforcement items of a scene in three steps. First, ExecuteTask removes from the
 * target model and the cache list the items an earlier run added. Then, unless the presentation
 * value type or missing substructure data ends the run, it reads analysis results. Last, it adds
 * stirrups and longitudinal-bar result models for one selected member or for every member. Each
 * item added to target is also added to cache, and that pairing is what lets the next run find
 * what to remove. For deformed drawing, GetNodeDeformations must run before a member's bars are
 * processed, because CreateDeformedRebar and DeformStirrup read the dictionaries it fills.
 */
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

    /// <summary>
    /// Scene builder task whose only public entry point is ExecuteTask; every private method is
    /// reached from it, directly or through CreateDeformedRebar and DeformStirrup. The class has no
    /// instance fields. A run's data lives only in locals and in the target and cache arguments.
    /// </summary>
    internal class ActionQueue : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    { 
        /// <summary>
        /// Logger shared by the class, created once from the category string Page.UpdateDirectory
        /// returns for the given number. It is used in one place only: when deformed drawing is
        /// requested but no analysis model can be obtained.
        /// </summary>
        private static readonly IIdeaLogger rootCategory = BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(49560), default(LoggerCreationOptions));

        /// <summary>
        /// Runs in stages. Removal: with a ReinforcedDesignMember in setup, only the cached items
        /// matching that member's rebars are removed; otherwise the whole cache is. Then the run
        /// stops early for some presentation value types, and new drawing only happens when
        /// VectorOptions yields substructure data for idea. Adding: each stirrup and each result
        /// view model goes into target and cache together, so cache mirrors what this task has put
        /// into target.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // flag records that removal took the single-member path. It is set after that member's
            // matching items were removed, and later it selects the branch that draws only that
            // member instead of every member in the substructure.
            bool flag = false;
            ISteelStructureModel idea = ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel;
            ReinforcedDesignMember rdm = (setup != null ? ToolbarManagerDirectorySerializer.UpdateDirectory(setup) : null) as ReinforcedDesignMember;
            if (rdm != null)
            {
                // Picks the substructure member whose id, read through TemplateService,
                // ControlStream and ResourceLoader, equals the id read from rdm, then takes that
                // member's first connected beam. The drawing stage repeats the same lookup with
                // the same criteria, so both stages work on the same beam as long as the data does
                // not change in between.
                IConnectedBeam connectedBeam = Enumerable.FirstOrDefault<IConnectedBeam>(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(Enumerable.FirstOrDefault<IMemberInSubstructureModel>(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(idea)), member => ResourceLoader.UpdateDirectory(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(member))) == ResourceLoader.UpdateDirectory(EmulatorEventArgsDirectorySerializer.UpdateDirectory(rdm))))));
                // When no member or beam matches, null is passed on in place of the beam's rebar
                // collection. The finally block below tests the enumerator for null before handing
                // it to PageAttribute.
                IEnumerator<KeyValuePair<int, IRebar>> orderedEnumerator = StreamSettingsDirectorySerializer.UpdateDirectory((connectedBeam == null) ? null : ProjectTreeDirectorySerializer.UpdateDirectory(connectedBeam));
                try
                {
                    while (ConditionStream.UpdateDirectory(orderedEnumerator))
                    {
                        KeyValuePair<int, IRebar> rebar = DialogFactoryDirectorySerializer.UpdateDirectory(orderedEnumerator);
                        // A cached item counts as the drawing of this rebar when two tests hold.
                        // First, the DeploymentDesigner then TreeNodeDictionary chain gives
                        // results that SolutionListXmlFileInvoker accepts for item and rebar.
                        // Second, the item's ResourceLoader id equals the rebar's ProjectStream
                        // value. The lookup returns a single IModelItem, so each rebar removes at
                        // most one item per pass.
                        IModelItem modelItem = QueueFactoryDirectorySerializer.UpdateDirectory(cache, new Predicate<IModelItem>(item => SolutionListXmlFileInvoker.UpdateDirectory(TreeNodeDictionaryDirectorySerializer.UpdateDirectory(DeploymentDesigner.UpdateDirectory(item)), TreeNodeDictionaryDirectorySerializer.UpdateDirectory(DeploymentDesigner.UpdateDirectory(ConditionOptionsDirectorySerializer.UpdateDirectory(ref rebar)))) && ResourceLoader.UpdateDirectory(item) == ProjectStreamXmlFileInvoker.UpdateDirectory(ConditionOptionsDirectorySerializer.UpdateDirectory(ref rebar))));
                        if (modelItem != null)
                        {
                            // The matched item is taken out of target and out of cache one after
                            // the other, keeping the two in step. Neither returned flag is
                            // inspected, so the outcome of either removal does not change what
                            // happens next.
                            bool removedFromTarget = DomainTreeDirectorySerializer.UpdateDirectory(target, modelItem);
                            bool removedFromCache = StreamCollectionDirectorySerializer.UpdateDirectory(cache, modelItem);
                        }
                    }
                }
                finally
                {
                    if (orderedEnumerator != null)
                    {
                        // The finally block hands the enumerator to PageAttribute even if a lookup
                        // or removal throws. The null test covers the case where no enumerator was
                        // obtained.
                        PageAttribute.UpdateDirectory(orderedEnumerator);
                    }
                }
                // flag becomes true only after the loop completes. An exception during removal
                // leaves it false, but it also leaves the method, so no later code sees that
                // state.
                flag = true;
            }
            else if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
            {
                // Runs only when no ReinforcedDesignMember was found and BuilderTreeXmlFileInvoker
                // gives a positive value for cache. PageServiceXmlFileInvoker receives target and
                // the cache before DriveTokenXmlFileInvoker is applied to the cache. With the
                // order reversed, the first call would get a cache already changed by the second.
                bool removedAll = PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }
            // The value type is checked only after the removal stage. For the numeric values 6
            // through 9 inclusive the method returns here, so the old items are gone but nothing
            // new is drawn. With value 7, for example, target ends the run holding none of the
            // items this task drew before.
            ConcreteDrawingSettings drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
            ConcretePresentationValueType valueType = AssemblyStack.UpdateDirectory(ref drawingSettings);
            if ((int)valueType >= 6 && (int)valueType <= 9)
            {
                return;
            }
            // drawDeformed can still be cleared below when no analysis model is available. Every
            // read of deformation data is guarded by it, so k2File, analysisModel and the node
            // dictionaries are only used once they have been set. CreateDeformedRebar is still
            // called when it is off, but with null transformations, which makes it skip all of its
            // deformation steps.
            bool drawDeformed = ActivatorSerializerXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup));
            FrameNLAAnalysisResults frameNLAAnalysisResult = null;
            string str = null;
            if (VectorOptions.UpdateDirectory(idea) != null)
            {
                // str is filled by reference from the results lookup and later passed with the
                // analysis model. When the solver analysis type is 10, the second lookup replaces
                // both frameNLAAnalysisResult and str. Neither resultsFound nor secondResultsFound
                // is inspected.
                frameNLAAnalysisResult = PluginDictionary.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                bool resultsFound = AddinFactoryXmlFileInvoker.UpdateDirectory(DirectoryListXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), ref str);
                SetupAnalysisType analysisType = SolutionFactory.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                if (DirectoryTable.UpdateDirectory(ref analysisType) == (SolverAnalysisType)10)
                {
                    frameNLAAnalysisResult = DirectoryOptions.ExitAddin(ActivatorEventArgs.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                    bool secondResultsFound = AddinFactoryXmlFileInvoker.UpdateDirectory(ToolboxHelperXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))), AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), ref str);
                }
                IAnalysisModel analysisModel = null;
                if (drawDeformed)
                {
                    // The analysis model is requested only when deformed drawing is wanted. If
                    // none comes back, a message is logged and drawDeformed is cleared, so the
                    // rest of the run draws stirrups and bars in their undeformed position and
                    // does not stop.
                    analysisModel = ComponentInvokerXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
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
                    // k2File is created and tied to the analysis model only on the deformed path.
                    // GetNodeDeformations reads node deformations from it, and that method is only
                    // called while drawDeformed is set, so on the undeformed path the null k2File
                    // is never read.
                    k2File = PluginXmlFileInvoker.UpdateDirectory();
                    XmlFileLayoutXmlFileInvoker.UpdateDirectory(k2File, analysisModel);
                }
                // checkValueType stays 0 when the presentation value type is 0. Otherwise the
                // value type's name string is converted to a CheckValueType through the Type
                // obtained next. The link between the two enums therefore goes through member
                // names, not through their numeric values.
                CheckValueType checkValueType = 0;
                drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                if (AssemblyStack.UpdateDirectory(ref drawingSettings) != 0)
                {
                    Type type = Condition.UpdateDirectory(typeof(CheckValueType).TypeHandle);
                    drawingSettings = PluginOptions.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source));
                    valueType = AssemblyStack.UpdateDirectory(ref drawingSettings);
                    checkValueType = (CheckValueType)FileOptionsXmlFileInvoker.UpdateDirectory(type, valueType.ToString());
                }
                // valueRange is computed from the results, the setup data and the chosen check
                // type. It is used only when the isobands are built locally in the else branch
                // below.
                Tuple<double, double> valueRange = DriveSetDirectorySerializer.UpdateDirectory(frameNLAAnalysisResult, AspectStreamXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)), checkValueType);
                Isobands isobands = null;
                // For check types 5 and 6, the isobands come from the analysis data. For any other
                // type they are created with the argument 20 and then set up from two values read
                // from valueRange, together with the fixed arguments shown. The same isobands
                // object goes to every result view model built in this run.
                if (checkValueType == ((CheckValueType)6) || checkValueType == ((CheckValueType)5))
                {
                    isobands = OptionsCollectionDirectorySerializer.UpdateDirectory(ResourceSetXmlFileInvoker.UpdateDirectory(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source))));
                }
                else
                {
                    isobands = OutlineResolverDirectorySerializer.UpdateDirectory(20);
                    LineLayoutDirectorySerializer.UpdateDirectory(isobands, ProcessInfoXmlFileInvoker.UpdateDirectory(valueRange), PackageDesignerXmlFileInvoker.UpdateDirectory(valueRange), 1d, false, 16);
                }
                // dictDictionary is created once per run and filled by GetNodeDeformations, keyed
                // by an integer that is later matched against a single bar's ProjectStream value.
                // In the all-members branch it is passed in for every member, so its entries build
                // up across members and are never reset within the run.
                IDictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>> dictDictionary = OptionsContextDirectorySerializer.UpdateDirectory();
                if (flag)
                {
                    ReinforcedDesignMember reinfMem = (setup != null ? ToolbarManagerDirectorySerializer.UpdateDirectory(setup) : null) as ReinforcedDesignMember;
                    // Same member lookup as in the removal stage, now using reinfMem, which comes
                    // from setup the same way rdm did. memberBeam then holds the first connected
                    // beam of that member, or null when there is none.
                    IMemberInSubstructureModel memberInSubstructureModel = Enumerable.FirstOrDefault<IMemberInSubstructureModel>(ComponentStream.UpdateDirectory(VectorOptions.UpdateDirectory(idea)), member => ResourceLoader.UpdateDirectory(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(member))) == ResourceLoader.UpdateDirectory(EmulatorEventArgsDirectorySerializer.UpdateDirectory(reinfMem)));
                    IConnectedBeam memberBeam = Enumerable.FirstOrDefault<IConnectedBeam>(XmlFileResolver.UpdateDirectory(SelectionResolver.UpdateDirectory(memberInSubstructureModel)));
                    IDictionary<int, Tuple<IPoint3D, DeformationVector>> tupleDictionary = null;
                    if (drawDeformed)
                    {
                        // Node deformations for this one member are computed before its rebars are
                        // walked, because DeformStirrup and the dictDictionary lookups below read
                        // what this call produces.
                        tupleDictionary = this.GetNodeDeformations(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(memberInSubstructureModel)), frameNLAAnalysisResult, analysisModel, k2File, dictDictionary);
                    }
                    IEnumerator<KeyValuePair<int, IRebar>> orderedEnumerator1 = StreamSettingsDirectorySerializer.UpdateDirectory((memberBeam == null) ? null : ProjectTreeDirectorySerializer.UpdateDirectory(memberBeam));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(orderedEnumerator1))
                        {
                            KeyValuePair<int, IRebar> keyValuePair = DialogFactoryDirectorySerializer.UpdateDirectory(orderedEnumerator1);
                            // Each rebar entry is tested as a stirrup and, separately, as a group.
                            // A stirrup is added unchanged, or, when drawDeformed is set, replaced
                            // by the result of DeformStirrup using the scale read from setup
                            // through SolutionTreeXmlFileInvoker.
                            IRebarStirrup rebarStirrup = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair) as IRebarStirrup;
                            if (rebarStirrup != null)
                            {
                                IRebar rebar = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair);
                                if (drawDeformed)
                                {
                                    rebar = this.DeformStirrup(rebarStirrup, tupleDictionary, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                }
                                // The stirrup goes into target and cache together. On the next
                                // run, the removal stage can then find it through the match rule
                                // applied to the cache.
                                XmlFileTokenXmlFileInvoker.UpdateDirectory(target, rebar as IModelItem);
                                ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, rebar as IModelItem);
                            }
                            IRebarGroup rebarGroup = ConditionOptionsDirectorySerializer.UpdateDirectory(ref keyValuePair) as IRebarGroup;
                            if (rebarGroup != null)
                            {
                                // Each single bar of the group is handled on its own: first its
                                // transformation list is looked up, then its result, then a copy
                                // is built. A bar without a result is skipped with continue, and
                                // the finally below still releases the enumerator once the loop
                                // ends.
                                IEnumerator<IRebarSingle> orderedEnumerator2 = CommandTokenDirectorySerializer.UpdateDirectory(PageLayoutDirectorySerializer.UpdateDirectory(rebarGroup));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(orderedEnumerator2))
                                    {
                                        IRebarSingle rebarSingle = WindowCollectionDirectorySerializer.UpdateDirectory(orderedEnumerator2);
                                        IList<Tuple<IList<BarPosition>, int, IMatrix44>> tuples = null;
                                        if (drawDeformed)
                                        {
                                            // tuples stays null when drawDeformed is off.
                                            // CreateDeformedRebar then splits the bar at result
                                            // positions only and applies no deformation.
                                            DirectoryFactoryDirectorySerializer.UpdateDirectory(dictDictionary, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle), ref tuples);
                                        }
                                        // GetLongReinfResult returns the first non-null result it
                                        // finds for this bar id, or null. With null, no copy is
                                        // made and nothing is added for this bar.
                                        LongReinfResult longReinfResult = this.GetLongReinfResult(frameNLAAnalysisResult, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle));
                                        if (longReinfResult == null)
                                        {
                                            continue;
                                        }
                                        // CreateDeformedRebar returns null when the two counts it
                                        // compares disagree, and then the bar is left out of the
                                        // scene.
                                        Tuple<IRebarSingle, IList<IList<ResultValue>>> tuple = this.CreateDeformedRebar(rebarSingle, longReinfResult, tuples, tupleDictionary, SolutionTreeXmlFileInvoker.UpdateDirectory(VectorProviderXmlFileInvoker.UpdateDirectory(setup)));
                                        if (tuple != null)
                                        {
                                            // nums holds one value per result of the copied bar,
                                            // in geometry then segment order. It is passed with
                                            // the copied bar and the shared isobands to build the
                                            // view model that goes into target and cache.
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
                    // The single-member path ends here. The all-members loop below runs only when
                    // removal found no ReinforcedDesignMember.
                    return;
                }
                // Every member in the substructure is drawn with the same steps as the
                // single-member path above. The differences: members without a connected beam are
                // skipped, node deformations are recomputed for each member, and dictDictionary is
                // shared by all of them.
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
                        if (drawDeformed)
                        {
                            // tupleDictionary1 is rebuilt for each member, so a stirrup is
                            // deformed only from the nodes of its own member, while the bar
                            // transformation lists keep growing in the shared dictDictionary.
                            tupleDictionary1 = this.GetNodeDeformations(ControlStream.UpdateDirectory(TemplateService.UpdateDirectory(memberInSubstructureModel1)), frameNLAAnalysisResult, analysisModel, k2File, dictDictionary);
                        }
                        // connectedBeam1 is non-null here because of the continue above, so its
                        // rebars are read without the null test the single-member path needs.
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
                                                // barPositionsFound is not inspected; whatever list
                                                // ends up in tuples1 is passed on to
                                                // CreateDeformedRebar.
                                                bool barPositionsFound = DirectoryFactoryDirectorySerializer.UpdateDirectory(dictDictionary, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle1), ref tuples1);
                                            }
                                            LongReinfResult longReinfResult1 = this.GetLongReinfResult(frameNLAAnalysisResult, ProjectStreamXmlFileInvoker.UpdateDirectory(rebarSingle1));
                                            if (longReinfResult1 != null)
                                            {
                                                // As in the single-member path, a null tuple1 means
                                                // the count check failed, and the bar adds nothing
                                                // to target or cache.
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

        /// <summary>
        /// Searches the ConcreteResults entries of the analysis results for the bar id, in the
        /// dictionary's enumeration order, and returns the first non-null LongReinfResult found.
        /// Returns null when no entry yields one. An entry whose lookup succeeds but leaves null
        /// does not end the search.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private LongReinfResult GetLongReinfResult(FrameNLAAnalysisResults analysisResults, int rebarId)
        {
            Dictionary<int, ConcreteResults>.Enumerator resultsEnumerator = SymbolOptionsDirectorySerializer.UpdateDirectory(StreamProvider.UpdateDirectory(analysisResults));
            LongReinfResult longReinfResult = null;
            try
            {
                // The Dictionary enumerator is a struct and is passed by reference to each helper.
                // Passed by value, each helper would advance a copy, and this loop would never
                // move past the first entry.
                while (DeviceStreamDirectorySerializer.UpdateDirectory(ref resultsEnumerator))
                {
                    KeyValuePair<int, ConcreteResults> resultsEntry = ControlTableDirectorySerializer.UpdateDirectory(ref resultsEnumerator);
                    if (SymbolSiteDirectorySerializer.UpdateDirectory(ResourceCollectionDirectorySerializer.UpdateDirectory(ToolboxService.UpdateDirectory(ref resultsEntry)), rebarId, ref longReinfResult))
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
                // Dispose runs on every exit, including the early return above, because that
                // return leaves through this finally.
                resultsEnumerator.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Builds a copy of the bar, then works on each geometry in turn. It splits the geometry's
        /// segments at cut points so each piece carries exactly one result value. When
        /// barTransformations is given, it also moves the joints at node positions by the scaled
        /// node deformations and interpolates the joints in between. Returns the copy with one
        /// result list per geometry, or null when the count check fails.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private Tuple<IRebarSingle, IList<IList<ResultValue>>> CreateDeformedRebar(IRebarSingle sourceRebar, LongReinfResult longReinfResult, IList<Tuple<IList<BarPosition>, int, IMatrix44>> barTransformations, IDictionary<int, Tuple<IPoint3D, DeformationVector>> nodeDeformations, double scale)
        {
            RebarSingle rebarSingle = XmlFileContextDirectorySerializer.UpdateDirectory(sourceRebar);
            List<IList<ResultValue>> resultsPerGeometry = DirectoryConverterDirectorySerializer.UpdateDirectory();
            MenuDirectorySerializer.UpdateDirectory(rebarSingle, DriveInvokerDirectorySerializer.UpdateDirectory(sourceRebar));
            // The copy is only used when the value read from its geometries equals the value read
            // from the result. Otherwise null is returned before any splitting, and the caller
            // draws nothing for this bar.
            if (DriveDirectorySerializer.UpdateDirectory(DialogStreamDirectorySerializer.UpdateDirectory(rebarSingle)) != ViewQueueDirectorySerializer.UpdateDirectory(ImageLoaderDirectorySerializer.UpdateDirectory(longReinfResult)))
            {
                return null;
            }
            // Unit axes that the Rx, Ry and Rz deformation components rotate about. They are set
            // once and do not change inside the loops.
            Vector3D axisX = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisX, 1, 0, 0);
            Vector3D axisY = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisY, 0, 1, 0);
            Vector3D axisZ = new Vector3D();
            FormSiteXmlFileInvoker.UpdateDirectory(ref axisZ, 0, 0, 1);
            int geometryIndex = 0;
            while (geometryIndex < DriveDirectorySerializer.UpdateDirectory(BookmarkProviderDirectorySerializer.UpdateDirectory(sourceRebar)))
            {
                // The per-geometry list is added before any check. resultsPerGeometry therefore
                // has one entry for each geometry index, and geometries without results keep an
                // empty list.
                List<ResultValue> geometryResults = MemoryHelperDirectorySerializer.UpdateDirectory();
                StoreAttributeDirectorySerializer.UpdateDirectory(resultsPerGeometry, geometryResults);
                IRebarGeometry rebarGeometry = ImageConverterDirectorySerializer.UpdateDirectory(DialogStreamDirectorySerializer.UpdateDirectory(rebarSingle), geometryIndex);
                // This geometry's results are sorted by their position key. The midpoint cuts and
                // the forward scan below both depend on that ascending order.
                List<KeyValuePair<double, ResultValue>> resultsByPosition = Enumerable.ToList<KeyValuePair<double, ResultValue>>(Enumerable.OrderBy<KeyValuePair<double, ResultValue>, double>(StoreSetDirectorySerializer.UpdateDirectory(AssistantOptionsDirectorySerializer.UpdateDirectory(ImageLoaderDirectorySerializer.UpdateDirectory(longReinfResult), geometryIndex)), (KeyValuePair<double, ResultValue> x) => DirectoryLoaderDirectorySerializer.UpdateDirectory(ref x)));
                // A geometry with no results keeps its original segments and contributes only its
                // empty list.
                if (AssistantManagerDirectorySerializer.UpdateDirectory(resultsByPosition) != 0)
                {
                    // Cut positions are fractions of bar length, as the later division by
                    // barLength shows. The set is built from a helper given 1E-08, the same value
                    // used for segmentsByPosition. Besides 0 and 1, one cut is placed halfway
                    // between each pair of neighbouring results. Results at 0.1, 0.5 and 0.9 give
                    // cuts 0, 0.3, 0.7 and 1, so three segments, each with one result.
                    SortedSet<double> cutPositions = PageResolverDirectorySerializer.UpdateDirectory(MethodResolverDirectorySerializer.UpdateDirectory(1E-08));
                    bool startCutAdded = ConnectionTableDirectorySerializer.UpdateDirectory(cutPositions, 0);
                    int positionIndex = 0;
                    // The loop runs one fewer time than there are results. A single result adds no
                    // midpoint, leaving cuts 0 and 1 and one unsplit segment.
                    while (positionIndex < AssistantManagerDirectorySerializer.UpdateDirectory(resultsByPosition) - 1)
                    {
                        KeyValuePair<double, ResultValue> positionEntry = StoreSiteDirectorySerializer.UpdateDirectory(resultsByPosition, positionIndex + 1);
                        double nextPosition = DirectoryLoaderDirectorySerializer.UpdateDirectory(ref positionEntry);
                        positionEntry = StoreSiteDirectorySerializer.UpdateDirectory(resultsByPosition, positionIndex);
                        bool cutAdded = ConnectionTableDirectorySerializer.UpdateDirectory(cutPositions, (nextPosition + DirectoryLoaderDirectorySerializer.UpdateDirectory(ref positionEntry)) / 2);
                        positionIndex++;
                    }
                    // Positions that every transformation entry holds for this geometry are added
                    // as further cuts. Each node position thus becomes a joint between two split
                    // segments, which is what lets segmentsByPosition find it further down.
                    if (barTransformations != null)
                    {
                        IEnumerator<Tuple<IList<BarPosition>, int, IMatrix44>> transformationEnumerator = PackageFactoryDirectorySerializer.UpdateDirectory(barTransformations);
                        try
                        {
                            while (ConditionStream.UpdateDirectory(transformationEnumerator))
                            {
                                IList<BarPosition> barPositions = ViewHelperDirectorySerializer.UpdateDirectory(ActivityResolverDirectorySerializer.UpdateDirectory(transformationEnumerator));
                                IEnumerator<BarPosition> positionEnumerator = ToolboxContextDirectorySerializer.UpdateDirectory(Enumerable.Where<BarPosition>(barPositions, (BarPosition x) => RegistrySiteDirectorySerializer.UpdateDirectory(x) == geometryIndex));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(positionEnumerator))
                                    {
                                        BarPosition cutBarPosition = ActionContextDirectorySerializer.UpdateDirectory(positionEnumerator);
                                        ConnectionTableDirectorySerializer.UpdateDirectory(cutPositions, ClientTokenDirectorySerializer.UpdateDirectory(cutBarPosition));
                                    }
                                }
                                finally
                                {
                                    if (positionEnumerator != null)
                                    {
                                        PageAttribute.UpdateDirectory(positionEnumerator);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (transformationEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(transformationEnumerator);
                            }
                        }
                    }
                    ConnectionTableDirectorySerializer.UpdateDirectory(cutPositions, 1);
                    // barLength is read before the segments are cleared, because every relative
                    // position below is a length divided by it.
                    double barLength = NodeAttribute.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry));
                    IList<ISegment3D> splitSegments = MenuStackDirectorySerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry), cutPositions);
                    // The geometry's segments are cleared here and refilled below with the split
                    // segments, so splitSegments is the only copy during the loop.
                    StubServiceDirectorySerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry));
                    double lengthSoFar = 0;
                    int resultIndex = 0;
                    // segmentsByPosition maps each relative joint position to the pair (segment
                    // ending there, segment starting there). Three segments of lengths 2, 1 and 1
                    // on a bar of length 4 give keys 0, 0.5 and 0.75, plus 1 from the entry added
                    // after the loop.
                    IDictionary<double, Tuple<int, int>> segmentsByPosition = DomainDictionaryDirectorySerializer.UpdateDirectory(SymbolTokenDirectorySerializer.UpdateDirectory(1E-08));
                    IDictionary<int, double> segmentLengths = ConfigManagerDirectorySerializer.UpdateDirectory();
                    int segmentIndex = 0;
                    while (segmentIndex < AspectProviderDirectorySerializer.UpdateDirectory(splitSegments))
                    {
                        ISegment3D splitSegment = PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, segmentIndex);
                        // This is the relative start of segment segmentIndex, keyed to the pair (previous
                        // index, this index). The first segment yields key 0 mapped to (-1, 0).
                        double relativePosition = lengthSoFar / barLength;
                        VectorTreeDirectorySerializer.UpdateDirectory(segmentsByPosition, relativePosition, Tuple.Create<int, int>(segmentIndex - 1, segmentIndex));
                        PcitureSerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry), splitSegment);
                        double segmentLength = TreeNodeFactory.UpdateDirectory(splitSegment);
                        PluginSetDirectorySerializer.UpdateDirectory(segmentLengths, segmentIndex, segmentLength);
                        // The segment midpoint picks its result. The scan moves forward while the
                        // distance to the next result position shrinks. Because both lists are
                        // ascending, resultIndex never moves back and the whole pass is linear.
                        relativePosition = (lengthSoFar + segmentLength / 2) / barLength;
                        // The scan starts at resultIndex with that entry as best. It stops at the
                        // first candidate for which DockingPaneCollection returns true against
                        // bestGap with 1E-10, and sets resultIndex to the best entry's index. If
                        // it reaches the end without stopping, resultIndex keeps its old value and
                        // bestEntry is the last result.
                        KeyValuePair<double, ResultValue> bestEntry = StoreSiteDirectorySerializer.UpdateDirectory(resultsByPosition, resultIndex);
                        double bestGap = MenuHelper.UpdateDirectory(relativePosition - DirectoryLoaderDirectorySerializer.UpdateDirectory(ref bestEntry));
                        int candidateIndex = resultIndex + 1;
                        while (candidateIndex < AssistantManagerDirectorySerializer.UpdateDirectory(resultsByPosition))
                        {
                            KeyValuePair<double, ResultValue> candidateEntry = StoreSiteDirectorySerializer.UpdateDirectory(resultsByPosition, candidateIndex);
                            if (DockingPaneCollection.UpdateDirectory(MenuHelper.UpdateDirectory(relativePosition - DirectoryLoaderDirectorySerializer.UpdateDirectory(ref candidateEntry)), bestGap, 1E-10))
                            {
                                resultIndex = candidateIndex - 1;
                                break;
                            }
                            else
                            {
                                bestEntry = candidateEntry;
                                bestGap = MenuHelper.UpdateDirectory(relativePosition - DirectoryLoaderDirectorySerializer.UpdateDirectory(ref candidateEntry));
                                candidateIndex++;
                            }
                        }
                        // Exactly one result value is added per split segment, so geometryResults
                        // ends as long as splitSegments and in the same order.
                        PaneSerializerDirectorySerializer.UpdateDirectory(geometryResults, AspectContextDirectorySerializer.UpdateDirectory(ref bestEntry));
                        lengthSoFar = lengthSoFar + segmentLength;
                        segmentIndex++;
                    }
                    // The entry at 1 closes the bar with the pair (last segment, -1), mirroring
                    // the (-1, 0) pair at 0. The -1 marks that no segment exists on that side of
                    // the joint.
                    VectorTreeDirectorySerializer.UpdateDirectory(segmentsByPosition, 1, Tuple.Create<int, int>(AspectProviderDirectorySerializer.UpdateDirectory(splitSegments) - 1, -1));
                    if (barTransformations != null)
                    {
                        // Holds the matrix, deformation and segment of the last node position
                        // applied. previousSegment stays -1 until one position has been applied,
                        // so the first applied position never starts an interpolation.
                        IMatrix44 previousMatrix = null;
                        DeformationVector previousDeformation = new DeformationVector();
                        int previousSegment = -1;
                        // Each position of this geometry is paired with the node id (Item2) and
                        // matrix (Item3) of its transformation entry, then sorted by position.
                        // Joints are therefore handled along the bar from start to end.
                        IList<Tuple<BarPosition, int, IMatrix44>> positionTransformations = AssistantSiteDirectorySerializer.UpdateDirectory();
                        IEnumerator<Tuple<IList<BarPosition>, int, IMatrix44>> barTransformationEnumerator = PackageFactoryDirectorySerializer.UpdateDirectory(barTransformations);
                        try
                        {
                            while (ConditionStream.UpdateDirectory(barTransformationEnumerator))
                            {
                                Tuple<IList<BarPosition>, int, IMatrix44> barTransformation = ActivityResolverDirectorySerializer.UpdateDirectory(barTransformationEnumerator);
                                IList<BarPosition> transformationBarPositions = ViewHelperDirectorySerializer.UpdateDirectory(barTransformation);
                                IEnumerator<BarPosition> geometryPositionEnumerator = ToolboxContextDirectorySerializer.UpdateDirectory(Enumerable.Where<BarPosition>(transformationBarPositions, (BarPosition x) => RegistrySiteDirectorySerializer.UpdateDirectory(x) == geometryIndex));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(geometryPositionEnumerator))
                                    {
                                        BarPosition barPosition = ActionContextDirectorySerializer.UpdateDirectory(geometryPositionEnumerator);
                                        StubDirectorySerializer.UpdateDirectory(positionTransformations, Tuple.Create<BarPosition, int, IMatrix44>(barPosition, ActivatorSetDirectorySerializer.UpdateDirectory(barTransformation), ResourceTypeDirectorySerializer.UpdateDirectory(barTransformation)));
                                    }
                                }
                                finally
                                {
                                    if (geometryPositionEnumerator != null)
                                    {
                                        PageAttribute.UpdateDirectory(geometryPositionEnumerator);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (barTransformationEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(barTransformationEnumerator);
                            }
                        }
                        IEnumerator<Tuple<BarPosition, int, IMatrix44>> sortedPositionEnumerator = FileProviderDirectorySerializer.UpdateDirectory(Enumerable.OrderBy<Tuple<BarPosition, int, IMatrix44>, double>(positionTransformations, (Tuple<BarPosition, int, IMatrix44> x) => ClientTokenDirectorySerializer.UpdateDirectory(RegistryListDirectorySerializer.UpdateDirectory(x))));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(sortedPositionEnumerator))
                            {
                                Tuple<BarPosition, int, IMatrix44> positionTransformation = MemoryLoaderDirectorySerializer.UpdateDirectory(sortedPositionEnumerator);
                                Tuple<int, int> segmentIndices = null;
                                // Only positions that fell exactly, within 1E-08, on a cut point
                                // inserted earlier have a key in segmentsByPosition. Others are ignored.
                                if (ContextScopeDirectorySerializer.UpdateDirectory(segmentsByPosition, ClientTokenDirectorySerializer.UpdateDirectory(RegistryListDirectorySerializer.UpdateDirectory(positionTransformation)), ref segmentIndices))
                                {
                                    Tuple<IPoint3D, DeformationVector> nodeDeformation = null;
                                    // Positions whose node id has no entry in nodeDeformations are
                                    // skipped and leave the previous state as it was. The next
                                    // interpolation then spans from the last position whose node
                                    // had a deformation.
                                    if (ActionConverterDirectorySerializer.UpdateDirectory(nodeDeformations, AssistantTokenDirectorySerializer.UpdateDirectory(positionTransformation), ref nodeDeformation))
                                    {
                                        IPoint3D segmentPoint = null;
                                        // The joint point comes from whichever segment exists. At
                                        // the bar start, where Item1 is -1, it is read from
                                        // segment Item2 through XmlFileLoader. Otherwise it is
                                        // read from segment Item1 through LineService, which also
                                        // covers the closing entry whose Item2 is -1.
                                        if (SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) < 0)
                                        {
                                            segmentPoint = XmlFileLoader.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices)));
                                        }
                                        else
                                        {
                                            segmentPoint = LineService.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices)));
                                        }
                                        // The joint point is mapped through the position's matrix.
                                        // positionMatrix, obtained from that same matrix, then
                                        // gets its origin offset by the scaled Dx, Dy and Dz and
                                        // is rotated by the scaled Rx, Ry and Rz about the X, Y
                                        // and Z axes. QueueLayout combines it with the mapped
                                        // joint. With scale 10 and Dx 0.002, the X offset is 0.02.
                                        IPoint3D transformedJoint = ToolbarTypeDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation), segmentPoint);
                                        Matrix44 positionMatrix = EditorConverterDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation));
                                        IPoint3D positionOrigin = ProcessEditorDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation));
                                        double dx = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Dx * scale;
                                        DeformationVector jointDeformation = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation);
                                        double dy = jointDeformation.Dy * scale;
                                        ActionQueueDirectorySerializer.UpdateDirectory(positionMatrix, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(positionOrigin, SymbolHelper.UpdateDirectory(dx, dy, WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Dz * scale))));
                                        ToolboxSerializer.UpdateDirectory(positionMatrix, WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Rx * scale, axisX);
                                        ToolboxSerializer.UpdateDirectory(positionMatrix, WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Ry * scale, axisY);
                                        ToolboxSerializer.UpdateDirectory(positionMatrix, WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Rz * scale, axisZ);
                                        IMatrix44 segmentTransformation = QueueLayout.UpdateDirectory(positionMatrix, transformedJoint);
                                        // These range tests skip the -1 markers. The bar-start
                                        // joint only sets the start side of segment 0, and the
                                        // closing joint only sets the end side of the last
                                        // segment. An inner joint sets the end of segment Item1
                                        // and the start of segment Item2.
                                        if (SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) >= 0 && SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices) < AspectProviderDirectorySerializer.UpdateDirectory(splitSegments))
                                        {
                                            LineTableDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices)), segmentTransformation);
                                        }
                                        if (FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) >= 0 && FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) < AspectProviderDirectorySerializer.UpdateDirectory(splitSegments))
                                        {
                                            ConnectionSettingsDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices)), segmentTransformation);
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
                                                gapLength = gapLength + SelectionLayoutDirectorySerializer.UpdateDirectory(segmentLengths, lengthIndex);
                                                lengthIndex++;
                                            }
                                            double runningLength = 0;
                                            // Differences between this position and the previous
                                            // one are computed once, before the joint loop: in
                                            // origin, in each of the three matrix axes and in all
                                            // six deformation components. Each inner joint then
                                            // scales them by its own fraction.
                                            IPoint3D previousOrigin = ProcessEditorDirectorySerializer.UpdateDirectory(previousMatrix);
                                            Vector3D originDelta = DeviceConverter.UpdateDirectory(ProcessEditorDirectorySerializer.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation)), previousOrigin);
                                            Vector3D firstAxisDelta = QueueCollection.UpdateDirectory(StubTreeXmlFileInvoker.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation)), StubTreeXmlFileInvoker.UpdateDirectory(previousMatrix));
                                            Vector3D secondAxisDelta = QueueCollection.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation)), SelectionStackXmlFileInvoker.UpdateDirectory(previousMatrix));
                                            Vector3D thirdAxisDelta = QueueCollection.UpdateDirectory(GroupManagerXmlFileInvoker.UpdateDirectory(ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation)), GroupManagerXmlFileInvoker.UpdateDirectory(previousMatrix));
                                            DeformationVector deformationDifference = new DeformationVector();
                                            float dx1 = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Dx - previousDeformation.Dx;
                                            float dy1 = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Dy - previousDeformation.Dy;
                                            float dz = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Dz - previousDeformation.Dz;
                                            float rx = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Rx - previousDeformation.Rx;
                                            float ry = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Ry - previousDeformation.Ry;
                                            ControlStackDirectorySerializer.UpdateDirectory(ref deformationDifference, dx1, dy1, dz, rx, ry, WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation).Rz - previousDeformation.Rz);
                                            int jointIndex = previousSegment;
                                            // Joints from previousSegment up to Item1 - 1 are
                                            // filled, and joint jointIndex sits at the end of
                                            // segment jointIndex. runningLength is increased
                                            // before it is used, so the first inner joint already
                                            // has a nonzero fraction. The joint at the end of
                                            // segment Item1, already set above from the node
                                            // itself, is not visited again.
                                            while (jointIndex < SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices))
                                            {
                                                runningLength = runningLength + SelectionLayoutDirectorySerializer.UpdateDirectory(segmentLengths, jointIndex);
                                                IPoint3D innerJoint = LineService.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, jointIndex));
                                                // Fraction runningLength / gapLength blends the previous
                                                // position's matrix and deformation toward the
                                                // current one. At fraction 0 the joint follows the
                                                // previous position, and at fraction 1 it follows
                                                // this one.
                                                IPoint3D jointOrigin = DeploymentLoader.UpdateDirectory(previousOrigin, OutlineSet.UpdateDirectory(originDelta, runningLength / gapLength));
                                                // The joint frame is blended: its origin and each of
                                                // its three axes are the previous value plus the
                                                // fraction times the differences computed above. The
                                                // inner joint is then mapped through this blended
                                                // frame.
                                                Matrix44 jointMatrix = QueueSettingsDirectorySerializer.UpdateDirectory();
                                                ActionQueueDirectorySerializer.UpdateDirectory(jointMatrix, OptionsStack.UpdateDirectory(jointOrigin));
                                                MethodQueueDirectorySerializer.UpdateDirectory(jointMatrix, NetworkSetDirectorySerializer.UpdateDirectory(StubTreeXmlFileInvoker.UpdateDirectory(previousMatrix), OutlineSet.UpdateDirectory(firstAxisDelta, runningLength / gapLength)));
                                                ComponentAttributeDirectorySerializer.UpdateDirectory(jointMatrix, NetworkSetDirectorySerializer.UpdateDirectory(SelectionStackXmlFileInvoker.UpdateDirectory(previousMatrix), OutlineSet.UpdateDirectory(secondAxisDelta, runningLength / gapLength)));
                                                TemplateScopeDirectorySerializer.UpdateDirectory(jointMatrix, NetworkSetDirectorySerializer.UpdateDirectory(GroupManagerXmlFileInvoker.UpdateDirectory(previousMatrix), OutlineSet.UpdateDirectory(thirdAxisDelta, runningLength / gapLength)));
                                                transformedJoint = ViewResolver.UpdateDirectory(jointMatrix, innerJoint);
                                                jointDeformation = previousDeformation;
                                                // The deformation is interpolated as previous plus
                                                // fraction times the difference computed above. It
                                                // must use the previous position's vector, which is
                                                // why previousDeformation is only overwritten after
                                                // this block.
                                                ViewStreamDirectorySerializer.UpdateDirectory(ref jointDeformation, deformationDifference, (float)(runningLength / gapLength));
                                                // As at the node itself, a matrix obtained from the
                                                // blended frame has its origin offset by the scaled
                                                // blended translation and is rotated about the three
                                                // unit axes by the scaled blended rotations.
                                                Matrix44 deformedJointMatrix = PackageListDirectorySerializer.UpdateDirectory(jointMatrix);
                                                ActionQueueDirectorySerializer.UpdateDirectory(deformedJointMatrix, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(AspectStackDirectorySerializer.UpdateDirectory(jointMatrix), SymbolHelper.UpdateDirectory(jointDeformation.Dx * scale, jointDeformation.Dy * scale, jointDeformation.Dz * scale))));
                                                ToolboxSerializer.UpdateDirectory(deformedJointMatrix, jointDeformation.Rx * scale, axisX);
                                                ToolboxSerializer.UpdateDirectory(deformedJointMatrix, jointDeformation.Ry * scale, axisY);
                                                ToolboxSerializer.UpdateDirectory(deformedJointMatrix, jointDeformation.Rz * scale, axisZ);
                                                segmentTransformation = QueueLayout.UpdateDirectory(deformedJointMatrix, transformedJoint);
                                                LineTableDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, jointIndex), segmentTransformation);
                                                // Each inner joint is the end of segment jointIndex and
                                                // the start of segment jointIndex + 1. Setting both to
                                                // the same transformation keeps the polyline
                                                // connected.
                                                ConnectionSettingsDirectorySerializer.UpdateDirectory(PackageTokenDirectorySerializer.UpdateDirectory(splitSegments, jointIndex + 1), segmentTransformation);
                                                jointIndex++;
                                            }
                                        }
                                        previousDeformation = WindowResolverDirectorySerializer.UpdateDirectory(nodeDeformation);
                                        // When the position sits at the bar end, Item2 is -1 and
                                        // the segment before it is used instead. previousSegment then never
                                        // goes negative once set.
                                        previousSegment = ((FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) >= 0) ? FunctionEventArgsDirectorySerializer.UpdateDirectory(segmentIndices) : SymbolInvokerDirectorySerializer.UpdateDirectory(segmentIndices));
                                        // previousMatrix is replaced only here, after the loop
                                        // above has read the previous origin and axes from it.
                                        // Like previousDeformation and previousSegment, it changes
                                        // only for positions whose node had a deformation.
                                        previousMatrix = ControlScopeDirectorySerializer.UpdateDirectory(positionTransformation);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (sortedPositionEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(sortedPositionEnumerator);
                            }
                        }
                    }
                }
                // Moves to the next geometry. The next geometry's results and cut points start
                // fresh, and only resultsPerGeometry carries over from one geometry to the next.
                int previousGeometryIndex = geometryIndex;
                geometryIndex = previousGeometryIndex + 1;
            }
            return Tuple.Create<IRebarSingle, IList<IList<ResultValue>>>(rebarSingle, resultsPerGeometry);
        }

        /// <summary>
        /// Flattens the nested result lists into one list of doubles in the same order, one value
        /// per ResultValue. A rebar with two geometries holding 3 and 0 results gives 3 values. The
        /// conversion flag is not inspected, so every entry adds a value.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private IList<double> GetValues(IList<IList<ResultValue>> resultValues, CheckValueType checkValueType)
        {
            IList<double> values = ConnectionTreeDirectorySerializer.UpdateDirectory();
            IEnumerator<IList<ResultValue>> listEnumerator = DatabaseDesignerDirectorySerializer.UpdateDirectory(resultValues);
            float checkValue = 0;
            try
            {
                while (ConditionStream.UpdateDirectory(listEnumerator))
                {
                    IEnumerator<ResultValue> valueEnumerator = PageDirectorySerializer.UpdateDirectory(RegistryTableDirectorySerializer.UpdateDirectory(listEnumerator));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(valueEnumerator))
                        {
                            // checkValue is reused across entries, so each appended value is whatever the
                            // call left in checkValue.
                            bool converted = ViewCollection.UpdateDirectory(Assistant.UpdateDirectory(EditorQueueDirectorySerializer.UpdateDirectory(valueEnumerator)), checkValueType, ref checkValue);
                            DialogCollectionDirectorySerializer.UpdateDirectory(values, checkValue);
                        }
                    }
                    finally
                    {
                        if (valueEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(valueEnumerator);
                        }
                    }
                }
            }
            finally
            {
                if (listEnumerator != null)
                {
                    PageAttribute.UpdateDirectory(listEnumerator);
                }
            }
            return values;
        }

        /// <summary>
        /// Builds, for one design member, a dictionary from analysis node id to that node's point
        /// and deformation, covering every FEM element of every 1D member it contains. A node is
        /// added once, the first time an element refers to it. For such a new node with bar data in
        /// the member's transformation, each bar-position list goes into barTransformations, so the
        /// method also fills the caller's dictionary.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private IDictionary<int, Tuple<IPoint3D, DeformationVector>> GetNodeDeformations(IDesignMember designMember, FrameNLAAnalysisResults analysisResults, IAnalysisModel analysisModel, SolverK2Files k2Files, IDictionary<int, IList<Tuple<IList<BarPosition>, int, IMatrix44>>> barTransformations)
        {
            IDictionary<int, Tuple<IPoint3D, DeformationVector>> nodeDeformations = WindowInvokerDirectorySerializer.UpdateDirectory();
            // Only items of type IMember1D are kept; OfType drops any other item returned for the
            // design member.
            List<IMember1D> members = Enumerable.ToList<IMember1D>(Enumerable.OfType<IMember1D>(WindowList.UpdateDirectory(designMember)));
            LongReinfTransformation longReinfTransformation = null;
            IList<IFemElement1D> femElements = null;
            TransformationBars firstNodeBars = default(TransformationBars);
            TransformationBars secondNodeBars = default(TransformationBars);
            IList<Tuple<IList<BarPosition>, int, IMatrix44>> firstNodeBarTransformations = null;
            IList<Tuple<IList<BarPosition>, int, IMatrix44>> secondNodeBarTransformations = null;
            for (int i = 0; i < FormTypeDirectorySerializer.UpdateDirectory(members); i++)
            {
                IMember1D member = AddinLayoutDirectorySerializer.UpdateDirectory(members, i);
                // The transformation for this member is looked up by its id. The result flag is
                // not inspected; the null test on longReinfTransformation below decides whether
                // bar data is collected.
                bool transformationFound = ActionOptionsDirectorySerializer.UpdateDirectory(SolutionTableDirectorySerializer.UpdateDirectory(analysisResults), ResourceLoader.UpdateDirectory(member), ref longReinfTransformation);
                for (int j = 0; j < TextFileQueueXmlFileInvoker.UpdateDirectory(ServerType.UpdateDirectory(member)); j++)
                {
                    int elementId = ResourceLoader.UpdateDirectory(FunctionDesigner.UpdateDirectory(ServerType.UpdateDirectory(member), j));
                    // The FEM elements for element reference j are looked up by its id into
                    // femElements, which is then walked element by element.
                    bool femElementsFound = ReferenceAttributeDirectorySerializer.UpdateDirectory(MenuSetXmlFileInvoker.UpdateDirectory(analysisModel), elementId, ref femElements);
                    IEnumerator<IFemElement1D> femElementEnumerator = ControlHelperXmlFileInvoker.UpdateDirectory(femElements);
                    try
                    {
                        while (ConditionStream.UpdateDirectory(femElementEnumerator))
                        {
                            IFemElement1D femElement = DomainTypeXmlFileInvoker.UpdateDirectory(femElementEnumerator);
                            // The element's first node is added only if it is not yet a key. A
                            // node shared by neighbouring elements is read once, and its bar data
                            // is added once. Its point comes from the analysis model, and its
                            // deformation from k2Files at index 0.
                            if (!ConfigDesignerDirectorySerializer.UpdateDirectory(nodeDeformations, ResourceTableXmlFileInvoker.UpdateDirectory(femElement)))
                            {
                                IPoint3D firstPoint = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), ResourceTableXmlFileInvoker.UpdateDirectory(femElement));
                                DeformationVector firstDeformation = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(k2Files, ResourceTableXmlFileInvoker.UpdateDirectory(femElement)), 0);
                                BookmarkSettingsDirectorySerializer.UpdateDirectory(nodeDeformations, ResourceTableXmlFileInvoker.UpdateDirectory(femElement), Tuple.Create<IPoint3D, DeformationVector>(firstPoint, firstDeformation));
                                if (longReinfTransformation != null)
                                {
                                    // Bar data is taken for the node only when the member's
                                    // transformation yields TransformationBars for this node id.
                                    if (OptionsDesignerDirectorySerializer.UpdateDirectory(StubScopeDirectorySerializer.UpdateDirectory(longReinfTransformation), ResourceTableXmlFileInvoker.UpdateDirectory(femElement), ref firstNodeBars))
                                    {
                                        IEnumerator<KeyValuePair<int, IList<BarPosition>>> firstNodeBarEnumerator = FunctionTokenDirectorySerializer.UpdateDirectory(OutlineDesignerDirectorySerializer.UpdateDirectory(firstNodeBars));
                                        try
                                        {
                                            while (ConditionStream.UpdateDirectory(firstNodeBarEnumerator))
                                            {
                                                KeyValuePair<int, IList<BarPosition>> firstNodeBarPositions = AddinEditorDirectorySerializer.UpdateDirectory(firstNodeBarEnumerator);
                                                // When the integer key has no list yet, an empty
                                                // list is created and stored first, so the append
                                                // below always has a list to go into. A later node
                                                // with the same key appends to that same list.
                                                if (!DirectoryFactoryDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref firstNodeBarPositions), ref firstNodeBarTransformations))
                                                {
                                                    firstNodeBarTransformations = IconScopeDirectorySerializer.UpdateDirectory();
                                                    DeploymentDesignerDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref firstNodeBarPositions), firstNodeBarTransformations);
                                                }
                                                // Each appended entry pairs the bar positions with
                                                // the value read through XmlFileOptions and the
                                                // matrix read through ContextSite from the node's
                                                // TransformationBars. CreateDeformedRebar reads
                                                // these as Item1, Item2 and Item3.
                                                AssemblyContextDirectorySerializer.UpdateDirectory(firstNodeBarTransformations, Tuple.Create<IList<BarPosition>, int, IMatrix44>(AddinStackDirectorySerializer.UpdateDirectory(ref firstNodeBarPositions), XmlFileOptionsDirectorySerializer.UpdateDirectory(firstNodeBars), ContextSiteDirectorySerializer.UpdateDirectory(firstNodeBars)));
                                            }
                                        }
                                        finally
                                        {
                                            if (firstNodeBarEnumerator != null)
                                            {
                                                PageAttribute.UpdateDirectory(firstNodeBarEnumerator);
                                            }
                                        }
                                    }
                                }
                            }
                            // The second node goes through the same steps as the first, using its
                            // own TransformationBars variable. An element whose two nodes are both
                            // already known adds nothing.
                            if (!ConfigDesignerDirectorySerializer.UpdateDirectory(nodeDeformations, PathSetXmlFileInvoker.UpdateDirectory(femElement)))
                            {
                                IPoint3D secondPoint = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), PathSetXmlFileInvoker.UpdateDirectory(femElement));
                                DeformationVector secondDeformation = BookmarkTreeXmlFileInvoker.UpdateDirectory(LineQueueXmlFileInvoker.UpdateDirectory(k2Files, PathSetXmlFileInvoker.UpdateDirectory(femElement)), 0);
                                BookmarkSettingsDirectorySerializer.UpdateDirectory(nodeDeformations, PathSetXmlFileInvoker.UpdateDirectory(femElement), Tuple.Create<IPoint3D, DeformationVector>(secondPoint, secondDeformation));
                                if (longReinfTransformation != null)
                                {
                                    if (OptionsDesignerDirectorySerializer.UpdateDirectory(StubScopeDirectorySerializer.UpdateDirectory(longReinfTransformation), PathSetXmlFileInvoker.UpdateDirectory(femElement), ref secondNodeBars))
                                    {
                                        IEnumerator<KeyValuePair<int, IList<BarPosition>>> secondNodeBarEnumerator = FunctionTokenDirectorySerializer.UpdateDirectory(OutlineDesignerDirectorySerializer.UpdateDirectory(secondNodeBars));
                                        try
                                        {
                                            while (ConditionStream.UpdateDirectory(secondNodeBarEnumerator))
                                            {
                                                KeyValuePair<int, IList<BarPosition>> secondNodeBarPositions = AddinEditorDirectorySerializer.UpdateDirectory(secondNodeBarEnumerator);
                                                if (!DirectoryFactoryDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref secondNodeBarPositions), ref secondNodeBarTransformations))
                                                {
                                                    secondNodeBarTransformations = IconScopeDirectorySerializer.UpdateDirectory();
                                                    DeploymentDesignerDirectorySerializer.UpdateDirectory(barTransformations, StubLoaderDirectorySerializer.UpdateDirectory(ref secondNodeBarPositions), secondNodeBarTransformations);
                                                }
                                                AssemblyContextDirectorySerializer.UpdateDirectory(secondNodeBarTransformations, Tuple.Create<IList<BarPosition>, int, IMatrix44>(AddinStackDirectorySerializer.UpdateDirectory(ref secondNodeBarPositions), XmlFileOptionsDirectorySerializer.UpdateDirectory(secondNodeBars), ContextSiteDirectorySerializer.UpdateDirectory(secondNodeBars)));
                                            }
                                        }
                                        finally
                                        {
                                            if (secondNodeBarEnumerator != null)
                                            {
                                                PageAttribute.UpdateDirectory(secondNodeBarEnumerator);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (femElementEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(femElementEnumerator);
                        }
                    }
                }
            }
            // A new dictionary is built on each call. The caller passes it to DeformStirrup, and
            // CreateDeformedRebar looks nodes up in it by the Item2 id of each transformation
            // entry.
            return nodeDeformations;
        }

        /// <summary>
        /// Builds a deformed stirrup in which all segments of a geometry are moved by one matrix.
        /// That matrix comes from the deformation interpolated between the two analysis nodes
        /// closest to the point startPoint read from the geometry. When
        /// CommandDesignerDirectorySerializer yields 0 for the dictionary, the source stirrup
        /// itself is returned and nothing is built.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private IRebarStirrup DeformStirrup(IRebarStirrup sourceStirrup, IDictionary<int, Tuple<IPoint3D, DeformationVector>> nodeDeformations, double scale)
        {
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
            // deformationDelta is shared across geometries, but all six of its components are set
            // at the ControlStack call before each use, so no value carries over from an earlier
            // geometry.
            DeformationVector deformationDelta = new DeformationVector();
            IEnumerator<IRebarGeometry> geometryEnumerator = MethodEventArgsDirectorySerializer.UpdateDirectory(DialogStreamDirectorySerializer.UpdateDirectory(rebarStirrup));
            try
            {
                while (ConditionStream.UpdateDirectory(geometryEnumerator))
                {
                    IRebarGeometry rebarGeometry = FileSetDirectorySerializer.UpdateDirectory(geometryEnumerator);
                    IPoint3D startPoint = ProcessEditorDirectorySerializer.UpdateDirectory(AssemblyTableDirectorySerializer.UpdateDirectory(rebarGeometry));
                    double nearestDistance = Double.PositiveInfinity;
                    double secondDistance = Double.PositiveInfinity;
                    // Both candidates start as a default point with a new DeformationVector and an
                    // infinite distance. With a single node, only nearest is replaced and
                    // secondDistance stays positive infinity.
                    Tuple<IPoint3D, DeformationVector> nearest = Tuple.Create<IPoint3D, DeformationVector>(PaneTypeXmlFileInvoker.UpdateDirectory(), new DeformationVector());
                    Tuple<IPoint3D, DeformationVector> secondNearest = Tuple.Create<IPoint3D, DeformationVector>(PaneTypeXmlFileInvoker.UpdateDirectory(), new DeformationVector());
                    IEnumerator<Tuple<IPoint3D, DeformationVector>> nodeEnumerator = SelectionTreeDirectorySerializer.UpdateDirectory(TextFileInfoDirectorySerializer.UpdateDirectory(nodeDeformations));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(nodeEnumerator))
                        {
                            Tuple<IPoint3D, DeformationVector> candidate = PageAttributeDirectorySerializer.UpdateDirectory(nodeEnumerator);
                            double nodeDistance = ClientProviderDirectorySerializer.UpdateDirectory(startPoint, SolutionScopeDirectorySerializer.UpdateDirectory(candidate));
                            // Keeps the two smallest distances. The old nearest is moved to second
                            // unless DeviceCollectionDirectorySerializer returns true for its
                            // distance, which starts at positive infinity. With nodes at distances
                            // 2, 1 and 5, and the check false for 2, the pair ends as nearest 1
                            // and second 2.
                            if (nodeDistance < nearestDistance)
                            {
                                if (!DeviceCollectionDirectorySerializer.UpdateDirectory(nearestDistance))
                                {
                                    secondNearest = nearest;
                                    secondDistance = nearestDistance;
                                }
                                nearest = candidate;
                                nearestDistance = nodeDistance;
                            }
                            else if (nodeDistance < secondDistance)
                            {
                                secondNearest = candidate;
                                secondDistance = nodeDistance;
                            }
                        }
                    }
                    finally
                    {
                        if (nodeEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(nodeEnumerator);
                        }
                    }
                    // When BitmapProvider returns true for the distance sum with 1E-09, the
                    // geometry is skipped before its segments are cleared, so it keeps its
                    // original shape.
                    double distanceSum = nearestDistance + secondDistance;
                    if (BitmapProvider.UpdateDirectory(distanceSum, 1E-09))
                    {
                        continue;
                    }
                    DeformationVector nearestDeformation = WindowResolverDirectorySerializer.UpdateDirectory(nearest);
                    DeformationVector secondDeformation = WindowResolverDirectorySerializer.UpdateDirectory(secondNearest);
                    ControlStackDirectorySerializer.UpdateDirectory(ref deformationDelta, secondDeformation.Dx - nearestDeformation.Dx, secondDeformation.Dy - nearestDeformation.Dy, secondDeformation.Dz - nearestDeformation.Dz, secondDeformation.Rx - nearestDeformation.Rx, secondDeformation.Ry - nearestDeformation.Ry, secondDeformation.Rz - nearestDeformation.Rz);
                    DeformationVector deformation = WindowResolverDirectorySerializer.UpdateDirectory(nearest);
                    // The fraction passed is nearestDistance / distanceSum and is applied to the
                    // difference toward the second node. Distances 1 and 3 give fraction 0.25. A
                    // start point exactly on a node gives fraction 0, leaving that node's
                    // deformation unchanged.
                    ViewStreamDirectorySerializer.UpdateDirectory(ref deformation, deformationDelta, (float)(nearestDistance / distanceSum));
                    // The matrix is obtained from the geometry's own AssemblyTable value. Its
                    // origin is offset by the scaled translations, and it is rotated by the scaled
                    // rotations about the unit axes, the same steps CreateDeformedRebar applies at
                    // joints.
                    Matrix44 geometryMatrix = EditorConverterDirectorySerializer.UpdateDirectory(AssemblyTableDirectorySerializer.UpdateDirectory(rebarGeometry));
                    ActionQueueDirectorySerializer.UpdateDirectory(geometryMatrix, OptionsStack.UpdateDirectory(MenuEventArgsDirectorySerializer.UpdateDirectory(ProcessEditorDirectorySerializer.UpdateDirectory(AssemblyTableDirectorySerializer.UpdateDirectory(rebarGeometry)), SymbolHelper.UpdateDirectory(deformation.Dx * scale, deformation.Dy * scale, deformation.Dz * scale))));
                    ToolboxSerializer.UpdateDirectory(geometryMatrix, deformation.Rx * scale, axisX);
                    ToolboxSerializer.UpdateDirectory(geometryMatrix, deformation.Ry * scale, axisY);
                    ToolboxSerializer.UpdateDirectory(geometryMatrix, deformation.Rz * scale, axisZ);
                    // A point cache is made for each geometry. TransformPoint returns the stored
                    // result for a point already held as a key, so an end point shared by two
                    // consecutive segments maps to one transformed object and the segments stay
                    // joined.
                    IDictionary<IPoint3D, IPoint3D> transformedPoints = BookmarkAttributeDirectorySerializer.UpdateDirectory();
                    StubServiceDirectorySerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry));
                    for (int i = 0; i < DialogQueueDirectorySerializer.UpdateDirectory(ActivatorProviderDirectorySerializer.UpdateDirectory(rebarGeometry)); i++)
                    {
                        // Each segment is copied with the false argument shown. The copy gets both
                        // of its end points mapped through geometryMatrix, and for an
                        // IArcSegment3D also the extra point read through ConfigLoader, before it
                        // is added back to the geometry.
                        ISegment3D segment = DirectoryProvider.UpdateDirectory(ActivatorProviderDirectorySerializer.UpdateDirectory(rebarGeometry), i);
                        ISegment3D segmentCopy = ControlSerializerDirectorySerializer.UpdateDirectory(segment, false);
                        ConnectionSettingsDirectorySerializer.UpdateDirectory(segmentCopy, ActionQueue.TransformPoint(geometryMatrix, XmlFileLoader.UpdateDirectory(segment), transformedPoints));
                        LineTableDirectorySerializer.UpdateDirectory(segmentCopy, ActionQueue.TransformPoint(geometryMatrix, LineService.UpdateDirectory(segment), transformedPoints));
                        IArcSegment3D arcSegment3D = segment as IArcSegment3D;
                        if (arcSegment3D != null)
                        {
                            NodeEditorDirectorySerializer.UpdateDirectory(segmentCopy as IArcSegment3D, ActionQueue.TransformPoint(geometryMatrix, ConfigLoader.UpdateDirectory(arcSegment3D), transformedPoints));
                        }
                        PcitureSerializer.UpdateDirectory(AddinEventArgsDirectorySerializer.UpdateDirectory(rebarGeometry), segmentCopy);
                    }
                    PackageHelperDirectorySerializer.UpdateDirectory(rebarGeometry, null);
                }
            }
            finally
            {
                if (geometryEnumerator != null)
                {
                    PageAttribute.UpdateDirectory(geometryEnumerator);
                }
            }
            // The RebarStirrup obtained at the start is returned with every geometry, both the
            // moved ones and the ones skipped by the distance check.
            return rebarStirrup;
        }

        /// <summary>
        /// Maps a point through the matrix at most once per dictionary. On a hit, the stored result
        /// is returned. Otherwise the point is mapped, stored under the original point and
        /// returned, so later requests for the same key get the same result object.
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static IPoint3D TransformPoint(IMatrix44 matrix, IPoint3D point, IDictionary<IPoint3D, IPoint3D> transformedPoints)
        {
            IPoint3D transformedPoint = null;
            if (!ConfigEditorDirectorySerializer.UpdateDirectory(transformedPoints, point, ref transformedPoint))
            {
                transformedPoint = OptionsOptionsDirectorySerializer.UpdateDirectory(matrix, point);
                ConnectionScopeDirectorySerializer.UpdateDirectory(transformedPoints, point, transformedPoint);
            }
            return transformedPoint;
        }
    }
}
