/*
 * Supplies an IAppSettingsService bound to a given project location.
 */
namespace PrideZa.SettingsStore.Services
{
  public interface IAppSettingsProvider
  {
    IAppSettingsService Get(string projectLocation);
  }
}
