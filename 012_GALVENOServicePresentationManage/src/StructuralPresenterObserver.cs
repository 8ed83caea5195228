/*
 * Keeps a structural 3D presenter's data model in step with the structural model and the presenter
 * setup. It subscribes to the cross-section and member containers held in the model's container
 * storage, and to the setup, view-settings and palette notifications. Each handler refreshes,
 * updates or removes the affected entries in the presenter data model and then calls Notify.
 * Cross-section value changes arrive through the weak-event path in ReceiveWeakEvent, while
 * members and settings use ordinary PropertyChanged handlers. The constructor attaches every
 * subscription, and Dispose detaches the same handlers in UnsubscribeObserver.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

using CI.DataModel;
using CI.DataModel.ModelDataUpdate;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructuralModelPresenter.Presenter3D;
using StructuralModelTools;
using CI.GraphicModel;
using PropertyChangedEventManager = CI.DataModel.PropertyChangedEventManager;


namespace GALVENO.ServicePresentationManager
{
    /// <summary>
    /// Derives from FrameworkElement so that it can hold the ContainerStorage dependency property
    /// and a data binding on it. It implements IWeakEventListener so that
    /// PropertyChangedEventManager can deliver cross-section changes to it.
    /// </summary>
    public class StructuralPresenterObserver : FrameworkElement,IWeakEventListener,IDisposable
    {
        /// <summary>
        /// Source of the container storage and of the member and design-member lookups used when a
        /// cross-section changes.
        /// </summary>
        private IStructuralModel structModel;   
        /// <summary>
        /// Gives access to the view settings, highlighted members and palette items that this
        /// observer listens to, and to the VisibilityStructure value read on removal.
        /// </summary>
        private StructuralModelPresenterSetup setup;
        private StructuralModelPresenter3D presenter;   

        #region IDisposable Members

        /// <summary>
        /// Set once by Dispose(bool), so a second Dispose call does no further unsubscribing.
        /// </summary>
        private bool disposed;

        public StructuralPresenterObserver(IStructuralModel structModel, IDataModel structuralPresenterDataModel,
                                            IModelPresenter structuralMPresenter, StructuralModelPresenterSetup setup)
        {
            this.structModel = structModel;
            this.StructuralPresenterDataModel = structuralPresenterDataModel;
            this.setup = setup;
            presenter = structuralMPresenter as StructuralModelPresenter3D;
            // Binds the ContainerStorage dependency property to the model's current container
            // storage, so a change in that value runs ContainerStorageChanged.
            Binding binding= new Binding();
            binding.Source = structModel.ContainerStorage;
            this.SetBinding(StructuralPresenterObserver.ContainerStorageProperty, binding);
            // Subscriptions must be attached here and detached in Dispose, with the same handler
            // instances each time; otherwise the model and setup keep raising events into this
            // object.
            this.SetStorageObservers();
            this.SetSetupObserver(); 
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag follows the standard pattern: event handlers are detached only on an
        /// explicit Dispose call, not from a finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.UnsubscribeObserver();
                }
                this.disposed = true;
            }
        }
        #endregion

        /// <summary>
        /// Reads the storage straight from the model rather than from the dependency property, so
        /// it reflects the model's value at the moment of the call.
        /// </summary>
        public IContainerStorage ContainerStorage 
        { 
            get { return structModel.ContainerStorage; } 
        }

        /// <summary>
        /// The presenter's data model, whose DataCollection decides which items are refreshed and
        /// which receive UpdateDataElement calls.
        /// </summary>
        private IDataModel StructuralPresenterDataModel { get; set; }
        #region UnSubscribe

        /// <summary>
        /// Mirrors SetStorageObservers and SetSetupObserver handler for handler; any new
        /// subscription added there needs a matching removal here.
        /// </summary>
        private void UnsubscribeObserver()
        {
            // With no storage there are no containers to detach from, but the setup handlers below
            // are still removed.
            if (ContainerStorage != null)
            {
                IContainer<ICrossSection> css = ContainerStorage.GetContainer<ICrossSection>();
                IContainer<IMember1D> members = ContainerStorage.GetContainer<IMember1D>();
                this.UnRegisterContainerObserversForDataObjectChange(css, OnCssCollectionChanged);
                this.UnRegisterContainerObservers(members, OnMembersCollectionChanged, OnMemberPropertyChanged);
            }
            setup.ViewSettings.HighlitedMembers.CollectionChanged -= HighlightedMembersCollectionChanged;
            setup.ViewSettings.PropertyChanged -= ViewSettingsPropertyChanged;
            // Passes null as the collection handler, matching the registration, so only the
            // per-item palette PropertyChanged handlers are removed.
            UnRegisterCollectionObservers(setup.PaletteSettings.PaletteItems, null, OnPaletteSettingChanged);
            setup.PropertyChanged -= SetupPropertyChanged;
        }
        #endregion

        #region Subscribe to Data Model Changes

        /// <summary>
        /// This method is called when ContainerStorage hass been changed in the observer
        /// </summary>
        private static void ContainerStorageChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the instance is recovered from the sender;
            // SetStorageObservers then reads the storage from the model.
            StructuralPresenterObserver observer = sender as StructuralPresenterObserver;
            if (e.NewValue!=e.OldValue)
            {
                observer.SetStorageObservers();
            }
        }

        /// <summary>
        /// Attaches weak listeners to every existing cross-section and direct PropertyChanged
        /// handlers to every existing member, plus collection-changed handlers so later additions
        /// and removals are tracked.
        /// </summary>
        private void SetStorageObservers()
        {
            // A null storage leaves nothing subscribed; a later storage change reaches this method
            // again through ContainerStorageChanged.
            if (ContainerStorage == null)
                return;
            IContainer<ICrossSection> css = ContainerStorage.GetContainer<ICrossSection>();
            IContainer<IMember1D> members = ContainerStorage.GetContainer<IMember1D>();
            this.RegisterContainerObserversForDataObjectChange(css, OnCssCollectionChanged);
            this.RegisterContainerObservers(members, OnMembersCollectionChanged, OnMemberPropertyChanged);
        }

        /// <summary>
        /// This changes are fired when the values of the numerical data of the Css have been changed.
        /// These Changes do not fire Csses collection changes
        /// </summary>
        private void OnCssObjectChanged(Object sender)
        {
            // Weak events for any non-cross-section sender are ignored.
            if (sender == null || !(sender is ICrossSection))
                return;
            // Finds the members that use the changed cross-section. Each member that is itself
            // shown in the data model is refreshed. Otherwise its design member is refreshed, but
            // only if that design member is shown.
            IList<IMember1D> members = StructuralModelQueryTools.GetMembersWithThatCrossSection(sender as ICrossSection, structModel.ContainerStorage);
            IList<CI.Common.CheckMember.IDesignMember> designMembers = new List<CI.Common.CheckMember.IDesignMember>();
            foreach (var member in members)
            {
                // Example: three members use the section. M1 is in DataCollection, while M2 and M3
                // both map to design member D, which is. M1 is updated, D is updated once for M2,
                // and M3 finds D already in designMembers, so D is not updated twice.
                if (StructuralPresenterDataModel.DataCollection.Contains(member))
                {
                    StructuralPresenterDataModel.UpdateDataElement(member);
                }
                else
                {
                    CI.Common.CheckMember.IDesignMember dm = MemberDesignGroupTools.GetDesignMember(structModel, member);
                    if (dm != null && !designMembers.Contains(dm) && StructuralPresenterDataModel.DataCollection.Contains(dm))
                    {
                        designMembers.Add(dm);
                        StructuralPresenterDataModel.UpdateDataElement(dm);
                    }
                }
            }
            // A single Notify after the loop publishes all the updates together instead of one
            // notification per element.
            StructuralPresenterDataModel.Notify();
        }

        /// <summary>
        /// Handler for receives events. CrossSection
        /// </summary>
        /// <returns>true if the listener handled the event; otherwise false</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only property changes from the GALVENO PropertyChangedEventManager alias are
            // handled. Any other manager gets false back.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                // The sender is the object whose property changed, which OnCssObjectChanged then
                // filters for cross-sections.
                OnCssObjectChanged(sender);
                return true;
            }
            return false;
        }

        /// <summary>
        /// For property changes in a Member.
        /// </summary>
        private void OnMemberPropertyChanged(object sender, PropertyChangedEventArgs arg)
        {
            // Only members are handled. The member is refreshed and notified right away, with no
            // check that it is in DataCollection.
            if (sender is IMember1D)
            {
                StructuralPresenterDataModel.UpdateDataElement(sender as IModelItem);
                StructuralPresenterDataModel.Notify();
                return;
            }
        }

        /// <summary>
        /// Adds observers to CrossSection changes
        /// </summary>
        private void OnCssCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps the set of weak listeners in step as cross-sections are added to or removed
            // from the container.
            RegisterObserverForDataObjectChange(sender, e);
        }

        private void OnMembersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Attaches or detaches OnMemberPropertyChanged for members added to or removed from
            // the container.
            RegisterObservers(sender, e, OnMemberPropertyChanged);
        }

        #endregion

        #region Subcribe to model changes

        private void SetSetupObserver()
        {
            setup.ViewSettings.HighlitedMembers.CollectionChanged += HighlightedMembersCollectionChanged;
            setup.ViewSettings.PropertyChanged += ViewSettingsPropertyChanged;
            // A null collection handler means palette list changes are not observed; only property
            // changes on the items already present trigger a refresh.
            RegisterCollectionObservers(setup.PaletteSettings.PaletteItems, null, OnPaletteSettingChanged);
            setup.PropertyChanged += SetupPropertyChanged;
        }

        private void SetupPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these display flags change how every element is drawn, so they trigger a full
            // refresh; other setup properties are ignored here.
            if (e.PropertyName == "DrawMember1DLabels" || e.PropertyName == "DrawLabelsBackground" ||
                e.PropertyName == "DrawMember2DLabels" || e.PropertyName == "DrawLCSMember1D" ||
                e.PropertyName == "DrawLCSMember2D" || e.PropertyName == "VisibilityStructure" ||
                e.PropertyName == "DrawLabelOnlyCurrentEntity" || e.PropertyName == "DrawMeshOnlyOnCurrentEntity" ||
				e.PropertyName == "DrawNodesLabels" || e.PropertyName == "DrawEndShortening" ||
                e.PropertyName == "DrawDesignMemberLabels")
            {
                StructuralPresenterDataModel.UpdateDataElements(StructuralPresenterDataModel.DataCollection);
                StructuralPresenterDataModel.Notify();
            }
        }

        private void ViewSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These view settings affect all elements, so the whole DataCollection is refreshed.
            if (e.PropertyName == "ViewMember1D" || e.PropertyName == "DesignData")
            {
                StructuralPresenterDataModel.UpdateDataElements(StructuralPresenterDataModel.DataCollection);
                StructuralPresenterDataModel.Notify();
            }
        }

        private void HighlightedMembersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Newly highlighted items are refreshed. The items must be IModelItem, or the Cast
            // throws when ToList enumerates them.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewItems.Count > 0)
            {
                StructuralPresenterDataModel.UpdateDataElements(e.NewItems.Cast<IModelItem>().ToList());
                StructuralPresenterDataModel.Notify();
            }
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null && e.OldItems.Count > 0)
            {
                // When only highlighted members are displayed, an un-highlighted member is updated
                // instead of removed. Example: with DisplayHighlightedMember1D, removing M from
                // the highlight set calls UpdateDataElements([M]); in any other mode it calls
                // RemoveDataElements([M]).
                if (setup.VisibilityStructure == VisibilityStructureEnum.DisplayHighlightedMember1D)
                {
                    StructuralPresenterDataModel.UpdateDataElements(e.OldItems.Cast<IModelItem>().ToList());
                }
                else
                {
                    StructuralPresenterDataModel.RemoveDataElements(e.OldItems.Cast<IModelItem>().ToList());
                }
                StructuralPresenterDataModel.Notify();
            }
        }

        /// <summary>
        /// Any property change on any palette item refreshes every element, since the palette can
        /// affect the look of all of them.
        /// </summary>
        private void OnPaletteSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            StructuralPresenterDataModel.UpdateDataElements(StructuralPresenterDataModel.DataCollection);
            StructuralPresenterDataModel.Notify();
        }

        #endregion

        #region Generals: observers changes in many Data-Objects

        /// <summary>
        /// Attaches the property handler to every item, and the collection handler only when the
        /// collection raises collection changes. Each item must implement INotifyPropertyChanged,
        /// or the foreach cast throws; a collection that is not IEnumerable gives a null and the
        /// foreach throws.
        /// </summary>
        private void RegisterCollectionObservers(Object collection, NotifyCollectionChangedEventHandler colectionChangedHandler, PropertyChangedEventHandler propertyChangedHandler)
        {
            foreach (INotifyPropertyChanged obj in collection as System.Collections.IEnumerable)
            {
                obj.PropertyChanged += propertyChangedHandler;
            }
            if (collection is INotifyCollectionChanged)
            {
                (collection as INotifyCollectionChanged).CollectionChanged += colectionChangedHandler;
            }
        }

        private void RegisterContainerObservers<T>(IContainer<T> container, NotifyCollectionChangedEventHandler colectionChangedHandler, PropertyChangedEventHandler propertyChangedHandler)
            where T:class
        {
            // Every container element is expected to implement INotifyPropertyChanged; if it does
            // not, the as-cast gives null and the subscription throws.
            foreach (var item in container.GetElements().Values)
            {
                (item as INotifyPropertyChanged).PropertyChanged += propertyChangedHandler;
            }
            container.CollectionChanged += colectionChangedHandler;
        }

        /// <summary>
        /// Uses PropertyChangedEventManager weak listeners rather than direct handlers, so
        /// cross-sections hold no strong reference to this observer through these subscriptions.
        /// </summary>
        private void RegisterContainerObserversForDataObjectChange<T>(IContainer<T> container, NotifyCollectionChangedEventHandler colectionChangedHandler)
            where T : class
        {
            foreach (var item in container.GetElements().Values)
            {
                // Elements are cast to ElementBase for the manager call; an element of another
                // type is passed as null.
                PropertyChangedEventManager.AddListener(item as ElementBase, this); 
            }
            container.CollectionChanged += colectionChangedHandler;
        }

        /// <summary>
        /// Keeps direct PropertyChanged subscriptions in step with one container change. Add and
        /// Remove use the items in the event args. Reset has no item lists, so the current contents
        /// are read from the sender.
        /// </summary>
        private void RegisterObservers(Object sender, NotifyCollectionChangedEventArgs e,PropertyChangedEventHandler handler)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (INotifyPropertyChanged obj in e.NewItems as System.Collections.IEnumerable)
                {
                    obj.PropertyChanged += handler;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (INotifyPropertyChanged obj in e.OldItems as System.Collections.IEnumerable)
                {
                    obj.PropertyChanged -= handler;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset from a sender that cannot be enumerated leaves the subscriptions
                // unchanged.
                if (!(sender is System.Collections.IEnumerable) )
                    return;
                foreach (INotifyPropertyChanged obj in sender as System.Collections.IEnumerable)
                {
                    // Removing before adding means an item that was already subscribed ends up
                    // with one handler rather than two; removing a handler that is not attached
                    // does nothing.
                    obj.PropertyChanged -= handler;
                    obj.PropertyChanged += handler;
                }
            }
        }

        /// <summary>
        /// The weak-listener counterpart of RegisterObservers, used for cross-section containers.
        /// </summary>
        private void RegisterObserverForDataObjectChange(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ElementBase obj in e.NewItems as System.Collections.IEnumerable)
                {
                    PropertyChangedEventManager.AddListener((ElementBase)obj, (IWeakEventListener)this);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (ElementBase obj in e.OldItems as System.Collections.IEnumerable)
                {
                    PropertyChangedEventManager.RemoveListener(obj, (IWeakEventListener)this); 
                }
            }
            // On Reset, a listener is added for each cross-section now in the sender.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (!(sender is System.Collections.IEnumerable))
                    return;
                foreach (ElementBase obj in sender as System.Collections.IEnumerable)
                {
                    PropertyChangedEventManager.AddListener(obj,  this); 
                }
            }
        }

        /// <summary>
        /// Removes exactly what RegisterCollectionObservers added for the same collection and
        /// handlers.
        /// </summary>
        private void UnRegisterCollectionObservers(Object collection, NotifyCollectionChangedEventHandler colectionChangedHandler, PropertyChangedEventHandler propertyChangedHandler)
        {
            foreach (INotifyPropertyChanged obj in collection as System.Collections.IEnumerable)
            {
                obj.PropertyChanged -= propertyChangedHandler;
            }
            if (collection is INotifyCollectionChanged)
            {
                (collection as INotifyCollectionChanged).CollectionChanged -= colectionChangedHandler;
            }
        }

        /// <summary>
        /// Detaches the per-element and collection handlers added by RegisterContainerObservers;
        /// elements added since then were subscribed through RegisterObservers.
        /// </summary>
        private void UnRegisterContainerObservers<T>(IContainer<T> container, NotifyCollectionChangedEventHandler colectionChangedHandler, PropertyChangedEventHandler propertyChangedHandler)
            where T:class
        {
            foreach (var item in container.GetElements().Values)
            {
                (item as INotifyPropertyChanged).PropertyChanged -= propertyChangedHandler;
            }
            container.CollectionChanged -= colectionChangedHandler;
        }

        /// <summary>
        /// Removes the weak listeners and the collection handler added by
        /// RegisterContainerObserversForDataObjectChange.
        /// </summary>
        private void UnRegisterContainerObserversForDataObjectChange<T>(IContainer<T> container, NotifyCollectionChangedEventHandler colectionChangedHandler)
            where T : class
        {
            foreach (var item in container.GetElements().Values)
            {
                PropertyChangedEventManager.RemoveListener(item as ElementBase, this); 
            }
            container.CollectionChanged -= colectionChangedHandler;
        }

        private void UnRegisterObservers(Object sender, NotifyCollectionChangedEventArgs e, PropertyChangedEventHandler handler)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (INotifyPropertyChanged obj in e.NewItems as System.Collections.IEnumerable)
                {
                    obj.PropertyChanged += handler;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (INotifyPropertyChanged obj in e.OldItems as System.Collections.IEnumerable)
                {
                    obj.PropertyChanged -= handler;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (!(sender is System.Collections.IEnumerable))
                    return;
                foreach (INotifyPropertyChanged obj in sender as System.Collections.IEnumerable)
                {
                    obj.PropertyChanged -= handler;
                    obj.PropertyChanged += handler;
                }
            }
        }

        #endregion

        /// <summary>
        /// Defaults to null, and every change in the bound value runs ContainerStorageChanged.
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty =
            DependencyProperty.Register("ContainerStorage", typeof(IContainerStorage), typeof(ResultPresenterObserver), new UIPropertyMetadata(null, new PropertyChangedCallback(StructuralPresenterObserver.ContainerStorageChanged)));

      
    }
}
