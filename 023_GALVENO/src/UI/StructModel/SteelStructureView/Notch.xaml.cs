/*
 * Presentation control whose constructor only loads its XAML; StructModule registers it under the
 * Notch key.
 */
using System.Windows;
using System.Windows.Controls;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.StructModel.SteelStructureView
{
	/// <summary>
	/// Interaction logic for Notch.xaml
	/// </summary>
	public partial class Notch : GALVENO.UI.Common.ObjectPresentationControl
	{
		public Notch()
		{
			this.InitializeComponent();
		}
	}
}
