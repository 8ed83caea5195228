/*
 * Fills the navigator with one expanded NavigatorGroup per plug-in from IPlugInAdmin when the
 * control loads and clears it when it unloads. The bLoaded flag pairs these events, so a repeated
 * Loaded does not add duplicate groups and Unloaded clears only once. The button style comes from
 * the application resource "NavigatorButton" when one exists, otherwise from the control's own
 * "NavBtn".
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// Interaction logic for NavigatorControl.xaml
	/// </summary>
	public partial class NavigatorControl: UserControl
	{
		#region Construction and destruction
		public NavigatorControl(IPlugInAdmin plugIns)
		{
			InitializeComponent();

			Loaded += new RoutedEventHandler(UserControl_Loaded);
			Unloaded += new RoutedEventHandler(UserControl_Unloaded);

			myPlugIns = plugIns;

			// Application.Current is checked first, and the application style is taken only if
			// that key is present.
			if (Application.Current != null && Application.Current.Resources.Contains(NameStyle))
			{
				myButtonStyle = (Style)Application.Current.Resources[NameStyle];
			}
			if (myButtonStyle == null)
			{
				myButtonStyle = (Style)Resources["NavBtn"];
			}
		}
		#endregion

		private bool bLoaded = false;
		private IPlugInAdmin myPlugIns;
		private Style myButtonStyle;

		private const string NameStyle = "NavigatorButton";

		#region Methods 

		private void Initialize()
		{
			// With no plug-in admin the navigator stays empty.
			if (myPlugIns != null)
			{
				foreach (IPlugIn item in myPlugIns.PlugIns)
				{
					InitializePlugIn(item);
				}
			}
		}

		private void Release()
		{
			myLayout.Items.Clear();
		}

		private void InitializePlugIn(IPlugIn pgin)
		{
			NavigatorGroup group = new NavigatorGroup() { PlugIn = pgin, IsExpanded = true };
			myLayout.Items.Add(group);
		}
		#endregion

		#region Event handler
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (bLoaded == false)
			{
				Initialize();

				bLoaded = true;
			}
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			// After clearing, the next Loaded rebuilds the groups from the current plug-in list.
			if (bLoaded == true)
			{
				bLoaded = false;
				Release();
			}
		}
		#endregion
	}
}
