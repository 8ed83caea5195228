/*
 * On load, calls SetNadVisibility and then hides the FunctionalityCredentials element when the
 * data context is an EC2 concrete view model whose RcsModeler functionality includes
 * NationalAnnex.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace GALVENO.ConcServicePresentation
{
	using GALVENO.Concrete.ServicePoint.AddData;
	using GALVENO.Concrete.SingleCheckProject;
	using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
	using GALVENO.UI.Common;
	/// <summary>
	/// Interaction logic for CodeENDescriptionControl.xaml
	/// </summary>
	public partial class CodeENDescriptionControl : ObjectPresentationControl
	{
		//--------------------------------------------------------------------
		public CodeENDescriptionControl()
		{
			this.InitializeComponent();
		}

		private void ObjectPresentationControl_Loaded(Object sender, RoutedEventArgs e)
		{
			SetNadVisibility();
			if ((this.DataContext as ProjectDataConcreteEC2ViewModel) is ProjectDataConcreteEC2ViewModel pdata && pdata.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.NationalAnnex))
			{
				// Collapsed also removes the element from layout. Otherwise, including when
				// DataContext is null or of another type, the element's visibility is left
				// unchanged.
				FunctionalityCredentials.Visibility = Visibility.Collapsed;
			}
		}

		private void SetNadVisibility()
		{
			if(DataContext == null)
				return;
		}
	}
}
