/*
 * Keeps a "no corrosion" check box and five exposure class check boxes from being ticked together,
 * and enables each class's detail control only while its own box is ticked.
 * ExposureClasses_Changed handles each change: ticking no corrosion clears all five classes,
 * ticking a class clears no corrosion, and clearing the last ticked class ticks no corrosion
 * again.
 */
using GALVENO.Services.Concrete.SIA;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Interaction logic for ExposureClassesDataSIAControl.xaml
  /// </summary>
  public partial class ExposureClassesDataSIAControl : GALVENO.UI.Common.ObjectPresentationControl
  {
    #region Constructors
    
    public ExposureClassesDataSIAControl()
    {
      InitializeComponent();
    }
    #endregion
    #region methods

    #region Events

    public void ExposureClasses_Changed(object sender, RoutedEventArgs e)
    {
      // The sender must be a CheckBox, because any other sender makes the cast null and reading
      // Name throws. The branch is chosen by the Name string, so renaming that box means changing
      // this literal too.
      if ((sender as CheckBox).Name == "NoCorrosionCheck")
      {
        if (NoCorrosionCheck.IsChecked == true)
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
        if ((sender as CheckBox).IsChecked == true)
        {
          if (NoCorrosionCheck.IsChecked == true)
            NoCorrosionCheck.IsChecked = false;
        }
        else
        {
          // No corrosion is ticked again only when all five classes are clear.
          if (CarbonationCheck.IsChecked == false && ChloridesCheck.IsChecked == false && ChloridesFromSeaCheck.IsChecked == false && FreezeAttackCheck.IsChecked == false && ChemicalAttackCheck.IsChecked == false)
            NoCorrosionCheck.IsChecked = true;
        }
      }

      // Each (bool) cast needs IsChecked to be true or false; an indeterminate null value would
      // throw.
      Carbonation.IsEnabled = (bool)CarbonationCheck.IsChecked;
      Chlorides.IsEnabled = (bool)ChloridesCheck.IsChecked;
      ChloridesFromSea.IsEnabled = (bool)ChloridesFromSeaCheck.IsChecked;
      FreezeAttack.IsEnabled = (bool)FreezeAttackCheck.IsChecked;
      ChemicalAttack.IsEnabled = (bool)ChemicalAttackCheck.IsChecked;
    }

    #endregion Events

    #endregion methods
  }
}
