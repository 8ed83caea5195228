/*
 * Keeps the results data model in step with two parts of a results presenter setup: the 2D element
 * setup and the diagram setup. The constructor takes both from the ResultsPresenterSetup.
 * Assigning DiagramSetup subscribes to its PropertyChanged, and binding the dependency property to
 * the element setup subscribes to that one through the change callback. An IsolinePresentation
 * change refreshes each entity in the presenter's scene, while label, offset and scale changes on
 * the diagram refresh the whole data collection. Dispose drops the diagram subscription and clears
 * the binding.
 */
using CI.DataModel;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Setup;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GALVENO.PresenterSetup.Presenter2D;
using CI.GraphicModel;
using GALVENO.Presenter;

namespace GALVENO.ServicePresentationManager
{
    /// <summary>
    /// Observer who knows all the setups of the results presentation
    /// It is introduced for enabling dinamic changes in the preview
    /// </summary>
    public class ResultPresenterObserver : FrameworkElement, IDisposable
    {
        /// <summary>
        /// Set only through the constructor's binding; the callback swaps the PropertyChanged
        /// subscription between the old and new setup.
        /// </summary>
        public static readonly DependencyProperty Element2DPresenterSetupProperty =
                                                    DependencyProperty.Register(
                                                    "Element2DPresenterSetup",
                                                    typeof(Element2DPresenterSetup),
                                                    typeof(ResultPresenterObserver),
                                                    new UIPropertyMetadata(null, new PropertyChangedCallback(Element2DPresenterSetupChanged)));

        private Element2DPresenterSetup element2DPresenterSetup;
        private ResultsDiagramSetup diagramSetup;
        private IModelPresenter resPresenter;
        private bool disposed = false;

        private IDataModel ResultsDataModel { get; set; }
        /// <summary>
        /// Touches only the field, so assigning it does not move the element setup subscription.
        /// </summary>
        public Element2DPresenterSetup Element2DPresenterSetup
        {
            get { return element2DPresenterSetup; }
            set
            {
                element2DPresenterSetup = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ResultPresenterObserver(ResultsPresenterSetup resultPresenterSetup,
                                       IModelPresenter feResultPresenter,IDataModel resultsDataModel)
        {
            this.element2DPresenterSetup = resultPresenterSetup.Element2DSetup;
            // Goes through the property setter rather than the field so the diagram setup is
            // subscribed here.
            this.DiagramSetup = resultPresenterSetup.DiagramSetup;
            this.resPresenter = feResultPresenter;
            this.ResultsDataModel = resultsDataModel;

            // A binding without a Path supplies the setup object itself, and its resolution fires
            // Element2DPresenterSetupChanged to subscribe the handler.
            Binding bind = new Binding();
            bind.Source = element2DPresenterSetup;
            SetBinding(Element2DPresenterSetupProperty, bind);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing implementation
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    UnsubscribeObserver(diagramSetup, OnDiagramSetupChanged);
                    // Clearing the binding returns the property to its null default, which runs
                    // the callback with the old setup and null and so removes the element setup
                    // handler.
                    BindingOperations.ClearBinding(this, ResultPresenterObserver.Element2DPresenterSetupProperty);
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Setup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Element2DPresenterSetupChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast result is used without a null check.
            ResultPresenterObserver observer = sender as ResultPresenterObserver;
            if (e.NewValue != e.OldValue)
            {
                // Unsubscribe propertychanged event handling of previous setup observer
                observer.UnsubscribeObserver(e.OldValue, observer.OnElement2DPresenterSetupPropertyChanged);

                // Subscribe propertychanged event handling of new setup observer
                observer.SubscribeObserver(e.NewValue, observer.OnElement2DPresenterSetupPropertyChanged);
            }
        }

        /// <summary>
        /// Property changed on setup handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnElement2DPresenterSetupPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            if (sender == null)
            {
                return;
            }
            // Only IsolinePresentation triggers a refresh; every other element setup property is
            // ignored here.
            if (arg.PropertyName == "IsolinePresentation")
            {
                foreach (var item in (resPresenter as PresenterBase).GetPresenterManager().GetScene().GetEntity())
                {
                    this.ResultsDataModel.UpdateDataElement(item.Item1.DataElement as IModelItem);
                }

                this.ResultsDataModel.Notify();
            }
            return;
        }

        /// <summary>
        /// Diagram setup
        /// There are some setup aspects which would not be updated until the diagram would be represented
        /// </summary>
        public ResultsDiagramSetup DiagramSetup
        {
            get { return diagramSetup; }
            set
            {
                // Reference inequality: reassigning the same setup does nothing, and assigning
                // null unsubscribes the old setup and leaves no subscription.
                if (diagramSetup != value)
                {
                    UnsubscribeObserver(diagramSetup, OnDiagramSetupChanged);
                    diagramSetup = value;
                    SubscribeObserver(diagramSetup, OnDiagramSetupChanged);
                }
            }
        }

        /// <summary>
        /// Propertychanged on diagram setup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        private void OnDiagramSetupChanged(object sender, PropertyChangedEventArgs arg)
        {
            if (sender == null)
            {
                return;
            }
            // Update model 
            if (arg.PropertyName == "ShowLabels" ||
                arg.PropertyName == "Offset" ||
                arg.PropertyName == "Scale")
            {
                // Recomputes every element in DataCollection rather than only scene entities, then
                // sends one Notify.
                ResultsDataModel.UpdateDataElements(ResultsDataModel.DataCollection);
                ResultsDataModel.Notify();
                return;
            }
            if (arg.PropertyName == "ShowLabelsBackground")
            {
                // A background change matters only while labels are shown; with ShowLabels false
                // nothing is refreshed. The flag is read from DiagramSetup, not from sender.
                if (DiagramSetup.ShowLabels)
                {
                    ResultsDataModel.UpdateDataElements(ResultsDataModel.DataCollection);
                    ResultsDataModel.Notify();
                }
                return;
            }
        }

        /// <summary>
        /// Subscribes as an observer
        /// </summary>
        /// <param name="observeObject"></param>
        private void SubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
        {
            // Remove-then-add keeps a single handler copy per object; null or non-notifying
            // objects are skipped.
            if (observeObject is INotifyPropertyChanged)
            {
                (observeObject as INotifyPropertyChanged).PropertyChanged -= handler;
                (observeObject as INotifyPropertyChanged).PropertyChanged += handler;
            }
        }

        /// <summary>
        /// Unsubscribes from observer
        /// </summary>
        /// <param name="observeObject"></param>
        private void UnsubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
        {
            // Null or objects without INotifyPropertyChanged are skipped.
            if (observeObject is INotifyPropertyChanged)
            {
                (observeObject as INotifyPropertyChanged).PropertyChanged -= handler;
            }
        }
    }
}
