using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// A class to switch between diferent templates for prestress material
  /// </summary>
  public class MaterialPrestressSteelTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// This constructor sholud be used in XAML Content to set the tempolate property
    /// </summary>
    public MaterialPrestressSteelTemplateSelector()
    {
    }
    /// <summary>
    /// This property is used for EN Prest Steel template property
    /// </summary>
    public DataTemplate PrestressSteelENTemplate { get; set; }
    /// <summary>
    /// This property is used for SIA Prest Steel template property
    /// </summary>
    public DataTemplate PrestressSteelSIATemplate { get; set; }
    /// <summary>
    /// This property is used for GFRP Prest Steel template property
    /// </summary>
    public DataTemplate PrestressSteelGFRPTemplate { get; set; }
    /// <summary>
    /// This method ensures the change of template. It is called by WPF when panel displays
    /// </summary>
    /// <param name="item">Material item.</param>
    /// <param name="container">Container of the item.</param>
    /// <returns>Selected template.</returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // Only SIA prestressing steel gets its own template; every other item, including null and
      // GFRP steel, gets the EN template, so the GFRP template property is never returned here.
      if (item != null)
      {
        if (item is IMatPrestressSteel && item is IMatPrestressSteelSIA)
          return PrestressSteelSIATemplate;
      }
      return PrestressSteelENTemplate;
    }
  }

}
