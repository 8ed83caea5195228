namespace GALVENO.Prestress.TendonDesignerProject
{
  using System;
  using System.Reflection;
  using System.Reflection.Emit;

  /// <summary>
  /// Works like ActivatorSet, but the callers run a constructor on existing storage instead of
  /// allocating a new object.
  /// </summary>
  internal class DockingPaneOptions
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
    
    static DockingPaneOptions()
    {
      if (typeof(MulticastDelegate) != null)
      {
        versionID = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
      }
    }
    #pragma warning restore CA1811

    public static void DetachDatabase(int reasonID, int childTimer, int nodeCache)
    {
      Type declaringType;
      ConstructorInfo methodBase;

      try
      {
        Type hackType = Type.GetTypeFromHandle(versionID.ResolveTypeHandle(reasonID));

        // 0x00ffffff means no generic context; other values are a type token that closes the
        // constructor over that type.
        if (nodeCache == 0x00ffffff)
        {
          MethodBase hackMethod = MethodBase.GetMethodFromHandle(versionID.ResolveMethodHandle(childTimer));
          methodBase = (ConstructorInfo)hackMethod;
        }
        else
        {
          MethodBase hackMethod = MethodBase.GetMethodFromHandle(versionID.ResolveMethodHandle(childTimer), versionID.ResolveTypeHandle(nodeCache));
          methodBase = (ConstructorInfo)hackMethod;
        }

        declaringType = hackType;
      }
      catch (Exception)
      {
        throw;
      }

      BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField;

      FieldInfo[] fieldInfos = declaringType.GetFields(bindingFlags);
      
      foreach (FieldInfo field in fieldInfos)
      {
        Delegate del;
        try
        {
          ParameterInfo[] parameters = methodBase.GetParameters();
          Int32 arguments = parameters.Length + 1;
          Type[] delegateParameterTypes = new Type[arguments];
          // Parameter 0 is the target passed by reference, so the constructor initializes the
          // caller's storage in place. It is always added, so arguments is at least 1. Example: a
          // struct constructor (int, int) gives (ref S, int, int) returning void.
          delegateParameterTypes[0] = methodBase.DeclaringType.MakeByRefType();
          for (int i = 1; i < arguments; ++i)
          {
            delegateParameterTypes[i] = parameters[i - 1].ParameterType;
          }

          DynamicMethod dynamicMethod = new DynamicMethod(String.Empty, null, delegateParameterTypes,
            declaringType, true);
          ILGenerator il = dynamicMethod.GetILGenerator();
          if (arguments > 0)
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

          // This is a plain call rather than newobj, so no new instance is created.
          il.Emit(OpCodes.Call, methodBase);
          il.Emit(OpCodes.Ret);
          // The looked-up type must be a delegate type with this signature; failures are swallowed
          // per field, leaving that field unset.
          del = dynamicMethod.CreateDelegate(declaringType);

          field.SetValue(null, del);
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
