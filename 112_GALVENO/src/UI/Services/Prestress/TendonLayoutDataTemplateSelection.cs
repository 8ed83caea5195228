/*
 * Picks the WPF data template for a tendon layout item by its Typ: the None, Bonded, Pretensioned
 * and Both values each map to the template property of the same name.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
  public class TendonLayoutDataTemplateSelection : DataTemplateSelector
  {
    public TendonLayoutDataTemplateSelection()
      : base()
    { }

    public DataTemplate BondedTemplate
    {
      get;
      set;
    }
    public DataTemplate PretensionedTemplate
    {
      get;
      set;
    }
    public DataTemplate BothTemplate
    {
      get;
      set;
    }
    public DataTemplate NoneTemplate
    {
      get;
      set;
    }

    /// <summary>
    /// Items that are not TendonLayoutType, and layout values outside the four cases, fall back to
    /// NoneTemplate.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var tlt = item as TendonLayoutType;
      if ( tlt != null)
      {
        switch (tlt.Typ)
        {
          case TendonLayout.None:
            return NoneTemplate;
          case TendonLayout.Bonded:
            return BondedTemplate;
          case TendonLayout.Pretensioned:
            return PretensionedTemplate;
          case TendonLayout.Both:
            return BothTemplate;
          default:
            break;
        }
      }
      return NoneTemplate;
    }
  }
}
