/*
 * Keeps an observable list of design beam view models alongside a map from beam Id to view model,
 * tracks the selected beam and forwards change notifications. CreateInstance builds it: it wraps
 * every IDesignBeam of the given container, fills the map, passes the map's values as the initial
 * items, then sets each item's parent and subscribes to its changes. AddNewDesignBeam and
 * RemoveDesignBeam keep the list, map, parent link and subscription in step. Property changes of
 * the items and of the list itself reach listeners through DesignBeamPropertyChanged.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Services.Prestress.Properties;
using SyneLin.WsBasicTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
	[Obsolete]
	public class DesignBeamsViewModel : ObservableCollection<DesignBeamViewModel>, IDisposable
	{
		public event PropertyChangedEventHandler DesignBeamPropertyChanged;

		/// <summary>
		/// After a line break, appends the detail text for member names when the project's modeler
		/// offers ShowMemberName, and the detail text for member numbers otherwise.
		/// </summary>
		public string MembersToolTip
		{
			get
			{
				var toolTip = Resources.ListMembersTT;
                if (mainViewModel.Project.Modeler.GetFunctionality().Contains(TDFunction.ShowMemberName))
                {
					toolTip += "\n";
					toolTip += Resources.ListMembersDetailNameTT;
				}else
				{
					toolTip += "\n";
					toolTip += Resources.ListMembersDetailNumberTT;
				}
				return toolTip;
			}
		}

		private bool disposed = false;
		private IContainerStorage containerStorage;
		private IDictionary<int, DesignBeamViewModel> designBeamsViewMap;
		private Unity.IUnityContainer container;
		private IModeler modeler;
		private DesignBeamViewModel selectedBeam;
		private Window mainWindow;
		private TendonDesignerViewModel mainViewModel;

		/// <summary>
		/// The base constructor fills the list from the map's values, so both start with the same
		/// view models.
		/// </summary>
		private DesignBeamsViewModel(IContainerStorage containerStorage, Unity.IUnityContainer container, CI.DataModel.IContainer designBeams, IDictionary<int, DesignBeamViewModel> designBeamsViewMap, IModeler modeler, Window window, TendonDesignerViewModel mainViewModel) // base on constructor parent class
			: base(designBeamsViewMap.Values)
		{
			this.containerStorage = containerStorage;
			this.DesignBeams = designBeams;
			this.designBeamsViewMap = designBeamsViewMap;
			this.container = container;
			this.modeler = modeler;
			this.mainWindow = window;
			this.mainViewModel = mainViewModel;

			((INotifyCollectionChanged)designBeams).CollectionChanged += OnCollectionChanged;
			// Subscribing to the list's own PropertyChanged means its notifications, such as
			// ActualDesignBeam, are forwarded through DesignBeamPropertyChanged as well.
			PropertyChanged += MyPropertyChanged;
		}
		
		public delegate void SelectionChangeEventHandler(object sender, DesignBeamViewModel oldValue, DesignBeamViewModel newValue);

		public event SelectionChangeEventHandler SelectionChanged;

		public DesignBeamViewModel ActualDesignBeam
		{
			get
			{
				return selectedBeam;
			}

			set
			{
				// Assigning the beam that is already selected raises nothing.
				if (selectedBeam != value)
				{
					DesignBeamViewModel oldDesignBeam = selectedBeam;
					selectedBeam = value;

					// Without a SelectionChanged subscriber the selection is stored and only the
					// ActualDesignBeam notification is raised.
					if (this.SelectionChanged != null)
					{
						// While the SelectionChanged handlers run with the old and new beam, a
						// wait cursor replaces the current override, which is put back after the
						// notification.
						var oldCursor = Mouse.OverrideCursor;
						Mouse.OverrideCursor = Cursors.Wait;
						this.SelectionChanged(this, oldDesignBeam, selectedBeam);
						OnPropertyChanged(new PropertyChangedEventArgs("ActualDesignBeam"));
						Mouse.OverrideCursor = oldCursor;
					}
					else
						OnPropertyChanged(new PropertyChangedEventArgs("ActualDesignBeam"));
				}
			}
		}

		public CI.DataModel.IContainer DesignBeams { get; private set; }

        public TendonDesignerViewModel MainViewModel
        {
			get { return mainViewModel; }
        }

		public static DesignBeamsViewModel CreateInstance(IContainerStorage containerStorage, Unity.IUnityContainer container, CI.DataModel.IContainer designBeams, IModeler modeler, Window window, TendonDesignerViewModel mainViewModel)
		{
			IDictionary<int, DesignBeamViewModel> newDesignBeamsMap = new Dictionary<int, DesignBeamViewModel>();

			// Dictionary.Add throws ArgumentException if two design beams share an Id.
			Action<DesignBeamViewModel> action = delegate(DesignBeamViewModel item) { newDesignBeamsMap.Add(item.DesignBeam.Id, item); };
			CreateDesignBeamsViewModels(containerStorage, container, designBeams, action, modeler, window);

			DesignBeamsViewModel designBeamsViewModel = new DesignBeamsViewModel(containerStorage, container, designBeams, newDesignBeamsMap, modeler, window, mainViewModel);

			foreach (var designBeam in designBeamsViewModel)
			{
				designBeam.SetParent(designBeamsViewModel);
				designBeam.PropertyChanged += designBeamsViewModel.MyPropertyChanged;
			}

			return designBeamsViewModel;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		public void SelectDesignBeam(int id)
		{
			DesignBeamViewModel db;
			// An Id that is not in the map clears the selection to null.
			if (designBeamsViewMap.TryGetValue(id, out db)) ActualDesignBeam = db;
			else ActualDesignBeam = null;
		}

		private void RefreshIndexes()
		{
			foreach (var item in this)
			{
				// Every item is notified after an add or remove so that bindings re-read Index on
				// the changed list.
				item.NotifyPropertyChanged("Index"); //update Index property  
			}
		}

		private static void CreateDesignBeamsViewModels(IContainerStorage containerStorage, Unity.IUnityContainer container, IEnumerable designBeams, Action<DesignBeamViewModel> action, IModeler modeler, Window window)
		{
			// The foreach casts each element to IDesignBeam and throws InvalidCastException for
			// any other element type.
			foreach (IDesignBeam designBeam in designBeams)
			{
				action(new DesignBeamViewModel(containerStorage, container, designBeam, modeler, window, 0.0d));
			}
		}

		private void Dispose(bool disposing)
		{
			// The flag makes repeat calls do nothing, and only the list's own PropertyChanged and
			// the container's CollectionChanged handlers are detached.
			if (!this.disposed)
			{
				if (disposing)
				{
					PropertyChanged -= MyPropertyChanged;
					((INotifyCollectionChanged)DesignBeams).CollectionChanged -= OnCollectionChanged;
				}
				disposed = true;
			}
		}

		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
		}

		// helpers
		internal void AddNewDesignBeam(DesignBeamViewModel item)
		{
			item.SetParent(this);
			Add(item);
			// A duplicate Id makes this Add throw ArgumentException.
			designBeamsViewMap.Add(item.DesignBeam.Id, item);
			item.PropertyChanged += MyPropertyChanged;
			RefreshIndexes();
		}

		internal void RemoveDesignBeam(DesignBeamViewModel item)
		{
			// The parent link and the forwarding subscription are removed before Release, so the
			// released item no longer reaches this list's listeners.
			item.SetParent(null);
			item.PropertyChanged -= MyPropertyChanged;
			item.Release();
			designBeamsViewMap.Remove(item.DesignBeam.Id);
			Remove(item);
			RefreshIndexes();
		}

		private void MyPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var handler = DesignBeamPropertyChanged;
			if (handler != null)
			{
				// The original sender and event args travel inside
				// ForwardedPropertyChangedEventArgs, while this list is the event's sender.
				handler(this, new ForwardedPropertyChangedEventArgs(e.PropertyName, sender, e));
			}
		}
	}
}
