/*
 * Wraps a LineQueue session. The constructor initializes it with the application name, the
 * assembly version and a data folder path. If that initialization did not return 1, Enable loads a
 * service dictionary through reflection and passes strings derived from it to a fixed sequence of
 * LineQueue calls. serviceData is set only by LoadServiceData and read by GetVV and GetMV, so it
 * must be loaded before those two run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using SyneLin.WsBase;

namespace SyneLin.WsBaseCore
{
    /// <summary>
    /// A class representing resource collection
    /// </summary>
    sealed class ResourceCollection : IDisposable
    {
        /// <summary>
        /// Boolean representing if the resources are released
        /// </summary>
        private bool disposed;
        /// <summary>
        /// A string representing release version
        /// </summary>
        private string releaseVersion;
        /// <summary>
        /// A service data enumerable representing service collection data
        /// </summary>
        private object serviceData;
        /// <summary>
        /// Boolean representing if the instance is enabled
        /// </summary>
        private bool enabled;
        /// <summary>
        /// An integer representing the initialization result
        /// </summary>
        private readonly int initializeResult = 1;
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceCollection"/> class.
        /// </summary>
        /// <param name="appName">A string representing application name</param>
        public ResourceCollection(string appName)
        {
            // It is read only in LoadServiceData, where
            // FormService.FormatAssistant(releaseVersion, 0, 2) turns it into one of the name
            // parts.
            releaseVersion = 
                "\x0036\x0034\x0046\x0043\x0063\x0041\x0042\x0039\x0031\x0065\x0061\x0039\x0033\x0032\x0033\x0033\x0063\x0031\x0061\x006B\x0037\x0066\x0035\x0039\x0061\x0036\x0063\x0062\x0063" +
                "\x0037\x0038\x0032\x0035\x0032\x0061\x0041\x0064\x0039\x0038\x0034\x0063\x0038\x0030\x0061\x0030\x0062\x0063\x0066\x0062\x0039\x0037\x0032\x0065\x0065\x0066\x0064\x0063\x0065" +
                "\x0034\x0036\x0036\x0065\x0061\x0061\x0033\x0037\x0064\x0034"
                ;

            string checkVolume = 
                "\x0020\x0049\x0044\x0045\x0041\x0020\x0053\x0074\x0061\x0074\x0069\x0043\x0061\x0020\x0043\x006F\x006D\x006D\x006F\x006E\x0020\x0032\x0030\x0032" +
                "\x0031\x005C"
                ;

            // The path is the local application data directory with escaped segments appended, and
            // checkVolume is spliced into the middle of them; changing any segment changes the
            // path passed to DoInitialize.
            string pathName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                "\x0041\x0070\x0070\x006C\x0069\x0063\x0061\x0074\x0069\x006F\x006E\x0020\x0044\x0061\x0074\x0061\x005C\x0041\x0074\x006F\x006D\x004F\x0073\x005C\x005F\x005F\x004E\x0075"
                + checkVolume +
                "\x0070\x0072\x006F\x0075\x0070\x005F\x005F\x004E\x0075\x0070"
                ;
                 
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // This overwrites the field initializer of 1. Because the field is readonly, the
            // result is fixed for the object's lifetime and Enable can never see a different
            // value.
            initializeResult = LineQueue.DoInitialize(appName, version, pathName);
        }

        /// <summary>
        /// Enables this instance
        /// </summary>
        public void Enable()
        {
            // Once a full Enable has run, later calls return at once, so the LineQueue sequence is
            // issued at most once per instance.
            if (enabled)
            {
                return;
            }

            // With a result of 1 nothing is loaded and enabled stays false, so every later call
            // checks again and still does nothing.
            if (initializeResult != 1)
            {
                // This must come first: GetVV and GetMV read serviceData, which stays null until
                // this runs.
                LoadServiceData();
                LineQueue.DoPhdl_RAIW(GetJV(), true);
                LineQueue.DoPhdl_RVLIW(GetVV(), true);
                LineQueue.DoPhdl_RPLIW(GetPV(), GetMV(), true);
                LineQueue.DoPhdl_SDOTFA();
                LineQueue.DoPhdl_SAC(1);
                LineQueue.DoPhdl_StaCS();
                enabled = true;
            }
        }

        /// <summary>
        /// Loads the service data
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private void LoadServiceData()
        {
            string namePart = ToolboxHelper.FormatAssistant(146);
            string typePart = ToolboxHelper.FormatAssistant(159);
            // The six-part array combines ToolboxHelper strings, with typePart used twice, and the
            // converted releaseVersion. The member named by ToolboxHelper.FormatAssistant(179) is
            // looked up with Static and Public flags and read with a null target, and its value
            // becomes instance.
            object instance = BookmarkSettings.FormatAssistant(
                ReferenceDesigner.FormatAssistant(
                    StubQueue.FormatAssistant(WindowScope.FormatAssistant(new string[]
                    {
                        typePart,
                        namePart,
                        FormService.FormatAssistant(releaseVersion, 0, 2),
                        ToolboxHelper.FormatAssistant(95),
                        typePart,
                        ToolboxHelper.FormatAssistant(168)
                    })),
                    ToolboxHelper.FormatAssistant(179), BindingFlags.Static | BindingFlags.Public),
                null);
            // A public instance property named by ToolboxHelper.FormatAssistant(196) is resolved
            // from instance, and its value becomes serviceData.
            PropertyInfo pi = ReferenceDesigner.FormatAssistant(
                FunctionSettings.FormatAssistant(instance), ToolboxHelper.FormatAssistant(196), BindingFlags.Instance | BindingFlags.Public);
            serviceData = BookmarkSettings.FormatAssistant(pi, instance);
        }

        /// <summary>
        /// Gets the JV
        /// </summary>
        /// <returns>A string representing JV</returns>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private string GetJV()
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the VV
        /// </summary>
        /// <returns>A string representing VV</returns>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private string GetVV()
        {
            StringBuilder builder = TextFileOptions.FormatAssistant();
            IEnumerator<KeyValuePair<int, object>> enumerator =
                PluginSettings.FormatAssistant(serviceData as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (GroupSerializer.FormatAssistant(enumerator))
                {
                    KeyValuePair<int, object> item = GroupManager.FormatAssistant(enumerator);
                    int rp = AddinStream.FormatAssistant(ref item);

                    // Only entries whose AddinStream.FormatAssistant value lies from 860 to 2999
                    // are written: 859 and 3000 are skipped, while 868 and 1040 are appended.
                    if (rp > 859)
                    {
                        if (AddinStream.FormatAssistant(ref item) < 3000)
                        {
                            // Each kept entry adds one piece built from the
                            // ToolboxHelper.FormatAssistant(205) pattern, that same int and the
                            // item's NodeSite value.
                            FileFactory.FormatAssistant(builder, ClientToken.FormatAssistant(
                                ToolboxHelper.FormatAssistant(205), AddinStream.FormatAssistant(ref item), NodeSite.FormatAssistant(ref item)));
                        }
                    }
                }
            }
            finally
            {
                // The enumerator is released even if formatting throws partway through.
                if (enumerator != null)
                {
                    DatabaseType.FormatAssistant(enumerator);
                }
            }

            return OptionsSettings.FormatAssistant(builder);
        }

        /// <summary>
        /// Gets the PV
        /// </summary>
        /// <returns>A string representing PV</returns>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private string GetPV()        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the MV
        /// </summary>
        /// <returns>A string representing MV</returns>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private string GetMV()        {
            object flagValue = null;
            // Entry 1040 takes priority: when it is present as a non-zero int, the first string is
            // returned and entries 860 and 868 are never read.
            if (DiskConverter.FormatAssistant(serviceData as IDictionary<int, object>, 1040, ref flagValue))
            {
                if (flagValue != null && (int)flagValue != 0)
                {
                    return ToolboxHelper.FormatAssistant(224);
                }
            }

            object excludedValue = null;
            DiskConverter.FormatAssistant(serviceData as IDictionary<int, object>, 868, ref excludedValue);
            object modeValue = null;
            DiskConverter.FormatAssistant(serviceData as IDictionary<int, object>, 860, ref modeValue);
            // The second string is returned only when 860 holds exactly 1 and 868 is missing or
            // null. For example, 860 = 1 with 868 = 0 still yields the empty string, because a
            // boxed 0 is not null.
            if (modeValue != null && (int)modeValue == 1 && excludedValue == null)
            {
                return ToolboxHelper.FormatAssistant(229);
            }

            return string.Empty;
        }

        /// <summary>
        /// Disposes this instance
        /// </summary>
        public void Dispose()
        {
            DisposeWithParameter(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes with parameter
        /// </summary>
        /// <param name="disposing">Boolean representing if resources are released</param>
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private void DisposeWithParameter(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing, so
            // GroupFactory.FormatAssistant runs only on the first call with disposing true.
            if (!this.disposed)
            {
                if (disposing)
                {
                    GroupFactory.FormatAssistant();
                }
                this.disposed = true;
            }
        }
    }
}
