using System;
using System.ComponentModel;
using PrideZa.License.Seat;

namespace Licensing
{
    /// <summary>
    /// Wraps another feature and passes its identity properties through unchanged, and adds a
    /// request flag that raises change notifications; availability is fixed when the object is
    /// built.
    /// </summary>
    internal class RequestedFeature : IRequestedFeature, IFeature, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly IFeature _feature;

        /// <summary>
        /// Set only in the constructor, so Available never changes afterwards.
        /// </summary>
        private bool wasAvailableBefore;

        private bool requested;

        public RequestedFeature(IFeature feature, bool wasAvailableBefore, bool requested)
        {
            // A null feature is accepted here and throws NullReferenceException only when an
            // IFeature property is read.
            this._feature = feature;
            this.wasAvailableBefore = wasAvailableBefore;
            this.requested = requested;
        }


        /// <summary>
        /// Builds a new Feature from the id and hands it to the other constructor.
        /// </summary>
        public RequestedFeature(FeatureId id, bool wasAvailableBefore, bool requested)
            : this(new Feature(id), wasAvailableBefore, requested)
        {
          
        }

        #region IFeature implementation

        public FeatureId Id
        {
            get
            {
                return _feature.Id;
            }
        }

        public FeatureType Type
        {
            get
            {
                return _feature.Type;
            }
        }

        public string FeatureName
        {
            get
            {
                return _feature.FeatureName;
            }
        }

        public int[] Modules
        {
            get
            {
                return _feature.Modules;
            }
        }
        #endregion IFeature implementation

        #region IRequestedFeature implementation

        public bool CanBeReserved
        {
            get
            {
                // Every instance reports true, whatever its availability or request state.
                return true;
            }
        }

        public bool Available
        {
            get
            {
                return this.wasAvailableBefore;
            }
        }

        public bool Requested
        {
            get 
            {
                return this.requested;
            }

            set
            {
                this.requested = value;
                // Raised on every set, even when the value is unchanged, so listeners get a
                // notification for each assignment.
                OnPropertyChanged(nameof(Requested));
            }
        }

        #endregion IRequestedFeature implementation
        #region INotifyPropertyChanged implementation 

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first keeps a handler that unsubscribes on another thread
            // between the check and the call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion INotifyPropertyChanged implementation 


    }
}
