/*
 * Code-behind for the home section view: when the left mouse button first goes down on a tile
 * button, it logs the module held in the button's Tag, and it turns any error in that step into a
 * log entry and an error box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using PrideZa.Diagnostics;
using PrideZa.Helpers;
using PrideZa.Services;
using PrideZa.ViewModels;

namespace PrideZa.Sections
{
    /// <summary>
    /// Interaction logic for HomeSection.xaml
    /// </summary>
    public partial class HomeSection : TransitionedUserControl
    {
        private IIdeaLogger ideaLogger = LoggerFactory.Create("HomeSection.cs");

        public HomeSection()
        {
            InitializeComponent();
        }

        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 1)
                {
                    if (sender is ButtonBase btn)
                    {
                        // The Tag must hold a Module or be empty, and an empty Tag logs an empty
                        // name; any other value makes this cast throw, which ends in the catch
                        // block.
                        Module? moduleTag = (Module?)btn.GetValue(FrameworkElement.TagProperty);

                        ideaLogger.Info($"From home tab selects module {moduleTag.ToString()}");
                    }
                }

                // Set for every press, single or repeated, whatever the sender is.
                e.Handled = true;
            }
            catch (System.Exception ex)
            {
                this.ideaLogger.Error("Button_PreviewMouseLeftButtonDown", ex);
                MessageBox.Show("Cannot select module", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
