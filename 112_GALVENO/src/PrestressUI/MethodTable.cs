using System;
using System.Reflection;
using System.Reflection.Emit;
using GALVENO.ReinforcedSection;

namespace GALVENO.PrestressUI
{
  /// <summary>
  /// Fills static delegate fields of a type with delegates bound to one method, found by metadata
  /// tokens in this assembly's first module.
  /// </summary>
  internal class MethodTable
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
    static MethodTable()
    {
      // typeof never yields null, so this branch always runs and the handle is always set.
      if (typeof(MulticastDelegate) != null)
      {
        messageInstance = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
    private int UncheckActivity
    {
      get
      {
        return 1;
      }
    }
    
    public static void OrderAssembly(int lastContainer, int fontList, int namesList)
    {
      Type declaringType;
      MethodInfo methodInfo;
      try {
        declaringType = Type.GetTypeFromHandle(messageInstance.ResolveTypeHandle(lastContainer));
        // 0x00ffffff means no generic context. Any other value is resolved as a type token for the
        // declaring type.
        methodInfo = (MethodInfo)(namesList == 0x00ffffff
            ? MethodBase.GetMethodFromHandle(messageInstance.ResolveMethodHandle(fontList))
            : MethodBase.GetMethodFromHandle(messageInstance.ResolveMethodHandle(fontList), messageInstance.ResolveTypeHandle(namesList)));
      } catch (Exception) {
        throw;
      }
      // Every static non-public field gets the same target. A field whose type does not fit fails
      // here and is skipped silently by the catch below.
      var fieldInfo = declaringType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
      foreach (FieldInfo fieldInfo_0 in fieldInfo)
      {
        try {
          Delegate @delegate;
          if (methodInfo.IsStatic) {
            @delegate = Delegate.CreateDelegate(fieldInfo_0.FieldType, methodInfo);
          } else {
            // Instance methods get a wrapper whose first argument is the receiver: by reference
            // for value types, otherwise object.
            ParameterInfo[] parameters = methodInfo.GetParameters();
            int typeCount = parameters.Length + 1;
            var typeArray = new Type[typeCount];
            if (methodInfo.DeclaringType.IsValueType) {
              typeArray[0] = methodInfo.DeclaringType.MakeByRefType();
            } else {
              typeArray[0] = typeof(object);
            }
            for (int i = 1; i < typeCount; i++) {
              typeArray[i] = parameters[i - 1].ParameterType;
            }
            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, 
              methodInfo.ReturnType, typeArray, declaringType, true);
            ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
            iLGenerator.Emit(OpCodes.Ldarg_0);
            if (typeCount > 1) {
              iLGenerator.Emit(OpCodes.Ldarg_1);
            }
            if (typeCount > 2) {
              iLGenerator.Emit(OpCodes.Ldarg_2);
            }
            if (typeCount > 3) {
              iLGenerator.Emit(OpCodes.Ldarg_3);
            }
            if (typeCount > 4) {
              for (int j = 4; j < typeCount; j++) {
                iLGenerator.Emit(OpCodes.Ldarg_S, j);
              }
            }
            // Callvirt is used only when the field is protected internal. Otherwise a direct call
            // is emitted.
            iLGenerator.Emit((fieldInfo_0.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call), methodInfo);
            iLGenerator.Emit(OpCodes.Ret);
            @delegate = dynamicMethod.CreateDelegate(declaringType);
          }
          fieldInfo_0.SetValue(null, @delegate);
        } catch (Exception) {
        }
      }
    }
  }
}
