using PrideZa.Common.Tools;
using Microsoft.Win32;
using System;
using System.Security.AccessControl;

namespace PrideZa
{
    /// <summary>
    /// Class implementing generalized access to Windows registry.
    /// </summary>
    public class WindowsRegistry : IWindowsRegistry
    {
        /// <summary>
        /// Gets current user hive of Windows registry.
        /// </summary>
        public IWindowsRegistryKey CurrentUser => new WindowsRegistryKey(Microsoft.Win32.Registry.CurrentUser);

        /// <summary>
        /// Gets local machine hive of Windows registry.
        /// </summary>
        public IWindowsRegistryKey LocalMachine => new WindowsRegistryKey(Microsoft.Win32.Registry.LocalMachine);
    }

    /// <summary>
    /// Class implementing generalized access to Windows registry key.
    /// </summary>
    public class WindowsRegistryKey : IWindowsRegistryKey, IDisposable
    {
        /// <summary>
        /// .NET registry key.
        /// </summary>
        private RegistryKey registryKey;

        /// <summary>
        /// Indicates whether the instance has already been disposed.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsRegistryKey"/> class.
        /// </summary>
        /// <param name="registryKey">
        /// Instance of registry key the new instance of <see cref="WindowsRegistryKey"/>
        /// will be derived of.
        /// </param>
        public WindowsRegistryKey(RegistryKey registryKey)
        {
            // The wrapper takes ownership of the key: disposing it disposes the underlying key, so
            // the caller should not dispose the passed key separately.
            this.registryKey = registryKey;
        }

        /// <summary>
        /// Gets name of the registry key.
        /// </summary>
        public string Name => this.registryKey.Name;

        /// <summary>
        /// Gets number of subkeys of the registry key.
        /// </summary>
        public int SubKeyCount => this.registryKey.SubKeyCount;

        /// <summary>
        /// Gets number of values of the registry key.
        /// </summary>
        public int ValueCount => this.registryKey.ValueCount;

        /// <summary>
        /// Gets registry view of the registry key.
        /// </summary>
        public WindowsRegistryView View => (WindowsRegistryView)this.registryKey.View;

        /// <summary>
        /// Closes registry key.
        /// </summary>
        public void Close()
        {
            // Close releases the underlying key but leaves the disposed flag unset, so a later
            // Dispose still calls Dispose on the closed key.
            this.registryKey.Close();
        }

        /// <summary>
        /// Creates a new subkey or opens an existing subkey for the current <see cref="IWindowsRegistry"/> object. If the key exists, permissions are ignored.
        /// </summary>
        /// <param name="subkey">Name or path to subkey that requires writing permission.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
        /// <exception cref="InvalidOperationException">
        /// Current key object is not settable (because it represents predefined key of the registry for example).
        /// </exception>
        public IWindowsRegistryKey CreateSubKey(string subkey)
        {
            // Unlike OpenSubKey, a null result from CreateSubKey is still wrapped, so the returned
            // wrapper can hold a null key and fail on first use instead of being null itself.
            return new WindowsRegistryKey(this.registryKey.CreateSubKey(subkey));
        }

        /// <summary>
        /// Deletes the specified subkey.
        /// </summary>
        /// <param name="subkey">Name of the subkey to delete.  This string is not case-sensitive.</param>
        /// <exception cref="ArgumentException">
        /// The subkey specified has child subkeys nested within.
        /// </exception>
        /// <exception cref="InvalidOperationException">There is a call to write operation while not opened for writing..</exception>
        public void DeleteSubKey(string subkey)
        {
            // Throws when the subkey does not exist or still has child subkeys.
            this.registryKey.DeleteSubKey(subkey);
        }

        /// <summary>
        /// Deletes the specified subkey and any child subkeys recursively.
        /// </summary>
        /// <param name="subkey">Name of the subkey to delete.  This string is not case-sensitive.</param>
        /// <exception cref="InvalidOperationException">There is a call to write operation while not opened for writing..</exception>
        public void DeleteSubKeyTree(string subkey)
        {
            this.registryKey.DeleteSubKeyTree(subkey);
        }

        /// <summary>
        /// Deletes the specified value from this key.
        /// </summary>
        /// <param name="name">Name of the value to delete.  This string is not case-sensitive.</param>
        /// <exception cref="InvalidOperationException">There is a call to write operation while not opened for writing..</exception>
        public void DeleteValue(string name)
        {
            // Throws when the value does not exist, since the single-argument overload is used.
            this.registryKey.DeleteValue(name);
        }

        /// <summary>
        /// Writes all attributes of the current open subkeys to the registry.
        /// </summary>
        public void Flush()
        {
            this.registryKey.Flush();
        }

        /// <summary>
        /// Retrieves an array of strings containing all the subkey names.
        /// </summary>
        /// <returns>An array of strings that represents subkey names.</returns>
        /// <exception cref="SecurityException">No permission to read the registry key.</exception>
        /// <exception cref="IOException">
        /// An I/O error occurred.
        /// </exception>
        /// <exception cref="ObjectDisposedException">Current key has been disposed.</exception>
        public string[] GetSubKeyNames()
        {
            return this.registryKey.GetSubKeyNames();
        }

        /// <summary>
        /// Retrieves the specified value.
        /// </summary>
        /// <param name="name">Name of value to retrieve.</param>
        /// <returns>The data associated with name, or null if name is not found.</returns>
        /// <exception cref="SecurityException">No permission to read the registry key.</exception>
        /// <exception cref="InvalidOperationException">Cannot read key values after the associated subkey has been deleted.</exception>
        /// <exception cref="ObjectDisposedException">Current key has been disposed.</exception>
        public object GetValue(string name)
        {
            // Returns null when the value is absent; the result type depends on the stored
            // registry kind, so callers must cast it themselves.
            return this.registryKey.GetValue(name);
        }

        /// <summary>
        /// Retrieves a subkey as read-only.
        /// </summary>
        /// <param name="name">Name or path of subkey to open as read-only.</param>
        /// <returns>The subkey requested, or null if the operation failed.</returns>
        /// <exception cref="SecurityException">The user does not have the necessary registry rights.</exception>
        /// <exception cref="ObjectDisposedException">Current key has been disposed.</exception>
        public IWindowsRegistryKey OpenSubKey(string name)
        {
            RegistryKey subKey = this.registryKey.OpenSubKey(name);
            // A missing subkey or failed open yields null rather than a wrapper around null, so
            // callers must check the result before use.
            return subKey == null ? null : new WindowsRegistryKey(subKey);
        }

        /// <summary>
        /// Sets the specified name/value pair.
        /// </summary>
        /// <param name="name">Name of the value to set.</param>
        /// <param name="value">Value to store.</param>
        /// <exception cref="InvalidOperationException">
        /// Name is longer than the maximum length (16,383 characters for .NET Framework, or 255 characters for .NET Core and .NET 5+).
        /// -or-
        /// Value is of type RegistryValueKind.String or RegistryValueKind.ExpandString, and is longer than the maximum length (32,767 characters).
        /// -or-
        /// Value is of type RegistryValueKind.MultiString, and one of its strings is longer than the maximum length (32,767 characters).
        /// </exception>
        public void SetValue(string name, object value)
        {
            // The registry value kind is inferred from the runtime type of value, so the type
            // passed decides how the data is stored.
            this.registryKey.SetValue(name, value);
        }

        /// <summary>
        /// Disposes <see cref="WindowsRegistryKey"/> instance.
        /// </summary>
        /// <param name="disposing">If <see langword="true"/> then it is called from Dispose method; otherwise it is called from finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Only the managed key is released; with no finalizer declared, the disposing
                    // flag is always true in practice, so the false branch does nothing.
                    this.registryKey.Dispose();
                    // Clearing the field makes any later member call fail with a
                    // NullReferenceException rather than reaching a disposed key.
                    this.registryKey = null;
                }

                // Set after cleanup so a second Dispose call is a no-op and the key is never
                // disposed twice.
                this.disposedValue = true;
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            this.Dispose(disposing: true);
            // Keeps the standard dispose pattern intact for derived classes that might add a
            // finalizer.
            GC.SuppressFinalize(this);
        }
    }
}
