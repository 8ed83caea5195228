/*
 * Turns FEM results into beam draw data for the internal force chosen in the source, and adds one
 * ResultsBeamDrawData3D per 1D member to the target model and the cache. ExecuteTask first
 * resolves the substructure, the analysis model and FEM results, the load case whose key matches
 * the setup, and that load case's result location. It stops without output when any of these steps
 * fails. It then walks each design member, its 1D members, their elements and each element's
 * finite elements, appending position and value pairs along the member, with GetForceValue picking
 * the result component. Draw data are gathered first and added only after every member is
 * processed.
 */
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;

namespace PrideZa.SMember
{
    /// <summary>
    /// Scene builder task with no fields, so each call starts fresh and all working state lives in
    /// locals of ExecuteTask.
    /// </summary>
    internal class QueueFactory : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Holder for the setup. The load-case predicate reads it through domainTree.setup, and so
        /// do the loops that update the setup and style each diagram.
        /// </summary>
        private sealed class DomainTree
        {
            public SMemberSceneBuilderSetup setup;
        }

        /// <summary>
        /// Nothing is added to target or cache unless every lookup succeeds. The adding happens in
        /// one pass at the end, after all members are built.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            ISubStructure subStructure = null;
            ISolverStatus solverStatus = null;
            // places is passed by ref for each finite element and read right after that call, so
            // only the stations of the current finite element are in use at a time.
            IList<Tuple<float, float[]>> places = null;
            DomainTree domainTree = new DomainTree();
            domainTree.setup = setup;
            // subStructure stays null unless this call fills it by ref from the source's
            // ISubStructure container. The check below then guards all later work, including the
            // NodeService value that the member loops read.
            PcitureLoaderXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<ISubStructure>(), PathTypeXmlFileInvoker.UpdateDirectory(source), ref subStructure);
            if (subStructure != null && NodeService.UpdateDirectory(subStructure) != null)
            {
                IAnalysisModel analysisModel = EditorScopeXmlFileInvoker.ExitAddin(ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source)));
                // femResults comes from the same call chain as analysisModel. The early return
                // when its ToolboxLayout value is null protects the result-location lookup that
                // uses that value.
                PrideZa.Structure.Results.FemResults femResults = ActionStream.UpdateDirectory(TreeNodeSiteXmlFileInvoker.UpdateDirectory(source));
                if (ToolboxLayoutXmlFileInvoker.UpdateDirectory(femResults) == null)
                {
                    return;
                }
                // The predicate keeps a load case whose ResourceLoader key equals the key derived
                // from the setup. The as-cast gives null when the source's model is not an
                // ISteelStructureModel.
                ILoadCase loadCase = FormTreeXmlFileInvoker.UpdateDirectory(BuilderQueueXmlFileInvoker.UpdateDirectory(MemoryEventArgsDirectorySerializer.UpdateDirectory(ViewAttributeXmlFileInvoker.UpdateDirectory(source) as ISteelStructureModel)), (ILoadCase candidate) => ResourceLoader.UpdateDirectory(candidate) == PartitionFactoryDirectorySerializer.UpdateDirectory(ResourceLayoutDirectorySerializer.UpdateDirectory(domainTree.setup)));
                if (loadCase != null)
                {
                    string resultLocation = string.Empty;
                    // resultLocation is filled by ref with the result location for this load case and passed
                    // to the analysis model only when the lookup succeeds.
                    if (AddinFactoryXmlFileInvoker.UpdateDirectory(ToolboxLayoutXmlFileInvoker.UpdateDirectory(femResults), ResourceLoader.UpdateDirectory(loadCase), ref resultLocation))
                    {
                        // The analysis model receives resultLocation before the solver-status
                        // call, and the draw data are built only when that call returns true.
                        ContextXmlFileInvoker.UpdateDirectory(analysisModel, resultLocation);
                        if (NodeLayoutXmlFileInvoker.UpdateDirectory(analysisModel, ref solverStatus))
                        {
                            // solverResult is linked to the analysis model and serves every finite
                            // element below for its result stations. It is passed to
                            // MenuManagerXmlFileInvoker once all members are done.
                            SolverK2Files solverResult = PluginXmlFileInvoker.UpdateDirectory();
                            SelectionListXmlFileInvoker.UpdateDirectory(solverResult, analysisModel);
                            // collection gathers one draw data per 1D member; target and cache
                            // receive them only in the final loop.
                            List<ResultsBeamDrawData3D> collection = PartitionSiteXmlFileInvoker.UpdateDirectory();
                            // Default property with empty names. It is kept when the LineManager
                            // check on the source is false or the chosen force has no case in the
                            // switch.
                            IResultsProperty rp = CommandDictionaryXmlFileInvoker.UpdateDirectory("", "", 0, FunctionLoaderXmlFileInvoker.UpdateDirectory(), -1f, GraphDirection.y);
                            if (LineManagerXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)))
                            {
                                string forceName = StubQueueXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)).ToString();
                                // N and Ntc use FunctionLoader with factor -1 on y, and Ntd the
                                // same on z. T and My use ViewTable with factor 1 on y, and Vz
                                // uses ViewTable with factor -1 on z. Each case names the property
                                // after the force.
                                switch (StubQueueXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)))
                                {
                                    case InternalForces1D.N:
                                    case InternalForces1D.Ntc:
                                        rp = CommandDictionaryXmlFileInvoker.UpdateDirectory(forceName, forceName, 0, FunctionLoaderXmlFileInvoker.UpdateDirectory(), -1f, GraphDirection.y);
                                        break;
                                    case InternalForces1D.Ntd:
                                        rp = CommandDictionaryXmlFileInvoker.UpdateDirectory(forceName, forceName, 0, FunctionLoaderXmlFileInvoker.UpdateDirectory(), -1f, GraphDirection.z);
                                        break;
                                    case InternalForces1D.T:
                                        rp = CommandDictionaryXmlFileInvoker.UpdateDirectory(forceName, forceName, 0, ViewTableXmlFileInvoker.UpdateDirectory(), 1f, GraphDirection.y);
                                        break;
                                    case InternalForces1D.My:
                                        rp = CommandDictionaryXmlFileInvoker.UpdateDirectory(forceName, forceName, 0, ViewTableXmlFileInvoker.UpdateDirectory(), 1f, GraphDirection.y);
                                        break;
                                    case InternalForces1D.Vz:
                                        rp = CommandDictionaryXmlFileInvoker.UpdateDirectory(forceName, forceName, 0, ViewTableXmlFileInvoker.UpdateDirectory(), -1f, GraphDirection.z);
                                        break;
                                }
                            }
                            // Both sequences from the substructure's NodeService value are visited
                            // in order, the FormStream ones first; a member present in both is
                            // visited once per sequence.
                            IEnumerator<IDesignMemberInSubStructure> designMemberEnumerator = PathCollection.UpdateDirectory(Enumerable.Concat<IDesignMemberInSubStructure>(FormStream.UpdateDirectory(NodeService.UpdateDirectory(subStructure)), StubOptions.UpdateDirectory(NodeService.UpdateDirectory(subStructure))));
                            // Each enumerator here and below is passed to PageAttribute in a
                            // finally block, so it is released even when an exception leaves the
                            // loop.
                            try
                            {
                                while (ConditionStream.UpdateDirectory(designMemberEnumerator))
                                {
                                    IEnumerator<CI.DataModel.IModelItem> memberEnumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(ControlStream.UpdateDirectory(DatabaseSettings.UpdateDirectory(designMemberEnumerator))));
                                    try
                                    {
                                        while (ConditionStream.UpdateDirectory(memberEnumerator))
                                        {
                                            // The direct cast throws InvalidCastException for a
                                            // model item that is not an IMember1D, which ends the
                                            // whole task.
                                            IMember1D element = (IMember1D)TreeNodeCollectionXmlFileInvoker.UpdateDirectory(memberEnumerator);
                                            // memberLength is the length of the member's polyline and
                                            // converts relative positions on the member into
                                            // absolute distances.
                                            double memberLength = NodeAttribute.UpdateDirectory(NetworkList.UpdateDirectory(element));
                                            // A fresh draw data is made per member from the
                                            // element, the analysis model, the FEM results'
                                            // resource set and the chosen property. It is then
                                            // given the direction Global_z and the IconLoader
                                            // values.
                                            ResultsBeamDrawData3D newDrawData = ActionSettingsXmlFileInvoker.UpdateDirectory(element, analysisModel, ResourceSetXmlFileInvoker.UpdateDirectory(femResults), rp, false);
                                                ActivityDictionaryXmlFileInvoker.UpdateDirectory(newDrawData, InternalForceDirection.Global_z);
                                                ActivityOptionsXmlFileInvoker.UpdateDirectory(newDrawData, IconLoaderXmlFileInvoker.UpdateDirectory());
                                                OutlineTableXmlFileInvoker.UpdateDirectory(newDrawData, IconLoaderXmlFileInvoker.UpdateDirectory());
                                                WindowServiceXmlFileInvoker.UpdateDirectory(newDrawData, IconLoaderXmlFileInvoker.UpdateDirectory());
                                            ResultsBeamDrawData3D drawData = newDrawData;
                                            OutlineTableXmlFileInvoker.UpdateDirectory(drawData, IconLoaderXmlFileInvoker.UpdateDirectory());
                                                PaneXmlFileInvoker.UpdateDirectory(drawData, double.MaxValue);
                                            // Each element of the member adds its own stretch to
                                            // the same drawData, measured from that element's
                                            // start position on the member.
                                            IEnumerator<IElement1D> elementEnumerator = ConfigOptions.UpdateDirectory(ServerType.UpdateDirectory(element));
                                            try
                                            {
                                                while (ConditionStream.UpdateDirectory(elementEnumerator))
                                                {
                                                    IElement1D memberElement = BookmarkFactory.UpdateDirectory(elementEnumerator);
                                                    double startRel = 0.0;
                                                    // startRel and endRel receive the relative positions of
                                                    // the element's start and end points on the member
                                                    // polyline, within a tolerance of 0.0001.
                                                    bool startFound = ComponentService.UpdateDirectory(NetworkList.UpdateDirectory(element), XmlFileLoader.UpdateDirectory(PaneStream.UpdateDirectory(memberElement)), ref startRel, 0.0001);
                                                    double endRel = 0.0;
                                                    // endRel is used only after the finite elements, to
                                                    // decide whether a zero stretch closes the element.
                                                    bool endFound = ComponentService.UpdateDirectory(NetworkList.UpdateDirectory(element), LineService.UpdateDirectory(PaneStream.UpdateDirectory(memberElement)), ref endRel, 0.0001);
                                                    // drawPosition is the running absolute position along the
                                                    // member at which the next diagram point goes; it
                                                    // starts at the element's start.
                                                    double drawPosition = startRel * memberLength;
                                                    // elementLength turns the cut parameter of the first
                                                    // finite element into a distance; e.g. a cut at 0.1
                                                    // on an element 5.0 long gives a gap of 0.5.
                                                    double elementLength = TreeNodeFactory.UpdateDirectory(PaneStream.UpdateDirectory(memberElement));
                                                    // The finite elements of this element are looked up
                                                    // in the analysis model by the element's
                                                    // ResourceLoader key and walked in list order.
                                                    IList<IFemElement1D> femElements = ConfigSerializerXmlFileInvoker.UpdateDirectory(MenuSetXmlFileInvoker.UpdateDirectory(analysisModel), ResourceLoader.UpdateDirectory(memberElement));
                                                    bool isFirstFem = true;
                                                    // spanScale starts at 1.0 and is set once, on the
                                                    // first finite element. It is then used for that
                                                    // finite element and every later one of the same
                                                    // element.
                                                    double spanScale = 1.0;
                                                    IEnumerator<IFemElement1D> femElementEnumerator = ControlHelperXmlFileInvoker.UpdateDirectory(femElements);
                                                    try
                                                    {
                                                        while (ConditionStream.UpdateDirectory(femElementEnumerator))
                                                        {
                                                            IFemElement1D femElement = DomainTypeXmlFileInvoker.UpdateDirectory(femElementEnumerator);
                                                            // Only the first finite element of each element
                                                            // needs the trimming below; isFirstFem is cleared
                                                            // afterwards.
                                                            if (isFirstFem)
                                                            {
                                                                // The two end nodes of the first finite element are
                                                                // resolved through the analysis model, so the
                                                                // element polyline can be cut at each of them.
                                                                IPoint3D firstFemNode = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), ResourceTableXmlFileInvoker.UpdateDirectory(femElement));
                                                                IPoint3D secondFemNode = PageContextXmlFileInvoker.UpdateDirectory(ViewXmlFileInvoker.UpdateDirectory(analysisModel), PathSetXmlFileInvoker.UpdateDirectory(femElement));
                                                                // The plane is built from the first node and a value
                                                                // derived from the element's start and end points.
                                                                // The element's curve is put into elementPolyline
                                                                // for cutting.
                                                                Plane3D plane = StubFactoryXmlFileInvoker.UpdateDirectory(OptionsStack.UpdateDirectory(firstFemNode), DomainListXmlFileInvoker.UpdateDirectory(OptionsStack.UpdateDirectory(XmlFileLoader.UpdateDirectory(PaneStream.UpdateDirectory(memberElement))), OptionsStack.UpdateDirectory(LineService.UpdateDirectory(PaneStream.UpdateDirectory(memberElement)))));
                                                                PolyLine3D elementPolyline = SelectionContextXmlFileInvoker.UpdateDirectory();
                                                                PartitionListXmlFileInvoker.UpdateDirectory(elementPolyline, PaneStream.UpdateDirectory(memberElement));
                                                                Tuple<IPolyLine3D, IPolyLine3D> firstCut = DatabaseTreeXmlFileInvoker.UpdateDirectory(elementPolyline, plane);
                                                                // plane is passed with the second node between the
                                                                // two cuts. The second cut therefore uses the plane
                                                                // as this call leaves it, and the two cuts cannot
                                                                // swap order.
                                                                ViewInvokerXmlFileInvoker.UpdateDirectory(plane, OptionsStack.UpdateDirectory(secondFemNode));
                                                                Tuple<IPolyLine3D, IPolyLine3D> secondCut = DatabaseTreeXmlFileInvoker.UpdateDirectory(elementPolyline, plane);
                                                                // startRel and cutEnd are reset to 0 and 1 so a missing
                                                                // cut keeps the full element range.
                                                                startRel = 0.0;
                                                                double cutEnd = 1.0;
                                                                if (firstCut != null)
                                                                {
                                                                        // The cut point is the end of the last segment of
                                                                        // the piece returned by
                                                                        // IconDictionaryXmlFileInvoker. TreeNodeType writes
                                                                        // its relative position on the element into startRel
                                                                        // with 0.0001 tolerances, and cutEnd is filled the
                                                                        // same way below.
                                                                        IPoint3D firstCutPoint = LineService.UpdateDirectory(Enumerable.Last<ISegment3D>(DatabaseProvider.UpdateDirectory(IconDictionaryXmlFileInvoker.UpdateDirectory(firstCut))));
                                                                        TreeNodeType.UpdateDirectory(PaneStream.UpdateDirectory(memberElement), firstCutPoint, ref startRel, 0.0001, 0.0001, false);
                                                                }
                                                                if (secondCut != null)
                                                                {
                                                                        IPoint3D secondCutPoint = LineService.UpdateDirectory(Enumerable.Last<ISegment3D>(DatabaseProvider.UpdateDirectory(IconDictionaryXmlFileInvoker.UpdateDirectory(secondCut))));
                                                                        TreeNodeType.UpdateDirectory(PaneStream.UpdateDirectory(memberElement), secondCutPoint, ref cutEnd, 0.0001, 0.0001, false);
                                                                }
                                                                // spanScale scales the FE element length; e.g. cuts at
                                                                // 0.1 and 0.6 give a span of 0.5.
                                                                spanScale = AssistantEventArgsXmlFileInvoker.UpdateDirectory(cutEnd - startRel);
                                                                double gapLength = startRel * elementLength;
                                                                // A leading gap gets two zero-valued points, so the
                                                                // curve stays flat before the first finite element's
                                                                // results. For example, drawPosition 2.0 and gap 0.5
                                                                // give positions 2.0001 and 2.5; the 0.0001 offset
                                                                // keeps the first point just past drawPosition.
                                                                if (gapLength > 0.0)
                                                                {
                                                                    LineSiteXmlFileInvoker.UpdateDirectory(drawData, drawPosition + 0.0001);
                                                                    LineSiteXmlFileInvoker.UpdateDirectory(drawData, gapLength + drawPosition);
                                                                    CommandEventArgsXmlFileInvoker.UpdateDirectory(drawData, 0, new double[1]);
                                                                    CommandEventArgsXmlFileInvoker.UpdateDirectory(drawData, 0, new double[1]);
                                                                }
                                                                // drawPosition then moves past the gap, so the first
                                                                // station lands where the gap ends.
                                                                drawPosition += startRel * elementLength;
                                                                isFirstFem = false;
                                                            }
                                                            // femLength is the FE element's length scaled by spanScale,
                                                            // used to map each result station onto the member.
                                                            double femLength = IconInfoXmlFileInvoker.UpdateDirectory(femElement) * spanScale;
                                                            // The stations for this finite element come from
                                                            // solverResult into places. The first station is
                                                            // read on its own before the loop over all stations.
                                                            DriveInfoXmlFileInvoker.UpdateDirectory(solverResult, femElement, 0, ref places);
                                                            Tuple<float, float[]> firstPlace = AssemblyTokenXmlFileInvoker.UpdateDirectory(places, 0);
                                                            // Each station's position is its relative place
                                                            // times femLength, shifted by drawPosition; e.g. place 0.5, femLength
                                                            // 2.0, drawPosition 3.0 gives 4.0.
                                                            LineSiteXmlFileInvoker.UpdateDirectory(drawData, PartitionDictionaryXmlFileInvoker.UpdateDirectory(firstPlace) * femLength + drawPosition);
                                                            double firstValue = GetForceValue(firstPlace, StubQueueXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)));
                                                            CommandEventArgsXmlFileInvoker.UpdateDirectory(drawData, 0, new double[] { firstValue });
                                                            // The setup's value is recombined with one derived
                                                            // from each station value, so after all members it
                                                            // reflects every station. The final loop passes it
                                                            // to BookmarkFactoryXmlFileInvoker for each diagram.
                                                            ActivityConverterXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(domainTree.setup), OutlineOptionsXmlFileInvoker.UpdateDirectory(MenuHelper.UpdateDirectory(firstValue), ConfigOptionsXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(domainTree.setup))));
                                                            IEnumerator<Tuple<float, float[]>> placeEnumerator = PaneLayoutXmlFileInvoker.UpdateDirectory(places);
                                                            try
                                                            {
                                                                while (ConditionStream.UpdateDirectory(placeEnumerator))
                                                                {
                                                                    Tuple<float, float[]> place = PartitionTokenXmlFileInvoker.UpdateDirectory(placeEnumerator);
                                                                    // Each station goes to drawData as a position and a
                                                                    // one-item value array, the same pairing used for
                                                                    // the zero-valued gap points.
                                                                    LineSiteXmlFileInvoker.UpdateDirectory(drawData, PartitionDictionaryXmlFileInvoker.UpdateDirectory(place) * femLength + drawPosition);
                                                                    double placeValue = GetForceValue(place, StubQueueXmlFileInvoker.UpdateDirectory(ImageEventArgsXmlFileInvoker.UpdateDirectory(source)));
                                                                    CommandEventArgsXmlFileInvoker.UpdateDirectory(drawData, 0, new double[] { placeValue });
                                                                    ActivityConverterXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(domainTree.setup), OutlineOptionsXmlFileInvoker.UpdateDirectory(MenuHelper.UpdateDirectory(placeValue), ConfigOptionsXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(domainTree.setup))));
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (placeEnumerator != null)
                                                                {
                                                                    PageAttribute.UpdateDirectory(placeEnumerator);
                                                                }
                                                            }
                                                            // The next finite element starts where this one
                                                            // ends; e.g. drawPosition 3.0 plus femLength 2.0
                                                            // gives 5.0.
                                                            drawPosition += femLength;
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        if (femElementEnumerator != null)
                                                        {
                                                            PageAttribute.UpdateDirectory(femElementEnumerator);
                                                        }
                                                    }
                                                    double reachedPosition = drawPosition;
                                                    // For example, endRel 0.75 on a member 8.0 long
                                                    // gives 6.0. If the finite elements reached 5.5,
                                                    // points at 5.5001 and 6.0 with value 0 close the
                                                    // element.
                                                    double endPosition = endRel * memberLength;
                                                    // If the FE elements stop short of the element's
                                                    // end, a zero-valued stretch is added up to the end
                                                    // position endPosition.
                                                    if (reachedPosition < endPosition)
                                                    {
                                                        LineSiteXmlFileInvoker.UpdateDirectory(drawData, reachedPosition + 0.0001);
                                                        LineSiteXmlFileInvoker.UpdateDirectory(drawData, endPosition);
                                                        CommandEventArgsXmlFileInvoker.UpdateDirectory(drawData, 0, new double[1]);
                                                        CommandEventArgsXmlFileInvoker.UpdateDirectory(drawData, 0, new double[1]);
                                                    }
                                                }
                                            }
                                            finally
                                            {
                                                if (elementEnumerator != null)
                                                {
                                                    PageAttribute.UpdateDirectory(elementEnumerator);
                                                }
                                            }
                                            // The member's draw data joins collection only after
                                            // all of its elements have been appended.
                                            DeploymentOptionsXmlFileInvoker.UpdateDirectory(collection, drawData);
                                        }
                                    }
                                    finally
                                    {
                                        if (memberEnumerator != null)
                                        {
                                            PageAttribute.UpdateDirectory(memberEnumerator);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                if (designMemberEnumerator != null)
                                {
                                    PageAttribute.UpdateDirectory(designMemberEnumerator);
                                }
                            }
                            // solverResult is passed on after the member loops, once no more
                            // stations are read from it.
                            MenuManagerXmlFileInvoker.UpdateDirectory(solverResult);
                            // List<T>.Enumerator is a mutable struct, so it is advanced and read
                            // by ref to keep every move in one copy. It is disposed directly,
                            // without a null check.
                            List<ResultsBeamDrawData3D>.Enumerator drawDataEnumerator = MethodFactoryXmlFileInvoker.UpdateDirectory(collection);
                            try
                            {
                                while (SolutionSerializerXmlFileInvoker.UpdateDirectory(ref drawDataEnumerator))
                                {
                                    ResultsBeamDrawData3D memberDiagram = ConfigLoaderXmlFileInvoker.UpdateDirectory(ref drawDataEnumerator);
                                    // Each diagram gets 0.0 and the setup value gathered over all
                                    // stations, then goes to target and to cache in that order.
                                    BookmarkFactoryXmlFileInvoker.UpdateDirectory(memberDiagram, 0.0, ConfigOptionsXmlFileInvoker.UpdateDirectory(EmulatorAttributeXmlFileInvoker.UpdateDirectory(domainTree.setup)));
                                    XmlFileTokenXmlFileInvoker.UpdateDirectory(target, memberDiagram);
                                    ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, memberDiagram);
                                }
                            }
                            finally
                            {
                                drawDataEnumerator.Dispose();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads one component from the place's float array. Ntc negates index 4, N takes 3, Ntd
        /// negates 5, T takes 0, My 2 and Vz 1, and any other force gives 0. For example, the array
        /// 10, 20, 30, 40, 50, 60 gives -50 for Ntc, 40 for N, -60 for Ntd, 10 for T, 30 for My and
        /// 20 for Vz.
        /// </summary>
        private static float GetForceValue(Tuple<float, float[]> place, InternalForces1D force)
        {
            switch (force)
            {
                case InternalForces1D.Ntc:
                    return -BitmapTypeXmlFileInvoker.UpdateDirectory(place)[4];
                case InternalForces1D.N:
                    return BitmapTypeXmlFileInvoker.UpdateDirectory(place)[3];
                case InternalForces1D.Ntd:
                    return -BitmapTypeXmlFileInvoker.UpdateDirectory(place)[5];
                case InternalForces1D.T:
                    return BitmapTypeXmlFileInvoker.UpdateDirectory(place)[0];
                case InternalForces1D.My:
                    return BitmapTypeXmlFileInvoker.UpdateDirectory(place)[2];
                case InternalForces1D.Vz:
                    return BitmapTypeXmlFileInvoker.UpdateDirectory(place)[1];
                default:
                    return 0f;
            }
        }
    }
}
