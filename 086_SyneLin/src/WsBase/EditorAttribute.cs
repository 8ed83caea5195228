using System;
using System.Reflection;
using System.Reflection.Emit;

namespace SyneLin.WsBase
{
    internal class EditorAttribute
    {
        static EditorAttribute()
        {
            if (typeof(MulticastDelegate) != null)
            {
                nameList = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public EditorAttribute()
        {
        }
        public static void DisconnectAction(int lineList, int sessionInstance, int logMap)
        {
            Type typeFromHandle;
            ConstructorInfo constructorInfo;
            try
            {
                typeFromHandle = Type.GetTypeFromHandle(nameList.ResolveTypeHandle(lineList));
                constructorInfo = ((logMap == 16777215) ?
                                        ((ConstructorInfo)MethodBase.GetMethodFromHandle(nameList.ResolveMethodHandle(sessionInstance))) :
                                        ((ConstructorInfo)MethodBase.GetMethodFromHandle(nameList.ResolveMethodHandle(sessionInstance), nameList.ResolveTypeHandle(logMap))));
            }
            catch (Exception)
            {
                throw;
            }

            foreach (var fieldInfo in typeFromHandle.GetFields(BindingFlags.GetField | BindingFlags.NonPublic | BindingFlags.Static))
            {
                try
                {
                    var parameters = constructorInfo.GetParameters();
                    var num = parameters.Length + 1;
                    var array = new Type[num];
                    array[0] = constructorInfo.DeclaringType.MakeByRefType();
                    for (int i = 1; i < num; i++)
                    {
                        array[i] = parameters[i - 1].ParameterType;
                    }

                    var dynamicMethod = new DynamicMethod(string.Empty, null, array, typeFromHandle, true);
                    var iLGenerator = dynamicMethod.GetILGenerator();
                    if (num > 0)
                    {
                        iLGenerator.Emit(OpCodes.Ldarg_0);
                    }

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
                        for (int j = 4; j < num; j++)
                        {
                            iLGenerator.Emit(OpCodes.Ldarg_S, j);
                        }
                    }

                    iLGenerator.Emit(OpCodes.Call, constructorInfo);
                    iLGenerator.Emit(OpCodes.Ret);
                    Delegate value = dynamicMethod.CreateDelegate(typeFromHandle);
                    fieldInfo.SetValue(null, value);
                }
                catch (Exception)
                {
                }
            }
        }

        private static readonly int lineList;
        private static readonly int sessionInstance;
        private static readonly int logMap;
        private static readonly int reasonEnabled;
        private static readonly int pathCount;
        private static readonly int userDataHandle;
        private static readonly int propStore;
        private static readonly int parentId;
        private static readonly int logCount;
        private static readonly int sessionToken;
        private static readonly int currentLog;
        private static readonly int firstOutput;
        private static readonly int namesAvailable;
        private static readonly int lockAvailable;
        private static readonly int childNames;
        private static readonly int optionsID;
        private static readonly int lineHeader;
        private static readonly int currentLock;
        private static readonly int firstPath;
        private static readonly int versionHandle;
        private static readonly ModuleHandle nameList;
    }
}
