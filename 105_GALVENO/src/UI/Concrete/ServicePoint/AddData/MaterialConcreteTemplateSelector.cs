using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.StructModel.Libraries.Material.SIA;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// A class to switch between different templates for concrete material
  /// </summary>
  public class MaterialConcreteTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// This constructor should be used in XAML Content to set the tempolate property
    /// </summary>
    public MaterialConcreteTemplateSelector()
    {
    }
    /// <summary>
    /// Country code defines project code
    /// </summary>
    public CountryCode Code { get; set; }
    /// <summary>
    /// This property is used for EN Concrete template property
    /// </summary>
    public DataTemplate ConcreteENTemplate { get; set; }
    /// <summary>
    /// This property is used for SIA Concrete template property
    /// </summary>
    public DataTemplate ConcreteSIATemplate { get; set; }
    /// <summary>
    /// This property is used for GFRP Concrete template property
    /// </summary>
    public DataTemplate ConcreteGFRPTemplate { get; set; }
    /// <summary>
    /// This method ensures the change of template. It is called by WPF when panel displays
    /// </summary>
    /// <param name="item">Material item.</param>
    /// <param name="container">Container of the item.</param>
    /// <returns>Selected template.</returns>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // The runtime type of the material wins over the project code; only a null item or a
      // concrete that is neither SIA nor GFRP falls through to the code below.
      if (item != null && item is IMatConcrete)
      {
        if (item is IMatConcreteSIA)
          return ConcreteSIATemplate;

        else if (item is IMatConcreteGFRP)
          return ConcreteGFRPTemplate;
      }


      // Without a recognised material type, the project code chooses the template, and any code
      // other than SIA or GFRP gets the EN template.
      if (Code == CountryCode.SIA)
        return ConcreteSIATemplate;
      else if (Code == CountryCode.GFRP)
        return ConcreteGFRPTemplate;
      else
        return ConcreteENTemplate;
    }
  }

}
