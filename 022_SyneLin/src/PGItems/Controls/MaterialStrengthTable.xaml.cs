/*
 * Code-behind for a user control that only loads its markup in the constructor.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SyneLin.PGItems.Controls
{
	public partial class MaterialStrengthTable : UserControl
	{
		public MaterialStrengthTable()
		{
			InitializeComponent();
		}
	}
}
