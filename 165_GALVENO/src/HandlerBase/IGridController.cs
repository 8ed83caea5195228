/*
 * Extends the handler controller with grid access: the active grid item, horizon visibility, a
 * drawing-model factory, default items looked up by type, and the elements that snapping can
 * target under a given filter.
 */
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows;


namespace GALVENO.HandlerBase
{
    public interface IGridController : IHandlerController
    {
        IModelItem ActiveGridItem { get; }
        HorizonVisibility HorizonVisibilityOption { get; }

        GADrawingEntities.IGADrawingModelFactory GADrawingModelFactory { get; }

        void AddToViewModel(IModelItem element);

        IModelItem GetDefaultItem(Type itemName);

        List<IModelItem> GetSnappableElements(SnapFilter snapFilter);

        void UpdateDefaultItem(IModelItem element);
    }
}
