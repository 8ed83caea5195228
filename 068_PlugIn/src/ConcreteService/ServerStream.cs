using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace PlugIn.ConcreteService
{
    /// <summary>
    /// Starts usage reporting at most once per instance, passing the product version and the
    /// license details.
    /// </summary>
    internal sealed class ServerStream : IDisposable
    {
        private bool _disposed;

        private string serverLog;

        private object data;

        private const int ReservedSize = 80;

        private bool _startupCompleted;

        private readonly int port = 1;

        public ServerStream(string appName)
        {
            serverLog = GetText(() => DialogAttribute.SearchDevice(109));
            string text = GetText(() => DialogAttribute.SearchDevice(120));
            string text2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + GetText(() => DialogAttribute.SearchDevice(135)) + text + GetText(() => DialogAttribute.SearchDevice(148));
            string value = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // A result of 1 here turns Enable into a no-op for the life of this instance.
            port = PageList.DoInitialize(appName, value, text2);
        }

        public void Enable()
        {
            // Makes Enable idempotent and skips reporting entirely when initialization returned 1.
            if (_startupCompleted || port == 1)
            {
                return;
            }
            // This must run first, because GetLicenseProperties and GetLicenseStatus both read the
            // data it loads.
            LoadStoreData();
            PageList.DoPhdl_RAIW(GetRegistrationInfo(), true);
            PageList.DoPhdl_RVLIW(GetLicenseProperties(), true);
            PageList.DoPhdl_RPLIW(GetLicenseKey(), GetLicenseStatus(), true);
            PageList.DoPhdl_SDOTFA();
            PageList.DoPhdl_SAC(1);
            PageList.DoPhdl_StaCS();
            // This is set only after every reporting call returns. If one throws, the flag stays
            // false and a later Enable repeats the whole sequence.
            _startupCompleted = true;
        }

        private void LoadStoreData()
        {
            string text = GetText(() => DialogAttribute.SearchDevice(155));
            string text2 = GetText(() => DialogAttribute.SearchDevice(168));
            object instance = ToolboxCollection.SearchDevice(MenuEditor.SearchDevice(ImageLoader.SearchDevice(SolutionInvoker.SearchDevice(new string[] { text2, text, PcitureSerializer.SearchDevice(serverLog, 0, 2), DialogAttribute.SearchDevice(104), text2, GetText(() => DialogAttribute.SearchDevice(177)) })), GetText(() => DialogAttribute.SearchDevice(188)), BindingFlags.Static | BindingFlags.Public), null);
            PropertyInfo propertyInfo = MenuEditor.SearchDevice(OptionsStack.SearchDevice(instance), GetText(() => DialogAttribute.SearchDevice(205)), BindingFlags.Instance | BindingFlags.Public);
            data = ToolboxCollection.SearchDevice(propertyInfo, instance);
        }

        private string GetRegistrationInfo()
        {
            return string.Empty;
        }

        private string GetLicenseProperties()
        {
            StringBuilder stringBuilder = XmlFileToken.SearchDevice();
            IEnumerator<KeyValuePair<int, object>> enumerator = NetworkStream.SearchDevice(data as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (EmulatorProvider.SearchDevice(enumerator))
                {
                    KeyValuePair<int, object> keyValuePair = EditorOptions.SearchDevice(enumerator);
                    // Only keys strictly between 859 and 3000 are written, that is 860 through
                    // 2999. Keys outside this range are skipped.
                    if (FileEditor.SearchDevice(ref keyValuePair) > GetNumber(() => 859))
                    {
                        if (FileEditor.SearchDevice(ref keyValuePair) < GetNumber(() => 3000))
                        {
                            BuilderEventArgs.SearchDevice(stringBuilder, NodeSite.SearchDevice(GetText(() => DialogAttribute.SearchDevice(214)), FileEditor.SearchDevice(ref keyValuePair), ProjectStream.SearchDevice(ref keyValuePair)));
                        }
                    }
                }
            }
            finally
            {
                // Releases the enumerator even when formatting an entry throws.
                if (enumerator != null)
                {
                    SymbolTree.SearchDevice(enumerator);
                }
            }
            return AssemblyInfo.SearchDevice(stringBuilder);
        }

        private string GetLicenseKey()
        {
            return string.Empty;
        }

        /// <summary>
        /// A nonzero entry at key 1040 takes priority. Otherwise the second status needs key 860
        /// equal to 1 and no entry at key 868. If neither holds, the result is an empty string.
        /// </summary>
        private string GetLicenseStatus()
        {
            object value = null;
            if (TextFileDesigner.SearchDevice(data as IDictionary<int, object>, GetNumber(() => 1040), ref value))
            {
                // The stored value must be a boxed int, or this cast throws.
                if (value != null && (int)value != 0)
                {
                    return GetText(() => DialogAttribute.SearchDevice(233));
                }
            }
            object value2 = null;
            TextFileDesigner.SearchDevice(data as IDictionary<int, object>, GetNumber(() => 868), ref value2);
            object value3 = null;
            TextFileDesigner.SearchDevice(data as IDictionary<int, object>, GetNumber(() => 860), ref value3);
            // The value at key 868 only has to be absent or null; its content is never read.
            if (value3 != null && (int)value3 == 1 && value2 == null)
            {
                return GetText(() => DialogAttribute.SearchDevice(238));
            }
            return string.Empty;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated Dispose calls release resources only once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                StoreFactory.SearchDevice();
            }
            _disposed = true;
        }

        private string GetText(Func<string> valueFactory)
        {
            return BitmapCollection.SearchDevice(valueFactory);
        }

        private static int GetNumber(Func<int> valueFactory)
        {
            return DirectoryAttribute.SearchDevice(valueFactory);
        }
    }
}
