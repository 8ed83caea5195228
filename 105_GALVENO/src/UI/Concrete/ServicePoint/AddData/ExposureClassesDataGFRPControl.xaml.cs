/*
 * Keeps the "no corrosion" check box and the five attack check boxes mutually exclusive, and
 * enables each attack's combo box only while its own check box is ticked. A single handler serves
 * all six check boxes and tells them apart by the sender's Name.
 */
using System.Windows;

using GALVENO.UI.Common;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Interaction logic for ExposureClassesDataGFRPControl.xaml
  /// </summary>
  public partial class ExposureClassesDataGFRPControl : ObjectPresentationControl
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public ExposureClassesDataGFRPControl()
    {
      InitializeComponent();
    }

    #endregion

    /// <summary>
    /// Member exposure classes changed.
    /// </summary>
    /// <param name="sender">Check box which fired the event.</param>
    /// <param name="e">Event args.</param>
    public void ExposureClasses_Changed(object sender, RoutedEventArgs e)
    {
      // Ticking "no corrosion" clears every attack box; unticking it changes no other box here.
      if ((sender as CheckBox).Name == "NoCorrosionCheck")
      {
        if (NoCorrosionCheck.IsChecked.GetValueOrDefault())
        {
          CarbonationCheck.IsChecked = false;
          ChloridesCheck.IsChecked = false;
          ChloridesFromSeaCheck.IsChecked = false;
          FreezeAttackCheck.IsChecked = false;
          ChemicalAttackCheck.IsChecked = false;
        }
      }
      else
      {
        // Ticking any attack box drops the "no corrosion" state, since both cannot hold at once.
        if ((sender as CheckBox).IsChecked.GetValueOrDefault())
        {
          if (NoCorrosionCheck.IsChecked.GetValueOrDefault())
          {
            NoCorrosionCheck.IsChecked = false;
          }
        }
        else
        {
          // When the last attack box is cleared, the handler falls back to "no corrosion", so this
          // path never leaves the whole group unticked.
          if (CarbonationCheck.IsChecked == false
            && ChloridesCheck.IsChecked == false
            && ChloridesFromSeaCheck.IsChecked == false
            && FreezeAttackCheck.IsChecked == false
            && ChemicalAttackCheck.IsChecked == false)
          {
            NoCorrosionCheck.IsChecked = true;
          }
        }
      }

      // lock comboboxes
      Carbonation.IsEnabled = CarbonationCheck.IsChecked.Value;
      // The combo boxes are synced on every call, whichever branch ran, so they follow the final
      // state of their check boxes.
      Chlorides.IsEnabled = ChloridesCheck.IsChecked.Value;
      ChloridesFromSea.IsEnabled = ChloridesFromSeaCheck.IsChecked.Value;
      FreezeAttack.IsEnabled = FreezeAttackCheck.IsChecked.Value;
      ChemicalAttack.IsEnabled = ChemicalAttackCheck.IsChecked.Value;
    }
  }
}
