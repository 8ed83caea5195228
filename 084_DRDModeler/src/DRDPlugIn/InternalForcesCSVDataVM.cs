/*
 * Holds the state of an internal-forces CSV view: the current forces list, the load and beam row
 * collections, an add-to-existing-load flag and the next id. All are plain auto-properties, so
 * bindings see a change only when a caller invokes OnPropertyChanged by hand.
 */
using SyneLin.WsBase;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DRDModeler.DRDPlugIn
{
	public class InternalForcesCSVDataVM : INotifyPropertyChanged
	{
		public InternalForcesCSVDataVM(DiViewModelList<InternalForcesDataVM> CurrentInternalForces, int nextId)
		{
		}
		public DiViewModelList<InternalForcesDataVM> CurrentInternalForces { get; set; }
		public ObservableCollection<LoadEffectCSVDataVM> Loads { get; set; }
		public bool AddToExistingLoad { get; set; }
		public List<LoadEffectCSVDataVM> Beams { get; set; }
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Copying the handler to a local first keeps a concurrent unsubscribe from nulling it
		/// between the check and the call.
		/// </summary>
		public void OnPropertyChanged(string name)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
		public int NextId { get; set; }
	}
}
