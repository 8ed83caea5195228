using System.ComponentModel;
using System.Windows;

namespace CI.DataModel
{
	/// <summary>
	/// Hands the property changes of a source to listeners that it holds only weakly.
	/// </summary>
	public class PropertyChangedEventManager : WeakEventManager
	{
		private static PropertyChangedEventManager CurrentManager
		{
			get
			{
				var managerType = typeof(PropertyChangedEventManager);
				var manager = (PropertyChangedEventManager)GetCurrentManager(managerType);
				if (manager == null)
				{
					manager = new PropertyChangedEventManager();
					SetCurrentManager(managerType, manager);
				}

				return manager;
			}
		}

		/// <summary>Adds a listener to the property changes of the source, unless weak events are switched off.</summary>
		public static void AddListener(INotifyPropertyChanged source, IWeakEventListener listener)
		{
			if (CI.Common.OSHelper.DisableWeakEventListening)
			{
				return;
			}

			CurrentManager.ProtectedAddListener(source, listener);
		}

		/// <summary>
		/// Adds a listener to the property changes of a source typed by an interface that does not
		/// promise them (a geometry segment); a source that raises none has nothing to listen to.
		/// </summary>
		public static void AddListener(object source, IWeakEventListener listener)
		{
			if (source is INotifyPropertyChanged notifying)
			{
				AddListener(notifying, listener);
			}
		}

		/// <summary>Removes a listener from the property changes of the source.</summary>
		public static void RemoveListener(INotifyPropertyChanged source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		/// <inheritdoc/>
		protected override void StartListening(object source)
		{
			((INotifyPropertyChanged)source).PropertyChanged += this.OnPropertyChanged;
		}

		/// <inheritdoc/>
		protected override void StopListening(object source)
		{
			((INotifyPropertyChanged)source).PropertyChanged -= this.OnPropertyChanged;
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.DeliverEvent(sender, e);
		}
	}
}
