/*
 * Keeps the analysis data model in step with the 2D element setup while the analysis layer is
 * visible. The constructor stores the setups, presenter and data model. It binds the dependency
 * property to the element setup, which makes the change callback attach a PropertyChanged handler
 * to that setup, and it subscribes to the setup's highlighted-members collection. Added or removed
 * highlighted members are pushed into the data model. Other setup property changes refresh every
 * entity in the presenter's scene. Dispose detaches both handlers from the setup held in the field
 * at that time.
 */
using CI.DataModel;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Setup;
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Data;
using GALVENO.PresenterSetup.Presenter2D;
using CI.GraphicModel;
using GALVENO.Presenter;

namespace GALVENO.ServicePresentationManager
{
    /// <summary>
    /// Observer of analysis presenter's setups and properties in order to allow real time changes 
    /// </summary>
    public class AnalysisPresenterObserver:FrameworkElement, IDisposable
    {
        /// <summary>
        /// Its change callback moves the PropertyChanged subscription from the old setup to the new
        /// one; here its value comes only from the binding made in the constructor.
        /// </summary>
        public static readonly DependencyProperty Element2DPresenterSetupProperty =
                                                   DependencyProperty.Register(
                                                   "Element2DPresenterSetup", 
                                                   typeof(Element2DPresenterSetup), 
                                                   typeof(AnalysisPresenterObserver),
                                                   new UIPropertyMetadata(null, new PropertyChangedCallback(Element2DPresenterSetupChanged)));

        private Element2DPresenterSetup element2DPresenterSetup;
        private IModelPresenter analysisPresenter;
        private bool disposed = false;
        private StructuralModelPresenterSetup structuralModelPresenterSetup = null;
        /// <summary>
        /// Receives every update or removal made by this observer, each batch followed by one
        /// Notify call.
        /// </summary>
        private IDataModel AnalysisDataModel { get; set; } 
        /// <summary>
        /// The wrapper reads and writes only the field, not the dependency property, so assigning
        /// it does not run Element2DPresenterSetupChanged and moves no subscription.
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
        public AnalysisPresenterObserver(StructuralModelPresenterSetup structuralModelPresenterSetup, Element2DPresenterSetup element2DPresenterSetup,
                                         IModelPresenter analysisPresenter, IDataModel analysisDataModel)
        {
            this.structuralModelPresenterSetup = structuralModelPresenterSetup;
            this.element2DPresenterSetup = element2DPresenterSetup;
            this.analysisPresenter = analysisPresenter;
            this.AnalysisDataModel = analysisDataModel;

            // A binding with a Source and no Path yields the setup object itself, so once it
            // resolves the property goes from null to the setup and the callback subscribes
            // OnElement2DPresenterSetupPropertyChanged.
            Binding bind = new Binding();
            bind.Source = element2DPresenterSetup;
            SetBinding(Element2DPresenterSetupProperty, bind);
            // Must run after the field is set, since it reaches the collection through
            // element2DPresenterSetup.
            SetSetupObserver();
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
            // The flag turns any second Dispose call into a no-op.
            if (!disposed)
            {
                if (disposing)
                {
                    //these unsubscriptions were possible that they have not already been realized before
                    UnsubscribeObserver(this.Element2DPresenterSetup, OnElement2DPresenterSetupPropertyChanged);
                    // Removes the handler from the collection of the setup in the field, which is
                    // the one SetSetupObserver subscribed unless the field was reassigned since.
                    this.element2DPresenterSetup.ViewSettings.HighlitedMembers.CollectionChanged -= HighlightedMembersCollectionChanged;
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Sets the oberver
        /// </summary>
        private void SetSetupObserver()
        {
            // Called only from the constructor, so the handler is attached once.
            this.element2DPresenterSetup.ViewSettings.HighlitedMembers.CollectionChanged += HighlightedMembersCollectionChanged;            
        }

        /// <summary>
        /// Updates the model when the highlighted members has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HighlightedMembersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any layer value other than Analysis ignores the change entirely, and ignored changes
            // are not replayed when the layer switches back.
            if (structuralModelPresenterSetup.VisibleLayers != VisibleLayers.Analysis)
            {
                return;
            }

            // Add elements
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewItems.Count > 0)
            {
                // Cast throws InvalidCastException if any added item is not an IModelItem; adding
                // two members at once gives one UpdateDataElements call with both, then one
                // Notify.
                AnalysisDataModel.UpdateDataElements(e.NewItems.Cast<IModelItem>().ToList());
                AnalysisDataModel.Notify();
            }

            // Remove elements
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null && e.OldItems.Count > 0)
            {
                // With a transparent structure, removed members stay in the model and are only
                // re-updated; otherwise they are taken out. Reset, Replace and Move actions match
                // neither check and change nothing.
                if (structuralModelPresenterSetup.VisibilityStructure == VisibilityStructureEnum.Transparent)
                {
                    AnalysisDataModel.UpdateDataElements(e.OldItems.Cast<IModelItem>().ToList());
                }
                else
                {
                    AnalysisDataModel.RemoveDataElements(e.OldItems.Cast<IModelItem>().ToList());
                }
                AnalysisDataModel.Notify();
            }
        }

        /// <summary>
        /// Setup changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Element2DPresenterSetupChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            // sender is the instance whose property changed; the cast is not null-checked.
            AnalysisPresenterObserver observer = sender as AnalysisPresenterObserver;
            // Reference comparison of the old and new setup objects; the same instance set again
            // does not resubscribe.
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
            // Every property except IsolinePresentation triggers a refresh, the opposite of the
            // check in ResultPresenterObserver.
            if (arg.PropertyName != "IsolinePresentation")
            {
                // Walks each scene entity and passes its Item1.DataElement as IModelItem (null
                // when it is not one), then sends one Notify for the whole batch.
                foreach (var item in (analysisPresenter as PresenterBase).GetPresenterManager().GetScene().GetEntity())
                {
                    this.AnalysisDataModel.UpdateDataElement(item.Item1.DataElement as IModelItem);
                }

                this.AnalysisDataModel.Notify();
            }
            return;
        }

        /// <summary>
        /// Subscribes as an observer
        /// </summary>
        /// <param name="observeObject"></param>
        private void SubscribeObserver(object observeObject, PropertyChangedEventHandler handler)
        {
            // Removing before adding keeps at most one copy of the handler, so repeated
            // subscription never doubles calls; null or non-notifying objects are ignored.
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
