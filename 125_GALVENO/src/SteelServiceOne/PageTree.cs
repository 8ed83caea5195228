namespace GALVENO.SteelServiceOne
{
  using System;
  using System.CodeDom;
  using System.Reflection;
  using System.Reflection.Emit;
  using System.ComponentModel.Design;

  internal class PageTree
  {
    /// <summary>
    /// Fills the static delegate fields of the type found by a token with factories that call the
    /// constructor found by another token.
    /// </summary>
    public static void SortServer(int addressAvailable, int timer, int lineAvailable)
    {
      Type ownerType = default(Type);
      ConstructorInfo constructor = default(ConstructorInfo);
      try
      {
        ownerType = Type.GetTypeFromHandle(nextOutput.ResolveTypeHandle(addressAvailable));

        // 0xffffff means no generic context type is given for resolving the constructor.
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
          int count = parameters.Length;
          Type[] parameterTypes = new Type[count];
          for (int index = 0; index < count; index++)
            parameterTypes[index] = parameters[index].ParameterType;

          // The dynamic method takes the constructor's parameters and returns the new instance,
          // and it is hosted in the owner type to reach its non-public members.
          DynamicMethod method = new DynamicMethod(string.Empty, constructor.DeclaringType, parameterTypes, ownerType, true);
          ILGenerator generator = method.GetILGenerator();

          // Only as many arguments are loaded as the constructor takes; from the fifth on, Ldarg_S
          // with an index is used.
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
          // Newobj allocates the object and runs the constructor, leaving the instance to return.
          generator.Emit(OpCodes.Newobj, constructor);
          generator.Emit(OpCodes.Ret);
          // A field whose delegate type does not fit throws and is skipped, so the other fields
          // still get bound.
          Delegate getter = method.CreateDelegate(ownerType);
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
