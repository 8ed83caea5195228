/*
 * Contract requiring each implementing state to supply a display-name string and a settings-tag
 * string.
 */
namespace PrideZa.SettingsStore.States
{
    public interface ISettingsState
    {
        string GetDisplayName();
        string GetSettingsTag();
    }
}
