/*
 * Supplies a factory that builds default settings.
 */
namespace PrideZa.SettingsStore.SettingsFactory
{
    public interface ISettingsFactoryCreator
    {
        ISettingsFactory CreateSettingsFactory();
    }
}
