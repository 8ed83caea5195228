using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Owns the link to the licensing provider for one module. The constructor starts the provider,
    /// and Enable then passes on licence details and starts counting.
    /// </summary>
    internal sealed class ResourceScope : IDisposable
    {
        private bool childWrapper;

        private string tag;
        private object licenseData;
        private const int nextHandler = 80;
        private bool enabled;
        private readonly int initResult = 1;

        public ResourceScope(string appName)
        {
            // Kept in a field because the assembly name built in the parameterless SearchDevice
            // takes its first two characters from this value.
            this.tag = this.SearchDevice(() => AssistantDictionary.RegisterBitmap(109));
            string folderName = this.SearchDevice(() => AssistantDictionary.RegisterBitmap(120));
            // The storage path is the per-user LocalApplicationData folder followed by three
            // looked-up segments. It is passed to the provider unchanged.
            string storagePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                this.SearchDevice(() => AssistantDictionary.RegisterBitmap(135)) + folderName + this.SearchDevice(() => AssistantDictionary.RegisterBitmap(148));
            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // A result of 1 makes Enable do nothing. Any other value lets activation go ahead, so
            // initResult keeps its field default of 1 only if this call throws before assignment.
            this.initResult = XmlFileManager.DoInitialize(appName, version, storagePath);
        }

        public void Enable()
        {
            // Enable runs at most once per instance. The flag is set only after every provider
            // call has returned, so an exception partway through leaves it unset and a later call
            // repeats the whole sequence.
            if (this.enabled)
            {
                return;
            }
            if (this.initResult != 1)
            {
                // This must run first, because RegisterBitmap and JoinResource read licenseData,
                // which this call fills.
                this.SearchDevice();
                XmlFileManager.DoPhdl_RAIW(this.GetAllInformation(), true);
                XmlFileManager.DoPhdl_RVLIW(this.RegisterBitmap(), true);
                XmlFileManager.DoPhdl_RPLIW(this.SaveClient(), this.JoinResource(), true);
                // The order of calls to the provider is fixed here: the three detail records, then
                // the SDOTFA call, then SAC with 1, then StaCS.
                XmlFileManager.DoPhdl_SDOTFA();
                XmlFileManager.DoPhdl_SAC(1);
                XmlFileManager.DoPhdl_StaCS();
                this.enabled = true;
            }
        }

        /// <summary>
        /// Loads a type by a name made of six parts, reads one public static member from it, and
        /// then reads one public instance property from the result. That property value becomes
        /// licenseData.
        /// </summary>
        private void SearchDevice()
        {
            string segment = this.SearchDevice(() => AssistantDictionary.RegisterBitmap(155));
            string separator = this.SearchDevice(() => AssistantDictionary.RegisterBitmap(168));
            object instance = QueueList.RegisterBitmap(BuilderSettings.RegisterBitmap(EditorToken.RegisterBitmap(SelectionTree.RegisterBitmap(new string[]
            {
                separator,
                segment,
                MenuItemTable.RegisterBitmap(this.tag, 0, 2),
                AssistantDictionary.RegisterBitmap(104),
                separator,
                this.SearchDevice(() => AssistantDictionary.RegisterBitmap(177))
            })), this.SearchDevice(() => AssistantDictionary.RegisterBitmap(188)), BindingFlags.Static | BindingFlags.Public), null);
            PropertyInfo property = BuilderSettings.RegisterBitmap(StubToken.RegisterBitmap(instance), this.SearchDevice(() => AssistantDictionary.RegisterBitmap(205)), BindingFlags.Instance | BindingFlags.Public);
            this.licenseData = QueueList.RegisterBitmap(property, instance);
        }

        private string GetAllInformation()
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds one string from every licenseData entry whose key lies strictly between 859 and
        /// 3000, for example 860 up to 2999. Each entry is formatted with the key and the value. If
        /// licenseData is not a collection of int/object pairs, the enumerator call receives null.
        /// </summary>
        private string RegisterBitmap()
        {
            StringBuilder stringBuilder = SolutionHelper.RegisterBitmap();
            IEnumerator<KeyValuePair<int, object>> enumerator = OptionsTable.RegisterBitmap(this.licenseData as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (GroupDictionary.RegisterBitmap(enumerator))
                {
                    KeyValuePair<int, object> keyValuePair = EditorProvider.RegisterBitmap(enumerator);
                    int num = NetworkSite.RegisterBitmap(ref keyValuePair);
                    if (num > SearchDevice(() => 859) && NetworkSite.RegisterBitmap(ref keyValuePair) < SearchDevice(() => 3000))
                    {
                        BitmapSite.RegisterBitmap(
                            stringBuilder,
                            RegistryStack.RegisterBitmap(this.SearchDevice(() => AssistantDictionary.RegisterBitmap(214)), (object)NetworkSite.RegisterBitmap(ref keyValuePair), NodeToken.RegisterBitmap(ref keyValuePair))
                        );
                    }
                }
            }
            finally
            {
                // The enumerator is disposed even when formatting throws.
                if (enumerator != null)
                {
                    DialogProvider.RegisterBitmap(enumerator);
                }
            }
            return MenuToken.RegisterBitmap(stringBuilder);
        }

        private string SaveClient()
        {
            return string.Empty;
        }

        /// <summary>
        /// Key 1040 takes priority: if it holds a nonzero int, the first text is returned.
        /// Otherwise the second text is returned only when key 860 holds 1 and key 868 is absent or
        /// null. In every other case the result is empty. Non-int values under 1040 or 860 throw on
        /// the unboxing cast.
        /// </summary>
        private string JoinResource()
        {
            object obj1 = null;
            if (FormEventArgs.RegisterBitmap(licenseData as IDictionary<int, object>, SearchDevice(() => 1040), ref obj1)
                && obj1 != null && (int)obj1 != 0)
            {
                return this.SearchDevice(() => AssistantDictionary.RegisterBitmap(233));
            }

            object obj2 = null;
            bool flag1 = FormEventArgs.RegisterBitmap(licenseData as IDictionary<int, object>, SearchDevice(() => 868), ref obj2);
            object obj3 = null;
            bool flag2 = FormEventArgs.RegisterBitmap(licenseData as IDictionary<int, object>, SearchDevice(() => 860), ref obj3);

            return obj3 != null && (int)obj3 == 1 && obj2 == null ? this.SearchDevice(() => AssistantDictionary.RegisterBitmap(238)) : string.Empty;
        }

        public void Dispose()
        {
            this.SearchDevice(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once, because the field childWrapper makes the teardown call run
        /// at most once. That call happens only when the argument is true.
        /// </summary>
        private void SearchDevice(bool childWrapper)
        {
            if (!this.childWrapper)
            {
                if (childWrapper)
                {
                    int result = OptionsDesigner.RegisterBitmap();
                }
                this.childWrapper = true;
            }
        }

        private string SearchDevice(Func<string> childWrapper)
        {
            return VectorService.RegisterBitmap(childWrapper);
        }

        /// <summary>
        /// Static, unlike the string overload, so that it can be used inside lambda bodies without
        /// capturing the instance.
        /// </summary>
        private static int SearchDevice(Func<int> childWrapper)
        {
            return NodeTable.RegisterBitmap(childWrapper);
        }
    }
}
