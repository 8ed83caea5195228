/*
 * Builds parts of a 3D scene from a connection data repository and keeps a selection of beams and
 * plates. Each of the four scene builder tasks first removes from the target model the items it
 * added on its last run, which are kept in the cache list, and then adds new items, recording each
 * one in the cache so the next run can remove it again. AddWeldedPart and AddWorkPlane add items
 * only while an operation is being edited. AddWeldResults and AddWelds add the model's welds, with
 * plastic weld plates or size labels in some modes. BeamAndPlateSelector keeps a beam and all its
 * plates selected or deselected together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Com = PrideZa.ConnectionBasicTypes;
using CI.Common.UnitConverters;
using CI.Communication.Connection;
using CI.DataModel;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn.Coverters;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionPresenter;
using SyneLin.ConnectionPresenter.Connection;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.WsLibCssService;
using GALVENO.UI.Common.Selection;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// The draw plate edges numbers of the welded part in "W" command.
    /// </summary>
    /// <seealso>
    ///     <cref>
    ///         SyneLin.Presentation.Scene3D.ISceneBuilderTask{ConModeler.ConnectionPlugIn.IConnectionDataRepository, ConSceneBuilderSetup}
    ///     </cref>
    /// </seealso>
    internal class AddWeldedPart : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Draws edge numbers only in None or DimmedConnection transparency, while an operation
        /// with a positive ID is being edited. A general weld command always qualifies; otherwise
        /// the operation's parameter must be a solid plate placed relative to a plate edge, or a
        /// solid-plate added member not related to Global.
        /// </summary>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
            List<IModelItem> cache)
        {
            //Clear items in cache
            if (cache.Any())
            {
                // Removing the cached items from the target before clearing the list keeps the
                // scene free of overlays from the previous run; clearing first would lose the
                // references needed to remove them.
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            var cm = source.ConnectionOperations.ConnectionModel;
            if (cm == null)
                return;

            // This return comes after the cache was emptied, so switching to any other
            // transparency also removes earlier overlays.
            if (setup.DrawSetup.Transparency != eConnectionTransparency.None &&
                setup.DrawSetup.Transparency != eConnectionTransparency.DimmedConnection)
                return;

            if (setup.DrawSetup.ActualTaskID == TaskIdent.EditOperation)
            {
                if (setup.DrawSetup.ActualIdOfOPCommand > 0)
                {
                    object param = null;
                    OpCommandData operation = null;
                    // The operation and its parameter are looked up independently, and either
                    // stays null when its dictionary has no entry for the current ID.
                    if (source.DataWs.OpCommands.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand))
                    {
                        operation = source.DataWs.OpCommands[setup.DrawSetup.ActualIdOfOPCommand];
                    }

                    if (cm.Parameters.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand))
                    {
                        param = cm.Parameters[setup.DrawSetup.ActualIdOfOPCommand];
                    }

                    // The weld command test takes precedence, so the parameter type is only
                    // examined when the operation is missing or is not a general weld.
                    if (operation != null && operation.CommandId == SyneLin.Connections.ConnectionCmdTypes.GeneralWeldCommandGuid)
                    {
                        DrawPlateEdgeNumbers(source, setup, target, cache);
                    }
                    else if (param != null)
                    {
                        if (param is IGeneralPlateParam plateParam)
                        {
                            if (plateParam.LocType == ConnectionPartType.SolidPlate &&
                                plateParam.LocRelatedTo == PlateRelatedTo.PlateEdge)
                                DrawPlateEdgeNumbers(source, setup, target, cache);
                        }
                        else if (param is IAddedMemberParam memberParam)
                        {
                            if (memberParam.LocRelatedTo != MemberRelatedTo.Global && memberParam.LocType == ConnectionPartType.SolidPlate)
                                DrawPlateEdgeNumbers(source, setup, target, cache);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a connection model from the operations up to and including the current one, so
        /// plates are resolved in the state they have at that step rather than in the final model.
        /// </summary>
        private void DrawPlateEdgeNumbers(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            // The sorted copy makes the loop visit operations in ascending key order, collecting
            // each Id until the current one. With keys 1, 3, 5, 7 and current ID 5 the list
            // becomes 1, 3, 5; if no Id matches, every operation is collected.
            var opCommand = new SortedDictionary<int, OpCommandData>(source.DataWs.OpCommands);

            List<int> npSelectList = new List<int>();
            foreach (KeyValuePair<int, OpCommandData> operationKVPair in opCommand)
            {
                npSelectList.Add(operationKVPair.Value.Id);

                if (operationKVPair.Value.Id == setup.DrawSetup.ActualIdOfOPCommand)
                    break;
            }

            // The operation and parameter are read again here because the parameter must come from
            // this rebuilt model, not from the repository's current model.
            IConnectionModel cmWeldedPart = source.CreateConnectionModel(npSelectList, setup.DrawSetup);// connection created from Modeler command data -> operations
            object param = null;
            OpCommandData operation = null;
            if (source.DataWs.OpCommands.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand))
            {
                operation = source.DataWs.OpCommands[setup.DrawSetup.ActualIdOfOPCommand];
            }
            if (cmWeldedPart.Parameters.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand))
            {
                param = cmWeldedPart.Parameters[setup.DrawSetup.ActualIdOfOPCommand];
            }

            if (operation != null && operation.CommandId == SyneLin.Connections.ConnectionCmdTypes.GeneralWeldCommandGuid)
            {
                // The script context comes from IConnEditorItem, so a source without it gets no
                // weld overlays.
                if (!(source is IConnEditorItem item))
                    return;
                var generalWeldLibCmd = new GeneralWeldLibCmd(null);
                var cmData = new SyneLin.Connections.Data.GeneralWeldData();
                // ToCM fills cmData from the operation's stored data; the editor context passed is
                // null when the source does not implement IConnectionEditorContext.
                generalWeldLibCmd.ToCM(cmData, operation.Data, source as IConnectionEditorContext);

                // The engine resolves paths against the rebuilt model and is disposed when the
                // block ends.
                using (var scriptEngine = new ConnectionScriptEngine(item.ScriptContext, cmWeldedPart))
                {
                    if (cmData.WeldedPlateEdgePath != null)
                    {
                        // A resolved path that is null or not an IPlate is skipped without adding
                        // anything.
                        var obj = scriptEngine.GetValueFromModel(cmData.WeldedPlateEdgePath);
                        if (obj != null && obj is IPlate)
                        {
                            WeldedPartVM weldedPart = new WeldedPartVM();
                            weldedPart.WeldedPart = obj as IPlate;
                            weldedPart.DrawEdgeNumbers = true;
                            target.AddDataElement(weldedPart);
                            cache.Add(weldedPart);
                        }
                    }
                    // The surface plate is only marked when the weld is placed on a surface, so a
                    // general weld yields at most two overlays, one per path.
                    if (cmData.WeldedPlateSurfacePath != null && cmData.WeldPlacement == GeneralWeldPlacement.Surface)
                    {
                        var obj = scriptEngine.GetValueFromModel(cmData.WeldedPlateSurfacePath);
                        if (obj != null && obj is IPlate)
                        {
                            WeldedPartVM weldedPart = new WeldedPartVM();
                            weldedPart.WeldedPart = obj as IPlate;
                            weldedPart.DrawEdgeNumbers = true;
                            target.AddDataElement(weldedPart);
                            cache.Add(weldedPart);
                        }
                    }
                } 
            }
            else
            {
                // For plate and added-member parameters the plate is taken straight from LocPlate
                // of the rebuilt model's parameter, without script resolution.
                if (param is IGeneralPlateParam)
                {
                    IGeneralPlateParam plateParam = param as IGeneralPlateParam;

                    WeldedPartVM weldedPart = new WeldedPartVM();
                    weldedPart.WeldedPart = plateParam.LocPlate;
                    weldedPart.DrawEdgeNumbers = true;
                    target.AddDataElement(weldedPart);
                    cache.Add(weldedPart);
                }
                else if (param is IAddedMemberParam)
                {
                    IAddedMemberParam memberParam = param as IAddedMemberParam;

                    WeldedPartVM weldedPart = new WeldedPartVM();
                    weldedPart.WeldedPart = memberParam.LocPlate;
                    weldedPart.DrawEdgeNumbers = true;
                    target.AddDataElement(weldedPart);
                    cache.Add(weldedPart);
                }
            }
        }
    }

    /// <summary>
    /// The add welded plate vm for weld's results.
    /// </summary>
    /// <seealso>
    ///     <cref>
    ///         SyneLin.Presentation.Scene3D.ISceneBuilderTask{ConModeler.ConnectionPlugIn.IConnectionDataRepository,
    ///         ConSceneBuilderSetup}
    ///     </cref>
    /// </seealso>
    internal class AddWeldResults : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Chooses between two outputs: plastic weld plates when plastic plate evaluation is
        /// combined with check-result transparency, and otherwise the model's welds themselves,
        /// which are added only for the undeformed analysis model.
        /// </summary>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
            List<IModelItem> cache)
        {
            //Clear items in cache
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            // Like the other tasks, nothing is drawn without a connection model.
            var cm = source.ConnectionOperations.ConnectionModel;
            if (cm == null)
                return;

            // connect plastic plates and welds
            if (setup.ConnectionAnalysisSetup.WeldEvaluationData == WeldEvaluation.PlasticPlateOnRule &&
                setup.DrawSetup.Transparency == eConnectionTransparency.ConnectionWithCheckResults)
            {
                // The weld plates come from the analysis model creator for the current connection
                // model; each one becomes a PlasticWeldPlateVM in the scene.
                List<IPlate> weldPlates =
                    AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.CreateModelWeldPlate(cm);
                foreach (IPlate weldPlate in weldPlates)
                {
                    IModelItem vm = weldPlate as IModelItem;
                    // First() requires every weld plate to hold at least one weld; an empty
                    // MyWelds throws.
                    PlasticWeldPlateVM tmp = new PlasticWeldPlateVM(weldPlate.MyWelds.First(), weldPlate);
                    target.AddDataElement(tmp);
                    cache.Add(tmp);

                    // add also element 2d
                    if (!setup.DrawSetup.AnalysisModelDeformed)
                    {
                        // The 2D elements are only added for the undeformed model, and this code
                        // relies on each weld plate also being an IMember2D.
                        foreach (var element in (vm as GALVENO.StructModel.Structure.IMember2D).Elements2D)
                        {
                            target.AddDataElement(element);
                            cache.Add(element);
                        }
                    }
                }
            }
            else
            {
                // In the deformed analysis model nothing is drawn in this branch.
                if (setup.DrawSetup.AnalysisModelDeformed)
                    return;
                foreach (KeyValuePair<int, IWeld> w in cm.Welds)
                {
                    IModelItem vm = w.Value as IModelItem;
                    target.AddDataElement(vm);
                    cache.Add(vm);
                }
            }
        }
    }

    /// <summary>
    /// The add welds.
    /// </summary>
    /// <seealso cref="ISceneBuilderTask{IConnectionDataRepository, ConSceneBuilderSetup}"/>
    internal class AddWelds : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Adds every weld of the model to the scene. In clipping box view it also places a leader
        /// label with the weld size, formatted as a leg size for some design codes and as a
        /// thickness otherwise.
        /// </summary>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
            List<IModelItem> cache)
        {
            //Clear items in cache
            if (cache.Count > 0)
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            var cm = source.ConnectionOperations.ConnectionModel;
            if (cm == null)
                return;
            // Groups labelled welds by uncoiled beam during this run only, so repeated welds on
            // one beam get a single label.
            Dictionary<IConnectedBeam, List<IWeld>> BeamWelds = new Dictionary<IConnectedBeam, List<IWeld>>();

            // weld sizes are shown as leg size for some design codes
            bool isLegSizeCode = false;
            CodeType? designCode = source?.DataWs?.HeaderData?.DesignCode;
            if (designCode.HasValue)
            {
                switch (designCode.Value)
                {
                    case CodeType.American:
                    case CodeType.Canada:
                    case CodeType.Australia:
                    case CodeType.RUS:
                        isLegSizeCode = true;
                        break;
                }
            }

            // The converter turns the numeric weld size into the label text; only the four codes
            // listed above use the leg size form.
            IValueConverter converter;
            if (!isLegSizeCode)
                converter = new ThicknessUnitConverter();
            else
                converter = new LegSizeConverter();

            // draw welds
            foreach (System.Collections.Generic.KeyValuePair<int, IWeld> w in cm.Welds)
            {
                // The weld-type number passed to the leader is 1 by default, 2 for two-sided
                // fillets and 4 for slot welds.
                int quadrant = 1;
                if (w.Value.WeldType == WeldTypeCode.TwoSidedFillet)
                    quadrant = 2;
                else if (w.Value.WeldType == WeldTypeCode.SlotWeld)
                    quadrant = 4;

                // Labels are added only when clipping box view is on, the current box ID exists
                // and the box's plate resolves in the model; the weld itself is added below in
                // every case.
                if (setup.DrawSetup.IsClippingBox && source.DataWs.ClippingBox.TryGetValue(setup.DrawSetup.ActualClippingBoxId, out var item))
                {
                    var vm = AddClippingBox.GetPlateForClippingBox(item.PlateIdent, source.ConnectionOperations.ConnectionModel);
                    if (null != vm)
                    {
                        bool isGood = true;

                        // Duplicate suppression applies only when the second connected part is a
                        // plate of an uncoiled beam. For example, two size-5 fillet welds from
                        // operation 12 on the same uncoiled beam give one label, for the first one
                        // met.
                        if (w.Value.ConnectedParts[1] is IPlate && (w.Value.ConnectedParts[1] as IPlate).Assembly != null)
                        {
                            var beam = (w.Value.ConnectedParts[1] as IPlate).Assembly as IConnectedBeam;

                            if (beam != null && beam.IsUncoiled)
                            {
                                if (!BeamWelds.TryGetValue(beam, out List<IWeld> welds))
                                {
                                    welds = new List<IWeld>();
                                    BeamWelds.Add(beam, welds);
                                }

                                // test if other is already to the condition
                                if (welds.Any(s => (s as IConnectionPart).OperationId == w.Value.OperationId && s.Size == w.Value.Size && s.WeldType == w.Value.WeldType))
                                {
                                    // do not add once more same weld
                                    isGood = false;
                                }
                                else
                                {
                                    welds.Add(w.Value);
                                }
                            }
                        }

                        if (isGood)
                        {
                            // By default the label sits at the point Line2 yields for the 0.3
                            // argument, and delta, the vector from the Line1 point to the Line2
                            // point, picks the leader's quadrant.
                            IPoint3D p1 = GeomOperation.GetPointOnPolyLine(w.Value.AdaptedGeometry.Line1);
                            IPoint3D p2 = GeomOperation.GetPointOnPolyLine(w.Value.AdaptedGeometry.Line2);
                            IPoint3D p3 = GeomOperation.GetPointOnPolyLine(w.Value.AdaptedGeometry.Line2, 0.3);
                            Point3D delta = new Point3D(p2.X - p1.X, p2.Y - p1.Y, p2.Z - p1.Z);

                            if (w.Value.WeldType == WeldTypeCode.TwoSidedFillet || w.Value.WeldType == WeldTypeCode.Fillet || w.Value.WeldType == WeldTypeCode.PlugWeld)
                            {
                                IList<IPoint3D> listRes = null;
                                IList<IPoint3D> listNDRes = null;
                                // Fillet, two-sided fillet and plug welds take their anchor from
                                // the solid weld geometry instead; the flag is true for plug and
                                // two-sided fillet welds. Delta was already computed, so the
                                // quadrant still comes from the adapted lines.
                                WeldTools.GetSolidWeldGeometry(w.Value, w.Value.WeldType == WeldTypeCode.PlugWeld || w.Value.WeldType == WeldTypeCode.TwoSidedFillet, ref listRes, ref listNDRes);

                                // Both result lists must hold at least three points, since the
                                // third point of each is used.
                                p1 = listRes[2];
                                p2 = listNDRes[2];

                                // The anchor lies one third of the way from p2 toward p1: with
                                // p1.X = 0 and p2.X = 3 the anchor X is 2.
                                p3 = new Point3D((p2.X * 2.0 + p1.X) / 3.0, (p2.Y * 2.0 + p1.Y) / 3.0, (p2.Z * 2.0 + p1.Z) / 3.0);
                            }

                            // The size text is formatted with the current UI culture, and the
                            // quadrant comes from the direction of delta.
                            LeaderLineVM leaderLine = new LeaderLineVM()
                            {
                                Text = converter.Convert(w.Value.Size, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString(),
                                Origin = p3,
                                TypeStrategy = CI.GraphicModel.Strategy.PointStrategy.PointStrategyTypes.Circle,
                                Weldtype = quadrant,
                                Quadrant = PresenterOperations.GetQuadrant(delta)
                            };

                            target.AddDataElement(leaderLine);
                            cache.Add(leaderLine);
                        }
                    }
                }

                // Every weld is added and cached whether or not it was labelled.
                IModelItem vm2 = w.Value as IModelItem;
                target.AddDataElement(vm2);
                cache.Add(vm2);
            }
        }

        /// <summary>
        /// Checks if the input segment is on the plate surface
        /// </summary>
        /// <param name="seg">segment to check</param>
        /// <param name="plateLCS">the plate by which it should be tested</param>
        /// <param name="reverseDirection">reverse direction of the plate</param>
        /// <returns>true if the segment lies in front of the plate</returns>
        public static bool IsInFrontOfPlate(ISegment3D seg, IMatrix44 plateLCS, bool reverseDirection)
        {
            // Both segment ends are transformed into the plate's local system and their Z sign is
            // tested: normally the segment is in front if either end has Z >= 0, reversed if
            // either end has Z < 0. A point exactly at Z = 0 counts as in front only in the normal
            // direction.
            if (!reverseDirection)
            {
                if (plateLCS.TransformToLCS(seg.StartPoint).Z >= 0 || plateLCS.TransformToLCS(seg.EndPoint).Z >= 0)
                    return true;
            }

            if (reverseDirection)
            {
                if (plateLCS.TransformToLCS(seg.StartPoint).Z < 0 || plateLCS.TransformToLCS(seg.EndPoint).Z < 0)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The draw working plane in an editor.
    /// </summary>
    /// <seealso>
    ///     <cref>SyneLin.Presentation.Scene3D.ISceneBuilderTask{ConModeler.ConnectionPlugIn.IConnectionDataRepository, ConSceneBuilderSetup}</cref>
    /// </seealso>
    internal class AddWorkPlane : ISceneBuilderTask<IConnectionDataRepository, ConSceneBuilderSetup>
    {
        /// <summary>
        /// Shows a work plane only while an operation is being edited in None or DimmedConnection
        /// transparency: the plane created by a work plane parameter, or the plane used as the
        /// cutting object of a beam cut.
        /// </summary>
        public void ExecuteTask(IConnectionDataRepository source, ConSceneBuilderSetup setup, IDataModel target,
            List<IModelItem> cache)
        {
            //Clear items in cache
            if (cache.Any())
            {
                target.RemoveDataElements(cache);
                cache.Clear();
            }

            IConnectionModel cm = source.ConnectionOperations.ConnectionModel;

            if (cm == null)
                return;

            if (setup.DrawSetup.Transparency != eConnectionTransparency.None &&
                setup.DrawSetup.Transparency != eConnectionTransparency.DimmedConnection)
                return;

            if (setup.DrawSetup.ActualTaskID == TaskIdent.EditOperation)
            {
                if (setup.DrawSetup.ActualIdOfOPCommand > 0)
                {
                    // Without a parameter for the current operation nothing is drawn; the earlier
                    // cache clearing still removes the old plane.
                    if (!cm.Parameters.ContainsKey(setup.DrawSetup.ActualIdOfOPCommand))
                        return;
                    object param = cm.Parameters[setup.DrawSetup.ActualIdOfOPCommand];
                    if (param is IWorkPlaneParam)
                    {
                        // The plane is found through the parameter's own OperationId, and a null
                        // result adds nothing.
                        IWorkPlane wp = cm.WorkPlaneByOperationId((param as IWorkPlaneParam).OperationId);
                        if (null != wp)
                        {
                            target.AddDataElement(wp as IModelItem);
                            cache.Add(wp as IModelItem);
                        }
                    }
                    else if ((param is ICutBeamParam || param is ICutBeamByBeamParam) && TaskIdent.EditOperation == setup.DrawSetup.ActualViewType)
                    {
                        // Cut parameters show their plane only when the view type is also
                        // EditOperation; the scan stops at the first work plane equal to the
                        // cutting object.
                        foreach (System.Collections.Generic.KeyValuePair<int, IWorkPlane> wp in cm.WorkPlanes)
                        {
                            var cp = param is ICutBeamParam ? (param as ICutBeamParam).CuttingObject as IWorkPlane : (param as ICutBeamByBeamParam).CuttingObject as IWorkPlane;
                            if (wp.Value.Equals(cp))
                            {
                                target.AddDataElement(wp.Value as IModelItem);
                                cache.Add(wp.Value as IModelItem);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <inheritdoc cref="ISelector" />
    public class BeamAndPlateSelector : ISelector
    {
        /// <summary>
        /// Holds the selection; a beam is always stored together with all of its plates.
        /// </summary>
        private readonly List<IModelItem> selectedItems;

        public BeamAndPlateSelector()
        {
            this.selectedItems = new List<IModelItem>();
        }

        public string CursorScreenTip { get; }

        public ICollection<IModelItem> SelectedItems => this.selectedItems;

        /// <summary>
        /// Returns a copy of the selection without the plates of any selected beam, so the beam
        /// stands for them. Selecting beam B with plates P1 and P2, plus a plate Q with no beam,
        /// gives B and Q.
        /// </summary>
        public ICollection<IModelItem> RealSelectedItems
        {
            get
            {
                var res = new List<IModelItem>(selectedItems);
                var plates = selectedItems.Where(i => i is IConnectedBeam);
                foreach (var item in plates)
                {
                    foreach (var plate in ((IConnectedBeam)item).Plates.Values)
                    {
                        res.Remove(plate as IModelItem);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Per-item results are ignored, so the caller cannot tell which items were added.
        /// </summary>
        public void AddSelectedItems(IEnumerable<IModelItem> items)
        {
            foreach (var item in items)
            {
                AddSelectedItem(item);
            }
        }

        /// <summary>
        /// A plate that belongs to a beam selects the beam and all its plates instead. Returns true
        /// only when something was added; a plate whose beam is already selected returns false, and
        /// items that are neither plates nor beams are ignored.
        /// </summary>
        public bool AddSelectedItem(IModelItem item)
        {
            var ret = false;

            if (item is IPlate itemIsPlate)
            {
                if (itemIsPlate.Assembly is IConnectedBeam itemIsBeam)
                {
                    // it is a plate so I add its beam first
                    if (!selectedItems.Contains(itemIsBeam as IModelItem))
                    {
                        selectedItems.Add(itemIsBeam as IModelItem);
                        selectedItems.AddRange(itemIsBeam.Plates.Values.Cast<IModelItem>());
                        ret = true;
                    }
                }
                else if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                    ret = true;
                }
            }
            else if (item is IConnectedBeam connectedBeam)
            {
                if (!selectedItems.Contains(item))
                {
                    selectedItems.Add(item);
                    selectedItems.AddRange(connectedBeam.Plates.Values.Cast<IModelItem>());
                    ret = true;
                }
            }

            return ret;
        }

        public bool Contains(IModelItem item)
        {
            if (this.selectedItems.Contains(item))
                return true;
            return false;
        }

        /// <summary>
        /// Only acts on items already in the selection. A plate with an assembly removes all its
        /// sibling plates and the assembly, a beam removes itself and its plates, and any other
        /// item is removed alone. Returns true when anything was removed.
        /// </summary>
        public bool RemoveItemFromSelection(IModelItem item)
        {
            var ret = false;
            if (this.selectedItems.Contains(item))
            {
                if (item is IPlate itemIsPlate && itemIsPlate.Assembly != null)
                {
                    ret = RemovePlates(itemIsPlate.Assembly.Plates.Values);
                    // The OR keeps the result true when plates were removed even if the assembly
                    // itself was not in the list.
                    ret |= this.selectedItems.Remove(itemIsPlate.Assembly as IModelItem);
                }
                else if (item is IConnectedBeam connectedBeam)
                {
                    ret = RemovePlates(connectedBeam.Plates.Values);
                    ret |= this.selectedItems.Remove(item);
                }
                else
                {
                    this.selectedItems.Remove(item);
                    ret = true;
                }
            }

            return ret;
        }

        /// <inheritdoc />
        public void Reset()
        {
            this.selectedItems.Clear();
        }

        /// <summary>
        /// List.Remove deletes one occurrence per plate, and the result is true if at least one
        /// plate was present.
        /// </summary>
        private bool RemovePlates(IEnumerable<IPlate> plates)
        {
            bool ret = false;
            foreach (var plate in plates)
            {
                ret |= this.selectedItems.Remove(plate as IModelItem);
            }

            return ret;
        }
    }
}
