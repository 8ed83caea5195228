using System;
using System.Reflection;
using System.Reflection.Emit;
using GALVENO.ReinforcedSection;

namespace GALVENO.PrestressUI
{
  /// <summary>
  /// Like MethodTable, but it binds constructors. Each static non-public field of the resolved type
  /// gets a delegate that builds a new object from its arguments.
  /// </summary>
  internal class DirectoryFactory
  {
    static readonly int lastContainer;
    static readonly int fontList;
    static readonly int namesList;
    static readonly int syncObjectInstance;
    static readonly int childData;
    static readonly int firstContainer;
    static readonly int nextNode;
    static readonly int variableID;
    static readonly int parentVersion;
    static readonly int timerMap;
    static readonly int parentLine;
    static readonly int pathLength;
    static readonly int dataHandle;
    static readonly int childCaption;
    static readonly int userDataSet;
    static readonly int currentKeywords;
    static readonly int colorToken;
    static readonly int rootSyncObject;
    static readonly int lineInstance;
    static readonly int nextName;
    static readonly System.ModuleHandle messageInstance;
    static DirectoryFactory()
    {
      // typeof never yields null, so the handle is always set.
      if (typeof(MulticastDelegate) != null)
      {
        messageInstance = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
    public static void UncheckActivity(int lastContainer, int fontList, int namesList)
    {
      try {
        Type declaringType = Type.GetTypeFromHandle(messageInstance.ResolveTypeHandle(lastContainer));
        // 0x00ffffff follows the same no-generic-context rule as in MethodTable.
        ConstructorInfo methodInfo = (ConstructorInfo)(namesList == 0x00ffffff
            ? MethodBase.GetMethodFromHandle(messageInstance.ResolveMethodHandle(fontList))
            : MethodBase.GetMethodFromHandle(messageInstance.ResolveMethodHandle(fontList),
            messageInstance.ResolveTypeHandle(namesList)));
        FieldInfo[] fieldInfo = declaringType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
        foreach (FieldInfo fieldInfo_0 in fieldInfo) {
          try {
            var methodInfo_6 = methodInfo;
            var type_3 = declaringType;
            ParameterInfo[] ParamArray = methodInfo_6.GetParameters();
            var type_4 = ParamArray.Length;
            // There is no receiver slot, unlike the method binder. Wrapper arguments match the
            // constructor parameters one for one, and it returns the constructed type.
            var type_5 = new Type[type_4];
            for (int i = 0; i < type_4; i++) {
              type_5[i] = ParamArray[i].ParameterType;
            }
            var dy = new DynamicMethod(string.Empty, methodInfo.DeclaringType, type_5, type_3, true);
            var iLGenerator = dy.GetILGenerator();
            // With zero parameters nothing is loaded, and Newobj runs the parameterless
            // constructor.
            if (type_4 > 0) {
              iLGenerator.Emit(OpCodes.Ldarg_0);
            }
            if (type_4 > 1) {
              iLGenerator.Emit(OpCodes.Ldarg_1);
            }
            if (type_4 > 2) {
              iLGenerator.Emit(OpCodes.Ldarg_2);
            }
            if (type_4 > 3) {
              iLGenerator.Emit(OpCodes.Ldarg_3);
            }
            if (type_4 > 4) {
              for (int j = 4; j < type_4; j++) {
                iLGenerator.Emit(OpCodes.Ldarg_S, j);
              }
            }
            iLGenerator.Emit(OpCodes.Newobj, methodInfo_6);
            iLGenerator.Emit(OpCodes.Ret);
            var delegate_2 = dy.CreateDelegate(type_3);
            // A field whose type does not fit makes this fail. The catch skips it and the loop
            // continues with the rest.
            fieldInfo_0.SetValue(null, delegate_2);
          } catch (Exception) {
          }
        }
      } catch(Exception) {
        // Token resolution failures reach the caller unchanged.
        throw;
      }
    }
  }
}
