/*
 * Writes an object to a file path and returns a success flag.
 */
using PrideZa.SettingsStore.BasicTypes;

namespace PrideZa.SettingsStore.Services_Refactor
{
    public interface ISettingsTemplatesIOHelper
    {
        bool SerializeData(object data, string filePath);
    }
}
