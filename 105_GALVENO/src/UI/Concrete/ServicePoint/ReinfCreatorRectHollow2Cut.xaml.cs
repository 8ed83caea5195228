/*
 * Hides the stirrup edge length label, value and unit inside the nested ReinfCreatorRectGrid when
 * this control loads, so that row does not appear for this section type.
 */
using System.Windows;
using System.Windows.Controls;
using CI.BasicTypes;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
   /// <summary>
   /// Interaction logic for ReinfCreatorRectHollow2Cut.xaml
   /// </summary>
   public partial class ReinfCreatorRectHollow2Cut : ObjectPresentationControl
	{
		public ReinfCreatorRectHollow2Cut()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Collapses them on every load; nothing here makes them visible again.
		/// </summary>
		private void Reinforcement_for_rectangle_Loaded(object sender, RoutedEventArgs e)
		{
			this.ReinfCreatorRectGrid.stirrupEdgeLen.Visibility = Visibility.Collapsed;
			this.ReinfCreatorRectGrid.stirrupEdgeLenValue.Visibility = Visibility.Collapsed;
			this.ReinfCreatorRectGrid.stirrupEdgeLenUnit.Visibility = Visibility.Collapsed;
		}
	}
}
