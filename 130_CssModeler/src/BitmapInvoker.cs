/*
 * Loads a companion assembly from the same folder as this one, creates one instance of a type from
 * it, and forwards each public Do method to a public static method of that type by reflection. The
 * file name, type name and method names all come from StringSource delegates, each of which asks
 * GroupToken for a string by a fixed index. The first call of any Do method does the load under a
 * lock and caches the created object. Later calls only look up and invoke the method. Every result
 * is unboxed to int, so each target method has to return an int.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace CssModeler
{
    internal static class BitmapInvoker
    {
        /// <summary>
        /// Holds the created object; it stays null until a load succeeds, and once set the load is
        /// skipped.
        /// </summary>
        private static object parentCaption;
        /// <summary>
        /// Lock object for the one-time load; it is readonly so every thread locks the same
        /// instance.
        /// </summary>
        private static readonly object lastGenerator = ConditionInfo.TestPlugin();
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static object UnregisterOutline(string parentCaption, object[] lastGenerator) {
        // Double-checked test: the outer check skips the lock once loaded, and the inner check
        // stops a thread that waited on the lock from loading a second time.
        if (BitmapInvoker.parentCaption == null) {
          object syncRoot = BitmapInvoker.lastGenerator;
          bool lockTaken = false;
          try {
            QueueConverter.TestPlugin(syncRoot, ref lockTaken);
            if (BitmapInvoker.parentCaption == null) {
              // Takes this assembly's CodeBase URI; the next line joins Path and Fragment so a '#'
              // in a folder name is kept, unescapes the result and drops the file name to leave
              // the folder.
              UriBuilder codeBase = PageInvoker.TestPlugin(GroupDictionary.TestPlugin(PartitionSettings.TestPlugin()));
              string directory = CommandType.TestPlugin(BookmarkSerializer.TestPlugin(CommandDictionary.TestPlugin(XmlFile.TestPlugin(codeBase), DatabaseTree.TestPlugin(codeBase))));
              // Each ?? builds its delegate on first use and stores it, so later calls reuse the
              // stored delegate.
              string fallbackFolder = UnregisterOutline(BitmapInvoker.StringSource.fallbackFolderSource ?? (BitmapInvoker.StringSource.fallbackFolderSource = new Func<string>(BitmapInvoker.StringSource.Instance.UnregisterOutline)));
              string commonName = UnregisterOutline(BitmapInvoker.StringSource.commonNameSource ?? (BitmapInvoker.StringSource.commonNameSource = new Func<string>(BitmapInvoker.StringSource.Instance.TestPlugin)));
              string primaryFolder = UnregisterOutline(BitmapInvoker.StringSource.primaryFolderSource ?? (BitmapInvoker.StringSource.primaryFolderSource = new Func<string>(BitmapInvoker.StringSource.Instance.ResolveStream)));
              Assembly engine;
              // A 64-bit process loads the file built from the primary tokens and a 32-bit one the
              // fallback tokens; either path is folder, name token, shared name and folder token
              // joined in that order.
              if (ConnectionAttribute.TestPlugin()) {
                engine = DirectoryInfo.TestPlugin(ActionTable.TestPlugin(directory, UnregisterOutline(BitmapInvoker.StringSource.primaryNameSource ?? (BitmapInvoker.StringSource.primaryNameSource = new Func<string>(BitmapInvoker.StringSource.Instance.SortStub))), commonName, primaryFolder));
              } else {
                // InsertPath passes GroupToken the same index as SortStub.
                engine = DirectoryInfo.TestPlugin(ActionTable.TestPlugin(directory, UnregisterOutline(BitmapInvoker.StringSource.fallbackNameSource ?? (BitmapInvoker.StringSource.fallbackNameSource = new Func<string>(BitmapInvoker.StringSource.Instance.InsertPath))), commonName, fallbackFolder));
              }
              // If the loaded assembly lacks this type, the field stays null; the lookup below
              // then throws, and the next call tries the load again.
              BitmapInvoker.parentCaption = LineManager.TestPlugin(engine, ToolbarSerializer.TestPlugin(UnregisterOutline(BitmapInvoker.StringSource.typeNamespaceSource ?? (BitmapInvoker.StringSource.typeNamespaceSource = new Func<string>(BitmapInvoker.StringSource.Instance.CleanPciture))), commonName, UnregisterOutline(BitmapInvoker.StringSource.typeNameSource ?? (BitmapInvoker.StringSource.typeNameSource = new Func<string>(BitmapInvoker.StringSource.Instance.FindPage)))));
            }
          } finally {
            // Releases the lock only when Enter actually acquired it, so a failed Enter never
            // leads to Exit on a lock this thread does not hold.
            if (lockTaken)
              FormTable.TestPlugin(syncRoot);
          }
        }
        // Looks up the named public static method on the created object's type and invokes it with
        // the given arguments; the instance is passed as the target, but a static call ignores it.
        return PackageLayout.TestPlugin(DockingPaneLoader.TestPlugin(AspectEventArgs.TestPlugin(BitmapInvoker.parentCaption), parentCaption, BindingFlags.Static | BindingFlags.Public), BitmapInvoker.parentCaption, lastGenerator);
      }
        /// <summary>
        /// Passes product, ver and storage as three arguments in that order. The unboxing cast
        /// throws InvalidCastException if the method returns anything other than an int, and
        /// NullReferenceException if it returns null.
        /// </summary>
        public static int DoInitialize(string product, string ver, string storage) {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.initializeSource ?? (BitmapInvoker.StringSource.initializeSource = new Func<string>(BitmapInvoker.StringSource.Instance.QuoteActivity))), new object[]{product, ver, storage});
      }
        public static int DoPhdl_SAC(int arg) {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.sacSource ?? (BitmapInvoker.StringSource.sacSource = new Func<string>(BitmapInvoker.StringSource.Instance.DeployTemplate))), new object[]{arg});
      }
        /// <summary>
        /// A null argument array is accepted by Invoke for a method with no parameters; the same
        /// applies to the other parameterless Do methods.
        /// </summary>
        public static int DoPhdl_StaCS() {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.staCsSource ?? (BitmapInvoker.StringSource.staCsSource = new Func<string>(BitmapInvoker.StringSource.Instance.ShowDisk))), null);
        }
        public static int DoPhdl_StoCS() {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.stoCsSource ?? (BitmapInvoker.StringSource.stoCsSource = new Func<string>(BitmapInvoker.StringSource.Instance.ShowVector))), null);
      }
        public static int DoPhdl_SDOTF() {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.sdotfSource ?? (BitmapInvoker.StringSource.sdotfSource = new Func<string>(BitmapInvoker.StringSource.Instance.SelectFile))), null);
        }
        public static int DoPhdl_SDOTFA() {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.sdotfaSource ?? (BitmapInvoker.StringSource.sdotfaSource = new Func<string>(BitmapInvoker.StringSource.Instance.IncreaseToolbar))), null);
      }
        /// <summary>
        /// msg and overwrite are passed in that order, with the bool boxed into the array.
        /// </summary>
        public static int DoPhdl_RAIW(string msg, bool overwrite) {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.raiwSource ?? (BitmapInvoker.StringSource.raiwSource = new Func<string>(BitmapInvoker.StringSource.Instance.BuildComponent))), new object[]{msg, overwrite});
      }
        public static int DoPhdl_RVLIW(string msg, bool overwrite) {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.rvliwSource ?? (BitmapInvoker.StringSource.rvliwSource = new Func<string>(BitmapInvoker.StringSource.Instance.UnregisterAssembly))), new object[]{msg, overwrite});
        }
        /// <summary>
        /// Arguments go in the order msg, name, overwrite.
        /// </summary>
        public static int DoPhdl_RPLIW(string msg, string name, bool overwrite) {
            return (int)UnregisterOutline(UnregisterOutline(BitmapInvoker.StringSource.rpliwSource ?? (BitmapInvoker.StringSource.rpliwSource = new Func<string>(BitmapInvoker.StringSource.Instance.PrintDockingPane))), new object[]{msg, name, overwrite});
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        private static string UnregisterOutline(Func<string> parentCaption) {
            return EditorEventArgs.TestPlugin(parentCaption);
      }
      [Serializable]
      internal sealed class StringSource {
        public static Func<string> fallbackFolderSource;
        public static Func<string> commonNameSource;
        public static Func<string> primaryFolderSource;
        public static Func<string> primaryNameSource;
        public static Func<string> fallbackNameSource;
        public static Func<string> typeNamespaceSource;
        public static Func<string> typeNameSource;
        public static Func<string> initializeSource;
        public static Func<string> sacSource;
        public static Func<string> staCsSource;
        public static Func<string> stoCsSource;
        public static Func<string> sdotfSource;
        public static Func<string> sdotfaSource;
        public static Func<string> raiwSource;
        public static Func<string> rvliwSource;
        public static Func<string> rpliwSource;
        /// <summary>
        /// The single instance that every cached delegate is bound to.
        /// </summary>
        public static readonly BitmapInvoker.StringSource Instance = StoreStream.TestPlugin();
        public StringSource() {
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string UnregisterOutline() {
            return GroupToken.TestPlugin(142);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string TestPlugin() {
            return GroupToken.TestPlugin(157);
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string ResolveStream() {
            return GroupToken.TestPlugin(164);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string SortStub() {
            return GroupToken.TestPlugin(187);
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string InsertPath() {
            return GroupToken.TestPlugin(187);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string CleanPciture() {
            return GroupToken.TestPlugin(202);
        }
        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        internal string FindPage() {
            return GroupToken.TestPlugin(215);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string QuoteActivity() {
            return GroupToken.TestPlugin(222);
        }
        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        internal string DeployTemplate() {
            return GroupToken.TestPlugin(247);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string ShowDisk() {
            return GroupToken.TestPlugin(268);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string ShowVector() {
            return GroupToken.TestPlugin(293);
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string SelectFile() {
            return GroupToken.TestPlugin(318);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string IncreaseToolbar() {
            return GroupToken.TestPlugin(343);
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string BuildComponent() {
            return GroupToken.TestPlugin(370);
      }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string UnregisterAssembly() {
            return GroupToken.TestPlugin(393);
        }
        [DebuggerStepThrough]
        [DebuggerNonUserCode]
        internal string PrintDockingPane() {
            return GroupToken.TestPlugin(418);
        }
    }
  }
}
