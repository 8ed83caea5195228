/*
 * A flow-document section that lists the items of a result class under a header. The constructor
 * sets the header to a limit-state label chosen from the result class type. Each later data
 * context that is an IResultClass rebinds the list to its items and rebuilds the header with the
 * class name appended.
 */
using GALVENO.UI.StructModel.Properties;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	using GALVENO.StructModel.Loading;
	using GALVENO.UI.Common;

	using DataModel;
	using CI.DataModel;

	/// <summary>
	/// Interaction logic for CombiListPresenter.xaml
	/// </summary>
	public partial class CombiListPresenter : System.Windows.Documents.Section
	{
		private TypeResultsClass typeResultsClass;

		public CombiListPresenter(TypeResultsClass typeResultsClass)
		{
			this.InitializeComponent();

			this.typeResultsClass = typeResultsClass;
			this.SetTextRC();

			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetTextRC()
		{
			// ULSSeismic shares the ULS label; a type not listed here leaves the header text
			// unchanged.
			switch (typeResultsClass)
			{
				case TypeResultsClass.SLS:
					this.TextHeader.Text = Properties.Resources.Serviceabilitylimitstate + " : ";
					break;
				case TypeResultsClass.SLSFreq:
					this.TextHeader.Text = Properties.Resources.SLSFreq + " : ";
					break;
				case TypeResultsClass.SLSFatigue:
					this.TextHeader.Text = Properties.Resources.Fatigue + " : ";
					break;
				case TypeResultsClass.SLSQuaziPerm:
					this.TextHeader.Text = Properties.Resources.SLSQuaziP + " : ";
					break;
				case TypeResultsClass.SLSCharact:
					this.TextHeader.Text = Properties.Resources.SLSChar + " : ";
					break;
				case TypeResultsClass.ULSSeismic:
				case TypeResultsClass.ULS:
					this.TextHeader.Text = Properties.Resources.Ultimatelimitstate + " : ";
					break;
				case TypeResultsClass.ULSAccidental:
					this.TextHeader.Text = Properties.Resources.Accidental + " : ";
					break;
			}
		}
		private void SetItemsSource()
		{
			// A data context that is not an IResultClass leaves the current items and header in
			// place.
			IResultClass model = this.DataContext as IResultClass;
			if (model != null)
			{
				if (model.Items != null)
				{
					this.sectionListControl.ItemsSource = model.Items;
				}

				// The label is rebuilt first so repeated data context changes don't stack names,
				// e.g. ULS with name CO1 gives the ULS label, " : " and CO1.
				this.SetTextRC();
				this.TextHeader.Text = this.TextHeader.Text + model.Name;
			}
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as CombiListPresenter).SetItemsSource();
		}
	}
}
