/*
 * Code-behind for a ListView subclass; the constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel;
using GALVENO.Loading;
using CI.DataModel;
using System.Runtime.CompilerServices;

namespace GALVENO.UI.StructModel
{
	public partial class CSSListView : ListView
	{
		public CSSListView()
		{
			this.InitializeComponent();
		}
	}
}
