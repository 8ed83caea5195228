/*
 * ListView subclass whose constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	public partial class NotchListView : ListView
	{
		public NotchListView ()
		{
			this.InitializeComponent();
		}
	}
}
