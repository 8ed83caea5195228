namespace GALVENO.Prestress.TendonDesignerProject
{
  using System;
  using System.Reflection;
  using System.Reflection.Emit;

  /// <summary>
  /// Fills the non-public static delegate fields of a type found by metadata token with callers for
  /// one method.
  /// </summary>
  internal class FormType
  {
    #pragma warning disable CA1811
    private static readonly int reasonID;
    private static readonly int childTimer;
    private static readonly int nodeCache;
    private static readonly int containerCount;
    private static readonly int pathList;
    private static readonly int variableAvailable;
    private static readonly int filterInitialized;
    private static readonly int lastReason;
    private static readonly int queryID;
    private static readonly int firstOptions;
    private static readonly int fontHandle;
    private static readonly int parentWindow;
    private static readonly int nextData;
    private static readonly int cancelSet;
    private static readonly int parentGenerator;
    private static readonly int wrapperInitialized;
    private static readonly int valuesPosition;
    private static readonly int nextCaption;
    private static readonly int idCollection;
    private static readonly int lockToken;

    private static readonly System.ModuleHandle versionID;
    
    static FormType()
    {
      if (typeof(MulticastDelegate) != null)
      {
        versionID = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
    #pragma warning restore CA1811

    private int DetachDatabase => 1;

    public static void CloneMenu(int reasonID, int childTimer, int nodeCache)
    {
      Type declaringType;
      MethodInfo method;

      try
      {
        Type hackType = Type.GetTypeFromHandle(versionID.ResolveTypeHandle(reasonID));

        // 0x00ffffff means no generic context; other values are a type token that closes the
        // method over that type.
        if (nodeCache == 0x00ffffff)
        {
          MethodInfo hackMethod = (MethodInfo)MethodBase.GetMethodFromHandle(versionID.ResolveMethodHandle(childTimer));
          method = hackMethod;
        }
        else
        {
          MethodInfo hackMethod = (MethodInfo)MethodBase.GetMethodFromHandle(versionID.ResolveMethodHandle(childTimer), versionID.ResolveTypeHandle(nodeCache));
          method = hackMethod;
        }

        declaringType = hackType;
      }
      catch (Exception)
      {
        throw;
      }

      BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField;

      // Every field gets the same caller; a field whose type does not fit throws, and the empty
      // catch leaves it unset.
      FieldInfo[] fieldInfos = declaringType.GetFields(bindingFlags);
      
      foreach (FieldInfo field in fieldInfos)
      {
        Delegate del;
        try
        {
          if (method.IsStatic)
          {
            del = Delegate.CreateDelegate(field.FieldType, method);
          }
          else
          {

            ParameterInfo[] parameters = method.GetParameters();
            Int32 arguments = parameters.Length + 1;
            Type[] delegateParameterTypes = new Type[arguments];
            // The receiver becomes parameter 0, by reference for value types and Object otherwise.
            // Example: class method int M(string) gives (Object, string) returning int.
            if (method.DeclaringType.IsValueType)
            {
              delegateParameterTypes[0] = method.DeclaringType.MakeByRefType();
            }
            else
            {
              delegateParameterTypes[0] = typeof(Object);
            }
            for (int i = 1; i < arguments; ++i)
            {
              delegateParameterTypes[i] = parameters[i - 1].ParameterType;
            }
            DynamicMethod dynamicMethod = new DynamicMethod(String.Empty, method.ReturnType,
              delegateParameterTypes,
              declaringType, true);
            ILGenerator il = dynamicMethod.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            if (arguments > 1)
              il.Emit(OpCodes.Ldarg_1);
            if (arguments > 2)
              il.Emit(OpCodes.Ldarg_2);
            if (arguments > 3)
              il.Emit(OpCodes.Ldarg_3);
            if (arguments > 4)
            {
              for (int i = 4; i < arguments; ++i)
                il.Emit(OpCodes.Ldarg_S, i);
            }
            // A protected internal field selects virtual dispatch; any other field gets a
            // non-virtual call.
            il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
            il.Emit(OpCodes.Ret);
            // The looked-up type must itself be a delegate type matching the emitted signature.
            del = dynamicMethod.CreateDelegate(declaringType);
          }

          field.SetValue(null, del);
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
