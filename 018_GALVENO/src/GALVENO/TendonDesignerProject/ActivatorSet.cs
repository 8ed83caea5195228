namespace GALVENO.Prestress.TendonDesignerProject
{
  using System;
  using System.Reflection;
  using System.Reflection.Emit;

  /// <summary>
  /// Fills the non-public static delegate fields of a type found by metadata token with factories
  /// that build an object through one constructor.
  /// </summary>
  internal class ActivatorSet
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

    static ActivatorSet()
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

        // 0x00ffffff means no generic context; the cast fails if the token names a method rather
        // than a constructor.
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
          // There is no receiver, so the delegate takes exactly the constructor's parameters and
          // returns its declaring type. Example: a constructor (double, int) of T gives (double,
          // int) returning T.
          ParameterInfo[] parameters = methodBase.GetParameters();
          int arguments = parameters.Length;
          Type[] delegateParameterTypes = new Type[arguments];
          for (int i = 0; i < arguments; ++i)
          {
            delegateParameterTypes[i] = parameters[i].ParameterType;
          }

          DynamicMethod dynamicMethod = new DynamicMethod(String.Empty, methodBase.DeclaringType,
            delegateParameterTypes, declaringType, true);
          ILGenerator il = dynamicMethod.GetILGenerator();
          // With zero parameters nothing is loaded and newobj runs on an empty stack.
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

          il.Emit(OpCodes.Newobj, methodBase);
          il.Emit(OpCodes.Ret);
          // The looked-up type must itself be a delegate type with this signature; otherwise the
          // empty catch leaves the field unset.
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
