/*
 * Builds a straightened copy of the active 1D member in a separate 3D scene, laid out along the X
 * axis with its attributes, point supports, nodes and beam result data, and keeps that copy in
 * step with the model. CreateUnCoiledItem does the first build. It records every original-to-clone
 * pair in two maps, one for points and one for model items. The data-model handlers then turn
 * changes and creations on originals into work on their clones. The draw-entity overrides map
 * clones back to their originals for drawing and selection. Stationing items come from the shared
 * StationingController and are tracked apart from the cloned items.
 */
using CI.Common.MultiMethods;
using CI.Commands.Selection;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using GALVENO.Presenter;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.PresenterSetup.Setup;
using GALVENO.AnalysisModelPresenter;
using GALVENO.Results;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using static CI.Common.MultiMethods.Delegates;

namespace GALVENO.Services.Common.ServiceOne.Presenter
{
    public class UncoiledPresenter : PresenterBase, IUncoiledPresenter
    {
        private IPresenterManager presenterManager;
        /// <summary>
        /// Maps each original point to its clone, so points that several attributes share get one
        /// shared clone. Point supports find their cloned position here.
        /// </summary>
        private Dictionary<IPoint3D, IPoint3D> dic3DUncoiledPoints;
        /// <summary>
        /// Maps each original model item (member, geometry, attribute, node, result data, support)
        /// to its clone. The first pair added for a key is kept, and later adds for that key are
        /// ignored.
        /// </summary>
        private Dictionary<IModelItem, IModelItem> dic3DUnCoiledObjects;
        /// <summary>
        /// Holds the created NodeOnLine objects that CreateClonedObject acted on. GetNewObjects
        /// exposes this list.
        /// </summary>
        private List<IModelItem> newObjects = new List<IModelItem>();
        /// <summary>
        /// Holds the stationing items made for the straightened member. OnDataModelChanged passes
        /// these through unchanged instead of looking them up as originals.
        /// </summary>
        private List<IModelItem> uncoiledObjects = new List<IModelItem>();
        /// <summary>
        /// Wraps the CreateAttribute overload group, so a call with an IModelItem argument can
        /// reach the overload for its runtime type. The IModelItem overload is the general case.
        /// </summary>
        private MultiMethod.Func<IModelItem, IModelItem, List<IModelItem>> createAttribute;
        private MultiMethod.Action<IModelItem, IModelItem> updateAttribute;
        private MultiMethod.Func<IModelItem, bool> createLinkedObject;

        /// <summary>
        /// The presenter manager's scene is added to the viewport here, once. Visibility checks in
        /// the handlers read that scene.
        /// </summary>
        public UncoiledPresenter(IDataModel dataModel, IViewport viewport, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, ResultsPresenterSetup resSetup, StructuralModelPresenterSetup structuralModelPresenterSetup)
             : base(dataModel, viewport, structuralModel.ContainerStorage)
        {
            this.presenterManager = new UncoiledPresenterManager(structuralModel, analysisModel, resSetup, structuralModelPresenterSetup);
            this.Viewport.Add(this.presenterManager.GetScene());
            this.dic3DUncoiledPoints = new Dictionary<IPoint3D, IPoint3D>();
            this.dic3DUnCoiledObjects = new Dictionary<IModelItem, IModelItem>();
            // All three dispatchers must exist before any attribute cloning, update or
            // linked-object call, because every path that builds or updates clones goes through
            // them.
            this.createAttribute = Dispatcher.Func<IModelItem, IModelItem, List<IModelItem>>(CreateAttribute);
            this.createLinkedObject = Dispatcher.Func<IModelItem, bool>(CreateLinkedObject);
            this.updateAttribute = Dispatcher.Action<IModelItem, IModelItem>(UpdateAttribute);
        }
        /// <summary>
        /// Returns null when the input is null or has no clone. A clone is never created here.
        /// </summary>
        public IModelItem GetUncoiledObject(IModelItem originalObject)
        {
            IModelItem uncoiledObject = null;

            if (originalObject == null)
            {
                return uncoiledObject;
            }

            this.dic3DUnCoiledObjects.TryGetValue(originalObject, out uncoiledObject);
            return uncoiledObject;
        }

        /// <summary>
        /// Rebuilds the stationing from the given points and returns the new stationing items. The
        /// caller adds these to the items it passes on as created.
        /// </summary>
        public List<IModelItem> RefreshUncoiledDimension(IList<IPointOnLine> uncoiledPointOnLineList)
        {
            // The slider position is read before RemoveStationingData runs, so the rebuilt
            // stationing opens at the position the user last had.
            double sliderPosition = StationingController.GetInstance().GetSliderPosition(this.FloorModel);
            StationingController.GetInstance().RemoveStationingData();

            // Clearing here means earlier stationing items are no longer recognised as stationing
            // by OnDataModelChanged.
            uncoiledObjects.Clear();

            foreach (var pointOnLine in uncoiledPointOnLineList)
            {
                // The points are appended to whatever list the controller now holds. They do not
                // replace it.
                StationingController.GetInstance().UncoiledPointOnLines.Add(pointOnLine);
            }

            List<IModelItem> stationingItems = StationingController.GetInstance().ShowStationing(this.ContainerStorage, sliderPosition);
            uncoiledObjects.AddRange(stationingItems);
            // The items are added straight to DataCollection, not through AddDataElement as
            // ShowStationing does.
            this.FloorModel.DataCollection.AddRange(stationingItems);

            return stationingItems;
        }

        /// <summary>
        /// If the element is a clone, the scan swaps in its original before the base lookup. For
        /// example, a cloned member resolves to the selected member's entity. When several
        /// originals share one clone, the last key scanned wins.
        /// </summary>
        public override IDrawEntity GetDrawEntity(IModelItem dataElement)
        {
            foreach (var item in this.dic3DUnCoiledObjects.Keys)
            {
                if (this.dic3DUnCoiledObjects.TryGetValue(item, out IModelItem uncoiledObject)
                    && object.Equals(dataElement, uncoiledObject))
                {
                    dataElement = item;
                }
            }

            return base.GetDrawEntity(dataElement);
        }

        public override IPresenterManager GetPresenterManager()
        {
            return this.presenterManager;
        }

        /// <summary>
        /// Sets the controller's model, member and point list, then builds stationing for the
        /// cloned member. The items are added one by one to the floor model and to uncoiledObjects.
        /// Unlike RefreshUncoiledDimension, this does not clear uncoiledObjects.
        /// </summary>
        public void ShowStationing(IMember1D member1D, IList<IPointOnLine> uncoiledPointOnLines)
        {
            if (member1D == null)
            {
                return;
            }

            StationingController.GetInstance().DataModel = this.FloorModel;
            StationingController.GetInstance().ActiveMember = member1D;
            StationingController.GetInstance().UncoiledPointOnLines = uncoiledPointOnLines;
            // A fixed 0.5 is passed where RefreshUncoiledDimension passes the saved slider
            // position.
            var stationingItems = StationingController.GetInstance().ShowStationing(this.ContainerStorage, 0.5);

            foreach (var stationingItem in stationingItems)
            {
                this.FloorModel.AddDataElement(stationingItem);
            }

            uncoiledObjects.AddRange(stationingItems);
        }

        public override void HideScene()
        {
           base.HideScene();
        }
        
        /// <summary>
        /// Returns the live list, not a copy, so callers see later additions.
        /// </summary>
        public List<IModelItem> GetNewObjects()
        {
            return this.newObjects;
        }

        /// <summary>
        /// Does nothing without a view setting or a 1D active member. Otherwise it clones the
        /// member onto a straight line, then clones linked supports, attributes and nodes, and the
        /// beam result data. It adds the member, shows stationing at the nodes' points and notifies
        /// once at the end.
        /// </summary>
        public void CreateUnCoiledItem()
        {
            IViewSetting viewSetting = this.GetViewSetting();

            if (viewSetting == null)
            {
                return;
            }

            IMember1D activeMember = ((ISelectionViewSettings)viewSetting).ActiveMember as IMember1D;
            if (activeMember == null)
            {
                return;
            }

            IMember1D clonedMember = this.Create1DMember(activeMember);
            // The member and geometry pairs must be recorded before CreateLinkedObjects. A point
            // support is cloned only if its point is already in the point map, which the polyline
            // call fills.
            this.AddToDictionary(activeMember, clonedMember);
            this.AddToDictionary(activeMember.Geometry, clonedMember.Geometry);
            this.CreateLinkedObjects(activeMember, clonedMember);

            IList<IPointOnLine> uncoiledPointOnLines = new List<IPointOnLine>();
            // The active member must implement IMemberAttributes, since this cast is used without
            // a check.
            foreach (IModelItem attribute in (activeMember as IMemberAttributes).MyAttributes)
            {
                if (attribute != null)
                {
                    List<IModelItem> newItems;
                    // Each attribute goes to the overload for its type. Restraint points,
                    // restraint lines and web openings return the clone of each NodeOnLine linked
                    // to their points. Notches and other types return an empty list.
                    DispatchResult<List<IModelItem>> result = this.createAttribute(attribute, clonedMember);
                    newItems = result.ReturnValue;
                    if (newItems != null)
                    {
                        // The foreach casts every entry to NodeOnLine, so each overload may return
                        // only NodeOnLine items or nulls. The clones' base points feed the
                        // stationing.
                        foreach (NodeOnLine item in newItems)
                        {
                            if (item != null)
                            {
                                this.FloorModel.AddDataElement(item);
                                uncoiledPointOnLines.Add(item.BasePointOnLine);
                            }
                        }
                    }
                }
            }

            // This is an exact type match, so subclasses of ResultsBeamDrawData3D are not picked
            // up.
            List<IModelItem> result1DResultElements =  this.FloorModel.DataCollection.FindAll(
                (element) =>
                {
                    return element.GetType() == typeof(ResultsBeamDrawData3D);
                });

            for ( int i =0; i < result1DResultElements.Count; i++)
            {
                var item = result1DResultElements[i];
                ResultsBeamDrawData3D itemData = item as ResultsBeamDrawData3D;
                // Only result data for the active member is cloned. It is rebound to the clone and
                // mapped, so GetDrawEntity can later redirect the clone to it.
                if (Object.Equals(itemData.Item, activeMember))
                {
                    ResultsBeamDrawData3D clonedItemData = new ResultsBeamDrawData3D(itemData);
                    clonedItemData.Item = clonedMember;
                    this.FloorModel.AddDataElement(clonedItemData);
                    AddToDictionary(itemData, clonedItemData);
                }
            }
            // The cloned member is added only after its attributes and result data are in the
            // model.
            this.FloorModel.AddDataElement(clonedMember);

            this.ShowStationing(clonedMember, uncoiledPointOnLines);

            this.FloorModel.Notify();
        }

        /// <summary>
        /// Does nothing while the scene is hidden or the sender is not a list. The base handler
        /// receives a new list: stationing items pass as they are, and originals that have clones
        /// are replaced by their clones. Any other item is dropped.
        /// </summary>
        protected override void OnDataModelChanged(object sender, EventArgs args)
        {
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            List<IModelItem> modelItems = sender as List<IModelItem>;
            if (modelItems == null)
            {
                return;
            }

            List<IModelItem> clonedItems = new List<IModelItem>();            

            for (int i = 0; i < modelItems.Count; i++)
            {
                IModelItem item = modelItems[i];
                if (item == null)
                {
                    continue;
                }
                if (this.uncoiledObjects.Contains(item))
                {
                    clonedItems.Add(modelItems[i]);
                    continue;
                }

                // Before the clone goes on, notches missing from it are created, and the values of
                // dirty attributes are copied across.
                if (this.dic3DUnCoiledObjects.ContainsKey(item))
                {
                    IModelItem clonedItem;
                    if (this.dic3DUnCoiledObjects.TryGetValue(item, out clonedItem))
                    {
                        CreateDependentAttribute(modelItems[i], clonedItem);
                        Update1DMembertAttribute(modelItems[i], clonedItem);
                        clonedItems.Add(clonedItem);
                    }
                }
            }

            // The new clone list goes to the base as the sender, so only the straightened scene's
            // items get refreshed.
            base.OnDataModelChanged(clonedItems, args);
        }

        /// <summary>
        /// The handler first lets CreateClonedObject handle a newly created node and stops if it
        /// did. Otherwise, each ResultsBeamDrawData3D whose member has a clone is swapped for a
        /// copy bound to that clone. The base then receives the same, now changed, sender list.
        /// </summary>
        protected override void OnDataModelCreated(object sender, EventArgs e)
        {
            if (!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            if (this.CreateClonedObject(sender, e))
                return;
            
            List<IModelItem> modelItems = sender as List<IModelItem>;
            for (int i = 0; i < modelItems.Count; i++)
            {
                IModelItem item = modelItems[i];
                if (item == null)
                {
                    continue;                    
                }

                ResultsBeamDrawData3D resultsBeamDrawData = item as ResultsBeamDrawData3D;
                if (resultsBeamDrawData == null)
                {
                    continue;
                }

                IModelItem clonedModelItem = null;

                clonedModelItem = GetUncoiledObject(resultsBeamDrawData.Item);
                if (clonedModelItem == null)
                {
                    continue;
                }

                ResultsBeamDrawData3D clonedResultsBeamDrawData = new ResultsBeamDrawData3D(resultsBeamDrawData);
                clonedResultsBeamDrawData.Item = clonedModelItem;
                // The swap happens in place in the sender's list, so the caller's list also holds
                // the cloned data afterwards.
                modelItems[i] = clonedResultsBeamDrawData;
                this.FloorModel.DataCollection.Add(clonedResultsBeamDrawData);
                
            }

            base.OnDataModelCreated(sender, e);
        }
        
        /// <summary>
        /// Does nothing while the scene is hidden. Each entity whose data element is a clone is
        /// pointed back at the original before the base links entities, so picks in this scene
        /// resolve to real model items.
        /// </summary>
        protected override void AssociateDataElementWithDrawEntity(List<IDrawEntity> listDrawEntity)
        {
            if(!this.GetPresenterManager().GetScene().Visible)
            {
                return;
            }

            for (int i = 0; i < listDrawEntity.Count; i++)
            {
                IDrawEntity drawEntity = listDrawEntity[i];
                if (drawEntity == null || drawEntity.DataElement == null)
                {
                    continue;
                }
                IModelItem drawEntityData = drawEntity.DataElement as IModelItem;
                if (drawEntityData != null && this.dic3DUnCoiledObjects.ContainsValue(drawEntityData))
                {
                    // This is a full scan of the keys for each entity, so its cost grows with the
                    // number of entities times the number of mapped items.
                    foreach (var item in this.dic3DUnCoiledObjects.Keys)
                    {
                        if (this.dic3DUnCoiledObjects.TryGetValue(item, out IModelItem uncoiledObject)
                            && object.Equals(uncoiledObject, drawEntityData))
                        {
                            drawEntity.DataElement = item;
                        }
                    }
                }
            }
            base.AssociateDataElementWithDrawEntity(listDrawEntity);

        }

        /// <summary>
        /// Returns true only after it has created the cloned attribute, refreshed the stationing
        /// and passed the result to the base creation handler. The caller then skips its own
        /// handling. It requires a list sender, a 1D active member and an existing clone of that
        /// member.
        /// </summary>
        private bool CreateClonedObject(object sender, EventArgs e)
        {
            List<IModelItem> itemsToBeCreated = sender as List<IModelItem>;
            if (itemsToBeCreated == null)
            {
                return false;
            }

            IViewSetting viewSetting = this.GetViewSetting();
            if (viewSetting == null)
            {
                return false;
            }

            IMember1D activeMember = ((ISelectionViewSettings)viewSetting).ActiveMember as IMember1D;
            if (activeMember == null)
            {
                return false;
            }


            for (int i = 0; i < itemsToBeCreated.Count; i++)
            {
                NodeOnLine newLinkedObject = itemsToBeCreated[i] as NodeOnLine;
                // A NodeOnLine that is already a clone value was made here, so it is skipped. Only
                // original nodes start the attribute cloning.
                if (newLinkedObject != null && !this.dic3DUnCoiledObjects.ContainsValue(newLinkedObject))
                {
                    if( this.dic3DUnCoiledObjects.TryGetValue(activeMember, out IModelItem clonedMember))
                    {
                        // Only attributes without a clone are candidates, so the attribute just
                        // added to the active member is found. Earlier ones are not cloned twice.
                        IList<IModelItem> attribute = (activeMember as IMemberAttributes).MyAttributes.OfType<IModelItem>()
                            .Where(a => !this.dic3DUnCoiledObjects.ContainsKey(a)).ToList();
                        if (clonedMember is IMember1D)
                        {
                            foreach (var item in attribute)
                            {
                                if (item != null)
                                {
                                    // The general overload returns an empty but non-null list. So
                                    // the first candidate that is not null ends the loop with a
                                    // return, whatever its type.
                                    var newItem = this.createAttribute(item, clonedMember).ReturnValue;
                                    if (newItem != null)
                                    {
                                        this.newObjects.Add(newLinkedObject);
                                        IList<IPointOnLine> uncoiledPointOnLineList = new List<IPointOnLine>();
                                        foreach (NodeOnLine modelitem in newItem)
                                        {
                                            uncoiledPointOnLineList.Add(modelitem.BasePointOnLine);
                                        }
                                       // The stationing is rebuilt from only this attribute's new
                                       // node points. Its items are added to the list passed to
                                       // the base creation handler.
                                       var newItems = this.RefreshUncoiledDimension(uncoiledPointOnLineList);

                                        if (newItems != null)
                                        {
                                            newItem.AddRange(newItems);
                                        }
                                        base.OnDataModelCreated(newItem, e);
                                        return true;
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return false;
        }

        #region Attribute Related

        /// <summary>
        /// Used for attribute types that have no overload of their own. Nothing is cloned and no
        /// nodes are returned.
        /// </summary>
        private List<IModelItem> CreateAttribute(IModelItem attribute, IModelItem member)
        {
            return new List<IModelItem>();
        }

        /// <summary>
        /// Clones a restraint point onto the straightened member at the same Position value, clones
        /// its linked node, attaches the clone to the member and maps it.
        /// </summary>
        private List<IModelItem> CreateAttribute(LTBRestraintPoint restraintPoint, IModelItem member)
        {
            List<IModelItem> newItems = new List<IModelItem>();
            IMember1D activeMember = member as IMember1D;            
            
            LTBRestraintPoint restraintPointCloned = new LTBRestraintPoint(restraintPoint);
            
            IPointOnLine samePositionPointCloned = new PointOnLine(activeMember.Geometry, restraintPoint.Point.Position);
            // If the original point was already mapped, the stored clone is used instead of the
            // new one. This keeps shared points shared.
            restraintPointCloned.Point = this.AddToDictionary(restraintPoint.Point, samePositionPointCloned) as IPointOnLine;

            // The original point is passed because the linked node is found from the original
            // model. The new node sits on the cloned point.
            NodeOnLine nodeOnLine = this.CreateNodeOnLine(restraintPoint.Point as IModelItem, restraintPointCloned.Point);
            if (nodeOnLine != null)
            {
                newItems.Add(nodeOnLine);
            }
         
            // The cloned attribute joins the cloned member's attributes, and the restraint-line
            // and notch overloads do the same.
            this.AssociateWithBaseElement(activeMember, restraintPointCloned);
            this.AddToDictionary(restraintPoint, restraintPointCloned);

            return newItems;
        }

        /// <summary>
        /// Clones a restraint line whose geometry is rebuilt from the straightened member's
        /// polyline. Only its first start point and last end point are replaced by mapped clones of
        /// the original end points, each with its linked node.
        /// </summary>
        private List<IModelItem> CreateAttribute(LTBRestraintLine restraintline, IModelItem member)
        {
            List<IModelItem> newItems = new List<IModelItem>();
            IMember1D activeMember = member as IMember1D;

            IPolyLine3D geometry = (restraintline as IGeometryElementBase).Geometry as IPolyLine3D;
            // The new line starts from the member's straightened geometry, not from the
            // restraint's own geometry, so it has the member's segment count.
            IPolyLine3D clonedGeometry = new PolyLine3D(activeMember.Geometry);

            // If an end point is not an IPointOnLine, that end keeps the member line's point and
            // yields no node.
            IPointOnLine startPoint = geometry[0].StartPoint as IPointOnLine;
            if (startPoint != null)
            {
                IPointOnLine samePositionPointCloned = new PointOnLine(activeMember.Geometry, startPoint.Position);
                samePositionPointCloned = this.AddToDictionary(startPoint, samePositionPointCloned) as IPointOnLine;
                clonedGeometry[0].StartPoint = samePositionPointCloned;  
        
                NodeOnLine nodeOnLine = this.CreateNodeOnLine(startPoint as IModelItem, samePositionPointCloned);
                if (nodeOnLine != null)
                {
                    newItems.Add(nodeOnLine);
                }
            }

            // The last segment's end point is used, so a one-segment restraint uses index 0 for
            // both ends.
            IPointOnLine endPoint = geometry[geometry.Count - 1].EndPoint as IPointOnLine;
            if (endPoint != null)
            {                
                IPointOnLine samePositionPointCloned = new PointOnLine(activeMember.Geometry, endPoint.Position);
                samePositionPointCloned = this.AddToDictionary(endPoint, samePositionPointCloned) as IPointOnLine;
                clonedGeometry[clonedGeometry.Count - 1].EndPoint = samePositionPointCloned;
                
                NodeOnLine nodeOnLine = this.CreateNodeOnLine(endPoint as IModelItem, samePositionPointCloned);
                if (nodeOnLine != null)
                {
                    newItems.Add(nodeOnLine);
                }
            }

            LTBRestraintLine restraintline1 = new LTBRestraintLine(restraintline);
            (restraintline1 as IGeometryElementBase).Geometry = clonedGeometry as ElementBase;

            this.AssociateWithBaseElement(activeMember, restraintline1);
            this.AddToDictionary(restraintline, restraintline1);

            return newItems;
        }

        /// <summary>
        /// Clones a web opening at the same XPosition value on the straightened member, with the
        /// node linked to its original position.
        /// </summary>
        private List<IModelItem> CreateAttribute(WebOpening webOpening, IModelItem member)
        {
            List<IModelItem> newItems = new List<IModelItem>();
            IMember1D activeMember = member as IMember1D;

            WebOpening webOpening1 = new WebOpening(webOpening);
            
            IPointOnLine samePositionPointCloned = new PointOnLine(activeMember.Geometry, webOpening.XPosition.Position);            
            NodeOnLine nodeOnLine = this.CreateNodeOnLine(webOpening.XPosition as IModelItem, samePositionPointCloned);
            if (nodeOnLine != null)
            {
                newItems.Add(nodeOnLine);
            }

            // If XPosition was already mapped, the opening takes the stored clone, while the node
            // made above sits on the new point.
            webOpening1.XPosition = this.AddToDictionary(webOpening.XPosition, samePositionPointCloned) as IPointOnLine;

            this.AssociateWithBaseElement(activeMember, webOpening1);
            this.AddToDictionary(webOpening, webOpening1);

            return newItems;
        }

        /// <summary>
        /// Clones a notch whose geometry is a point on the straightened member, or the already
        /// mapped clone of the notch's original point. It returns no nodes, so a notch adds no
        /// stationing point.
        /// </summary>
        private List<IModelItem> CreateAttribute(Notch notch, IModelItem member)
        {
            List<IModelItem> newItems = new List<IModelItem>();
            IMember1D activeMember = member as IMember1D;
            INotch notch1 = new Notch(notch);
            notch1.NotchType = notch.NotchType;
            // The new point gets only its polyline here. No Position is set before it is mapped.
            IPointOnLine xPosition = new PointOnLine();
            xPosition.PolyLine = activeMember.Geometry;
            (notch1 as IGeometryElementBase).Geometry = xPosition as ElementBase;
            (notch1 as IGeometryElementBase).Geometry = this.AddToDictionary(((notch as IGeometryElementBase).Geometry as IPointOnLine), (((notch1 as IGeometryElementBase).Geometry) as IPointOnLine)) as ElementBase;

            this.AssociateWithBaseElement(activeMember, notch1);
            this.AddToDictionary(notch, notch1);

            return newItems;
        }

        /// <summary>
        /// Walks the active member's route points and offers every item linked to each point to the
        /// linked-object dispatcher. Only point supports are cloned, and the results are ignored.
        /// </summary>
        private void CreateLinkedObjects(IMember1D activeMember, IMember1D clonedMember)
        {
            IList<IPoint3D> routePoints = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(activeMember.Geometry, routePoints, true, 15);
            foreach (IPoint3D point3D in routePoints)
            {
                foreach (IModelItem item in this.FloorModel.GetLinkedObjects(point3D as IModelItem))
                {
                    if (item != null)
                    {                       
                        // Items with no matching overload reach the general version, which returns
                        // false.
                        this.createLinkedObject(item);
                    }
                }
            }
        }

        /// <summary>
        /// Used for attribute types that have no overload of their own. No values are copied.
        /// </summary>
        private void UpdateAttribute(IModelItem originalAttribute, IModelItem clonedAttribute)
        {

        }

        /// <summary>
        /// Copies the restraint values through LTBRestraintBase onto the clone. Its position is not
        /// touched. It runs only for dirty originals.
        /// </summary>
        private void UpdateAttribute(LTBRestraintPoint originalRestraintPoint, LTBRestraintPoint clonedRestraintPoint)
        {
            ((LTBRestraintBase)clonedRestraintPoint).Offset = ((LTBRestraintBase)originalRestraintPoint).Offset;
            ((LTBRestraintBase)clonedRestraintPoint).RestraintLength = ((LTBRestraintBase)originalRestraintPoint).RestraintLength;
            ((LTBRestraintBase)clonedRestraintPoint).RestraintOrientation = ((LTBRestraintBase)originalRestraintPoint).RestraintOrientation;
            ((LTBRestraintBase)clonedRestraintPoint).RestraintType = ((LTBRestraintBase)originalRestraintPoint).RestraintType;            
        }

        private void UpdateAttribute(LTBRestraintLine originalRestraintLine, LTBRestraintLine clonedRestraintLine)
        {
            ((LTBRestraintBase)clonedRestraintLine).Offset = ((LTBRestraintBase)originalRestraintLine).Offset;
            ((LTBRestraintBase)clonedRestraintLine).RestraintLength = ((LTBRestraintBase)originalRestraintLine).RestraintLength;
            ((LTBRestraintBase)clonedRestraintLine).RestraintOrientation = ((LTBRestraintBase)originalRestraintLine).RestraintOrientation;
            ((LTBRestraintBase)clonedRestraintLine).RestraintType = ((LTBRestraintBase)originalRestraintLine).RestraintType;
            // Spacing is the one value a restraint line has beyond the shared restraint values.
            clonedRestraintLine.Spacing = originalRestraintLine.Spacing;
        }

        /// <summary>
        /// Copies the size, shape, eccentricity and stiffener values. The clone keeps its own
        /// XPosition.
        /// </summary>
        private void UpdateAttribute(WebOpening originalWebOpening, WebOpening clonedWebOpening)
        {
            clonedWebOpening.ExcentricityZ = originalWebOpening.ExcentricityZ;
            clonedWebOpening.Height = originalWebOpening.Height;
            clonedWebOpening.IsCircle = originalWebOpening.IsCircle;
            clonedWebOpening.Radius = originalWebOpening.Radius;
            clonedWebOpening.Shape = originalWebOpening.Shape;
            clonedWebOpening.StiffenerDistance = originalWebOpening.StiffenerDistance;
            clonedWebOpening.StiffenerThickness = originalWebOpening.StiffenerThickness;
            clonedWebOpening.StiffenerType = originalWebOpening.StiffenerType;
            clonedWebOpening.StiffenerWidth = originalWebOpening.StiffenerWidth;
            clonedWebOpening.Width = originalWebOpening.Width;
        }

        /// <summary>
        /// Copies size and type only. The cloned notch keeps its own point.
        /// </summary>
        private void UpdateAttribute(Notch originalNotch, Notch clonedNotch)
        {
            clonedNotch.Height = originalNotch.Height;
            clonedNotch.NotchType = originalNotch.NotchType;
            clonedNotch.WidthLower = originalNotch.WidthLower;
            clonedNotch.WidthUpper = originalNotch.WidthUpper;
        }

        #endregion

        #region Linked Objects
        /// <summary>
        /// Used for linked items that are not point supports. Nothing is cloned.
        /// </summary>
        private bool CreateLinkedObject(IModelItem element)
        {
            return false;
        }

        /// <summary>
        /// Clones a point support only when its point already has a clone in the point map. The
        /// clone is added to the floor model and mapped. Otherwise it returns false and nothing
        /// changes.
        /// </summary>
        private bool CreateLinkedObject(PointSupportNode pointSupportNode)
        {
            if (pointSupportNode == null)
            {
                return false;
            }

            PointSupportNode pointSupportNodeCloned = new PointSupportNode(pointSupportNode);
            IPoint3D clonedSupportNodePoint;
            if (this.dic3DUncoiledPoints.TryGetValue(pointSupportNode.Geometry as IPoint3D, out clonedSupportNodePoint))
            {
                pointSupportNodeCloned.Geometry = clonedSupportNodePoint as ElementBase;
                this.FloorModel.AddDataElement(pointSupportNodeCloned);
                this.AddToDictionary(pointSupportNode, pointSupportNodeCloned);
                return true;
            }

            return false;
        }
        #endregion

        #region Dictionary
        /// <summary>
        /// Returns the clone to use for the original point. For a new key that is the given clone,
        /// which is stored. For a known key it is the stored clone, and the given one is thrown
        /// away.
        /// </summary>
        private IPoint3D AddToDictionary(IPoint3D originalPoint, IPoint3D clonedPoint)
        {
            if (!this.dic3DUncoiledPoints.ContainsKey(originalPoint))
            {
                this.dic3DUncoiledPoints.Add(originalPoint, clonedPoint);
                return clonedPoint;
            }
            IPoint3D uncoiledPoint;
            if (this.dic3DUncoiledPoints.TryGetValue(originalPoint, out uncoiledPoint))
            {
                return uncoiledPoint;
            }
            return clonedPoint;
        }

        /// <summary>
        /// Pairs the two polylines point by point, in the order the conversion lists them, and adds
        /// each pair to the point map. Null input does nothing.
        /// </summary>
        private void AddToDictionary(IPolyLine3D originalPolyline, IPolyLine3D clonedPolyline)
        {
            if (this.dic3DUncoiledPoints == null || originalPolyline == null || clonedPolyline == null)
            {
                return;
            }

            IList<IPoint3D> originalPointList = new List<IPoint3D>();
            IList<IPoint3D> clonedPointList = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(originalPolyline, originalPointList, false, 15);
            GeomOperation.ConvertPolylineToPointList(clonedPolyline, clonedPointList, false, 15);

            // If the two lists differ in length, no pairs are added at all.
            if (originalPointList.Count != clonedPointList.Count)
            {
                return;
            }

            for (int i = 0; i < originalPointList.Count; i++)
            {
                clonedPointList[i] = this.AddToDictionary(originalPointList[i], clonedPointList[i]);
            }
        }

        /// <summary>
        /// An existing key is left as it is, so the first clone recorded for an original stays.
        /// </summary>
        private void AddToDictionary(IModelItem originalObject, IModelItem clonedObject)
        {
            if (this.dic3DUnCoiledObjects.ContainsKey(originalObject))
            {
                return;
            }
            this.dic3DUnCoiledObjects.Add(originalObject, clonedObject);
        }

        /// <summary>
        /// Finds the first NodeOnLine linked to the original item and builds a new node on the
        /// cloned point. It maps the original node only if it is not mapped yet. It returns the new
        /// node in both cases, or null when no node is linked.
        /// </summary>
        private NodeOnLine CreateNodeOnLine(IModelItem modelItem, IPointOnLine pointOnLine)
        {
            foreach (IModelItem item1 in this.FloorModel.GetLinkedObjects(modelItem))
            {
                NodeOnLine nodeOnLine = item1 as NodeOnLine;
                if (nodeOnLine != null)
                {
                    NodeOnLine newNodeOnLine = new NodeOnLine(pointOnLine);
                    if (!this.dic3DUnCoiledObjects.ContainsKey(nodeOnLine))
                    {
                        this.dic3DUnCoiledObjects.Add(nodeOnLine, newNodeOnLine);
                    }

                    return newNodeOnLine;
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Makes a new member with a straightened copy of the geometry. It adds the original
        /// member's Elements1D objects themselves, not clones of them.
        /// </summary>
        private IMember1D Create1DMember(IMember1D activeMember)
        {
            // The factory gets no container storage.
            IMember1D member1DCloned = new StructureItemFactory((IContainerStorage)null).CreateMember1D();
            member1DCloned.Geometry = new PolyLine3D(activeMember.Geometry) as IPolyLine3D;
            this.ConvertToUnCoiledFormat(member1DCloned.Geometry);

            foreach(IElement1D element1D in activeMember.Elements1D)
            {
                member1DCloned.Elements1D.Add(element1D);
            }

            return member1DCloned;
        }

        /// <summary>
        /// Lays the polyline flat on the X axis, with each segment as long as its original 3D
        /// length and Y and Z set to zero. Null input does nothing.
        /// </summary>
        private void ConvertToUnCoiledFormat(IPolyLine3D baseLine)
        {
            if (baseLine == null)
            {
                return;
            }

            // Lengths and arc positions are gathered before any point moves, since the loop below
            // overwrites the coordinates they come from.
            DoubleCollection segmentLengths = new DoubleCollection(baseLine.Count);
            DoubleCollection intermedPositions = new DoubleCollection(baseLine.Count);
            foreach(ISegment3D segment3D in baseLine.Segments)
            {
                double segmentLength = GeomOperation.GetLength(segment3D);
                segmentLengths.Add(segmentLength);
                double intermedPosition = 0;
                IArcSegment3D arcSegment = segment3D as IArcSegment3D;
                if (arcSegment != null)
                {
                    GeomOperation.GetRelativePosition(baseLine, arcSegment.IntermedPoint, ref intermedPosition, 0.0001);
                }
                intermedPositions.Add(intermedPosition);
            }
            double totalLength = segmentLengths.Sum();

            // Each segment starts where the previous one ends. For lengths 3 and 4, segment 0 runs
            // from X 0 to 3 and segment 1 from 3 to 7.
            for ( int i =0; i < baseLine.Count; i++)
            {
                if (i == 0)
                {
                    baseLine[i].StartPoint.X = 0;
                }
                else
                {
                    double startX = baseLine[i - 1].EndPoint.X;
                    baseLine[i].StartPoint.X = startX;
                }
                baseLine[i].StartPoint.Y = 0;
                baseLine[i].StartPoint.Z = 0;
                baseLine[i].EndPoint.X = baseLine[i].StartPoint.X + segmentLengths[i];
                baseLine[i].EndPoint.Y = 0;
                baseLine[i].EndPoint.Z = 0;

                if (baseLine[i].SegmentType == SegmentType.ArcSegment)
                {
                    IArcSegment3D arcSegment3D = baseLine[i] as IArcSegment3D;
                    if (arcSegment3D != null)
                    {
                        double positionOnLine = intermedPositions[i];
                        // The arc's middle point is placed at its relative position on the whole
                        // line, measured before any point moved, times the whole line length.
                        arcSegment3D.IntermedPoint.X = positionOnLine * totalLength;
                        arcSegment3D.IntermedPoint.Y = 0;
                        arcSegment3D.IntermedPoint.Z = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first element in the IViewSetting container if it is a ViewSettings. It
        /// returns null when there is no storage, no container or no elements.
        /// </summary>
        private IViewSetting GetViewSetting()
        {
            IViewSetting viewSetting = null;
            if (this.ContainerStorage != null)
            {
                IContainer<IViewSetting> containerForViewSetting = this.ContainerStorage.GetContainer<IViewSetting>();
                if (containerForViewSetting != null && containerForViewSetting.GetElements().Count > 0)
                {
                    viewSetting = containerForViewSetting.GetElements().ElementAt(0).Value as ViewSettings;
                }
            }

            return viewSetting;
        }

        /// <summary>
        /// Runs only when both items are members, the original has notches and the clone has none.
        /// It then clones every notch onto the clone at once, so notches added later appear on the
        /// straightened member.
        /// </summary>
        private void CreateDependentAttribute(IModelItem originalElement, IModelItem clonedElement)
        {
            if (!(originalElement is IMember1D))
            {
                return;
            }

            if (!(clonedElement is IMember1D))
            {
                return;
            }

            ElementWithAttributes originalMember = originalElement as ElementWithAttributes;
            if (originalMember == null)
            {
                return;
            }

            if (!originalMember.HasAttribute<INotch>())
            {
                return;
            }

            ElementWithAttributes clonedMember = clonedElement as ElementWithAttributes;
            if (clonedMember == null)
            {
                return;
            }

            if (clonedMember.HasAttribute<INotch>())
            {
                return;
            }

            // This calls the Notch overload directly, not the dispatcher. The returned list is
            // ignored, since a notch makes no nodes.
            foreach(INotch notch in originalMember.GetAttributesOfType<INotch>())
            {
                this.CreateAttribute((notch as Notch), clonedElement);
            }
        }

        /// <summary>
        /// For each dirty attribute of the original member that has a clone, the new values are
        /// copied onto the clone through the update dispatcher. Each attribute must be an
        /// ElementBase, since IsDirty is read through that cast.
        /// </summary>
        private void Update1DMembertAttribute(IModelItem originalElement, IModelItem clonedElement)
        {
            if (!(originalElement is IMember1D))
            {
                return;
            }

            if (!(clonedElement is IMember1D))
            {
                return;
            }

            ElementWithAttributes originalMember = originalElement as ElementWithAttributes;
            if (originalMember == null)
            {
                return;
            }

            foreach(IModelItem attribute in originalMember.MyAttributes)
            {
                IModelItem updatedAttribute;
                if ((attribute as ElementBase).IsDirty
                    && this.dic3DUnCoiledObjects.TryGetValue(attribute, out updatedAttribute))
                {
                    this.updateAttribute(attribute, updatedAttribute);
                }
            }
        }

       /// <summary>
       /// Hides the scene and empties both maps and both lists, so the next CreateUnCoiledItem
       /// starts with no old pairs.
       /// </summary>
       private void Clear()
        {
            this.HideScene();
            this.dic3DUncoiledPoints.Clear();
            this.dic3DUnCoiledObjects.Clear();
            this.newObjects.Clear();
            this.uncoiledObjects.Clear();
            
        }

        /// <summary>
        /// Queues each scene entity's data for deletion. It queues the clone when the entity's
        /// element is a mapped original, or else the element itself if the floor model holds it. It
        /// then removes the stationing and notifies once.
        /// </summary>
        private void ClearSceneObject()
        {
            foreach (Tuple<IDrawEntity, ILayer> layr in this.GetPresenterManager().GetScene().GetEntity())
            {
                // Entities usually point at originals after AssociateDataElementWithDrawEntity, so
                // the mapped clone is what gets deleted.
                if (this.dic3DUnCoiledObjects.TryGetValue(layr.Item1.DataElement as IModelItem, out IModelItem modelItem))
                {
                    this.FloorModel.DeletedDataList.Add(modelItem);
                }
                else if(this.FloorModel.DataCollection.Contains(layr.Item1.DataElement))
                {
                    this.FloorModel.DeletedDataList.Add(layr.Item1.DataElement as IModelItem);
                }
            }
            StationingController.GetInstance().RemoveStationingData();
            this.FloorModel.Notify();
        }

        /// <summary>
        /// Adds the attribute to the member's attribute list only when the member implements
        /// IMemberAttributes. A null member does nothing.
        /// </summary>
        private void AssociateWithBaseElement(IModelItem member1D, IModelItem attributeElement)
        {
            if (member1D == null)
            {
                return;
            }

            IMemberAttributes member1DWithAttribute = member1D as IMemberAttributes;
            if (member1DWithAttribute != null)
            {
                member1DWithAttribute.AddAttribute(attributeElement);                
            }
        }
    }
}
