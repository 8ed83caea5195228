using System;
using System.Reflection.Emit;
using System.Reflection;

namespace GALVENO.PrestressUI
{
    class WindowDesigner
    {
        private static readonly Int32 dataList;
        private static readonly Int32 activeHandler;
        private static readonly Int32 cancelMap;
        private static readonly Int32 rootUri;
        private static readonly Int32 categoryID;
        private static readonly Int32 lastVariable;
        private static readonly Int32 idSet;
        private static readonly Int32 addressCache;
        private static readonly Int32 currentId;
        private static readonly Int32 nodeLength;
        private static readonly Int32 nextKeywords;
        private static readonly Int32 currentOptions;
        private static readonly Int32 fontAvailable;
        private static readonly Int32 variablePosition;
        private static readonly Int32 idInstance;
        private static readonly Int32 nextOutput;
        private static readonly Int32 lastId;
        private static readonly Int32 captionHeader;
        private static readonly Int32 optionsCollection;
        private static readonly Int32 childPath;
        private static readonly System.ModuleHandle rootPropStore;

        static WindowDesigner()
        {
            if (typeof(MulticastDelegate) != null)
            {
                WindowDesigner.rootPropStore = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public WindowDesigner()
        {
        }

        public static void ChangeContext(Int32 dataList, Int32 activeHandler, Int32 cancelMap)
        {
            Type declaringType;
            ConstructorInfo constructorInfo;
            try
            {
                declaringType = Type.GetTypeFromHandle(WindowDesigner.rootPropStore.ResolveTypeHandle(dataList));
                MethodBase methodFromHandle
                    = (cancelMap == 0xffffff)
                    ? MethodBase.GetMethodFromHandle(WindowDesigner.rootPropStore.ResolveMethodHandle(activeHandler))
                    : MethodBase.GetMethodFromHandle(WindowDesigner.rootPropStore.ResolveMethodHandle(activeHandler),
                                                     WindowDesigner.rootPropStore.ResolveTypeHandle(cancelMap));
                constructorInfo = (ConstructorInfo)methodFromHandle;
            }
            catch (Exception)
            {
                throw;
            }

            FieldInfo[] fieldInfoArray = declaringType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
            for (var i = 0; i < fieldInfoArray.Length; ++i)
            {
                try
                {
                    ParameterInfo[] parameterArray = constructorInfo.GetParameters();
                    Int32 method = parameterArray.Length + 1;
                    Type[] typeArray = new Type[method];
                    typeArray[0] = constructorInfo.DeclaringType.MakeByRefType();
                    for (Int32 j = 1; j < method; ++j)
                    {
                        typeArray[j] = (parameterArray[j - 1]).ParameterType;
                    }

                    DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, typeArray, declaringType, true);
                    ILGenerator currentContext = dynamicMethod.GetILGenerator();
                    if (method > 0)
                    {
                        currentContext.Emit(OpCodes.Ldarg_0);
                    }

                    if (method > 1)
                    {
                        currentContext.Emit(OpCodes.Ldarg_1);
                    }

                    if (method > 2)
                    {
                        currentContext.Emit(OpCodes.Ldarg_2);
                    }

                    if (method > 3)
                    {
                        currentContext.Emit(OpCodes.Ldarg_3);
                    }

                    if (method > 4)
                    {
                        for (Int32 k = 4; k < method; ++k)
                        {
                            currentContext.Emit(OpCodes.Ldarg_S, k);
                        }
                    }

                    currentContext.Emit(OpCodes.Call, constructorInfo);
                    currentContext.Emit(OpCodes.Ret);

                    Delegate inputMode =  dynamicMethod.CreateDelegate(declaringType);
                    fieldInfoArray[i].SetValue(null, inputMode);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
