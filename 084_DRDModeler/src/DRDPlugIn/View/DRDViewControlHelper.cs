using System.ComponentModel;
using System.Windows;

namespace DRDModeler.DRDPlugIn.View
{
	/// <summary>
	/// Helpers of the DRD editor's check views.
	/// </summary>
	public static class DRDViewControlHelper
	{
		/// <summary>
		/// True where the view is being shown by a designer (WPF's design mode), not by the running
		/// program: the views then keep the columns that the program hides.
		/// </summary>
		public static bool IsInDesignMode()
		{
			return DesignerProperties.GetIsInDesignMode(new DependencyObject());
		}
	}
}
