using System;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace SyneLin.WsBase
{
    /// <summary>
    /// This type defines type of brige. This class is used for definition of settings for different types or bridges. Cannot be used yet.
    /// </summary>
    [Serializable, DataContract]
    public class ContainerUserTypeOfBridge : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field, so that setting Name can raise PropertyChanged.
        /// </summary>
        private string myName;

		public ContainerUserTypeOfBridge()
        {
        }

        public ContainerUserTypeOfBridge(int id, string name, bool isTraffic)
        {
            Id = id;
            Name = name;
            IsTraffic = isTraffic;
        }

        /// <summary>
        /// Id of type of brige.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Name of the type of bridge.
        /// </summary>
        [DataMember]
        public string Name { 
            get{ return myName;}
            // Raises PropertyChanged on every assignment, even when the value is unchanged. Id and
            // IsTraffic raise nothing.
            set
            {
                myName = value;
                OnPropertyChanged("Name");
            } 
        }

        /// <summary>
        /// Determins if it is traffic type. There are two options: traffic type and structure type of bridge.
        /// </summary>
        [DataMember]
        public bool IsTraffic { get; set; }

        #region PropertyChanged Support

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so callers can raise a change for any property name. Does nothing without
        /// subscribers.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
