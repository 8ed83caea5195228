/*
 * Code-behind for a WPF TableRowGroup whose rows are declared in the XAML half of this partial
 * class. The code here holds no state, takes no data and only loads that markup when the object is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.UI.Common.HtmlProtocol;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol.Converter;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.SyneLinModelLibrary;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Scene;
using PrideZa.Plugin;
using GALVENO.LibrariesPresentationControler;
using GALVENO.UI.Common;
using GALVENO.UI.WpfControlLibrary;
using GALVENO.GeomItemPresentation;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// Interaction logic for TableBrittleFailureResistanceExplanation.xaml
	/// </summary>
	public partial class TableBrittleFailureResistanceExplanation : TableRowGroup
	{
		/// <summary>
		/// InitializeComponent must run in the constructor; without it the markup is never loaded
		/// and the row group stays empty.
		/// </summary>
		public TableBrittleFailureResistanceExplanation()
		{
			InitializeComponent();

		}

	}
}
