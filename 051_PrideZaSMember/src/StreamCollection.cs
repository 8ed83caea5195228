/*
 * Builds a dimension line along the reinforcement of a single-bar or stirrup group and adds it to
 * target and cache. When cache already holds items, they are first handed to
 * PageServiceXmlFileInvoker with target and then to DriveTokenXmlFileInvoker. For each kind of
 * group it finds the design member by the group's key and chains the polylines of all that
 * member's elements. It then appends the start and end point of each pattern to the first outline
 * of one shared list, or the chain's two ends for a single-bar group without patterns. The line is
 * placed at that outline's first point and oriented toward its last.
 */
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.ConnectionPresenter;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;

namespace PrideZa.SMember
{
    /// <summary>
    /// Scene builder task with no fields; designMember and stirrupMember are locals filled anew on
    /// each call.
    /// </summary>
    internal class StreamCollection : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {        
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            IDesignMember designMember = null;
            IDesignMember stirrupMember = null;
            // Existing cache content is dealt with before anything new is built, whatever kind the
            // source is.
            if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
            {
                PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }
            // Only reinforcement groups produce a dimension. The single-bar and stirrup branches
            // below test the source separately, so a source matching both adds points from both
            // into the same outline.
            if (VectorXmlFileInvoker.UpdateDirectory(source) is IReinforcementGroup)
            {
                // outlines is created and set up once, and every point below is appended to its
                // item at index 0.
                List<IList<IPoint3D>> outlines = OutlineSetXmlFileInvoker.UpdateDirectory();
                SymbolDictionaryXmlFileInvoker.UpdateDirectory(outlines, QueueCollectionXmlFileInvoker.UpdateDirectory());
                // dimensionOutlines and outlines are the same object, so points appended through dimensionOutlines also land
                // in the list passed to SymbolDictionaryXmlFileInvoker.
                List<IList<IPoint3D>> dimensionOutlines = outlines;
                IRebarSingleGroup reinforcementGroup = VectorXmlFileInvoker.UpdateDirectory(source) as IRebarSingleGroup;
                // The single-bar branch runs only when the source is an IRebarSingleGroup and a
                // design member with its key is found; designMember is filled by ref.
                if (reinforcementGroup != null && SymbolQueueXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<IDesignMember>(), MenuItemResolverXmlFileInvoker.UpdateDirectory(reinforcementGroup), ref designMember))
                {
                    // chainedPolyline receives the polyline of every element of every member of
                    // the design member, in enumeration order. Pattern parameters are therefore
                    // measured along that whole chain.
                    CI.Geometry3D.IPolyLine3D chainedPolyline = SelectionContextXmlFileInvoker.UpdateDirectory();

                    IEnumerator<CI.DataModel.IModelItem> memberEnumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(designMember));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(memberEnumerator))
                        {
                            IEnumerator<IElement1D> elementEnumerator = ConfigOptions.UpdateDirectory(ServerType.UpdateDirectory(TreeNodeCollectionXmlFileInvoker.UpdateDirectory(memberEnumerator) as IMember1D));
                            try
                            {
                                while (ConditionStream.UpdateDirectory(elementEnumerator))
                                {
                                    IElement1D element = BookmarkFactory.UpdateDirectory(elementEnumerator);
                                    PcitureSerializer.UpdateDirectory(chainedPolyline, PaneStream.UpdateDirectory(element));
                                }
                            }
                            finally
                            {
                                if (elementEnumerator != null)
                                {
                                    PageAttribute.UpdateDirectory(elementEnumerator);
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (memberEnumerator != null)
                        {
                            PageAttribute.UpdateDirectory(memberEnumerator);
                        }
                    }
                    // barChainDivisor is a property of the chained polyline used as the divisor when a
                    // pattern's values are not used directly; e.g. with barChainDivisor = 4.0 a stored value
                    // of 1.0 becomes parameter 0.25.
                    double barChainDivisor = NodeAttribute.UpdateDirectory(chainedPolyline);
                    // Patterns are used only when the group has a pattern list with more than zero
                    // items; otherwise the chain's own ends are measured.
                    if (ResourceProviderXmlFileInvoker.UpdateDirectory(reinforcementGroup) != null && SolutionCollectionXmlFileInvoker.UpdateDirectory(ResourceProviderXmlFileInvoker.UpdateDirectory(reinforcementGroup)) > 0)
                    {
                        IEnumerator<IRebarSingleGroupPattern> patternEnumerator = ProcessHelperXmlFileInvoker.UpdateDirectory(ResourceProviderXmlFileInvoker.UpdateDirectory(reinforcementGroup));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(patternEnumerator))
                            {
                                IRebarSingleGroupPattern pattern = ProjectInfoXmlFileInvoker.UpdateDirectory(patternEnumerator);                         
                                // When OutlineTable is true for the pattern, its start value is
                                // passed through unchanged; otherwise it is divided by barChainDivisor first.
                                IPoint3D patternStart = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, OutlineTable.UpdateDirectory(pattern) ? WindowService.UpdateDirectory(pattern) : (WindowService.UpdateDirectory(pattern) / barChainDivisor));
                                IPoint3D patternEnd = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, OutlineTable.UpdateDirectory(pattern) ? IconLoader.UpdateDirectory(pattern) : (IconLoader.UpdateDirectory(pattern) / barChainDivisor));
                                // Start then end is appended for each pattern, so the outline
                                // holds its points in pairs, in pattern order.
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0), patternStart);
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0), patternEnd);
                            }
                        }
                        finally
                        {
                            if (patternEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(patternEnumerator);
                            }
                        }
                    }
                    else
                    {
                        // Parameters 0 and 1 give the points at the two ends of the chain, so the
                        // dimension spans the full chain.
                        IPoint3D chainStart = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, 0d);
                        IPoint3D chainEnd = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, 1d);
                        AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0), chainStart);
                        AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0), chainEnd);
                    }
                }

                // The stirrup branch is independent of the single-bar branch and runs after it,
                // appending to the same outline.
                IRebarStirrupGroup rebarGroup = VectorXmlFileInvoker.UpdateDirectory(source) as IRebarStirrupGroup;
                if (rebarGroup != null)
                {
                    // stirrupMember is filled by ref only when a design member with the stirrup
                    // group's key is found; otherwise the branch adds nothing.
                    if (SymbolQueueXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<IDesignMember>(), MenuItemResolverXmlFileInvoker.UpdateDirectory(rebarGroup), ref stirrupMember))
                    {
                        // The stirrup chain is built the same way as the single-bar chain, from
                        // each element of each member in order.
                        CI.Geometry3D.IPolyLine3D stirrupPolyline = SelectionContextXmlFileInvoker.UpdateDirectory();
                        IEnumerator<CI.DataModel.IModelItem> memberEnumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(stirrupMember));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(memberEnumerator))
                            {
                                IEnumerator<IElement1D> elementEnumerator = ConfigOptions.UpdateDirectory(ServerType.UpdateDirectory(TreeNodeCollectionXmlFileInvoker.UpdateDirectory(memberEnumerator) as IMember1D));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(elementEnumerator))
                                    {
                                        IElement1D stirrupElement = BookmarkFactory.UpdateDirectory(elementEnumerator);
                                        PcitureSerializer.UpdateDirectory(stirrupPolyline, PaneStream.UpdateDirectory(stirrupElement));
                                    }
                                }
                                finally
                                {
                                    if (elementEnumerator != null)
                                    {
                                        PageAttribute.UpdateDirectory(elementEnumerator);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (memberEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(memberEnumerator);
                            }
                        }
                        // stirrupChainDivisor plays the same role for the stirrup chain as barChainDivisor does for the
                        // single-bar chain.
                        double stirrupChainDivisor = NodeAttribute.UpdateDirectory(stirrupPolyline);
                        // Unlike the single-bar branch, the stirrup patterns are walked with no
                        // count check and no fallback to the chain ends.
                        IEnumerator<IRebarStirrupPattern> patternEnumerator = OptionsEditorXmlFileInvoker.UpdateDirectory(ImageQueueXmlFileInvoker.UpdateDirectory(DriveSetXmlFileInvoker.UpdateDirectory(ConfigStreamXmlFileInvoker.UpdateDirectory(rebarGroup))));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(patternEnumerator))
                            {
                                IRebarStirrupPattern stirrupPattern = VectorQueueXmlFileInvoker.UpdateDirectory(patternEnumerator);
                                // As for single bars, each value is divided by stirrupChainDivisor
                                // unless OutlineTable is true for the pattern.
                                IPoint3D stirrupPatternStart = OptionsTypeXmlFileInvoker.UpdateDirectory(stirrupPolyline, OutlineTable.UpdateDirectory(stirrupPattern) ? WindowService.UpdateDirectory(stirrupPattern) : (WindowService.UpdateDirectory(stirrupPattern) / stirrupChainDivisor));
                                IPoint3D stirrupPatternEnd = OptionsTypeXmlFileInvoker.UpdateDirectory(stirrupPolyline, OutlineTable.UpdateDirectory(stirrupPattern) ? IconLoader.UpdateDirectory(stirrupPattern) : (IconLoader.UpdateDirectory(stirrupPattern) / stirrupChainDivisor));
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0), stirrupPatternStart);
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0), stirrupPatternEnd);
                            }
                        }
                        finally
                        {
                            if (patternEnumerator != null)
                            {
                                PageAttribute.UpdateDirectory(patternEnumerator);
                            }
                        }
                    }
                }
                // Enumerable.First and Last throw InvalidOperationException when no point was
                // appended. The null check only catches null points, and in that case nothing is
                // added.
                IPoint3D firstPoint = System.Linq.Enumerable.First<IPoint3D>(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0));
                IPoint3D lastPoint = System.Linq.Enumerable.Last<IPoint3D>(IconFactoryXmlFileInvoker.UpdateDirectory(dimensionOutlines, 0));
                if (firstPoint == null || lastPoint == null)
                {
                    return;
                }
                DimLineVM dimensionLine = VectorSerializerXmlFileInvoker.UpdateDirectory(dimensionOutlines);
                // direction is last minus first per coordinate; e.g. first (0, 0, 0) and last (3,
                // 0, 4) give (3, 0, 4).
                Vector3D direction = new Vector3D(FormOptions.UpdateDirectory(lastPoint) - FormOptions.UpdateDirectory(firstPoint), VectorCollection.UpdateDirectory(lastPoint) - VectorCollection.UpdateDirectory(firstPoint), PartitionStack.UpdateDirectory(lastPoint) - PartitionStack.UpdateDirectory(firstPoint));
                Vector3D lineDirection = DeviceLoader.UpdateDirectory(ref direction);
                // The offset axis is first derived from (0, 1, 0) and the line direction. When
                // ContextStream of the result is below 0.99, it is derived again from (-1, 0, 0).
                Vector3D perpendicular = BitmapLayoutXmlFileInvoker.UpdateDirectory(new Vector3D(0.0, 1.0, 0.0), lineDirection);
                Vector3D offsetAxis = DeviceLoader.UpdateDirectory(ref perpendicular);
                if (ContextStream.UpdateDirectory(ref offsetAxis) < 0.99)
                {
                    perpendicular = BitmapLayoutXmlFileInvoker.UpdateDirectory(new Vector3D(-1.0, 0.0, 0.0), lineDirection);
                    offsetAxis = DeviceLoader.UpdateDirectory(ref perpendicular);
                }
                // The dimension is placed at the first point, with lineDirection along the line and offsetAxis
                // as the offset direction.
                ProcessAttributeXmlFileInvoker.UpdateDirectory(dimensionLine, EmulatorProviderXmlFileInvoker.UpdateDirectory(firstPoint, lineDirection, offsetAxis));
                BitmapScopeXmlFileInvoker.UpdateDirectory(dimensionLine, false);
                OutlineAttributeXmlFileInvoker.UpdateDirectory(dimensionLine, DatabaseService.UpdateDirectory());
                MenuLayoutXmlFileInvoker.UpdateDirectory(dimensionLine, 0.2);
                StubConverterXmlFileInvoker.UpdateDirectory(dimensionLine, 0.5);
                ImageStackXmlFileInvoker.UpdateDirectory(dimensionLine, 1.0);
                // The line is recorded in target and also in cache, so a later call handed the
                // same cache finds it there.
                XmlFileTokenXmlFileInvoker.UpdateDirectory(target, dimensionLine);
                ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, dimensionLine);
            }
        }
    }
}
