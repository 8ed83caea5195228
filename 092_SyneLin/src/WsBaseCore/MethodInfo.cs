using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SyneLin.WsBaseCore
{
    /// <summary>
    /// Fills every non-public static field of a delegate type with a dynamic method that creates an
    /// object through a constructor with newobj.
    /// </summary>
    internal class WindowStream
    {
        private static readonly System.ModuleHandle moduleHandle;
        static WindowStream()
        {
            if (typeof(System.MulticastDelegate) != null)
            {
                // All tokens given to AllocateControl are resolved against this handle, so they
                // must belong to the first module of this assembly.
                moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public WindowStream()
        {
        }
        public static void AllocateControl(int typeToken, int methodToken, int declaringTypeToken)
        {
            try
            {
                System.ModuleHandle handle = moduleHandle;
                Type methodType = Type.GetTypeFromHandle(handle.ResolveTypeHandle(typeToken));

                object method;
                // 0xffffff marks a constructor with no separate declaring type. Any other value is
                // resolved as the declaring type, which constructors of generic types need.
                if (declaringTypeToken == 0xffffff)
                {
                    System.ModuleHandle methodHandle = moduleHandle;
                    method = MethodBase.GetMethodFromHandle(methodHandle.ResolveMethodHandle(methodToken));
                }
                else
                {
                    System.ModuleHandle methodHandle = moduleHandle;
                    method = MethodBase.GetMethodFromHandle(methodHandle.ResolveMethodHandle(methodToken), methodHandle.ResolveTypeHandle(declaringTypeToken));
                }
                // A token that is not a constructor throws here. The outer catch rethrows it.
                ConstructorInfo constructor = (ConstructorInfo)method;
                // Every matching field gets its own delegate, and all of them target the same
                // constructor.
                foreach (System.Reflection.FieldInfo fieldInfo in methodType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
                {
                    try
                    {
                        ParameterInfo[] parameters = constructor.GetParameters();
                        int count = parameters.Length;
                        Type[] paramTypes = new Type[count];

                        for (int i = 0; i < count; i++)
                        {
                            paramTypes[i] = parameters[i].ParameterType;
                        }

                        // The method is owned by methodType with skipVisibility set, so it can
                        // reach non-public constructors.
                        DynamicMethod dynam = new DynamicMethod(string.Empty, constructor.DeclaringType, paramTypes, methodType, true);
                        ILGenerator ilGen = dynam.GetILGenerator();

                        // Arguments are pushed in order. Ldarg_S takes a byte, so at most 255
                        // parameters can be forwarded.
                        if (count > 0)
                        {
                            ilGen.Emit(OpCodes.Ldarg_0);
                        }

                        if (count > 1)
                        {
                            ilGen.Emit(OpCodes.Ldarg_1);
                        }

                        if (count > 2)
                        {
                            ilGen.Emit(OpCodes.Ldarg_2);
                        }

                        if (count > 3)
                        {
                            ilGen.Emit(OpCodes.Ldarg_3);
                        }

                        if (count > 4)
                        {
                            for (int i = 4; i < count; i++)
                            {
                                ilGen.Emit(OpCodes.Ldarg_S, (byte)i);
                            }
                        }

                        ilGen.Emit(OpCodes.Newobj, constructor);
                        ilGen.Emit(OpCodes.Ret);
                        // This fails if the delegate's signature differs from the constructor's.
                        // The inner catch then leaves that field unset.
                        Delegate proxy = dynam.CreateDelegate(methodType);
                        fieldInfo.SetValue(null, proxy);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Same filling as WindowStream, but the delegate runs the constructor on storage passed by
    /// reference instead of allocating a new object.
    /// </summary>
    internal class RegistryFactory
    {
        private static readonly System.ModuleHandle moduleHandle;
        static RegistryFactory()
        {
            if (typeof(System.MulticastDelegate) != null)
            {
                moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public RegistryFactory()
        {
        }
        public static void AllocateControl(int typeToken, int methodToken, int declaringTypeToken)
        {
            try
            {
                System.ModuleHandle handle = moduleHandle;
                Type methodType = Type.GetTypeFromHandle(handle.ResolveTypeHandle(typeToken));

                object method;
                if (declaringTypeToken == 0xffffff)
                {
                    System.ModuleHandle methodHandle = moduleHandle;
                    method = MethodBase.GetMethodFromHandle(methodHandle.ResolveMethodHandle(methodToken));
                }
                else
                {
                    System.ModuleHandle methodHandle = moduleHandle;
                    method = MethodBase.GetMethodFromHandle(methodHandle.ResolveMethodHandle(methodToken), methodHandle.ResolveTypeHandle(declaringTypeToken));
                }
                ConstructorInfo constructor = (ConstructorInfo)method;
                foreach (System.Reflection.FieldInfo fieldInfo in methodType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
                {
                    try
                    {
                        ParameterInfo[] parameters = constructor.GetParameters();
                        // One extra slot holds the by-ref instance, so delegate parameter i maps
                        // to constructor parameter i - 1.
                        int count = parameters.Length + 1;
                        Type[] paramTypes = new Type[count];
                        paramTypes[0] = constructor.DeclaringType.MakeByRefType();

                        for (int i = 1; i < count; i++)
                        {
                            paramTypes[i] = parameters[i - 1].ParameterType;
                        }

                        // No return type, because the result is written through the by-ref first
                        // argument.
                        DynamicMethod dynam = new DynamicMethod(string.Empty, null, paramTypes, methodType, true);
                        ILGenerator ilGen = dynam.GetILGenerator();

                        if (count > 0)
                        {
                            ilGen.Emit(OpCodes.Ldarg_0);
                        }

                        if (count > 1)
                        {
                            ilGen.Emit(OpCodes.Ldarg_1);
                        }

                        if (count > 2)
                        {
                            ilGen.Emit(OpCodes.Ldarg_2);
                        }

                        if (count > 3)
                        {
                            ilGen.Emit(OpCodes.Ldarg_3);
                        }

                        if (count > 4)
                        {
                            for (int i = 4; i < count; i++)
                            {
                                ilGen.Emit(OpCodes.Ldarg_S, (byte)i);
                            }
                        }

                        // call on a constructor initialises the instance at the given address.
                        // newobj would allocate a new one.
                        ilGen.Emit(OpCodes.Call, constructor);
                        ilGen.Emit(OpCodes.Ret);
                        Delegate proxy = dynam.CreateDelegate(methodType);
                        fieldInfo.SetValue(null, proxy);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
