/*
 * Keeps the exposure-class check boxes of an EC2 additional-data panel consistent. "No corrosion"
 * and the five specific attack classes exclude each other. Each class's own input control is
 * enabled only while its box is ticked.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.Translation;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Concrete.Ec2;
using CI.Common.UnitConverters;
using GALVENO.Services.MemberData.Concrete.Ec2;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Interaction logic for ExposureClassesDataEc2Control.xaml
  /// </summary>
  public partial class ExposureClassesDataEc2Control : ObjectPresentationControl
  {
    public ExposureClassesDataEc2Control()
    {
      InitializeComponent();
    }

    /// <summary>
    /// One handler serves the whole group. The sender's Name decides whether it is treated as the
    /// "no corrosion" box or as one of the class boxes.
    /// </summary>
    public void ExposureClasses_Changed(object sender, RoutedEventArgs e)
    {
      if ((sender as CheckBox).Name == "NoCorrosionCheck")
      {
        // Ticking "no corrosion" clears every class box. Unticking it leaves the class boxes as
        // they are.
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
        // Ticking a class box clears "no corrosion". Unticking a class box while no other class is
        // ticked ticks "no corrosion" again, so clearing all classes falls back to it.
        if ((sender as CheckBox).IsChecked == true)
        {
          if (NoCorrosionCheck.IsChecked == true)
            NoCorrosionCheck.IsChecked = false;
        }
        else if (CarbonationCheck.IsChecked == false &&
            ChloridesCheck.IsChecked == false &&
            ChloridesFromSeaCheck.IsChecked == false &&
            FreezeAttackCheck.IsChecked == false &&
            ChemicalAttackCheck.IsChecked == false)
              NoCorrosionCheck.IsChecked = true;
      }
      
      // Runs after either branch, so each detail control follows its box's final state, including
      // boxes cleared above.
      Carbonation.IsEnabled = (bool)CarbonationCheck.IsChecked;
      Chlorides.IsEnabled = (bool)ChloridesCheck.IsChecked;
      ChloridesFromSea.IsEnabled = (bool)ChloridesFromSeaCheck.IsChecked;
      FreezeAttack.IsEnabled = (bool)FreezeAttackCheck.IsChecked;
      ChemicalAttack.IsEnabled = (bool)ChemicalAttackCheck.IsChecked;
    }
  }
}
