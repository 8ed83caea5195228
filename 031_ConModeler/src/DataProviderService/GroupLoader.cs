/*
 * Turns metadata tokens from the executing assembly's first module into delegates that construct
 * objects. The static constructor caches that module's handle once. NavigateEditor then resolves a
 * delegate type and a constructor from the tokens. For each static non-public field of the
 * delegate type, it emits a small dynamic method that forwards all its arguments to the
 * constructor and stores the resulting delegate in that field. Callers only pass tokens, since the
 * handle is ready before any call can run.
 */
using System;

using System.Reflection;

namespace ConModeler.DataProviderService
{

    class GroupLoader
    {
        private static readonly Int32 propStoreSet;
        private static readonly Int32 childOutput;
        private static readonly Int32 lastCategory;
        private static readonly Int32 logHandle;
        private static readonly Int32 nodeID;
        private static readonly Int32 timerHeader;
        private static readonly Int32 wrapperDisposed;
        private static readonly Int32 parentPropStore;
        private static readonly Int32 previousVersion;
        private static readonly Int32 idHeader;
        private static readonly Int32 uriEnabled;
        private static readonly Int32 previousNode;
        private static readonly Int32 outputSet;
        private static readonly Int32 generator;
        private static readonly Int32 nameInitialized;
        private static readonly Int32 parentUrl;
        private static readonly Int32 reasonMap;
        private static readonly Int32 activeReason;
        private static readonly Int32 namesSet;
        private static readonly Int32 lineSet;
        /// <summary>
        /// Handle of module 0 of the executing assembly. Every token passed to NavigateEditor is
        /// resolved against this module, so a token from another module resolves to the wrong
        /// member or fails.
        /// </summary>
        private static readonly ModuleHandle childSyncObject;
        static GroupLoader()
        {
            if (typeof(MulticastDelegate) != null)
            {
                GroupLoader.childSyncObject = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        /// <summary>
        /// typeToken must name a delegate type and methodToken a constructor. A method token that
        /// is not a constructor fails the cast below, and that exception is rethrown to the caller.
        /// </summary>
        public static void NavigateEditor(Int32 typeToken, Int32 methodToken, Int32 genericTypeToken)
        {
            Type delegateType;
            ConstructorInfo constructorInfo;
            Object method;
            try
            {
                ModuleHandle moduleHandle = GroupLoader.childSyncObject;
                delegateType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // For 16777215 the method is resolved from its handle alone. Any other value is
                // resolved as a type whose handle is passed as the declaring type, as the
                // two-argument GetMethodFromHandle needs for members of generic types.
                if (genericTypeToken == 16777215)
                {
                    ModuleHandle methodModule = GroupLoader.childSyncObject;
                    method = MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(methodToken));
                }
                else
                {
                    ModuleHandle genericModule = GroupLoader.childSyncObject;
                    method = MethodBase.GetMethodFromHandle(genericModule.ResolveMethodHandle(methodToken), GroupLoader.childSyncObject.ResolveTypeHandle(genericTypeToken));
                }
                constructorInfo = (ConstructorInfo)method;
            }
            catch (Exception)
            {
                throw;
            }
            // Every static non-public field of the delegate type receives its own delegate,
            // although all of them are built from the same constructor.
            FieldInfo[] fields = delegateType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            foreach (FieldInfo fieldInfo in fields)
            {
                try
                {
                    ParameterInfo[] parameters = constructorInfo.GetParameters();
                    Int32 parameterCount = parameters.Length;
                    Type[] parameterTypes = new Type[parameterCount];
                    for (Int32 i = 0; i < parameterCount; i++)
                    {
                        parameterTypes[i] = parameters[i].ParameterType;
                    }
                    // The dynamic method returns the constructor's declaring type and takes the
                    // constructor's parameter types. It is owned by the delegate type and skips
                    // visibility checks, so it can call a non-public constructor.
                    System.Reflection.Emit.DynamicMethod dynamicMethod = new System.Reflection.Emit.DynamicMethod(String.Empty, constructorInfo.DeclaringType, parameterTypes, delegateType, true);
                    System.Reflection.Emit.ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
                    // Loads every argument in order: the first four use the short opcodes and the
                    // rest use Ldarg_S with a byte index. For a constructor (int, string) the body
                    // is ldarg.0, ldarg.1, newobj, ret.
                    if (parameterCount > 0)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
                    }
                    if (parameterCount > 1)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
                    }
                    if (parameterCount > 2)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
                    }
                    if (parameterCount > 3)
                    {
                        iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
                    }
                    if (parameterCount > 4)
                    {
                        for (Int32 j = 4; j < parameterCount; j++)
                        {
                            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, (byte)j);
                        }
                    }
                    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Newobj, constructorInfo);
                    iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
                    // CreateDelegate throws when the delegate type's signature does not match the
                    // emitted method. The empty catch then leaves that field unchanged and moves
                    // on to the next one.
                    Object createdDelegate = dynamicMethod.CreateDelegate(delegateType);
                    fieldInfo.SetValue(null, createdDelegate);
                }
                catch (Exception)
                {
                }
            }
        }

        public GroupLoader()
        {
        }
    }

}
