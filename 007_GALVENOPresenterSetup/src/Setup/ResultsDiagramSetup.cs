using CI.Common;

namespace GALVENO.PresenterSetup.Setup
{
	/// <summary>
	/// How the result diagrams are drawn along the members: their scale and offset, and their labels.
	/// </summary>
	public class ResultsDiagramSetup : NotifyPropertyChangedImpl
	{
		private bool showLabels = true;
		private bool showLabelsBackground;
		private double scale = 1.0;
		private double offset;

		public bool ShowLabels
		{
			get { return showLabels; }
			set { if (showLabels != value) { showLabels = value; OnPropertyChanged(); } }
		}

		public bool ShowLabelsBackground
		{
			get { return showLabelsBackground; }
			set { if (showLabelsBackground != value) { showLabelsBackground = value; OnPropertyChanged(); } }
		}

		public double Scale
		{
			get { return scale; }
			set { if (scale != value) { scale = value; OnPropertyChanged(); } }
		}

		public double Offset
		{
			get { return offset; }
			set { if (offset != value) { offset = value; OnPropertyChanged(); } }
		}
	}
}
