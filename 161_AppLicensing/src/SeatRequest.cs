/*
 * Holds a feature id, name, flag and requested count, and notifies listeners when the name or flag
 * changes.
 */
using System.ComponentModel;
using PrideZa.License.Seat;

namespace App.Licensing
{
	internal sealed class SeatRequest : INotifyPropertyChanged
	{
		private string myName;
		private int myRequested;
		private FeatureId myId;
		private bool myValue;

		/// <summary>
		/// Id and Requested change silently, raising no PropertyChanged.
		/// </summary>
		public FeatureId Id
		{
			get
			{
				return myId;
			}
			set
			{
				myId = value;
			}
		}
		public int Requested
		{
			get
			{
				return myRequested;
			}
			set
			{
				myRequested = value;
			}
		}

		public string Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
				RaisePropertyChanged("Name");
			}
		}

		public bool Value
		{
			get
			{
				return myValue;
			}
			set
			{
				// Raises the event even when the value is unchanged.
				myValue = value;
				RaisePropertyChanged("Value");
			}
		}

		/// <summary>
		/// No listener can exist yet, so these assignments raise nothing.
		/// </summary>
		public SeatRequest(FeatureId id, string name, bool value, int reqruest)
		{
			Id = id;
			Name = name;
			Value = value;
			Requested = reqruest;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string name)
		{
			// The local copy keeps a handler removed after the null check from being invoked as
			// null.
			PropertyChangedEventHandler propertyChanged = PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
