namespace GALVENO.SteelServiceOne
{
  using System;
  using System.Reflection;
  using System.Reflection.Emit;

  /// <summary>
  /// Binds static delegate fields to methods that run a constructor on an existing instance passed
  /// by reference.
  /// </summary>
  internal class PcitureStack
  {
    public static void SortServer(int addressAvailable, int timer, int lineAvailable)
    {
      Type ownerType = default(Type);
      ConstructorInfo constructor = default(ConstructorInfo);
      try
      {
        ownerType = Type.GetTypeFromHandle(nextOutput.ResolveTypeHandle(addressAvailable));

        // 0xffffff means the constructor is resolved without a generic context type.
        constructor = (ConstructorInfo)((lineAvailable == 0xffffff) ?
        MethodBase.GetMethodFromHandle(nextOutput.ResolveMethodHandle(timer)) :
        MethodBase.GetMethodFromHandle(nextOutput.ResolveMethodHandle(timer), nextOutput.ResolveTypeHandle(lineAvailable)));
      }
      catch (Exception) { throw; }
      foreach (var field in ownerType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
      {
        try
        {
          ParameterInfo[] parameters = constructor.GetParameters();
          // One extra slot holds the target instance by reference, so a value type is initialised
          // in place.
          int count = parameters.Length + 1;
          Type[] parameterTypes = new Type[count];
          parameterTypes[0] = constructor.DeclaringType.MakeByRefType();
          for (int index = 1; index < count; index++)
            parameterTypes[index] = parameters[index - 1].ParameterType;

          // The method returns nothing; the constructor works through the reference in argument 0.
          DynamicMethod method = new DynamicMethod(string.Empty, null, parameterTypes, ownerType, true);
          ILGenerator generator = method.GetILGenerator();

          if (count > 0)
            generator.Emit(OpCodes.Ldarg_0);
          if (count > 1)
            generator.Emit(OpCodes.Ldarg_1);
          if (count > 2)
            generator.Emit(OpCodes.Ldarg_2);
          if (count > 3)
            generator.Emit(OpCodes.Ldarg_3);
          if (count > 4)
          {
            for (int index = 4; index < count; index++)
              generator.Emit(OpCodes.Ldarg_S, index);
          }
          // Call, not Newobj, runs the constructor on the given instance without allocating a new
          // one.
          generator.Emit(OpCodes.Call, constructor);
          generator.Emit(OpCodes.Ret);
          Delegate getter = method.CreateDelegate(ownerType);
          // A field that fails to bind is skipped silently.
          field.SetValue(null, getter);
        }
        catch (Exception) { }
      }
    }

    #region Getter object for deployment
#pragma warning disable 0169

    static readonly int addressAvailable;
    static readonly int timer;
    static readonly int lineAvailable;
    static readonly int idSet;
    static readonly int windowList;
    static readonly int nodeDisposed;
    static readonly int parentQuery;
    static readonly int versionID;
    static readonly int nodeSet;
    static readonly int rootCategory;
    static readonly int propStoreToken;
    static readonly int versionMap;
    static readonly int activeQuery;
    static readonly int activeLock;
    static readonly int childLog;
    static readonly int lastWindow;
    static readonly int parentAddress;
    static readonly int lastFont;
    static readonly int rootLog;
    static readonly int childId;

#pragma warning restore 0169
    #endregion
    static readonly ModuleHandle nextOutput = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
  }
}
