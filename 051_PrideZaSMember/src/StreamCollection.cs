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
    /// Scene builder task that adds one dimension line along a reinforcement group, spanning the
    /// positions given by its single-bar or stirrup patterns.
    /// </summary>
    internal class StreamCollection : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {        
        /// <summary>
        /// Only sources that resolve to a reinforcement group produce output; anything else leaves
        /// target and cache unchanged.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, List<CI.DataModel.IModelItem> cache)
        {
            IDesignMember designMember = null;
            IDesignMember stirrupMember = null;
            // The page-service and drive-token calls run only when this call on the cache returns
            // a count above zero.
            if (BuilderTreeXmlFileInvoker.UpdateDirectory(cache) > 0)
            {
                PageServiceXmlFileInvoker.UpdateDirectory(target, cache);
                DriveTokenXmlFileInvoker.UpdateDirectory(cache);
            }
            // The same source is cast below to IRebarSingleGroup and to IRebarStirrupGroup; a
            // group of neither kind still reaches the dimension-line code with whatever points the
            // outline list already holds.
            if (VectorXmlFileInvoker.UpdateDirectory(source) is IReinforcementGroup)
            {
                List<IList<IPoint3D>> outlines = OutlineSetXmlFileInvoker.UpdateDirectory();
                SymbolDictionaryXmlFileInvoker.UpdateDirectory(outlines, QueueCollectionXmlFileInvoker.UpdateDirectory());
                // list and outlines are the same object, so points appended through list also land
                // in the list passed to SymbolDictionaryXmlFileInvoker.
                List<IList<IPoint3D>> list = outlines;
                IRebarSingleGroup reinforcementGroup = VectorXmlFileInvoker.UpdateDirectory(source) as IRebarSingleGroup;
                // designMember is filled by ref and is only used when this call returns true; a
                // group outside any design member draws nothing here.
                if (reinforcementGroup != null && SymbolQueueXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<IDesignMember>(), MenuItemResolverXmlFileInvoker.UpdateDirectory(reinforcementGroup), ref designMember))
                {
                    // The chained polyline collects the geometry of every element of every member
                    // in the design member, in enumeration order, so the parameters below run
                    // along the whole member chain.
                    CI.Geometry3D.IPolyLine3D chainedPolyline = SelectionContextXmlFileInvoker.UpdateDirectory();

                    IEnumerator<CI.DataModel.IModelItem> enumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(designMember));
                    try
                    {
                        while (ConditionStream.UpdateDirectory(enumerator))
                        {
                            IEnumerator<IElement1D> enumerator2 = ConfigOptions.UpdateDirectory(ServerType.UpdateDirectory(TreeNodeCollectionXmlFileInvoker.UpdateDirectory(enumerator) as IMember1D));
                            try
                            {
                                while (ConditionStream.UpdateDirectory(enumerator2))
                                {
                                    IElement1D element = BookmarkFactory.UpdateDirectory(enumerator2);
                                    PcitureSerializer.UpdateDirectory(chainedPolyline, PaneStream.UpdateDirectory(element));
                                }
                            }
                            finally
                            {
                                if (enumerator2 != null)
                                {
                                    PageAttribute.UpdateDirectory(enumerator2);
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            PageAttribute.UpdateDirectory(enumerator);
                        }
                    }
                    // barChainDivisor is a property of the chained polyline used as the divisor when a
                    // pattern's values are not used directly; e.g. with barChainDivisor = 4.0 a stored value
                    // of 1.0 becomes parameter 0.25.
                    double barChainDivisor = NodeAttribute.UpdateDirectory(chainedPolyline);
                    // Without any patterns the dimension falls back to the full extent of the
                    // chained polyline, parameters 0 and 1.
                    if (ResourceProviderXmlFileInvoker.UpdateDirectory(reinforcementGroup) != null && SolutionCollectionXmlFileInvoker.UpdateDirectory(ResourceProviderXmlFileInvoker.UpdateDirectory(reinforcementGroup)) > 0)
                    {
                        IEnumerator<IRebarSingleGroupPattern> enumerator3 = ProcessHelperXmlFileInvoker.UpdateDirectory(ResourceProviderXmlFileInvoker.UpdateDirectory(reinforcementGroup));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(enumerator3))
                            {
                                IRebarSingleGroupPattern pattern = ProjectInfoXmlFileInvoker.UpdateDirectory(enumerator3);                         
                                // When OutlineTable is true for the pattern, its start value is
                                // passed through unchanged; otherwise it is divided by barChainDivisor first.
                                IPoint3D point3D = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, OutlineTable.UpdateDirectory(pattern) ? WindowService.UpdateDirectory(pattern) : (WindowService.UpdateDirectory(pattern) / barChainDivisor));
                                IPoint3D point3D2 = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, OutlineTable.UpdateDirectory(pattern) ? IconLoader.UpdateDirectory(pattern) : (IconLoader.UpdateDirectory(pattern) / barChainDivisor));
                                // Each pattern adds two points to the first outline, so the first
                                // and last points taken further down span all patterns in order.
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0), point3D);
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0), point3D2);
                            }
                        }
                        finally
                        {
                            if (enumerator3 != null)
                            {
                                PageAttribute.UpdateDirectory(enumerator3);
                            }
                        }
                    }
                    else
                    {
                        IPoint3D point3D3 = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, 0d);
                        IPoint3D point3D4 = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline, 1d);
                        AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0), point3D3);
                        AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0), point3D4);
                    }
                }

                // This block runs after the single-bar block; a source that matched both kinds
                // would add points from both to the same outline.
                IRebarStirrupGroup rebarGroup = VectorXmlFileInvoker.UpdateDirectory(source) as IRebarStirrupGroup;
                if (rebarGroup != null)
                {
                    if (SymbolQueueXmlFileInvoker.UpdateDirectory(StreamOptionsXmlFileInvoker.UpdateDirectory(source).GetContainer<IDesignMember>(), MenuItemResolverXmlFileInvoker.UpdateDirectory(rebarGroup), ref stirrupMember))
                    {
                        CI.Geometry3D.IPolyLine3D chainedPolyline2 = SelectionContextXmlFileInvoker.UpdateDirectory();
                        IEnumerator<CI.DataModel.IModelItem> enumerator = TextFileDictionaryXmlFileInvoker.UpdateDirectory(WindowList.UpdateDirectory(stirrupMember));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(enumerator))
                            {
                                IEnumerator<IElement1D> enumerator2 = ConfigOptions.UpdateDirectory(ServerType.UpdateDirectory(TreeNodeCollectionXmlFileInvoker.UpdateDirectory(enumerator) as IMember1D));
                                try
                                {
                                    while (ConditionStream.UpdateDirectory(enumerator2))
                                    {
                                        IElement1D element2 = BookmarkFactory.UpdateDirectory(enumerator2);
                                        PcitureSerializer.UpdateDirectory(chainedPolyline2, PaneStream.UpdateDirectory(element2));
                                    }
                                }
                                finally
                                {
                                    if (enumerator2 != null)
                                    {
                                        PageAttribute.UpdateDirectory(enumerator2);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                PageAttribute.UpdateDirectory(enumerator);
                            }
                        }
                        // stirrupChainDivisor plays the same role for the stirrup chain as barChainDivisor does for the
                        // single-bar chain.
                        double stirrupChainDivisor = NodeAttribute.UpdateDirectory(chainedPolyline2);
                        IEnumerator<IRebarStirrupPattern> enumerator3 = OptionsEditorXmlFileInvoker.UpdateDirectory(ImageQueueXmlFileInvoker.UpdateDirectory(DriveSetXmlFileInvoker.UpdateDirectory(ConfigStreamXmlFileInvoker.UpdateDirectory(rebarGroup))));
                        try
                        {
                            while (ConditionStream.UpdateDirectory(enumerator3))
                            {
                                IRebarStirrupPattern pattern2 = VectorQueueXmlFileInvoker.UpdateDirectory(enumerator3);
                                IPoint3D point3D5 = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline2, OutlineTable.UpdateDirectory(pattern2) ? WindowService.UpdateDirectory(pattern2) : (WindowService.UpdateDirectory(pattern2) / stirrupChainDivisor));
                                IPoint3D point3D6 = OptionsTypeXmlFileInvoker.UpdateDirectory(chainedPolyline2, OutlineTable.UpdateDirectory(pattern2) ? IconLoader.UpdateDirectory(pattern2) : (IconLoader.UpdateDirectory(pattern2) / stirrupChainDivisor));
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0), point3D5);
                                AspectScopeXmlFileInvoker.UpdateDirectory(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0), point3D6);
                            }
                        }
                        finally
                        {
                            if (enumerator3 != null)
                            {
                                PageAttribute.UpdateDirectory(enumerator3);
                            }
                        }
                    }
                }
                // First and Last throw on an empty outline, so the first outline must hold at
                // least one point when this line runs.
                IPoint3D point4 = System.Linq.Enumerable.First<IPoint3D>(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0));
                IPoint3D point2 = System.Linq.Enumerable.Last<IPoint3D>(IconFactoryXmlFileInvoker.UpdateDirectory(list, 0));
                if (point4 == null || point2 == null)
                {
                    return;
                }
                DimLineVM dimLineVM2 = VectorSerializerXmlFileInvoker.UpdateDirectory(list);
                // direction runs from the first to the last outline point; if they coincide it is
                // a zero vector.
                Vector3D direction = new Vector3D(FormOptions.UpdateDirectory(point2) - FormOptions.UpdateDirectory(point4), VectorCollection.UpdateDirectory(point2) - VectorCollection.UpdateDirectory(point4), PartitionStack.UpdateDirectory(point2) - PartitionStack.UpdateDirectory(point4));
                Vector3D vector3D = DeviceLoader.UpdateDirectory(ref direction);
                // The dimension offset is first built from the global Y axis; if the normalised
                // result has a value under 0.99 from ContextStream, the global -X axis is used
                // instead so a usable perpendicular is still obtained.
                Vector3D perpendicular = BitmapLayoutXmlFileInvoker.UpdateDirectory(new Vector3D(0.0, 1.0, 0.0), vector3D);
                Vector3D v2 = DeviceLoader.UpdateDirectory(ref perpendicular);
                if (ContextStream.UpdateDirectory(ref v2) < 0.99)
                {
                    perpendicular = BitmapLayoutXmlFileInvoker.UpdateDirectory(new Vector3D(-1.0, 0.0, 0.0), vector3D);
                    v2 = DeviceLoader.UpdateDirectory(ref perpendicular);
                }
                // The dimension is placed at the first point, with vector3D along the line and v2
                // as the offset direction.
                ProcessAttributeXmlFileInvoker.UpdateDirectory(dimLineVM2, EmulatorProviderXmlFileInvoker.UpdateDirectory(point4, vector3D, v2));
                BitmapScopeXmlFileInvoker.UpdateDirectory(dimLineVM2, false);
                OutlineAttributeXmlFileInvoker.UpdateDirectory(dimLineVM2, DatabaseService.UpdateDirectory());
                // The fixed values 0.2, 0.5 and 1.0 are passed to three separate settings of the
                // dimension line.
                MenuLayoutXmlFileInvoker.UpdateDirectory(dimLineVM2, 0.2);
                StubConverterXmlFileInvoker.UpdateDirectory(dimLineVM2, 0.5);
                ImageStackXmlFileInvoker.UpdateDirectory(dimLineVM2, 1.0);
                // The dimension line is added to the target model and also recorded in the cache.
                XmlFileTokenXmlFileInvoker.UpdateDirectory(target, dimLineVM2);
                ConnectionHelperXmlFileInvoker.UpdateDirectory(cache, dimLineVM2);
            }
        }
    }
}
