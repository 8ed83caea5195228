using System;
using System.Reflection;
using System.Reflection.Emit;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Fills static delegate fields of a type at run time, using metadata tokens from this module.
    /// </summary>
    class DiskEditor
    {
        private static readonly int childWrapper;

        private static readonly int nextHandler;

        private static readonly int nextLine;

        private static readonly int previousFilter;

        private static readonly int dataCollection;

        private static readonly int outputLength;

        private static readonly int currentPropStore;

        private static readonly int childFont;

        private static readonly int previousSession;

        private static readonly int nextManager;

        private static readonly int filterToken;

        private static readonly int nextUrl;

        private static readonly int previousPath;

        private static readonly int nameHeader;

        private static readonly int managerSet;

        private static readonly int cancelCount;

        private static readonly int managerCount;

        private static readonly int pathDisposed;

        private static readonly int urlCache;

        private static readonly int wrapperEnabled;

        private static readonly ModuleHandle sessionList;

        int DeployIcon => 1;

        static DiskEditor()
        {
            if (typeof(MulticastDelegate) != null)
            {
                // Only the first module of the executing assembly is used, so every token must
                // belong to that module.
                sessionList = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        /// <summary>
        /// The first argument is a type token, the second a method token, and the third either
        /// 16777215, meaning no generic context, or a type token used as that context.
        /// </summary>
        public static void TestTextFile(int childWrapper, int nextHandler, int nextLine)
        {
            Type type;
            MethodInfo methodInfo;
            try
            {
                ModuleHandle moduleHandle = sessionList;
                type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(childWrapper));
                if (nextLine == 16777215)
                {
                    moduleHandle = sessionList;
                    methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(nextHandler));
                }
                else
                {
                    moduleHandle = sessionList;
                    methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(nextHandler), sessionList.ResolveTypeHandle(nextLine));
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so resolution failures reach the caller without a new stack
                // trace.
                throw;
            }
            // Every non-public static field of the type gets the same method bound, each with its
            // own field type as the delegate type.
            FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fieldInfo in fields)
            {
                try
                {
                    Delegate value;
                    if (methodInfo.IsStatic)
                    {
                        value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
                    }
                    else
                    {
                        // For instance methods, a shim is made whose first parameter is the
                        // receiver. Value types take it by reference, so the call acts on the
                        // caller's copy, and other types take it as object.
                        ParameterInfo[] parameters = methodInfo.GetParameters();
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
                        // The shim belongs to the target type with visibility checks skipped, so
                        // it can call non-public methods.
                        DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, skipVisibility: true);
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
                        // Ldarg_0 to Ldarg_3 load the first four arguments. Later ones use
                        // Ldarg_S, which limits the method to 255 arguments.
                        if (num > 4)
                        {
                            for (int k = 4; k < num; k++)
                            {
                                iLGenerator.Emit(OpCodes.Ldarg_S, k);
                            }
                        }
                        // The field's FamORAssem flag, not the method, chooses between a virtual
                        // and a direct call.
                        iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                        iLGenerator.Emit(OpCodes.Ret);
                        // The delegate is created with the resolved type, not with the field's
                        // type.
                        value = dynamicMethod.CreateDelegate(type);
                    }
                    // A failure for one field is ignored, so that field keeps its previous value
                    // and the others are still filled.
                    fieldInfo.SetValue(null, value);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
