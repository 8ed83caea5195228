using CI.Common;

namespace PrideZa.SMember.ViewModels.Materials
{
	/// <summary>
	/// One point of Material diagram
	/// </summary>
	public class MaterialDiagramPoint: NotifyPropertyChangedImpl
	{
		public MaterialDiagramPoint(double eps = 0, double sigma = 0, bool isBasePoint = false)
		{
			Eps = eps;
			Sigma = sigma;
			IsBasePoint = isBasePoint;
			// A new point starts with the valid message while IsValid is still false, until
			// ValidatePoints runs.
			ErrorMsg = Resource.SMemberMaterialResults_PointValidMsg;
		}

		private double eps = 0;
		/// <summary>
		/// Gets or sets the eps.
		/// </summary>
		/// <value>The eps.</value>
		public double Eps {
			get => eps;
			set
			{
				eps = value;
				// The notified name is a resource string rather than "Eps", so any change counts
				// as a generic change event and triggers the dialog's sort and validate.
				NotifyPropertyChanged(Resource.SMemberMaterialResults_EpsSigmaChanged);
			}
		}

		private double sigma = 0;
		/// <summary>
		/// Gets or sets the sigma.
		/// </summary>
		/// <value>The sigma.</value>
		public double Sigma
		{
			get => sigma;
			set
			{
				sigma = value;
				NotifyPropertyChanged(Resource.SMemberMaterialResults_EpsSigmaChanged);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this is the base point.
		/// </summary>
		/// <value><c>true</c> if this is the base point; otherwise, <c>false</c>.</value>
		public bool IsBasePoint { get; set; } = false;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is valid.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid { get; set; }

		/// <summary>
		/// Gets or sets the error MSG.
		/// </summary>
		/// <value>The error MSG.</value>
		public string ErrorMsg { get; set; }
	}
}
