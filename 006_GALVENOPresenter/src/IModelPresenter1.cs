using System;
using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.GraphicModel;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Presenter for graphics
    /// </summary>
    public interface IModelPresenter1
    {
        /// <summary>
        /// Presenter is finished drawing.
        /// </summary>
        event EventHandler FinishedDrawing;

        /// <summary>
        /// Selected Drawing Entity List
        /// </summary>
        List<IDrawEntity> SelectedDrawingEntityList { get; }

        /// <summary>
        /// Mark IDrawEntity to selection but not give selected mark on scene
        /// </summary>
        void SetToSelection(List<IDrawEntity> drawEntityList);

        /// <summary>
        /// Selects the element's entities and colours them with the given colour in 3D colour mode.
        /// </summary>
        void SetToSelection3DColorMode(IModelItem element, Color activeMemberColor);
        /// <summary>
        /// Selects the element's entities using the entity colour mode, with no colour given.
        /// </summary>
        void SetToSelectionEntityColorMode(IModelItem element);

        /// <summary>
        /// 모든 객체에 대해서 UnSelect시킨다.
        /// </summary>
        void UnSelectAll();

        /// <summary>
        /// Invert Selection
        /// </summary>
        void InvertSelection(List<IDrawEntity> drawEntityList);

        /// <summary>
        /// Removes edge-base entities from the given entities.
        /// </summary>
        void RemoveEdgeBase(List<IDrawEntity> drawEntityList);

        /// <summary>
        /// Zooms the view so it fits the entities of the given element.
        /// </summary>
        void SetSelectedEntityZoomFit(IModelItem element);
    }
}
