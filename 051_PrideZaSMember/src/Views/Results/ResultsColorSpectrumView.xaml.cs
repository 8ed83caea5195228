/*
 * User control that loads its XAML and then turns on IsShrinkOnZoomToFitEnabled for its
 * mySceneControl.
 */
using System.Windows.Controls;
using PrideZa.SMember.ViewModels.Results;

namespace PrideZa.SMember.Views.Results
{
	/// <summary>
	/// Interaction logic for ResultsColorSpectrumView.xaml
	/// </summary>
	public partial class ResultsColorSpectrumView : UserControl
	{
		public ResultsColorSpectrumView()
		{
			InitializeComponent();

			this.mySceneControl.IsShrinkOnZoomToFitEnabled = true;
		}
	}
}
