using System;
using System.Reflection;
using System.Reflection.Emit;

namespace ConModeler
{
    /// <summary>
    /// Resolves a type and method from metadata tokens of this assembly and fills that type's
    /// static delegate fields with them.
    /// </summary>
    internal class Addin
    {
        private static readonly int pathAvailable;
        private static readonly int rootContainer;
        private static readonly int fontInitialized;
        private static readonly int logCollection;
        private static readonly int firstUrl;
        private static readonly int nameHeader;
        private static readonly int colorHandle;
        private static readonly int timerID;
        private static readonly int lineToken;
        private static readonly int syncObjectDisposed;
        private static readonly int keywordsCount;
        private static readonly int firstWindow;
        private static readonly int versionHeader;
        private static readonly int idInitialized;
        private static readonly int addressCache;
        private static readonly int outputInitialized;
        private static readonly int activeGenerator;
        private static readonly int lockInitialized;
        private static readonly int activeOutput;
        private static readonly int urlID;
        private static readonly ModuleHandle handlerCache;

        static Addin()
        {
            // Only the first module is used, so all tokens must belong to it.
            handlerCache = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        private int SortDatabase { get => 1; }
        public static void QuoteAction(int pathAvailable, int rootContainer, int fontInitialized)
        {
            Type typeFromHandle;
            MethodInfo methodInfo;
            try
            {
                ModuleHandle module = handlerCache;
                typeFromHandle = Type.GetTypeFromHandle(module.ResolveTypeHandle(pathAvailable));
                // The value 16777215 means no declaring type token, so the method is resolved
                // without a type context.
                methodInfo = ((fontInitialized != 16777215) ? ((MethodInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(rootContainer), module.ResolveTypeHandle(fontInitialized))) : ((MethodInfo)MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(rootContainer))));
            }
            catch (Exception)
            {
                throw;
            }
            // Every static non-public field of the resolved type gets the same method; fields
            // whose type does not fit are skipped silently.
            FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            foreach (FieldInfo fieldInfo in fields)
            {
                try
                {
                    Delegate @delegate;
                    if (methodInfo.IsStatic)
                    {
                        @delegate = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
                    }
                    else
                    {
                        ParameterInfo[] parameters = methodInfo.GetParameters();
                        // Instance methods take the target as an extra first argument: by-ref for
                        // value types, object otherwise.
                        int num = parameters.Length + 1;
                        Type[] array = new Type[num];
                        if (methodInfo.DeclaringType.IsValueType)
                        {
                            array[0] = methodInfo.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            array[0] = typeof(object);
                        }
                        for (int j = 1; j < num; j++)
                        {
                            array[j] = parameters[j - 1].ParameterType;
                        }
                        // skipVisibility lets the stub call non-public members.
                        DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, typeFromHandle, skipVisibility: true);
                        ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                        iLGenerator.Emit(OpCodes.Ldarg_0);
                        if (num > 1)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_1);
                        }
                        if (num > 2)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_2);
                        }
                        if (num > 3)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_3);
                        }
                        if (num > 4)
                        {
                            for (int k = 4; k < num; k++)
                            {
                                // Arguments from index 4 on need the short form with an explicit
                                // index.
                                iLGenerator.Emit(OpCodes.Ldarg_S, k);
                            }
                        }
                        iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                        iLGenerator.Emit(OpCodes.Ret);
                        @delegate = dynamicMethod.CreateDelegate(typeFromHandle);
                    }
                    fieldInfo.SetValue(null, @delegate);
                }
                catch (Exception)
                {
                }
            }
        }
    }


}
