/*
 * Sets up a native library at construction and, on Enable, feeds it text built from a
 * dictionary-like object read by reflection. The constructor passes the app name, the executing
 * assembly's version and a folder path under local application data to BitmapInvoker.DoInitialize,
 * and keeps its result. Enable runs its fixed sequence of BitmapInvoker calls at most once, and
 * only when that result is not 1. LoadInput must run before GetInputInfo and GetStateInfo, because
 * both read the myInput field that it sets. All literal text and numbers are obtained through the
 * GetText and GetNumber delegates.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace CssModeler
{
    sealed class DomainQueue : IDisposable
    {
        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="appName"></param>
        public DomainQueue(string appName)
        {
            // myKey is set here so that LoadInput can use it later.
            myKey = GetText(() => GroupToken.TestPlugin(6));
            string folderName = GetText(() => GroupToken.TestPlugin(17));
            // The pieces are joined by plain concatenation, so the looked-up parts must supply any
            // path separators.
            string dataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + GetText(() => GroupToken.TestPlugin(32)) + folderName + GetText(() => GroupToken.TestPlugin(45));
            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // A result of 1 makes every Enable call return without doing anything; any other value
            // lets Enable proceed.
            myInitResult = BitmapInvoker.DoInitialize(appName, version, dataPath);
        }
        /// <summary>
        /// Enable.
        /// </summary>
        public void Enable()
        {
            // myEnabled is set only after the whole sequence finishes, so if any call throws, a
            // later Enable starts again from LoadInput.
            if (myEnabled)
            {
                return;
            }
            if (myInitResult != 1)
            {
                // This call must come first because the info methods below read the myInput field
                // it sets.
                LoadInput();
                BitmapInvoker.DoPhdl_RAIW(GetAppInfo(), true);
                BitmapInvoker.DoPhdl_RVLIW(GetInputInfo(), true);
                // GetPathInfo and GetAppInfo both return an empty string, so only the input and
                // state texts carry data.
                BitmapInvoker.DoPhdl_RPLIW(GetPathInfo(), GetStateInfo(), true);
                BitmapInvoker.DoPhdl_SDOTFA();
                BitmapInvoker.DoPhdl_SAC(1);
                BitmapInvoker.DoPhdl_StaCS();
                myEnabled = true;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        void LoadInput()
        {
            string typeName = GetText(() => GroupToken.TestPlugin(52));
            string separator = GetText(() => GroupToken.TestPlugin(65));

            // The member is looked up with static public binding and read with a null target, so
            // it must be static; its value becomes dict.
            object dict = ControlSettings.TestPlugin(Aspect.TestPlugin(
                ResourceConverter.TestPlugin(PathProvider.TestPlugin(new string[] { separator, typeName, DirectoryInvoker.TestPlugin(myKey, 0, 2), GroupToken.TestPlugin(1), separator, GetText(() => GroupToken.TestPlugin(74)) })),
                GetText(() => GroupToken.TestPlugin(85)),
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public),
                null);

            // This second lookup uses instance public binding on dict, and the value read from
            // dict is stored as myInput.
            var result = Aspect.TestPlugin(
                AspectEventArgs.TestPlugin(dict),
                GetText(() => GroupToken.TestPlugin(102)),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            myInput = ControlSettings.TestPlugin(result, dict);
        }

        [System.Diagnostics.DebuggerStepThrough]
        string GetAppInfo()
        {
            return string.Empty;
        }

        [System.Diagnostics.DebuggerStepThrough]
        string GetInputInfo()
        {
            var builder = BuilderDictionary.TestPlugin();
            var enumerator = AssemblyInfo.TestPlugin(this.myInput as ICollection<KeyValuePair<int, object>>);
            try
            {
                while (ProcessSet.TestPlugin(enumerator))
                {
                    var item = ContextConverter.TestPlugin(enumerator);
                    // Only items whose first read value lies strictly between 859 and 3000 are
                    // appended; for example, 860 is kept, while 859 and 3000 are skipped.
                    if (ConditionList.TestPlugin(ref item) > GetNumber(() => 859))
                    {
                        if (ConditionList.TestPlugin(ref item) < GetNumber(() => 3000))
                        {
                            PageCollection.TestPlugin(builder, PartitionSerializer.TestPlugin(
                                GetText(() => GroupToken.TestPlugin(111))
                                , ConditionList.TestPlugin(ref item)
                                , ComponentSettings.TestPlugin(ref item)));
                        }
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    // Running this in finally releases the enumerator even when formatting an item
                    // throws.
                    FunctionEventArgs.TestPlugin(enumerator);
                }
            }
            return ActivityHelper.TestPlugin(builder);
        }

        [System.Diagnostics.DebuggerStepThrough]
        string GetPathInfo()
        {
            return string.Empty;
        }

        [System.Diagnostics.DebuggerStepThrough]
        string GetStateInfo()
        {
            var d = (myInput as IDictionary<int, object>);
            object first = null;
            // Unboxing with (uint) needs the stored object to be a boxed uint, or the cast throws.
            if ((VectorInvoker.TestPlugin(d, GetNumber(() => 1040), ref first)) && (first != null) && ((uint)first > 0))
                return GetText(() => GroupToken.TestPlugin(130));

            d = (myInput as IDictionary<int, object>);
            object next = null;
            bool hasNext = VectorInvoker.TestPlugin(d, GetNumber(() => 868), ref next);

            d = (myInput as IDictionary<int, object>);
            object state = null;
            VectorInvoker.TestPlugin(d, GetNumber(() => 860), ref state);
            // The second text is returned only when entry 860 holds the int 1 and entry 868 is
            // missing or null; in every other case the result is empty.
            if (state != null && (int)state == 1 && next == null)
                return GetText(() => GroupToken.TestPlugin(135));

            return string.Empty;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        [System.Diagnostics.DebuggerStepThrough]
        void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do their work only once.
            if (!myDisposed)
            {
                if (disposing)
                {
                    // This call is made only on an explicit Dispose, not on a finalizer path.
                    var noRead = ProjectContext.TestPlugin();
                }
                myDisposed = true;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        string GetText(Func<string> getter)
        {
            return EditorEventArgs.TestPlugin(getter);
        }

        [System.Diagnostics.DebuggerStepThrough]
        static int GetNumber(Func<int> getter)
        {
            return VectorScope.TestPlugin(getter);
        }

        #region Private
        readonly int myInitResult = 1;
        bool myEnabled;
        object myInput;
        bool myDisposed;
        string myKey;
        #endregion
    }
    
}
