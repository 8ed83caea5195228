using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Selection;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Shared services and callbacks through which handlers reach the viewport, selection,
    /// factories and model notifications.
    /// </summary>
    public interface IHandlerController
    {
        #region Properties

        IViewport Viewport { get; }

        Window MainViewWindow { get; }

        object PropertyObjectDataContext { get; set; }

        UIElement View3DElementHost { get; }

        IModelBuilder ModelBuilder { get; }

        IModelFactory ModelFactory { get; }

        IGeometryModelFactory GeometryModelFactory { get; }

        IGeomItemFactory3D GeomItem3DFactory { get; }

        ISelectionController SelController { get; }

        IIdeaContainer Container { get; }

        /// <summary>
        /// Gets the selected1 d member.
        /// </summary>
        /// <returns></returns>
        IModelItem Selected1DMember { get; }

        /// <summary>
        /// Every call hands back a List, which the caller can modify.
        /// </summary>
        List<IDrawEntity> SelectedEntityList { get; }

        Plane WorkingPlane { get; }

        IDefaultItemContainer DefaultItemsContainer { get; set; }

        /// <summary>
        /// Priority of object selection
        /// </summary>
        Dictionary<Type, int> SelectionPriority { get; set; }

        /// <summary>
        /// Snap filter which shows snap to which objects is active
        /// </summary>
        SnapFilter SnapFilters { get; }

        #endregion Properties

        /// <summary>
        /// Called when [finished execution].
        /// </summary>
        void OnFinishedExecution();

        /// <summary>
        /// Objects the created.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        void ObjectCreated(IModelItem dataElement);

        /// <summary>
        /// Objects the modified.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        void ObjectModified(IModelItem dataElement);

        /// <summary>
        /// Objects the deleted.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        void ObjectDeleted(IModelItem dataElement);

        /// <summary>
        /// Objects the deleted.
        /// </summary>
        /// <param name="dataElements">The data elements.</param>
        void ObjectDeleted(IList<IModelItem> dataElements);

        /// <summary>
        /// Notifies the data model.
        /// </summary>
        void NotifyDataModel();

        /// <summary>
        /// Notifies the on complete.
        /// </summary>
        /// <param name="refreshRequired">if set to <c>true</c> [refresh required].</param>
        void NotifyOnComplete(bool refreshRequired = true);

        /// <summary>
        /// Gets Closest point of geometry at point for 3d point is selected based on pick point + diraction of view + density of geometry
        /// </summary>
        /// <param name="point">The pick point from 3d scene which is starting point for raycast</param>
        /// <returns></returns>
        IPoint3D GetGeometryAtPoint(IPoint3D point);

        /// <summary>
        /// Changes information about point on line.
        /// </summary>
        /// <param name="pointOnLine">Information about point on line, containing geometrical information and references to geometry nad elements</param>
        void ChangeInfo(IPointOnLine pointOnLine);

        IModelPresenter GetActivePresenter();
        /// <summary>
        /// Returns every entity under the mouse position. objectPriority defaults to true.
        /// </summary>
        List<IDrawEntity> GetAllCrossingEntities(Point mouseLocation, bool objectPriority = true);
        void SetSelectionPriority();
    }
}
