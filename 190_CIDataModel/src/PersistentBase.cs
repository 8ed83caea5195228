using System;
using System.ComponentModel;
using System.Windows;

namespace CI.DataModel
{
	/// <summary>
	/// Base of the stored objects: tells its listeners of property changes, marks itself modified,
	/// and gets the hooks that run after loading and before storing.
	/// </summary>
	[Serializable]
	public class PersistentBase : Perst.Persistent, IPersistentObj, IWeakEventListener, ICloneable
	{
		[NonSerialized]
		private PropertyChangedEventHandler propertyChanged;

		/// <inheritdoc/>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.propertyChanged += value; }
			remove { this.propertyChanged -= value; }
		}

		/// <summary>Gets whether the object changed since it was last stored or loaded; the object's XML leaves it out.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool IsModified { get; private set; }

		/// <summary>Marks the object changed.</summary>
		public override void Modify()
		{
			this.IsModified = true;
		}

		/// <summary>Called after the object is loaded; the object counts as unchanged then.</summary>
		public override void OnLoad()
		{
			this.IsModified = false;
		}

		/// <summary>Called before the object is stored.</summary>
		public virtual void OnStore()
		{
			this.IsModified = false;
		}

		/// <summary>Tells the listeners that a property changed (null or empty: all of them) and marks the object changed.</summary>
		/// <param name="propertyName">The name of the property.</param>
		public virtual void NotifyPropertyChanged(string propertyName)
		{
			this.Modify();
			this.propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Raises PropertyChanged for the property, without marking the item modified.</summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			this.propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Returns a shallow copy without the original's listeners; a derived item replaces what it must not share.</summary>
		public virtual object Clone()
		{
			var copy = (PersistentBase)this.MemberwiseClone();
			copy.propertyChanged = null;
			return copy;
		}

		/// <summary>Tells the listeners that all properties changed.</summary>
		public void NotifyAllChanges()
		{
			this.NotifyPropertyChanged(string.Empty);
		}

		/// <summary>Detaches every listener of the object's property changes: whoever followed it
		/// (a property view, a handler) no longer hears of its changes.</summary>
		public void UnRegisterEvents()
		{
			this.propertyChanged = null;
		}

		/// <summary>Receives an event from a weak event manager: a property change the object listens to
		/// (its own, as the owner's load groups register) is handled; WPF fails on a listener that
		/// handles none of its manager's events.</summary>
		/// <returns>True where the event was handled.</returns>
		protected virtual bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
		{
			return managerType == typeof(PropertyChangedEventManager);
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			return this.ReceiveWeakEventTo(managerType, sender, e);
		}
	}
}
