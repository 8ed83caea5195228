using System;
using System.IO;
using System.Reflection;

namespace GALVENO.SteelServiceOne
{
    /// <summary>
    /// ControlSettings initialization class.
    /// </summary>
    internal static class ControlSettings
    {
        #region Fields
        private static object s_objControlSettings;


        private static readonly object s_lockControlSettingObject = new object(); //lock instrumentation.
        #endregion

        #region Private Methods
        /// <summary>
        /// Call public static method of control setting object. The object is created on first call - singleton.
        /// </summary>
        /// <param name="methodName">method name</param>
        /// <param name="args">method arguments</param>
        /// <returns>method result</returns>
        private static object InvokeControlSettings(string methodName, object[] args)
        {
            // Double-checked lock: the outer test skips locking once the engine exists, and the
            // inner test stops two threads that both saw null from loading and creating it twice.
            if (s_objControlSettings == null)
            {
                lock (s_lockControlSettingObject)
                {
                    if (s_objControlSettings == null)
                    {
                        // The CodeBase URI is used so the folder is the one this assembly was
                        // loaded from, even when shadow-copied; the fragment is appended because a
                        // '#' in the folder name is parsed as a URI fragment and would otherwise
                        // be cut off.
                        UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                        string assemblyPath = Path.GetDirectoryName(Uri.UnescapeDataString(string.Concat(uri.Path, uri.Fragment)));
                        string fileName32 = ReadString(() => AssistantDesigner.PublishDrive(245));
                        string folderName = ReadString(() => AssistantDesigner.PublishDrive(260));
                        string fileName64 = ReadString(() => AssistantDesigner.PublishDrive(267));

                        Assembly newAsssembly;
                        // The engine file must match the process bitness; loading the other build
                        // fails with a BadImageFormatException.
                        if (Environment.Is64BitProcess)
                        {
                            newAsssembly = Assembly.LoadFrom(Path.Combine(assemblyPath, ReadString(() => AssistantDesigner.PublishDrive(290)), folderName, fileName64));
                        }
                        else
                        {
                            newAsssembly = Assembly.LoadFrom(Path.Combine(assemblyPath, ReadString(() => AssistantDesigner.PublishDrive(290)), folderName, fileName32));
                        }

                        // Assigned only after the load and CreateInstance complete, so other
                        // threads never see a partly built object. If the type name is not found
                        // this stays null and the next line throws.
                        s_objControlSettings = newAsssembly.CreateInstance(
                            string.Concat(ReadString(() => AssistantDesigner.PublishDrive(305)), folderName, ReadString(() => AssistantDesigner.PublishDrive(318))));
                    }
                }
            }

            // Only public static methods are looked up, so the instance passed to Invoke is
            // ignored. A null args array suits methods without parameters, and an unknown name
            // makes GetMethod return null.
            return s_objControlSettings.GetType()
                .GetMethod(methodName, BindingFlags.Static | BindingFlags.Public)
                .Invoke(s_objControlSettings, args);
        }

        /// <summary>
        /// Each string is produced on demand at the point of use rather than kept in a field.
        /// </summary>
        private static string ReadString(Func<string> getString)
        {
            return getString();
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Initialize service.
        /// </summary>
        /// <param name="product">product name</param>
        /// <param name="ver">version name</param>
        /// <param name="storage">working directory</param>
        public static int DoInitialize(string product, string ver, string storage)
        {
            // The engine method must return a boxed int, otherwise the cast throws
            // InvalidCastException. The same holds for every wrapper below.
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(325)), new object[]{ product, ver, storage});
        }

        /// <summary>
        /// Handler method.
        /// </summary>
        /// <param name="arg">code of handler</param>
        public static int DoPhdl_SAC(int arg)
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(350)), new object[]{ arg});
        }
        /// <summary>
        /// Stationary connection calculating.
        /// </summary>
        /// <return>error</return>       
        public static int DoPhdl_StaCS()
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(371)), null);
        }

        /// <summary>
        /// Stationary column check.
        /// </summary>
        /// <return>error</return>      
        public static int DoPhdl_StoCS()
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(396)), null);
        }
        /// <summary>
        /// Strength/Stability construction task  throughput frame.
        /// </summary>
        /// <return>error</return>
        public static int DoPhdl_SDOTF()
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(421)), null);
        }
        /// <summary>
        /// Strength/Stability construction task  throughput frame with open problem.
        /// </summary>
        /// <return>error</return>
        public static int DoPhdl_SDOTFA()
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(446)), null);
        }

        /// <summary>
        /// Read all information from another service.
        /// </summary>
        /// <param name="msg">report</param>
        /// <param name="overwrite">overwrite data</param>
        /// <return>error</return>
        public static int DoPhdl_RAIW(string msg, bool overwrite)
        {
            // Argument order and types must match the engine method exactly, because reflection
            // binds them by position.
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(473)), new object[]{ msg, overwrite});
        }
        /// <summary>
        /// Read verification localization information from another service.
        /// </summary>
        /// <param name="msg">report</param>
        /// <param name="overwrite">overwrite data</param>
        /// <return>error</return>
        public static int DoPhdl_RVLIW(string msg, bool overwrite)
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(496)), new object[]{ msg, overwrite});
        }
        /// <summary>
        /// Read object's properties values of library from another service .
        /// </summary>
        /// <param name="msg">report</param>
        /// <param name="name">object name</param>
        /// <param name="overwrite">overwrite data</param>
        /// <return>error</return>
        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
        {
            return (int)InvokeControlSettings(ReadString(() => AssistantDesigner.PublishDrive(521)), new object[]{ msg, name, overwrite});
        }

        #endregion
    }
}
