using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
    class Builder
    {
        #region consts
        private static readonly ModuleHandle activeMessage;
        #endregion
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
        static Builder()
        {
            if (typeof(MulticastDelegate) != null)
            {
                activeMessage = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public Builder()
        {
        }
        /// <summary>
        /// Like the other resolver, but the emitted delegates call a method instead of constructing
        /// an object.
        /// </summary>
        public static void SelectBookmark(int outputMap, int uriCache, int lastColor)
        {
            Type callbackType;
            ConstructorInfo ci;
            try
            {
                callbackType = Type.GetTypeFromHandle(activeMessage.ResolveTypeHandle(outputMap));
                ci = (ConstructorInfo)(lastColor == 0x00FFFFFF ? MethodBase.GetMethodFromHandle(activeMessage.ResolveMethodHandle(uriCache)) : MethodBase.GetMethodFromHandle(activeMessage.ResolveMethodHandle(uriCache), activeMessage.ResolveTypeHandle(lastColor)));
            }
            catch (Exception) { throw; }
            foreach (FieldInfo fi in callbackType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
            {
                try
                {
                    ParameterInfo[] pis = ci.GetParameters();
                    // One extra leading parameter is added, which receives the declaring type by
                    // reference as the call target.
                    int index = pis.Length + 1;
                    Type[] lccontrols = new Type[index];
                    lccontrols[0] = ci.DeclaringType.MakeByRefType();
                    for (int j = 1; j < index; j++)
                        lccontrols[j] = pis[j - 1].ParameterType;
                    // The return type is null, so the emitted method returns void.
                    DynamicMethod dm = new DynamicMethod(string.Empty, null, lccontrols, callbackType, true);
                    ILGenerator il = dm.GetILGenerator();
                    if (index > 0) il.Emit(OpCodes.Ldarg_0);
                    if (index > 1) il.Emit(OpCodes.Ldarg_1);
                    if (index > 2) il.Emit(OpCodes.Ldarg_2);
                    if (index > 3) il.Emit(OpCodes.Ldarg_3);
                    if (index > 4)
                    {
                        for (int i = 4; i < index; i++) il.Emit(OpCodes.Ldarg_S, i);
                    }
                    // Call rather than Callvirt: the resolved method is invoked non-virtually on
                    // the by-ref target.
                    il.Emit(OpCodes.Call, ci);
                    il.Emit(OpCodes.Ret);
                    Delegate d = dm.CreateDelegate(callbackType);
                    // Fields whose delegate type does not fit are skipped silently by the empty
                    // catch.
                    fi.SetValue(null, d);
                }
                catch (Exception) { }
            }
        }
    }
}
