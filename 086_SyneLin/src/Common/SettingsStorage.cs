using System;
using System.IO;

namespace SyneLin.Common
{
    /// <summary>
    /// The programs' store of the user's settings objects: each object (a data contract) is kept
    /// as an XML file under <see cref="AppMainDir"/>, named after its type and an optional key, so
    /// that one type can be kept once per sub-application, window or design code.
    /// </summary>
    public static class SettingsStorage
    {
        private static string appMainDir;

        /// <summary>
        /// The folder of the settings and of the Ws temporary files; by default SYNELIN in the
        /// user's local application data. A program's "-TEMPDIR:" argument or a service sets its own.
        /// </summary>
        public static string AppMainDir
        {
            get => appMainDir ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");
            set => appMainDir = value;
        }

        /// <summary>The folder of the Ws projects' temporary files, TempWS (created when missing).</summary>
        public static string TempWsDir()
        {
            string dir = Path.Combine(AppMainDir, "TempWS");
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The stored object of type T under the key, or null when none is stored.</summary>
        public static T ReadData<T>(string file = null) where T : class
        {
            return (T)ReadData(typeof(T), file);
        }

        /// <summary>The stored object of the type under the key, or null when none is stored.</summary>
        public static object ReadData(Type type, string file)
        {
            string path = FilePath(type, file);
            if (!File.Exists(path))
                return null;
            using (FileStream stream = File.OpenRead(path))
                return DataSerializer.ReadXML(stream, type);
        }

        /// <summary>Stores the object under the key; null removes what is stored.</summary>
        public static void WriteData<T>(T data, string file = null)
        {
            string path = FilePath(typeof(T), file);
            if (data == null)
            {
                if (File.Exists(path))
                    File.Delete(path);
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                DataSerializer.WriteXML(stream, data, typeof(T));
        }

        /// <summary>The major version of the type's assembly: the version that tells whether data are compatible.</summary>
        public static int AssemblyVersion(Type type)
        {
            return type.Assembly.GetName().Version.Major;
        }

        /// <summary>The full version of the type's assembly, as text.</summary>
        public static string GetAssemblyVersion(Type type)
        {
            return type.Assembly.GetName().Version.ToString();
        }

        private static string FilePath(Type type, string file)
        {
            string name = string.IsNullOrEmpty(file) ? type.FullName : type.FullName + "." + file;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return Path.Combine(AppMainDir, "Settings", name + ".xml");
        }
    }
}
