// Stand-in for Prism's DialogParameters (Prism is not served here): values by key, handed to a
// dialog and back in its result. A missing key reads as T's default value.
using System.Collections;
using System.Collections.Generic;

namespace Prism.Services.Dialogs
{
    public class DialogParameters : IDialogParameters, IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public T GetValue<T>(string key)
        {
            return values.TryGetValue(key, out object value) && value != null ? (T)value : default(T);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
