using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Prism.Events;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Common DI enabled abstract model.
    /// </summary>
    public class DiViewModelBase : INotifyPropertyChanged
    {
        private IUnityContainer myContainer;
        private IEventAggregator myEventAggregator;

        /// <summary>
        /// Contructor with DI container.
        /// </summary>
        /// <param name="container"></param>
        public DiViewModelBase(IUnityContainer container)
        {
            this.myContainer = container;
        }


        /// <summary>
        /// Unity container.
        /// </summary>
        public IUnityContainer Container
        {
            get
            {
                return myContainer;
            }
        }

        /// <summary>
        /// Application event aggregator
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get
            {
                // Resolved on first access and cached, so IEventAggregator must be registered by
                // then.
                if (this.myEventAggregator == null)
                    myEventAggregator = this.myContainer.Resolve<IEventAggregator>();
                return myEventAggregator;
            }
        }

        /// <summary>
        /// True if the model is editable.
        /// </summary>
        public virtual bool IsEditable
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Thread-safe way  notify the parent view the model is changed. 
        /// -> thread-safe NotifyPropChange 
        /// </summary>
        /// <param name="propertyName">Property name that is changed.</param>
        protected void NotifyPropChangeThreadSafe(string propertyName)
        {
            // With no subscribers, nothing is queued on the dispatcher.
            if (PropertyChanged == null)
            {
                return;
            }

            // The event is raised later on the UI dispatcher, not synchronously. Without a WPF
            // Application the notification is dropped.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new System.Threading.ThreadStart(() => OnPropertyChanged(propertyName)));
            }
        }

        /// <summary>
        /// The delayed notification (084's settings view models call it so): the same as
        /// <see cref="NotifyPropChangeThreadSafe"/>, raised later on the UI dispatcher.
        /// </summary>
        protected void PropertyChangedDelay(string propertyName)
        {
            NotifyPropChangeThreadSafe(propertyName);
        }

        /// <summary>
        /// Event sent on a property of the model changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Trigger PropertyChanged event. Shuld be called in Set in a property where the change occured.
        /// </summary>
        /// <param name="name">Name of the property in which the change occured.</param>
        protected void NotifyPropertyChanged(string name)
        {
            OnPropertyChanged(name);
        }

        /// <summary>
        /// Trigger PropertyChanged event. Shuld be called in Set in a property where the change occured.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local, so an unsubscribe between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Trigger PropertyChanged event for the property that the expression reads (101's DissipativeItemVM calls it so).
        /// </summary>
        protected void OnPropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> property)
        {
            OnPropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
        }
    }
}
