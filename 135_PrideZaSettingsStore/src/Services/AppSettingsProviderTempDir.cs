/*
 * Hands out one AppSettingsServiceInTempDir per project location, passing along the template
 * location fixed at construction as its temp directory.
 */
namespace PrideZa.SettingsStore.Services
{
  public class AppSettingsProviderTempDir : IAppSettingsProvider
  {
    private readonly string TemplateLocation;

    public  AppSettingsProviderTempDir(string templateLocation)
    {
      this.TemplateLocation = templateLocation;
    }

    public IAppSettingsService Get(string projectLocation)
    {
      return new AppSettingsServiceInTempDir(TemplateLocation, projectLocation);
    }
  }
}
