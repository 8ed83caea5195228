/*
 * On load, hides the NationalCodeCredentials element when the data context is an EC2 concrete view
 * model whose RcsModeler functionality includes NationalAnnex.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace GALVENO.ConcServicePresentation
{
	using GALVENO.Concrete.SingleCheckProject;
	using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
	using GALVENO.UI.Common;

	/// <summary>
	/// Interaction logic for CodeENDefaultsControl.xaml
	/// </summary>
	public partial class CodeENDefaultsControl : ObjectPresentationControl
	{
		//--------------------------------------------------------------------
		public CodeENDefaultsControl()
		{
			this.InitializeComponent();
		}

		#region Event Handlers
		private void ObjectPresentationControl_Loaded(Object sender, RoutedEventArgs e)
		{
			if ((this.DataContext as ProjectDataConcreteEC2ViewModel) is ProjectDataConcreteEC2ViewModel pdata && pdata.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.NationalAnnex))
			{
				// Collapsed also removes the element from layout. In every other case, including a
				// null or differently typed DataContext, the element keeps its current visibility.
				NationalCodeCredentials.Visibility = Visibility.Collapsed;
			}
		}
		#endregion
	}
}
