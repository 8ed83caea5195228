using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	public partial class ChapterPrestressEffects : HtmlProtocolChapter
	{
		/// <summary>
		/// The result.
		/// </summary>
		private ResultCheckViewModel result;

		/// <summary>
		/// Initializes instance of the <see cref="ChapterPrestressEffects"/> class.
		/// </summary>
		public ChapterPrestressEffects() : base()
		{
			// The table is rebuilt whenever the data context changes.
			DataContextChanged += OnDataContextChanged;
		}



		/// <summary>
		/// The cast yields null for any other sender type, which would throw here.
		/// </summary>
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as ChapterPrestressEffects).SetItemsSource();
		}
	}
}
