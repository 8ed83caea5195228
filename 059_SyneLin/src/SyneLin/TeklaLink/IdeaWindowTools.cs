/*
 * Runs dialog code against the WPF application's main window, after making sure a fixed set of
 * shared resource dictionaries has been merged into the application's resources. Both entry points
 * call ReadIdeaResources first and then pass Application.Current.MainWindow to the caller's
 * delegate, returning whatever it returns. The modal variant also forwards one extra argument. The
 * static ResourcesInitialized flag is the only shared state: it is false at type load and becomes
 * true after the first successful merge. Any code can read or reset it because it is public.
 */
#region Using

using System;
using System.Windows;
using GALVENO.UI.Common;

#endregion

namespace SyneLin.TeklaLink
{
	static public class IdeaWindowTools
	{
		/// <summary>
		/// True once the dictionaries are merged; resetting it to false would make the next dialog
		/// merge them again.
		/// </summary>
		static public bool ResourcesInitialized;

        static IdeaWindowTools()
		{
			ResourcesInitialized = false;
		}

		/// <summary>
		/// Requires a running WPF Application, since Application.Current is dereferenced; a null
		/// MainWindow is passed to the delegate as null.
		/// </summary>
		static public T OpenDialog<T>(Func<Window, T> action)
		{
			ReadIdeaResources();
			return action(System.Windows.Application.Current.MainWindow);
		}

		static public T OpenDialogModal<T>(Func<Window, object, T> action, object param)
		{
			ReadIdeaResources();
			return action(System.Windows.Application.Current.MainWindow, param);
		}

		/// <summary>
		/// Brings a loaded window to the front and ignores senders that are not a Window.
		/// </summary>
		private static void Window_Loaded(object sender, RoutedEventArgs e)
		{
            Window window = sender as Window;
			if (window == null)
			{
				return;
			}

			CommonUIHelper.BringWindowToTop(window);
		}

		private static void ReadIdeaResources()
		{
            // Guard so repeated dialogs do not add the same dictionaries again.
            if (ResourcesInitialized) return;
            // Setting Source loads each dictionary at once, and every Source is set before any
            // Add, so a load failure throws before anything is merged and leaves the flag false.
            System.Windows.ResourceDictionary rsUiCommon = new System.Windows.ResourceDictionary();
            rsUiCommon.Source = new System.Uri("pack://application:,,,/CI.MainAppResources;component/Themes/Silver.xaml", UriKind.RelativeOrAbsolute);
            System.Windows.ResourceDictionary rsClViewsViewSynchDictionary = new System.Windows.ResourceDictionary();
			rsClViewsViewSynchDictionary.Source = new System.Uri("pack://application:,,,/CI.MainAppResources;component/Converters/Converters.xaml", UriKind.RelativeOrAbsolute);
            System.Windows.ResourceDictionary CIMainAppResourcesConverters = new System.Windows.ResourceDictionary();
            CIMainAppResourcesConverters.Source = new System.Uri("pack://application:,,,/CI.MainAppResources;component/Converters/Converters.xaml", System.UriKind.RelativeOrAbsolute);
            System.Windows.ResourceDictionary CICommonUIDictionary = new System.Windows.ResourceDictionary();
            CICommonUIDictionary.Source = new System.Uri("pack://application:,,,/CI.CommonUI;component/CommonUIDictionary.xaml", System.UriKind.RelativeOrAbsolute);
            System.Windows.ResourceDictionary SyneLinWsBaseMprlManagerControlsWsStyleCommon = new System.Windows.ResourceDictionary();
            // style for SyneLin.WsBase
            SyneLinWsBaseMprlManagerControlsWsStyleCommon.Source = new System.Uri("pack://application:,,,/SyneLin.WsBase;component/Controls/Ws/StyleCommon.xaml", System.UriKind.RelativeOrAbsolute);
            System.Windows.ResourceDictionary SyneLinWsBaseMprlManagerControlsWsStyleWPF = new System.Windows.ResourceDictionary();
            SyneLinWsBaseMprlManagerControlsWsStyleWPF.Source = new System.Uri("pack://application:,,,/SyneLin.WsBase;component/Controls/Ws/StyleWPF.xaml", System.UriKind.RelativeOrAbsolute);

			// In WPF merged dictionaries, a key defined in a later entry overrides the same key in
			// an earlier one, so this add order decides which style wins.
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(rsUiCommon);
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(rsClViewsViewSynchDictionary);
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(CIMainAppResourcesConverters);
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(CICommonUIDictionary);
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(SyneLinWsBaseMprlManagerControlsWsStyleCommon);
			System.Windows.Application.Current.Resources.MergedDictionaries.Add(SyneLinWsBaseMprlManagerControlsWsStyleWPF);
            // Set only after every Add succeeded.
            ResourcesInitialized = true;
		}	
	}
}
