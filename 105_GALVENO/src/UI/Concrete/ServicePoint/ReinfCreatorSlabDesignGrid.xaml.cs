using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using IOM = GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Concrete.ServicePoint
{
  /// <summary>
  /// Interaction logic for ReinfCreatorSlabDesignGrid.xaml
  /// </summary>
  public partial class ReinfCreatorSlabDesignGrid : Grid
  {
    private bool mImgHandlersAttached;
    private bool mImg1HandlersAttached;

    public ReinfCreatorSlabDesignGrid()
    {
      InitializeComponent();
    }


    /// <summary>
    /// Slabs list only the two longitudinal reinforcement assumptions, with no shear entry.
    /// </summary>
    private void Grid_Loaded(object sender, RoutedEventArgs e)
    {
      List<string> lFrmWorkAssumptions = new List<string>();
      lFrmWorkAssumptions.Add(Properties.Resources.AssumptionsLongReinf1);
      lFrmWorkAssumptions.Add(Properties.Resources.AssumptionsLongReinf2);

      // Create a grid to fill in the popup. One column, many rows.
      Grid lPopGrid = new Grid();
      Thickness lMarginPopGrid = new Thickness(5, 3, 5, 2);
      lPopGrid.ColumnDefinitions.Add(new ColumnDefinition());
      lPopGrid.RowDefinitions.Add(new RowDefinition());

      // Put a headline into the first popup row 0.
      TextBlock lpHeadl = new TextBlock { Text = Properties.Resources.DesignAssumptions, Margin = lMarginPopGrid, FontWeight = FontWeights.Bold };
      Grid.SetRow(lpHeadl, 0);
      lPopGrid.Children.Add(lpHeadl);

      // Loop through the list of assumptions and create a row with text for each.
      int lActiveRow = 1;
      foreach (string lMsg in lFrmWorkAssumptions)
      {
        lPopGrid.RowDefinitions.Add(new RowDefinition());

        TextBlock lpMessage = new TextBlock { Text = lMsg, Margin = lMarginPopGrid, TextWrapping = TextWrapping.Wrap };
        Grid.SetRow(lpMessage, lActiveRow);
        // Column 1 does not exist in this one-column grid, so WPF places the text in the last
        // column, column 0.
        Grid.SetColumn(lpMessage, 1);
        lPopGrid.Children.Add(lpMessage);

        lActiveRow++;
      }

      // Put the grid with all assumptions and a border into a popup.
      Border lpPopBorder = new Border
      {
        BorderBrush = System.Windows.Media.Brushes.Black,
        BorderThickness = new Thickness(1),
        Background = System.Windows.Media.Brushes.White,
        Child = lPopGrid
      };

      pop.PlacementTarget = img;
      pop.Child = lpPopBorder;
      if (!mImgHandlersAttached)
      {
        mImgHandlersAttached = true;
        img.MouseEnter += (s, ee) => { pop.IsOpen = true; };
        img.MouseLeave += (s, ee) => { pop.IsOpen = false; };

        // Marking mouse down and up as handled keeps clicks on the icon from bubbling to the parent.
        img.MouseDown += (s, ee) => { ee.Handled = true; };
        img.MouseUp += (s, ee) => { ee.Handled = true; };
      }

      img.HorizontalAlignment = HorizontalAlignment.Right;

      // Print the nonconformities.
      PrintNonconformities(e);
    }

    /// <summary>
    /// Only ReinfCreatorSectBase starts a design here; other data contexts make the button do
    /// nothing.
    /// </summary>
    private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      ReinfCreatorSectBase lpRein = this.DataContext as ReinfCreatorSectBase;
      if (lpRein != null)
      {
        lpRein.StartDesign();
        PrintNonconformities(e);
        return;
      }
    }

    private void PrintNonconformities(RoutedEventArgs e)
    {
      // Hidden first so a result with no nonconformities clears the icon left by an earlier
      // design.
      img1.Visibility = Visibility.Collapsed;
      IOM.INonConformityInSection lNonConf = null;
      ICalculationSetup lConcSetup = null;

      ReinfCreatorSectBase lpRein = this.DataContext as ReinfCreatorSectBase;
      if (lpRein != null)
      {
        lNonConf = lpRein.NonConformity;
        lConcSetup = lpRein.ConcSetup;
      }

      // A NonUniformByDiameterCreatorVM context reads through its Creator and overrides values
      // read above.
      NonUniformByDiameterCreatorVM lpERein = this.DataContext as NonUniformByDiameterCreatorVM;
      if (lpERein != null)
      {
        lNonConf = lpERein.Creator.NonConformity;
        lConcSetup = lpERein.Creator.ConcSetup;
      }

      // With no data context of a known type, no setup, or an empty item list, the icon stays
      // collapsed and no popup is built.
      if (lNonConf == null || lNonConf.Items.Count == 0 || lConcSetup == null)
      {
        return;
      }

      // Fill a string vector with the nonconformity texts.
      img1.Visibility = Visibility.Visible;

      List<string> lIssueMessages = new List<string>();

      // Add total result first.
      if (lNonConf.ExtremeSeverity == IOM.NonConformitySeverity.Error)
      {
        lIssueMessages.Add(Properties.Resources.DesignNonconformity);
      }

      foreach (IOM.INonConformity lNCMsg in lNonConf.Items)
      {
        if (lNCMsg != null)
        {
          // The description comes from the setup's issue catalogue, looked up by the item's
          // purpose; items without a description add no row.
          IOM.INonConformityIssue lNCIssue = lConcSetup.NonConformity.GetNonConformityIssue(lNCMsg.Purpose);

          if (!string.IsNullOrEmpty(lNCIssue.Description))
          {
            lIssueMessages.Add(lNCIssue.Description);
          }
        }
      }

      // Create a grid to fill in the popup. One column, many rows.
      Grid lPopGrid = new Grid();
      Thickness lMarginPopGrid = new Thickness(5, 3, 5, 2);
      lPopGrid.ColumnDefinitions.Add(new ColumnDefinition());
      lPopGrid.RowDefinitions.Add(new RowDefinition());

      // Put a headline into the first popup row 0.
      TextBlock lpHeadl = new TextBlock { Text = Properties.Resources.Nonconformity, Margin = lMarginPopGrid, FontWeight = FontWeights.Bold };
      Grid.SetRow(lpHeadl, 0);
      lPopGrid.Children.Add(lpHeadl);

      // Loop through the list of issues and create a row with text for each.
      int lActiveRow = 1;
      foreach (string lMsg in lIssueMessages)
      {
        lPopGrid.RowDefinitions.Add(new RowDefinition());

        TextBlock lpMessage = new TextBlock { Text = lMsg, Margin = lMarginPopGrid, TextWrapping = TextWrapping.Wrap };
        Grid.SetRow(lpMessage, lActiveRow);
        Grid.SetColumn(lpMessage, 1);
        lPopGrid.Children.Add(lpMessage);

        lActiveRow++;
      }

      // Put the grid with all issues and a border into a popup.
      Border lpPopBorder = new Border
      {
        BorderBrush = System.Windows.Media.Brushes.Black,
        BorderThickness = new Thickness(1),
        Background = System.Windows.Media.Brushes.White,
        Child = lPopGrid
      };

      pop1.PlacementTarget = img1;
      pop1.Child = lpPopBorder;
      // This method runs on load and after every design, but the handlers are attached only
      // once; the popup child is replaced each time, so the handlers open the current popup.
      if (!mImg1HandlersAttached)
      {
        mImg1HandlersAttached = true;
        img1.MouseEnter += (s, ee) => { pop1.IsOpen = true; };
        img1.MouseLeave += (s, ee) => { pop1.IsOpen = false; };

        img1.MouseDown += (s, ee) => { ee.Handled = true; };
        img1.MouseUp += (s, ee) => { ee.Handled = true; };
      }

      img1.HorizontalAlignment = HorizontalAlignment.Right;
    }
  }
}
