using System;
using System.Reflection;
using System.Reflection.Emit;

namespace CssModeler
{
  /// <summary>
  /// Assigns delegates to static fields from metadata tokens at run time.
  /// </summary>
  internal class NetworkList
  {
    #region Fields
    private static readonly ModuleHandle moduleHandle;
    #endregion Fields

    #region Constructor
    static NetworkList()
    {
      // Tokens are resolved only against the first module of this assembly.
      moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }
    #endregion Constructor

    #region Methods

    /// <summary>
    /// Binds the static delegate fields of a type to a target method
    /// </summary>
    /// <param name="parentCaption">metadata token of the type whose static fields receive the delegates</param>
    /// <param name="lastGenerator">metadata token of the target method</param>
    /// <param name="reasonToken">metadata token of the type giving the generic context of the method, or 0xffffff for none</param>
    public static void AttachPlugin(int parentCaption, int lastGenerator, int reasonToken)
    {
      System.Type memberToken;
      MethodInfo methodInfo;
      try
      {
        memberToken = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(parentCaption));
        // The value 0xffffff means there is no generic type context for resolving the method.
        if (reasonToken == 0xffffff)
          methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(lastGenerator));
        else
          methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(lastGenerator), moduleHandle.ResolveTypeHandle(reasonToken));
      }
      catch { throw; }
      // Only static non-public fields are filled. A field whose type does not fit the method is
      // skipped without an error.
      FieldInfo[] fields = memberToken.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
      foreach (FieldInfo field in fields)
      {
        try
        {
          Delegate d;
          if (methodInfo.IsStatic)
            d = Delegate.CreateDelegate(field.FieldType, methodInfo);
          else
          {
            // An instance method is wrapped in a dynamic method whose first argument is the
            // receiver. For value types it is passed by reference, otherwise as object. For
            // example, a method taking two parameters gets three arguments.
            ParameterInfo[] par = methodInfo.GetParameters();
            int len = par.Length + 1;
            System.Type[] types = new System.Type[len];
            if (methodInfo.DeclaringType.IsValueType)
              types[0] = methodInfo.DeclaringType.MakeByRefType();
            else
              types[0] = typeof(object);
            for (int i = 1; i < len; i++)
              types[i] = par[i - 1].ParameterType;
            // Owning the method by memberToken and skipping visibility checks lets it call
            // non-public targets.
            DynamicMethod dm = new DynamicMethod(string.Empty, methodInfo.ReturnType, types, memberToken, true);
            ILGenerator il = dm.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            // Arguments 0 to 3 have short opcodes. From the fifth argument on, Ldarg_S is used.
            if (len > 1)
              il.Emit(OpCodes.Ldarg_1);
            if (len > 2)
              il.Emit(OpCodes.Ldarg_2);
            if (len > 3)
              il.Emit(OpCodes.Ldarg_3);
            if (len > 4)
            {
              for (int i = 4; i < len; i++)
                il.Emit(OpCodes.Ldarg_S, i);
            }
            // Fields marked family-or-assembly get a virtual call. All other fields get a direct
            // call.
            il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
            il.Emit(OpCodes.Ret);
            d = dm.CreateDelegate(field.FieldType);
          }
          field.SetValue(null, d);
        }
        catch { }
      }
    }
    #endregion Methods
  }
}
