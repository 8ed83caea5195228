using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.StructModel.Libraries.Material.SIA;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// A class to switch between diferent templates for reinforcement material
  /// </summary>
  public class MaterialReinforcementTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// This constructor sholud be used in XAML Content to set the tempolate property
    /// </summary>
    public MaterialReinforcementTemplateSelector()
    {
    }
    /// <summary>
    /// This property is used for EN Steel template property
    /// </summary>
    public DataTemplate ReinforcementENTemplate { get; set; }
    /// <summary>
    /// This property is used for SIA Steel template property
    /// </summary>
    public DataTemplate ReinforcementSIATemplate { get; set; }
    /// <summary>
    /// This property is used for GFRP Steel template property
    /// </summary>
    public DataTemplate ReinforcementGFRPTemplate { get; set; }
    /// <summary>
    /// This method ensures the change of template. It is called by WPF when panel displays
    /// </summary>
    /// <param name="item">Material item.</param>
    /// <param name="container">Container of the item.</param>
    /// <returns>Selected template.</returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // SIA is tested before GFRP, so a material implementing both interfaces gets the SIA
      // template.
      if (item != null)
      {
        if (item is IMatReinforcement)
        {
          if (item is IMatReinforcementSIA)
            return ReinforcementSIATemplate;
          else if (item is IMatReinforcementGFRP)
            return ReinforcementGFRPTemplate;
        }
      }
      // Null items, non-reinforcement items and reinforcement of neither kind all get the EN
      // template.
      return ReinforcementENTemplate;
    }
  }

}
