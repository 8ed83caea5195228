// Stand-in for Prism's IDialogParameters (Prism is not served here).
namespace Prism.Services.Dialogs
{
    public interface IDialogParameters
    {
        void Add(string key, object value);

        T GetValue<T>(string key);
    }
}
