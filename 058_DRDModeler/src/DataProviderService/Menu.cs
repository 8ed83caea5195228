namespace DRDModeler.DataProviderService
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;

    /// <summary>
    /// Fills static delegate fields of a type from metadata tokens in this assembly's first module.
    /// </summary>
    internal class Menu
    {
        private static readonly ModuleHandle moduleHandle;

        static Menu()
        {
            if (typeof(MulticastDelegate) != null)
            {
                // Resolves tokens only against the first module, so every token passed in must
                // come from that module.
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public Menu() { }

        /// <summary>
        /// Every static non-public field of the resolved type receives a delegate to the same
        /// method. A field whose delegate cannot be created is left unchanged.
        /// </summary>
        public static void AllocatePartition(int typeToken, int methodToken, int declaringTypeToken)
        {
            Type type;
            MethodInfo methodInfo;
            try
            {
                type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // This value selects the overload without a declaring type handle. Otherwise the
                // method is resolved in the context of the declaring type, for generic cases.
                if (declaringTypeToken == 16777215)
                {
                    methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
                }
                else
                {
                    methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));
                }
            }
            catch (Exception)
            {
                // Resolution failures propagate to the caller, unlike the per-field failures
                // below.
                throw;
            }

            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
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
                        ParameterInfo[] parameters = methodInfo.GetParameters();
                        // Instance methods get a wrapper whose first parameter is the target.
                        // Value types take it by reference, so the call runs on the caller's copy.
                        int count = parameters.Length + 1;
                        Type[] parameterTypes = new Type[count];
                        if (methodInfo.DeclaringType.IsValueType)
                        {
                            parameterTypes[0] = methodInfo.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            parameterTypes[0] = typeof(object);
                        }
                        for (int j = 1; j < count; j++)
                        {
                            parameterTypes[j] = parameters[j - 1].ParameterType;
                        }
                        DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, parameterTypes, type, true);
                        ILGenerator generator = dynamicMethod.GetILGenerator();
                        // Arguments 0 to 3 have short opcodes. Any further arguments are loaded
                        // one by one in order.
                        generator.Emit(OpCodes.Ldarg_0);
                        if (count > 1)
                        {
                            generator.Emit(OpCodes.Ldarg_1);
                        }
                        if (count > 2)
                        {
                            generator.Emit(OpCodes.Ldarg_2);
                        }
                        if (count > 3)
                        {
                            generator.Emit(OpCodes.Ldarg_3);
                        }
                        if (count > 4)
                        {
                            for (int k = 4; k < count; k++)
                            {
                                generator.Emit(OpCodes.Ldarg_S, k);
                            }
                        }
                        // Fields marked family-or-assembly get a virtual call; all others get a
                        // direct call.
                        generator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                        generator.Emit(OpCodes.Ret);
                        value = dynamicMethod.CreateDelegate(type);
                    }
                    fieldInfo.SetValue(null, value);
                }
                catch (Exception)
                {
                }
            }
        }
    }

}
