/*
 * Resolves a type in a separately loaded assembly once, then calls its public static methods by
 * name and returns their results as int. InvokeStatic loads the type on first use, under a
 * double-checked lock on syncRoot, and keeps it in targetType. Later calls reuse it and only look
 * up and invoke the method. The assembly path, type name and method names all come from
 * MessageCatalog.GetString, through Func delegates cached in DelegateCache. Each public wrapper
 * fetches its method name, packs its arguments into an object array and unboxes the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;

#pragma warning disable 612

namespace App.Licensing
{
    internal static class AssemblyInvoker
    {
        /// <summary>
        /// Typed as object and cast to Type at the call site. A null value means the type has not
        /// been resolved yet.
        /// </summary>
        private static object targetType;
        private static readonly object syncRoot = new object();

        /// <summary>
        /// The first call pays for loading the assembly. After that, each call costs one GetMethod
        /// lookup plus the reflective Invoke. Exceptions thrown inside the target method arrive
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static object InvokeStatic(string methodName, object[] arguments)
        {
            // The unlocked check skips the lock once the type is known. The second check inside
            // the lock keeps two racing first callers from both loading the assembly.
            if (targetType == null)
            {
                object lockObject = syncRoot;
                bool lockTaken = false;
                try
                {
                    // This overload sets lockTaken only once the lock is held, so the finally
                    // block never exits a lock it did not enter.
                    global::System.Threading.Monitor.Enter(lockObject, ref lockTaken);
                    if (targetType == null)
                    {
                        global::System.UriBuilder builder = new global::System.UriBuilder(global::System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                        // UriBuilder.Path leaves out anything after a '#', so the fragment is
                        // appended to keep folder names that contain '#'. Unescaping turns
                        // sequences such as %20 back into spaces before the directory is taken.
                        string directory = global::System.IO.Path.GetDirectoryName(global::System.Uri.UnescapeDataString(builder.Path + builder.Fragment));
                        // The ??= builds each delegate once and stores it in the static field. The
                        // catalog string itself is still fetched on every call.
                        string assemblyName = ReadText(DelegateCache.AssemblyNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadAssemblyName));
                        string moduleName = ReadText(DelegateCache.ModuleNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadModuleName));
                        string versionName = ReadText(DelegateCache.VersionProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadVersionText));
                        global::System.Reflection.Assembly assembly;
                        // Both branches use catalog entry 4446 for the first path segment and
                        // moduleName for the second. They differ only in the last segment: the
                        // 64-bit branch uses versionName and the 32-bit branch uses assemblyName.
                        if (global::System.Environment.Is64BitProcess)
                        {
                            // The resulting path is directory\segment\moduleName\last, all
                            // relative to the folder holding this assembly.
                            assembly = global::System.Reflection.Assembly.LoadFrom(global::System.IO.Path.Combine(directory, ReadText(DelegateCache.ClassNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadClassNameText)), moduleName, versionName));
                        }
                        else
                        {
                            assembly = global::System.Reflection.Assembly.LoadFrom(global::System.IO.Path.Combine(directory, ReadText(DelegateCache.FallbackClassNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadFallbackClassNameText)), moduleName, assemblyName));
                        }

                        // The full type name is three strings concatenated, with moduleName in the
                        // middle. If GetType returns null, targetType stays null and a later call
                        // runs this block again.
                        targetType = assembly.GetType(string.Concat(ReadText(DelegateCache.TypeNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadTypeNameText)), moduleName, ReadText(DelegateCache.MethodNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadMethodNameText))));
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        global::System.Threading.Monitor.Exit(lockObject);
                    }
                }
            }

            // The target argument passed to Invoke is ignored for static methods. Callers cast the
            // result to int, so a method returning any other type throws InvalidCastException.
            return ((global::System.Type)targetType).GetMethod(methodName, global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public).Invoke(targetType, arguments);
        }

        /// <summary>
        /// The three strings are passed in this order as the method's three parameters. The method
        /// name comes from catalog entry 4481.
        /// </summary>
        public static int InvokeWithThreeStrings(string first, string second, string third) => (int)InvokeStatic(ReadText(DelegateCache.StringIntProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadStringIntText)), new object[] { first, second, third });
        public static int InvokeWithInt(int value) => (int)InvokeStatic(ReadText(DelegateCache.IntNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadIntNameText)), new object[] { value });
        /// <summary>
        /// These four no-argument wrappers differ only in the catalog entry that names the method.
        /// Each passes StaticValueHolder03.Value as the argument array.
        /// </summary>
        public static int InvokeNoArgs() => (int)InvokeStatic(ReadText(DelegateCache.NoArgNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadNoArgNameText)), StaticValueHolder03.Value);
        public static int InvokeNoArgsDefault() => (int)InvokeStatic(ReadText(DelegateCache.NoArgDefaultProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadNoArgDefaultText)), StaticValueHolder03.Value);
        public static int InvokeNoArgsSecond() => (int)InvokeStatic(ReadText(DelegateCache.NoArgSecondProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadNoArgSecondText)), StaticValueHolder03.Value);
        public static int InvokeNoArgsThird() => (int)InvokeStatic(ReadText(DelegateCache.NoArgThirdProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadNoArgThirdText)), StaticValueHolder03.Value);
        public static int InvokeWithStringBool(string text, bool flag) => (int)InvokeStatic(ReadText(DelegateCache.StringBoolNameProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadStringBoolNameText)), new object[] { text, flag });
        public static int InvokeWithStringBoolAlt(string text, bool flag) => (int)InvokeStatic(ReadText(DelegateCache.StringBoolAltProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadStringBoolAltText)), new object[] { text, flag });
        public static int InvokeWithStringStringBool(string text, string secondText, bool flag) => (int)InvokeStatic(ReadText(DelegateCache.StringStringBoolProvider ??= new global::System.Func<string>(DelegateCache.SharedInstance.ReadStringStringBoolText)), new object[] { text, secondText, flag });

        /// <summary>
        /// Only invokes the delegate, so a null provider would throw here. The ??= at each call
        /// site prevents that.
        /// </summary>
        private static string ReadText(global::System.Func<string> provider)
        {
            return provider();
        }

        /// <summary>
        /// Holds one cached delegate per catalog lookup plus a single SharedInstance whose instance
        /// methods the delegates are bound to.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DelegateCache
        {
            public static global::System.Func<string> AssemblyNameProvider;
            public static global::System.Func<string> ModuleNameProvider;
            public static global::System.Func<string> VersionProvider;
            public static global::System.Func<string> ClassNameProvider;
            public static global::System.Func<string> FallbackClassNameProvider;
            public static global::System.Func<string> TypeNameProvider;
            public static global::System.Func<string> MethodNameProvider;
            public static global::System.Func<string> StringIntProvider;
            public static global::System.Func<string> IntNameProvider;
            public static global::System.Func<string> NoArgNameProvider;
            public static global::System.Func<string> NoArgDefaultProvider;
            public static global::System.Func<string> NoArgSecondProvider;
            public static global::System.Func<string> NoArgThirdProvider;
            public static global::System.Func<string> StringBoolNameProvider;
            public static global::System.Func<string> StringBoolAltProvider;
            public static global::System.Func<string> StringStringBoolProvider;
            public static readonly DelegateCache SharedInstance = new DelegateCache();

            internal string ReadAssemblyName() => MessageCatalog.GetString(4401);

            internal string ReadModuleName() => MessageCatalog.GetString(4416);

            internal string ReadVersionText() => MessageCatalog.GetString(4423);

            internal string ReadClassNameText() => MessageCatalog.GetString(4446);

            internal string ReadFallbackClassNameText() => MessageCatalog.GetString(4446);

            internal string ReadTypeNameText() => MessageCatalog.GetString(4461);

            internal string ReadMethodNameText() => MessageCatalog.GetString(4474);

            internal string ReadStringIntText() => MessageCatalog.GetString(4481);

            internal string ReadIntNameText() => MessageCatalog.GetString(4506);

            internal string ReadNoArgNameText() => MessageCatalog.GetString(4527);

            internal string ReadNoArgDefaultText() => MessageCatalog.GetString(4552);

            internal string ReadNoArgSecondText() => MessageCatalog.GetString(4577);

            internal string ReadNoArgThirdText() => MessageCatalog.GetString(4602);

            internal string ReadStringBoolNameText() => MessageCatalog.GetString(4629);

            internal string ReadStringBoolAltText() => MessageCatalog.GetString(4652);

            internal string ReadStringStringBoolText() => MessageCatalog.GetString(4677);
        }
    }
}
