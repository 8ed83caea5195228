using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
  /// <summary>
  /// Binds each non-public static field of a delegate type to a generated method that calls a
  /// constructor. Types and constructors are looked up by metadata token in this assembly's first
  /// module.
  /// </summary>
  internal class PageConverter
  {
    private static readonly int versionHeader;

    private static readonly int currentOptions;

    private static readonly int urlCollection;

    private static readonly int userDataDisposed;

    private static readonly int lockCache;

    private static readonly int propStore;

    private static readonly int managerToken;

    private static readonly int uriDisposed;

    private static readonly int nodeHandle;

    private static readonly int idToken;

    private static readonly int nameInitialized;

    private static readonly int outputSet;

    private static readonly int variableInstance;

    private static readonly int activeSession;

    private static readonly int managerCollection;

    private static readonly int childWrapper;

    private static readonly int handlerPosition;

    private static readonly int sessionHandle;

    private static readonly int generatorSet;

    private static readonly int logList;

    private static readonly ModuleHandle windowCollection;

    static PageConverter()
    {
      if (typeof(MulticastDelegate) == null)
        return;
      // ToggleAction resolves all tokens against this module, so every token it is given must
      // belong to it.
      PageConverter.windowCollection = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }

    public PageConverter()
    {
    }

    public static void ToggleAction(int versionHeader, int currentOptions, int urlCollection)
    {
      Type delegateType;
      ConstructorInfo constructor;
      try
      {
        ModuleHandle moduleHandle1 = PageConverter.windowCollection;
        delegateType = Type.GetTypeFromHandle(moduleHandle1.ResolveTypeHandle(versionHeader));
        // 16777215 resolves the constructor with no type context. Any other value is resolved as a
        // type token and used as the constructor's declaring type context.
        if (urlCollection == 16777215)
        {
          ModuleHandle moduleHandle2 = PageConverter.windowCollection;
          constructor = (ConstructorInfo) MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(currentOptions));
        }
        else
        {
          ModuleHandle moduleHandle2 = PageConverter.windowCollection;
          RuntimeMethodHandle runtimeMethodHandle = moduleHandle2.ResolveMethodHandle(currentOptions);
          RuntimeTypeHandle runtimeTypeHandle = PageConverter.windowCollection.ResolveTypeHandle(urlCollection);
          constructor = (ConstructorInfo) MethodBase.GetMethodFromHandle(runtimeMethodHandle, runtimeTypeHandle);
        }
      }
      catch (Exception)
      {
        throw;
      }
      // Every matching field gets its own delegate. A failure on one field is swallowed and leaves
      // that field as it was.
      foreach (FieldInfo field in delegateType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
      {
        try
        {
          ParameterInfo[] parameters = constructor.GetParameters();
          int length1 = parameters.Length + 1;
          Type[] parameterTypes = new Type[length1];
          // Slot 0 is a by-ref to the declaring type, so the delegate runs the constructor on
          // existing storage instead of allocating. Example: a constructor (int, string) gives
          // parameters (ref T, int, string).
          parameterTypes[0] = constructor.DeclaringType.MakeByRefType();
          int length2 = 1;
          for (; length2 < length1; ++length2)
            parameterTypes[length2] = parameters[length2 - 1].ParameterType;
          // The method is owned by the delegate type and skips visibility checks, so non-public
          // constructors can be called.
          DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, parameterTypes, delegateType, true);
          ILGenerator iLgenerator = dynamicMethod.GetILGenerator();
          if (length1 > 0)
            iLgenerator.Emit(OpCodes.Ldarg_0);
          if (length1 > 1)
            iLgenerator.Emit(OpCodes.Ldarg_1);
          if (length1 > 2)
            iLgenerator.Emit(OpCodes.Ldarg_2);
          if (length1 > 3)
            iLgenerator.Emit(OpCodes.Ldarg_3);
          if (length1 > 4)
          {
            // Ldarg_S takes a byte operand, so slots past 255 cannot be loaded this way.
            int num = 4;
            for (; num < length1; ++num)
              iLgenerator.Emit(OpCodes.Ldarg_S, (byte) num);
          }
          iLgenerator.Emit(OpCodes.Call, constructor);
          iLgenerator.Emit(OpCodes.Ret);
          field.SetValue(null, dynamicMethod.CreateDelegate(delegateType));
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
