/*
 * Code-behind for a ribbon group whose constructor only loads the content defined in XAML through
 * InitializeComponent.
 */
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;
using PrideZa.SMember.ViewModels;
using System.Windows.Markup;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for EditMaterialGroup.xaml
	/// </summary>
	public partial class EditMaterialGroup : RadRibbonGroup
    {
		public EditMaterialGroup()
		{
            InitializeComponent();
        }
	}
}
