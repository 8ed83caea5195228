/*
 * A docking page variant with the shared behaviour in MainPageBase. PostInitializeComponent runs
 * after InitializeComponent, so dockingManager, which the DockingManager override returns, is
 * already created by then.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using System.Windows.Controls;
using Unity;

namespace SyneLin.PlugIn.Framework
{
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
	/// <summary>
	/// Interaction logic for MainPage2.xaml
	/// </summary>
	public partial class MainPage2: MainPageBase
#pragma warning restore CS0108 // Member hides inherited member; missing new keyword
	{
		#region Construction and destruction
		public MainPage2(IUnityContainer container, MainPageSetup setup)
			: base(container, setup)
		{
			InitializeComponent();

			PostInitializeComponent();
		}
		#endregion

		public override Telerik.Windows.Controls.RadDocking DockingManager { get { return dockingManager; } }
	}
}
