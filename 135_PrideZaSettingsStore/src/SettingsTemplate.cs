/*
 * Entry describing one template file: its name, default flag, factory flag and selection.
 */
namespace PrideZa.SettingsStore
{
  public class SettingsTemplate
  {
    public string Name { get; set; }
    public bool IsDefault { get; set; }
    public bool IsSelected { get; set; }

    public bool IsFactoryTemplate { get; set; }
  }
}
