/*
 * Code-behind for a WPF TableRowGroup whose content is declared in the XAML half of this partial
 * class. It has no fields, bindings or data input of its own and only loads that markup during
 * construction.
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
	/// Interaction logic for TableBrittleFailureSummaryExplanation.xaml
	/// </summary>
	public partial class TableBrittleFailureSummaryExplanation : TableRowGroup
	{
		/// <summary>
		/// InitializeComponent has to be called here, because skipping it leaves the row group
		/// without the rows defined in its markup.
		/// </summary>
		public TableBrittleFailureSummaryExplanation()
		{
			InitializeComponent();
		
			}
	  }
	}
