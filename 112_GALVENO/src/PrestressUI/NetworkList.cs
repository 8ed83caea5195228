using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
    class NetworkList
    {
        #region fields
        private static readonly int outputMap;
        private static readonly int uriCache;
        private static readonly int lastColor;
        private static readonly int valuesPosition;
        private static readonly int captionCache;
        private static readonly int timerCache;
        private static readonly int rootHandler;
        private static readonly int addressList;
        private static readonly int variableMap;
        private static readonly int valuesID;
        private static readonly int lastSyncObject;
        private static readonly int firstColor;
        private static readonly int keywordsPosition;
        private static readonly int nextSession;
        private static readonly int colorID;
        private static readonly int filterPosition;
        private static readonly int lineHeader;
        private static readonly int childLock;
        private static readonly int logInstance;
        private static readonly int parentValues;
        #endregion
        /// <summary>
        /// Caches the handle of this assembly's first module. SelectBookmark resolves its tokens
        /// against that module.
        /// </summary>
        static NetworkList()
        {
            if (typeof(MulticastDelegate) != null)
            {
                activeMessage = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public NetworkList()
        {
        }
        /// <summary>
        /// Resolves a type token and a constructor token from the cached module. Each static
        /// non-public field of that type then gets a delegate that calls the constructor with the
        /// delegate's arguments.
        /// </summary>
        public static void SelectBookmark(int outputMap, int uriCache, int lastColor)
        {
            Type callbackType;
            ConstructorInfo ci;
            try
            {
                callbackType = Type.GetTypeFromHandle(activeMessage.ResolveTypeHandle(outputMap));
                // When lastColor equals 0x00FFFFFF, the constructor is resolved without a
                // declaring type; otherwise lastColor is resolved as the type token that owns it.
                ci = (ConstructorInfo)(lastColor == 0x00FFFFFF ? MethodBase.GetMethodFromHandle(activeMessage.ResolveMethodHandle(uriCache)) : MethodBase.GetMethodFromHandle(activeMessage.ResolveMethodHandle(uriCache), activeMessage.ResolveTypeHandle(lastColor)));
            }
            catch (Exception) { throw; }
            foreach (FieldInfo fi in callbackType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                try
                {
                    ParameterInfo[] pis = ci.GetParameters();
                    int index = pis.Length;
                    Type[] lccontrols = new Type[index];
                    for (int j = 0; j < index; j++)
                        lccontrols[j] = pis[j].ParameterType;
                    // The dynamic method returns the constructor's declaring type and is owned by
                    // the resolved type, with visibility checks skipped.
                    DynamicMethod dm = new DynamicMethod(string.Empty, ci.DeclaringType, lccontrols, callbackType, true);
                    ILGenerator il = dm.GetILGenerator();
                    if (index > 0) il.Emit(OpCodes.Ldarg_0);
                    if (index > 1) il.Emit(OpCodes.Ldarg_1);
                    if (index > 2) il.Emit(OpCodes.Ldarg_2);
                    if (index > 3) il.Emit(OpCodes.Ldarg_3);
                    // Ldarg_0 through Ldarg_3 cover the first four arguments; the rest need
                    // Ldarg_S with an index.
                    if (index > 4)
                    {
                        for (int i = 4; i < index; i++) il.Emit(OpCodes.Ldarg_S, i);
                    }
                    il.Emit(OpCodes.Newobj, ci);
                    il.Emit(OpCodes.Ret);
                    Delegate d = dm.CreateDelegate(callbackType);
                    // Fields whose delegate type does not match the emitted signature throw, and
                    // are left unset by the empty catch.
                    fi.SetValue(null, d);
                }
                catch (Exception) { }
            }
        }
        #region consts
        private static readonly ModuleHandle activeMessage;
        #endregion
    }
}
