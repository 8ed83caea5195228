/*
 * Holds one row of internal-force data: combination name, beam name and end, and the six force and
 * moment components N to Mz. Setters of the names and components raise PropertyChanged with their
 * own property name; IndexRow and BeamBegEnd do not.
 */
using System.ComponentModel;

namespace DRDModeler.DRDPlugIn
{
	public class LoadEffectCSVDataVM : INotifyPropertyChanged
	{
		private string combiName;
		private string beamName;
		private string beamBegEnd;
		private double myN;
		private double myVy;
		private double myVz;
		private double myMx;
		private double myMy;
		private double myMz;
		public LoadEffectCSVDataVM()
		{
		}
		public int IndexRow { get; set; }
		public string CombiName
		{
			get
			{
				return this.combiName;
			}
			set
			{
				this.combiName = value;
				OnPropertyChanged("CombiName");
			}
		}
		public string BeamName
		{
			get
			{
				return this.beamName;
			}
			set
			{
				this.beamName = value;
				OnPropertyChanged("BeamName");
			}
		}
		/// <summary>
		/// Recomputed on each read from beam name and end through
		/// InternalForcesCSVDataProvider.GetHashBeamName, so it tracks both without being stored.
		/// </summary>
		public string BeamNameHash
		{
			get
			{
				return InternalForcesCSVDataProvider.GetHashBeamName(this.beamName, this.beamBegEnd);
			}
		}
		public string BeamBegEnd
		{
			get
			{
				return this.beamBegEnd;
			}
			set
			{
				this.beamBegEnd = value;
			}
		}
		public double N
		{
			get
			{
				return this.myN;
			}
			set
			{
				this.myN = value;
				OnPropertyChanged("N");
			}
		}
		public double Vy
		{
			get
			{
				return this.myVy;
			}
			set
			{
				this.myVy = value;
				OnPropertyChanged("Vy");
			}
		}
		public double Vz
		{
			get
			{
				return this.myVz;
			}
			set
			{
				this.myVz = value;
				OnPropertyChanged("Vz");
			}
		}
		public double Mx
		{
			get
			{
				return this.myMx;
			}
			set
			{
				this.myMx = value;
				OnPropertyChanged("Mx");
			}
		}
		public double My
		{
			get
			{
				return this.myMy;
			}
			set
			{
				this.myMy = value;
				OnPropertyChanged("My");
			}
		}
		public double Mz
		{
			get
			{
				return this.myMz;
			}
			set
			{
				this.myMz = value;
				OnPropertyChanged("Mz");
			}
		}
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
		/// <summary>
		/// Beam "B1" with end "Beg" gives "B1-Beg"; a null part adds an empty string, leaving for
		/// example "B1-".
		/// </summary>
		public override string ToString()
		{
			return this.beamName + "-" + this.beamBegEnd;
		}
	}
}
