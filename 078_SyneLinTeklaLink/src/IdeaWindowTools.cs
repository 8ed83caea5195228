using System;
using System.Windows;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Class takes care about opening windows with the application styles.
    /// </summary>
    public static class IdeaWindowTools
    {
        /// <summary>
        /// true when the resources are already added to all applications
        /// </summary>
        public static bool ResourcesInitialized = false;

        /// <summary>
        /// Open a dialog using a lambda function. The output parameter of the function is a dialog result.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        public static T OpenDialog<T>(Func<Window, T> action)
        {
            // check resources
            SetIdeaResourcesAndFunctionalWindow();
            // The owner comes from the current application, so resources must be merged first,
            // before the dialog looks up its styles.
            return action(Win32Window.GetDialogOwner(Application.Current));
        }

        /// <summary>
        /// Open a modal dialog using a lambda function
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="action"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static T OpenDialogModal<T>(Func<Window, object, T> action, object param)
        {
            // check resources
            SetIdeaResourcesAndFunctionalWindow();
            return action(Win32Window.GetDialogOwner(Application.Current), param);
        }

        /// <summary>
        /// Casts the sender because the handler may be attached to any element; non-window senders
        /// are ignored.
        /// </summary>
        private static void OnWindowContentRendered(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window == null)
                return;
            window.FixSubBlocksThatRenderThemselvesTooSoon();
        }

        /// <summary>
        /// Merges the shared style dictionaries into the main window resources once per process;
        /// ResourcesInitialized is never reset here, so later calls do nothing.
        /// </summary>
        private static void SetIdeaResourcesAndFunctionalWindow()
        {
            // The flag is static and public, so setting it from outside skips loading and dialogs
            // open without these styles.
            if (!ResourcesInitialized)
            {
                // load resources if not loaded before
                ResourceDictionary dictionaryOne = new();
                // Pack URIs are relative to the SyneLin.TeklaLink assembly, so the resource files
                // must stay at these paths in that assembly.
                dictionaryOne.Source = new Uri("/SyneLin.TeklaLink;component/Resources/ButtonTemplate.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary dictionaryTwo = new();
                dictionaryTwo.Source = new Uri("/SyneLin.TeklaLink;component/Resources/BoxesWithIconsTemplatesDictionary.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary dictionaryThree = new();
                dictionaryThree.Source = new Uri("/SyneLin.TeklaLink;component/Resources/BoxesWithIconsTemplatesDictionary.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary dictionaryFour = new();
                dictionaryFour.Source = new Uri("/SyneLin.TeklaLink;component/Resources/Colors.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary dictionaryFive = new();
                dictionaryFive.Source = new Uri("/SyneLin.TeklaLink;component/Resources/Fonts.xaml", UriKind.RelativeOrAbsolute);
                ResourceDictionary dictionarySix = new();
                dictionarySix.Source = new Uri("/SyneLin.TeklaLink;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute);
                // Dictionaries are added in this order; when keys repeat, later dictionaries such
                // as the theme may override earlier ones, so keep Colors and Fonts before Generic.
                ApplicationResourcesAdder.Add(Application.Current.MainWindow.Resources, dictionaryOne);
                ApplicationResourcesAdder.Add(Application.Current.MainWindow.Resources, dictionaryTwo);
                ApplicationResourcesAdder.Add(Application.Current.MainWindow.Resources, dictionaryThree);
                ApplicationResourcesAdder.Add(Application.Current.MainWindow.Resources, dictionaryFour);
                ApplicationResourcesAdder.Add(Application.Current.MainWindow.Resources, dictionaryFive);
                ApplicationResourcesAdder.Add(Application.Current.MainWindow.Resources, dictionarySix);
                // set resources
                ResourcesInitialized = true;
            }
        }
    }
}
