/*
 * Runs a one-time setup and activation sequence through the DatabaseInfo calls. The constructor
 * initialises with the application name, the executing assembly's version and a path under the
 * local application data folder, and keeps the result code. Enable first loads a set of
 * integer-keyed values from a member reached by reflection. It then derives text from those values
 * and sends them in a fixed order of DatabaseInfo calls, at most once per instance. Dispose runs a
 * single cleanup call, guarded so repeats do nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Reflection;

namespace CssModeler
{
    internal sealed class Function  : IDisposable
    {
        /// <summary>
        /// Guards NewMethod so its cleanup runs at most once.
        /// </summary>
        private bool idDisposed = false;
        private string licenseCode;
        /// <summary>
        /// Integer-keyed entries read in LoadLicense; GetCode treats them as a collection of pairs
        /// and GetRenew as a dictionary, and each `as` cast gives null if the object is not of that
        /// type.
        /// </summary>
        private object licenseValues;
        const int fontAvailable = 80;
        /// <summary>
        /// Overwritten by the constructor with the DoInitialize result; a value of 1 makes Enable
        /// do nothing.
        /// </summary>
        readonly int initializeResult = 1;
        /// <summary>
        /// Set only after the whole Enable sequence finishes, so an exception part way leaves it
        /// false and the next Enable repeats every step.
        /// </summary>
        private bool enabled = false;

        public Function(string appName)
        {
            this.licenseCode = GetString(() => AssemblyManager.AllocateCommand(6));
            string folderName = GetString(() => AssemblyManager.AllocateCommand(17));
            // Storage path is the local application data folder, then a fixed part, folderName and
            // another fixed part.
            string storagePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                       + GetString(() => AssemblyManager.AllocateCommand(32)) + folderName + GetString(() => AssemblyManager.AllocateCommand(45));
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Runs during construction, so a failing DoInitialize call throws out of the
            // constructor.
            initializeResult = DatabaseInfo.DoInitialize(appName, version, storagePath);
        }

        public void Enable()
        {
            if(enabled) return;
            if (initializeResult == 1)
                return;

            // Must run before GetCode and GetRenew, which read licenseValues.
            LoadLicense();

            // getDay and GetMonth return empty strings, so these messages are empty; the calls
            // then run in this fixed order.
            DatabaseInfo.DoPhdl_RAIW(getDay(), true);
            DatabaseInfo.DoPhdl_RVLIW(GetCode(), true);
            DatabaseInfo.DoPhdl_RPLIW(GetMonth(), GetRenew(), true);
            DatabaseInfo.DoPhdl_SDOTFA();
            DatabaseInfo.DoPhdl_SAC(1);
            DatabaseInfo.DoPhdl_StaCS();
            enabled = true;
        }

        /// <summary>
        /// Builds a name from six parts, including part of licenseCode, and reads a public static
        /// member by that name. It then reads a public instance property from the object that
        /// member yields into licenseValues.
        /// </summary>
        private void LoadLicense()
        {
            string second = GetString(() => AssemblyManager.AllocateCommand(52));
            string first = GetString(() => AssemblyManager.AllocateCommand(65));
            object source = NodeSite.AllocateCommand(
                DirectoryList.AllocateCommand(
                    PackageInvoker.AllocateCommand(BookmarkAttribute.AllocateCommand(
                        new string[]
                            {
                                first, second, Store.AllocateCommand(this.licenseCode, 0, 2),
                                AssemblyManager.AllocateCommand(1), first, GetString(() => AssemblyManager.AllocateCommand(74))
                            })),
                    GetString(() => AssemblyManager.AllocateCommand(85)), BindingFlags.Static | BindingFlags.Public),
                null);
            PropertyInfo property = DirectoryList.AllocateCommand(
                BitmapTree.AllocateCommand(source), GetString(() => AssemblyManager.AllocateCommand(102)), BindingFlags.Instance | BindingFlags.Public);
            this.licenseValues = NodeSite.AllocateCommand(property, source);
        }

        private string getDay()
        {
            return string.Empty;
        }

        /// <summary>
        /// Collects every entry whose key is above 859 and below 3000: key 860 is kept, while 859
        /// and 3000 are skipped. Each kept key and value is formatted into one builder, and the
        /// builder's text is returned.
        /// </summary>
        private string GetCode()
        {
            StringBuilder builder = ConnectionSite.AllocateCommand();
            IEnumerator<KeyValuePair<int, object>> enumerator =
                StreamHelper.AllocateCommand(this.licenseValues as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (PageTree.AllocateCommand(enumerator))
                {
                    KeyValuePair<int, object> entry = ToolboxDesigner.AllocateCommand(enumerator);
                    int key = RegistryInvoker.AllocateCommand(ref entry);

                    if (key > GetNumber(() => 859))
                    {
                        if (RegistryInvoker.AllocateCommand(ref entry) < GetNumber(() => 3000))
                        {
                            ActivatorScope.AllocateCommand(builder, ClientProvider.AllocateCommand(
                                GetString(() => AssemblyManager.AllocateCommand(111)),
                                (object)RegistryInvoker.AllocateCommand(ref entry),
                                DriveAttribute.AllocateCommand(ref entry)));
                        }
                    }
                }
            }
            finally
            {
                // The enumerator is released even if formatting an entry throws.
                if (enumerator != null)
                {
                    PcitureContext.AllocateCommand(enumerator);
                }
            }
            return ProcessProvider.AllocateCommand(builder);
        }

        private string GetMonth()
        {
            return String.Empty;
        }

        /// <summary>
        /// Key 1040 with a non-zero value takes precedence. Otherwise key 860 equal to 1 while key
        /// 868 is missing or null gives the second string, and anything else gives an empty string.
        /// A stored value that is not a boxed int makes the (int) cast throw InvalidCastException.
        /// </summary>
        private string GetRenew()
        {
            object mainValue = null;
            if (MethodTable.AllocateCommand(this.licenseValues as IDictionary<int, object>, GetNumber(() => 1040), ref mainValue)
                && mainValue != null && (int)mainValue != 0)
                return GetString(() => AssemblyManager.AllocateCommand(130));

            object firstValue = null;
            MethodTable.AllocateCommand(this.licenseValues as IDictionary<int, object>, GetNumber(() => 868), ref firstValue);
            object secondValue = null;
            MethodTable.AllocateCommand(this.licenseValues as IDictionary<int, object>, GetNumber(() => 860), ref secondValue);
            if (secondValue != null && (int)secondValue == 1 && firstValue == null)
                return GetString(() => AssemblyManager.AllocateCommand(135));

            return string.Empty;
        }

        /// <summary>
        /// Does not reset enabled.
        /// </summary>
        public void Dispose()
        {
            this.NewMethod(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The cleanup call runs only when disposing is true and only on the first call.
        /// </summary>
        private void NewMethod(bool disposing)
        {
            if (!this.idDisposed)
            {
                if (disposing)
                {
                    SolutionStream.AllocateCommand();
                }
                this.idDisposed = true;
            }
        }

        private string GetString(Func<string> getter)
        {
            return BuilderLoader.AllocateCommand(getter);
        }

        /// <summary>
        /// Static, unlike GetString, because it uses no instance state.
        /// </summary>
        private static int GetNumber(Func<int> getter)
        {
            return FileEventArgs.AllocateCommand(getter);
        }
    }
}
