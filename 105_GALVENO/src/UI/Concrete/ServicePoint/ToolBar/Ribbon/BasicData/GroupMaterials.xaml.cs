/*
 * Code-behind for a Fluent ribbon group box whose controls come from its markup.
 */
using System.Windows;
using Fluent;
using Microsoft.Win32;
using CI.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.SingleCheckProject.ViewsServices;

namespace GALVENO.UI.Concrete.ServicePoint.ToolBar.Ribbon.BasicData
{
  /// <summary>
  /// Interaction logic for GroupMaterials.xaml
  /// </summary>
  public partial class GroupMaterials : RibbonGroupBox
  {
    public GroupMaterials()
    {
      // Loads the controls declared in the markup; without it the group stays empty.
      InitializeComponent();
    }
  }
}
