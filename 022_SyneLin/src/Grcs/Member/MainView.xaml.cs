/*
 * Headered panel code-behind that initializes state from its view-state panel after loading XAML
 * and lets assembly code insert root children.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls;

namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// Represents the main view of GRCD.
    /// </summary>
	public partial class MainView : HeaderedPanel
	{
		public MainView()
		{
			InitializeComponent();
			InitState(viewStatePanel);
		}
        internal void InsertChild(int index, UIElement e)
        {
            Root.Children.Insert(index, e);
        }
	}
}
