/*
 * Code-behind that reacts to each new FergusonControlPoint model. It collapses the next-direction
 * row when NextDirection is NaN and restores the row otherwise. It then wraps the point in a view
 * model set as DataContext.
 */
using System.Windows;
using CI.Geometry2D;
using GALVENO.UI.Services.Prestress.Presenters.FergusonPresenter;

namespace GALVENO.UI.Services.Prestress.Presenters
{
	public partial class FergusonControlPointPresenter
	{
		/// <summary>
		/// Row height saved just before the first collapse so it can be restored later. While it is
		/// still null, the restore branch is skipped because the row has never left its XAML
		/// height.
		/// </summary>
		private GridLength? nextDirectionHeight;

		public FergusonControlPointPresenter()
		{
			InitializeComponent();
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue != null && oldValue != newValue)
			{
				FergusonControlPoint fergusonControlPoint = newValue as FergusonControlPoint;

				if (double.IsNaN(fergusonControlPoint.NextDirection))
				{
					if (this.nextDirectionHeight == null)
					{
						this.nextDirectionHeight = this.nextDirection.Height;
					}
					this.nextDirection.Height = new GridLength(0);
					this.nextDirectionLine.Visibility = Visibility.Collapsed;
				}
				else if (this.nextDirectionHeight.HasValue)
				{
					this.nextDirection.Height = this.nextDirectionHeight.Value;
					this.nextDirectionLine.Visibility = Visibility.Visible;
				}

				this.DataContext = new FergusonControlPointViewModel(fergusonControlPoint);
			}
		}
	}
}
