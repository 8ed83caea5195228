/*
 * Keeps a list of section items and draws them in a 2D drawing control that is created on first
 * use. A draw goes through DrawingControl.Redraw into SceneProvider, which copies each item into a
 * SectionResultSettings and asks the service for a scene, handed back through a callback. AddItem
 * subscribes the view model to each item's EditEnded, so any coordinate edit redraws too. Adding
 * or deleting redraws and re-announces DeleteEnabled, and ClearVM detaches the item handlers.
 */
using SyneLin.Common.PlugIn;
using System.ComponentModel;
using System.Collections.Generic;
using SyneLin.DRDesign;
using System.Linq;
using System;
using SyneLin.DRDesignPresenter;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using SyneLin.WsCommon;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Implements logic of the section result windows
    /// </summary>
    public class SectionResultWindowVM : INotifyPropertyChanged
    {
        private IDRDEditorDAL myService;

        private Drawing2DControl myDrawingControl;

        public IList<SectionResultWindowItemVM> Items { get; private set; }

        public SectionResultWindowItemVM SelectedItem { get; set; }

        public bool DeleteEnabled
        {
            get
            {
                // True only when the list holds at least one item.
                return Items == null ? false : Items.Count() > 0;
            }
        }

        public SectionResultWindowVM(IDRDEditorDAL service)
        {
            myService = service;
            Items = new List<SectionResultWindowItemVM>();

            myDrawingControl = null;
        }

        public Drawing2DControl DrawingControl
        {
            get
            {
                // The field is assigned before RedrawShape runs, so RedrawShape's own read of
                // DrawingControl returns this control instead of entering this branch again.
                if (myDrawingControl == null)
                {
                    myDrawingControl = new Drawing2DControl();
                    myDrawingControl.Presenter.SetStatusCoordShape(
                        WpfPresenterScene2D.StatusCoordShape.NEGY_NEGZ);
                    RedrawShape();
                }
                return myDrawingControl;
            }
        }

        public void RedrawShape()
        {
            DrawingControl.Redraw(SceneProvider, FlagAlignment.NEW);
        }

        public void AddItem()
        {
            // The new id is one more than the largest existing id, so gaps are not reused: ids 1
            // and 4 give 5, and an empty list gives 1.
            int id = Items.Count() > 0 ? Items.Max(i => i.Id) : 0;
            // A new section copies the selected item's point and vector; with nothing selected it
            // starts at the origin with vector (1, 0).
            if (SelectedItem != null)
            {
                AddItem(++id,
                    SelectedItem.PointX, SelectedItem.PointY, SelectedItem.VectorX, SelectedItem.VectorY);
            }
            else
            {
                AddItem(++id, 0.0, 0.0, 1.0, 0.0);
            }
            RedrawShape();
            OnPropertyChanged("DeleteEnabled");
        }

        /// <summary>
        /// This overload neither redraws nor raises DeleteEnabled; the parameterless AddItem does
        /// both after calling it.
        /// </summary>
        public void AddItem(int id, double pointX, double pointY, double vectorX, double vectorY)
        {
            SectionResultWindowItemVM newItem =
                new SectionResultWindowItemVM(id, pointX, pointY, vectorX, vectorY);
            newItem.EditEnded += OnSectionEditEnded;
            Items.Add(newItem);
        }

        public void DeleteItem()
        {
            if (Items.Count() > 0)
            {
                // With no selection the first item is removed, and the selection then moves to the
                // first remaining item, or to null once the list is empty.
                SectionResultWindowItemVM itemToRemove = SelectedItem == null ? Items.FirstOrDefault() : SelectedItem;
                bool removed = Items.Remove(itemToRemove);
                SelectedItem = Items.Count() > 0 ? Items.FirstOrDefault() : null;
                RedrawShape();
                OnPropertyChanged("DeleteEnabled");

            }
        }

        public void ClearVM()
        {
            // Only the handlers are detached; the items stay in the list.
            foreach (var item in Items)
            {
                item.EditEnded -= OnSectionEditEnded;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private void SceneProvider(Action<Scene2D> callback)
        {
            // Settings are copied from the current items at each draw, so the scene reflects the
            // latest coordinates.
            List<SectionResultSettings> settings = new List<SectionResultSettings>();
            foreach (var item in Items)
            {
                settings.Add(new SectionResultSettings()
                {
                    id = item.Id,
                    pointX = item.PointX,
                    pointY = item.PointY,
                    vectorX = item.VectorX,
                    vectorY = item.VectorY
                });
            }

           // The scene reaches the drawing control only when the service invokes the callback.
           myService.GetSectionResultScene(settings, (Scene2D sc) => callback(sc));
        }

        private void OnSectionEditEnded(object sender, EventArgs e)
        {
            // Any accepted coordinate change on an item redraws the whole scene.
            RedrawShape();
        }

    }
}
