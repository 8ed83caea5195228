using System.Windows;
using CI.Geometry2D;
using GALVENO.UI.Services.Prestress.Presenters.FergusonPresenter;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	public partial class FergusonControlPointPresenter
	{
		public FergusonControlPointPresenter()
		{
			InitializeComponent();
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			// Only a new, non-null model rebuilds the view model; setting the same model again
			// does nothing.
			if (newValue != null && oldValue != newValue)
			{
				FergusonControlPoint fergusonControlPoint = newValue as FergusonControlPoint;

				// A NaN next direction gets no visible row: zero height and a collapsed line.
				if (double.IsNaN(fergusonControlPoint.NextDirection))
				{
					this.nextDirection.Height = new GridLength(0);
					this.nextDirectionLine.Visibility = Visibility.Collapsed;
				}

				this.DataContext = new FergusonControlPointViewModel(fergusonControlPoint);
			}
		}
	}
}
