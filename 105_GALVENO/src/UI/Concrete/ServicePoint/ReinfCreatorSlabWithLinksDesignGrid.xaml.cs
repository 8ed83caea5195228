/*
 * A grid for the design step of a reinforcement creator that shows two hover popups at icons. One
 * popup holds fixed design assumptions and is built on load. The other lists design
 * nonconformities and is built on load and after each design run. Both are filled the same way: a
 * bold heading row, then one wrapping text row per message, inside a white bordered panel.
 * PrintNonconformities reads the nonconformities and calculation setup from a ReinfCreatorSectBase
 * or NonUniformByDiameterCreatorVM data context, and keeps its icon hidden when there is nothing
 * to report.
 */
using GALVENO;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.ConnectionToUser;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class ReinfCreatorSlabWithLinksDesignGrid : Grid
    {
        /// <summary>
        /// Set after the first Loaded run so the mouse handlers on img are attached only once,
        /// since Loaded can fire again when the grid is re-added to the visual tree.
        /// </summary>
        private bool imgHandlersAttached;
        /// <summary>
        /// Same guard for img1, whose popup PrintNonconformities rebuilds on every call.
        /// </summary>
        private bool img1HandlersAttached;

        public ReinfCreatorSlabWithLinksDesignGrid()
        {
            InitializeComponent();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The assumption messages, in display order.
            List<string> list = new List<string>();
            list.Add(Properties.Resources.AssumptionsLongReinf1);
            list.Add(Properties.Resources.AssumptionsLongReinf2);
            list.Add(Properties.Resources.AssumptionsShearReinf1);

            Grid gridMsg = new Grid();
            Thickness margin = new Thickness(5, 3, 5, 2);
            gridMsg.ColumnDefinitions.Add(new ColumnDefinition());
            gridMsg.RowDefinitions.Add(new RowDefinition());

            TextBlock tb = new TextBlock()
            {
                Text = Properties.Resources.DesignAssumptions,
                Margin = margin,
                FontWeight = System.Windows.FontWeights.Bold
            };
            Grid.SetRow(tb, 0);
            gridMsg.Children.Add(tb);

            // Row 0 holds the heading, so message n goes into row n; a row definition is added per
            // message, so three messages give four rows.
            int row = 1;
            foreach (string m in list)
            {
                gridMsg.RowDefinitions.Add(new RowDefinition());

                tb = new TextBlock()
                {
                    Text = m,
                    Margin = margin,
                    TextWrapping = System.Windows.TextWrapping.Wrap
                };
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 1);
                gridMsg.Children.Add(tb);

                row++;
            }

            Border border = new Border()
            {
                BorderBrush = Brushes.Black,
                BorderThickness = new Thickness(1),
                Background = Brushes.White,
                Child = gridMsg
            };
            // The popup content is replaced on every load, while the handlers below are attached
            // only once.
            pop.PlacementTarget = img;
            pop.Child = border;

            if (!imgHandlersAttached)
            {
                imgHandlersAttached = true;
                img.MouseEnter += (s, ee) => pop.IsOpen = true;
                img.MouseLeave += (s, ee) => pop.IsOpen = false;
                // The lambdas mark the mouse event args as handled, so mouse clicks on the icon stop
                // routing.
                img.MouseDown += (s, ee) => ee.Handled = true;
                img.MouseUp += (s, ee) => ee.Handled = true;
            }
            img.HorizontalAlignment = HorizontalAlignment.Right;

            // Builds the nonconformity popup as well, so a creator that already holds
            // nonconformities shows them as soon as the grid loads.
            PrintNonconformities(e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only a ReinfCreatorSectBase data context can start a design; with any other data
            // context the click does nothing.
            ReinfCreatorSectBase creator = DataContext as ReinfCreatorSectBase;

            if (creator != null)
            {
                creator.StartDesign();

                // Rebuilt after the design so the popup reflects the nonconformities of this run.
                PrintNonconformities(e);
            }
        }

        private void PrintNonconformities(RoutedEventArgs e)
        {
            // Hidden first, so the icon stays hidden on every early return below.
            img1.Visibility = Visibility.Hidden;

            INonConformityInSection ncsec = null;
            ICalculationSetup setup = null;
            ReinfCreatorSectBase creator = DataContext as ReinfCreatorSectBase;
            if (creator != null)
            {
                ncsec = creator.NonConformity;
                setup = creator.ConcSetup;
            }

            // Checked after the creator cast; a NonUniformByDiameterCreatorVM supplies the same
            // two values through its Creator.
            NonUniformByDiameterCreatorVM viewModel = DataContext as NonUniformByDiameterCreatorVM;
            if (viewModel != null)
            {
                ncsec = viewModel.Creator.NonConformity;
                setup = viewModel.Creator.ConcSetup;
            }

            // Nothing to show without a setup or without nonconformity items, and the icon remains
            // hidden.
            if (ncsec == null || ncsec.Items.Count == 0 || setup == null)
            {
                return;
            }

            img1.Visibility = Visibility.Visible;

            List<string> list = new List<string>();
            // The design nonconformity heading goes first for a warning or an error, as in the
            // slab and beam grids.
            if (ncsec.ExtremeSeverity == NonConformitySeverity.Warning || ncsec.ExtremeSeverity == NonConformitySeverity.Error)
            {
                list.Add(Properties.Resources.DesignNonconformity);
            }

            // Null items are skipped, and an issue with an empty description adds no row, so the
            // list may end up holding only the heading or nothing at all.
            foreach (INonConformity nc in ncsec.Items)
            {
                if (nc != null)
                {
                    // Each nonconformity is looked up by its Purpose in the setup's nonconformity
                    // data to get the text that is shown.
                    INonConformityIssue ncIssue = setup.NonConformity.GetNonConformityIssue(nc.Purpose);
                    if (!string.IsNullOrEmpty(ncIssue.Description))
                    {
                        list.Add(ncIssue.Description);
                    }
                }
            }

            Grid gridMsg = new Grid();
            Thickness margin = new Thickness(5, 3, 5, 2);
            gridMsg.ColumnDefinitions.Add(new ColumnDefinition());
            gridMsg.RowDefinitions.Add(new RowDefinition());

            TextBlock tb = new TextBlock()
            {
                Text = Properties.Resources.Nonconformity,
                Margin = margin,
                FontWeight = System.Windows.FontWeights.Bold
            };
            Grid.SetRow(tb, 0);
            gridMsg.Children.Add(tb);

            // As in the assumptions popup, the message at index i goes into row i + 1 under the
            // bold heading.
            int row = 1;
            foreach (string m in list)
            {
                gridMsg.RowDefinitions.Add(new RowDefinition());

                tb = new TextBlock()
                {
                    Text = m,
                    Margin = margin,
                    TextWrapping = System.Windows.TextWrapping.Wrap
                };
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 1);
                gridMsg.Children.Add(tb);

                row++;
            }

            Border border = new Border()
            {
                BorderBrush = Brushes.Black,
                BorderThickness = new Thickness(1),
                Background = Brushes.White,
                Child = gridMsg
            };
            pop1.PlacementTarget = img1;
            pop1.Child = border;

            // The handlers are attached to img1 only once; the popup child is replaced on each
            // call, so they open the current popup.
            if (!img1HandlersAttached)
            {
                img1HandlersAttached = true;
                img1.MouseEnter += (s, ee) => pop1.IsOpen = true;
                img1.MouseLeave += (s, ee) => pop1.IsOpen = false;
                img1.MouseDown += (s, ee) => ee.Handled = true;
                img1.MouseUp += (s, ee) => ee.Handled = true;
            }
            img1.HorizontalAlignment = HorizontalAlignment.Right;
        }
    }
}
