/*
 * Code-behind for a WPF presentation control whose layout and bindings come from its XAML; it adds
 * no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using CI.BasicTypes;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using PrideZa.ServicesPresenter.Input;

namespace GALVENO.UI.Concrete.ServicePoint
{
   /// <summary>
   /// Interaction logic for ReinfCreatorRectColumn2Cut.xaml
   /// </summary>
   public partial class ReinfCreatorRectColumn2Cut : ObjectPresentationControl
	{
		public ReinfCreatorRectColumn2Cut()
		{
			// Builds the element tree declared in the XAML.
			this.InitializeComponent();
		}
	}
}
