/*
 * Sets up a licensing session for an application and, on request, pushes the product's license
 * attributes into ControlSettings. The constructor builds a folder path under the user's local
 * application data, takes the running assembly's version and keeps the result of
 * ControlSettings.DoInitialize. Enable reads the license attributes by reflection, then hands
 * derived level strings to a fixed series of ControlSettings calls. It does this once, and only
 * when initialization did not return 1. The two Evaluate helpers pass string and integer lambdas
 * through helper methods instead of using the values directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GALVENO.SteelServiceOne
{
    sealed class RegistryScope : IDisposable
    {
        bool disposedValue;
        string installationDirectory;
        object licenseObject;
        /// <summary>
        /// Starts at 1, the value that makes Enable do nothing, and the constructor replaces it
        /// with DoInitialize's result.
        /// </summary>
        readonly int _initResult = 1;
        const int ERROR_LICENSE_ATTRIBUTES = 80;
        /// <summary>
        /// Set once Enable has finished pushing the license, so later calls return at once.
        /// </summary>
        bool _activeProductLicense;

        public RegistryScope(string appName)
        {
            installationDirectory = Evaluate(() => AssistantDesigner.PublishDrive(109));
            var productName = Evaluate(() => AssistantDesigner.PublishDrive(120));
            // The pieces are joined by plain concatenation, so any separators must come from the
            // resolved strings.
            var lfd = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Evaluate(() => AssistantDesigner.PublishDrive(135)) + productName + Evaluate(() => AssistantDesigner.PublishDrive(148));
            var mtv = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            _initResult = ControlSettings.DoInitialize(appName, mtv, lfd);
        }

        public void Enable()
        {
            if (_activeProductLicense)
                return;

            // setLicenseAttributes must run first, because getLicenseRLCLevel and
            // getLicenseRLSLevelNames read the licenseObject it fills.
            if (_initResult != 1)
            {
                setLicenseAttributes();

                ControlSettings.DoPhdl_RAIW(getLicenseLevel(), true);
                ControlSettings.DoPhdl_RVLIW(getLicenseRLCLevel(), true);
                ControlSettings.DoPhdl_RPLIW(getLicenseRLSLevel(), getLicenseRLSLevelNames(), true);
                ControlSettings.DoPhdl_SDOTFA();
                ControlSettings.DoPhdl_SAC(1);
                ControlSettings.DoPhdl_StaCS();

                _activeProductLicense = true;
            }
        }

        void setLicenseAttributes()
        {
            var path = Evaluate(() => AssistantDesigner.PublishDrive(155));
            var folder = Evaluate(() => AssistantDesigner.PublishDrive(168));
            // Joins six strings, including the first two characters of installationDirectory, into
            // a name resolved to a type. It then reads the public static property named by index
            // 188 with no target instance to get the license instance.
            object licenseInstance = StoreScope.PublishDrive(DomainStack.PublishDrive(DeploymentEventArgs.PublishDrive(BookmarkDesigner.PublishDrive(new string[] { folder, path, ToolbarQueue.PublishDrive(installationDirectory, 0, 2), AssistantDesigner.PublishDrive(104), folder, Evaluate(() => AssistantDesigner.PublishDrive(177)) })), Evaluate(() => AssistantDesigner.PublishDrive(188)), BindingFlags.Static | BindingFlags.Public), null);
            PropertyInfo attributesProperty = DomainStack.PublishDrive(MenuList.PublishDrive(licenseInstance), Evaluate(() => AssistantDesigner.PublishDrive(205)), BindingFlags.Instance | BindingFlags.Public);
            // The getters later cast this value with as to int-keyed collections, so it must be
            // one for them to see any entries.
            licenseObject = StoreScope.PublishDrive(attributesProperty, licenseInstance);
        }

        string getLicenseLevel()
        {
            return string.Empty;
        }

        string getLicenseRLCLevel()
        {
            System.Text.StringBuilder sb = ControlSerializer.PublishDrive();
            var markies = BitmapSet.PublishDrive(licenseObject as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (PluginOptions.PublishDrive(markies))
                {
                    var item = DialogAttribute.PublishDrive(markies);
                    // Keeps entries whose int key lies strictly between 859 and 3000, so 860 is
                    // included and 3000 is not. Each kept key and value is formatted with the
                    // pattern at index 214 and appended.
                    if (AddinStack.PublishDrive(ref item) > Evaluate(() => 859))
                    {
                        if (AddinStack.PublishDrive(ref item) < Evaluate(() => 3000))
                        {
                            sb = MethodLoader.PublishDrive(sb, MenuItemFactory.PublishDrive(Evaluate(() => AssistantDesigner.PublishDrive(214)), (object)AddinStack.PublishDrive(ref item), EmulatorStream.PublishDrive(ref item)));
                        }
                    }
                }
            }
            finally
            {
                if (markies != null)
                {
                    ConditionEventArgs.PublishDrive(markies);
                }
            }

            return ProcessEditor.PublishDrive(sb);
        }

        string getLicenseRLSLevel()
        {
            return string.Empty;
        }

        string getLicenseRLSLevelNames()
        {
            var retVal = licenseObject as IDictionary<int, object>;
            object value = null;
            // A nonzero int at key 1040 decides the result at once. The cast requires the stored
            // value to be a boxed int.
            if (FunctionContext.PublishDrive(retVal, Evaluate(() => 1040), ref value) && value != null && (int)value != 0)
            {
                return Evaluate(() => AssistantDesigner.PublishDrive(233));
            }

            var nl = licenseObject as IDictionary<int, object>;
            object moduleValue = null;
            FunctionContext.PublishDrive(nl, Evaluate(() => 868), ref moduleValue);

            var retValT = licenseObject as IDictionary<int, object>;
            object retErr = null;
            bool fT = FunctionContext.PublishDrive(retValT, Evaluate(() => 860), ref retErr);
            // Otherwise the string at index 238 is returned only when key 860 holds 1 and key 868
            // gave no value. In every other case the result is empty.
            if (retErr != null && (int)retErr == 1 && moduleValue == null)
            {
                return Evaluate(() => AssistantDesigner.PublishDrive(238));
            }
            return string.Empty;
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposedValue makes repeated calls no-ops, and LineAttribute.PublishDrive runs only on
        /// the first call that comes from Dispose.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    int temp = LineAttribute.PublishDrive();
                }
                disposedValue = true;
            }
        }

        string Evaluate(Func<string> funct)
        {
            return Directory.PublishDrive(funct);
        }

        static int Evaluate(Func<int> funct)
        {
            return SymbolToken.PublishDrive(funct);
        }

        #endregion
    }
}
