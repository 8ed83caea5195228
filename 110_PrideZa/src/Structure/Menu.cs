/*
 * Resolves metadata tokens from the executing assembly's first module into a type and a method or
 * constructor, then stores a delegate that invokes that member in every static non-public field of
 * the resolved type. Each of the three classes caches the module handle in its static constructor,
 * so each resolve call reads it only after the runtime has set it. MenuAttribute targets ordinary
 * methods: static ones are bound directly, and instance ones go through a generated dynamic
 * method. DialogEditor wraps a constructor so the delegate returns a new object. ControlInfo runs
 * a constructor on storage the caller passes by reference.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Versioning;

namespace PrideZa.Structure
{
  internal class MenuAttribute
  {
    private static readonly int outputLength;
    private static readonly int syncObjectID;
    private static readonly int lineLength;
    private static readonly int syncObjectLength;
    private static readonly int handlerCollection;
    private static readonly int firstTimer;
    private static readonly int windowAvailable;
    private static readonly int idCache;
    private static readonly int firstFilter;
    private static readonly int filterLength;
    private static readonly int lastUri;
    private static readonly int optionsCount;
    private static readonly int namesToken;
    private static readonly int lastFilter;
    private static readonly int filterCache;
    private static readonly int childContainer;
    private static readonly int userDataToken;
    private static readonly int idInstance;
    private static readonly int childLine;
    private static readonly int activeFont;
    private static readonly ModuleHandle nameCollection;

    static MenuAttribute()
    {
      if (typeof (MulticastDelegate) == null)
        return;
      // Every token passed to ProcessStore is resolved against this handle, so the tokens must
      // belong to the assembly's first module.
      MenuAttribute.nameCollection = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }

    public MenuAttribute()
    {
    }

    private int NavigatePlugin
    {
      get
      {
        return 1;
      }
    }

    /// <summary>
    /// The arguments are a type token, a method token, and either a type token for the generic
    /// context or 16777215 when there is none.
    /// </summary>
    public static void ProcessStore(int outputLength, int syncObjectID, int lineLength)
    {
      Type typeFromHandle;
      MethodInfo methodInfo;
      try
      {
        typeFromHandle = Type.GetTypeFromHandle(MenuAttribute.nameCollection.ResolveTypeHandle(outputLength));
        // When lineLength is 16777215, the method is resolved with no declaring-type handle. Any
        // other value is resolved as a type token and passed as the context, which lets a method
        // declared on a generic type resolve. For example, lineLength = 16777215 takes the
        // one-argument GetMethodFromHandle overload.
        methodInfo = lineLength != 16777215 ? (MethodInfo) MethodBase.GetMethodFromHandle(MenuAttribute.nameCollection.ResolveMethodHandle(syncObjectID), MenuAttribute.nameCollection.ResolveTypeHandle(lineLength)) : (MethodInfo) MethodBase.GetMethodFromHandle(MenuAttribute.nameCollection.ResolveMethodHandle(syncObjectID));
      }
      catch (Exception)
      {
        // Token resolution failures reach the caller. Failures on a single field, in the loop
        // below, do not.
        throw;
      }
      foreach (FieldInfo field in typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
      {
        // If building or assigning a delegate throws for one field, the exception is swallowed,
        // that field keeps its old value, and the loop moves on.
        try
        {
          Delegate @delegate;
          if (methodInfo.IsStatic)
          {
            // A static method needs no receiver, so it is bound straight to the field's own
            // delegate type.
            @delegate = Delegate.CreateDelegate(field.FieldType, methodInfo);
          }
          else
          {
            ParameterInfo[] parameters = methodInfo.GetParameters();
            // One extra slot holds the receiver. For an instance method int Foo(string s) on a
            // class, length is 2, parameterTypes is [object, string], and the emitted IL is
            // Ldarg_0, Ldarg_1, call Foo, ret.
            int length = parameters.Length + 1;
            Type[] parameterTypes = new Type[length];
            // Calling an instance method on a value type needs a managed pointer as the receiver,
            // so the first parameter is by-reference. Reference types take the receiver as object.
            if (methodInfo.DeclaringType.IsValueType)
              parameterTypes[0] = methodInfo.DeclaringType.MakeByRefType();
            else
              parameterTypes[0] = typeof (object);
            for (int index = 1; index < length; ++index)
              parameterTypes[index] = parameters[index - 1].ParameterType;
            // The dynamic method is owned by the resolved type, and visibility checks are skipped,
            // so its IL can call non-public members.
            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, parameterTypes, typeFromHandle, true);
            ILGenerator ilGenerator = dynamicMethod.GetILGenerator();
            ilGenerator.Emit(OpCodes.Ldarg_0);
            if (length > 1)
              ilGenerator.Emit(OpCodes.Ldarg_1);
            if (length > 2)
              ilGenerator.Emit(OpCodes.Ldarg_2);
            if (length > 3)
              ilGenerator.Emit(OpCodes.Ldarg_3);
            if (length > 4)
            {
              for (int index = 4; index < length; ++index)
                ilGenerator.Emit(OpCodes.Ldarg_S, index);
            }
            // Callvirt is emitted only when the field is protected internal. Every other field
            // gets a non-virtual call.
            ilGenerator.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
            ilGenerator.Emit(OpCodes.Ret);
            // The delegate is created as the resolved type itself rather than the field's type. On
            // this path that type must be a delegate type compatible with the generated signature,
            // or the swallowed exception leaves the field unset.
            @delegate = dynamicMethod.CreateDelegate(typeFromHandle);
          }
          // The field is static, so no instance is supplied.
          field.SetValue(null, @delegate);
        }
        catch (Exception)
        {
        }
      }
    }
  }

  internal class DialogEditor
  {
    private static readonly int outputLength;
    private static readonly int syncObjectID;
    private static readonly int lineLength;
    private static readonly int syncObjectLength;
    private static readonly int handlerCollection;
    private static readonly int firstTimer;
    private static readonly int windowAvailable;
    private static readonly int idCache;
    private static readonly int firstFilter;
    private static readonly int filterLength;
    private static readonly int lastUri;
    private static readonly int optionsCount;
    private static readonly int namesToken;
    private static readonly int lastFilter;
    private static readonly int filterCache;
    private static readonly int childContainer;
    private static readonly int userDataToken;
    private static readonly int idInstance;
    private static readonly int childLine;
    private static readonly int activeFont;
    private static readonly ModuleHandle nameCollection;

    static DialogEditor()
    {
      if (typeof (MulticastDelegate) == null)
        return;
      DialogEditor.nameCollection = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }

    public DialogEditor()
    {
    }

    public static void NavigatePlugin(int outputLength, int syncObjectID, int lineLength)
    {
      Type typeFromHandle;
      ConstructorInfo constructorInfo;
      try
      {
        typeFromHandle = Type.GetTypeFromHandle(DialogEditor.nameCollection.ResolveTypeHandle(outputLength));
        // The same token rules as ProcessStore apply, but the result is cast to ConstructorInfo. A
        // token naming an ordinary method throws here and is rethrown.
        constructorInfo = lineLength != 16777215 ? (ConstructorInfo) MethodBase.GetMethodFromHandle(DialogEditor.nameCollection.ResolveMethodHandle(syncObjectID), DialogEditor.nameCollection.ResolveTypeHandle(lineLength)) : (ConstructorInfo) MethodBase.GetMethodFromHandle(DialogEditor.nameCollection.ResolveMethodHandle(syncObjectID));
      }
      catch (Exception)
      {
        throw;
      }
      foreach (FieldInfo field in typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
      {
        try
        {
          ParameterInfo[] parameters = constructorInfo.GetParameters();
          // No receiver slot is needed, because newobj allocates the object itself.
          int length = parameters.Length;
          Type[] source = new Type[length];
          for (int index = 0; index < length; ++index)
            source[index] = parameters[index].ParameterType;
          // The return type is the constructor's declaring type, so the delegate hands back the
          // new instance.
          DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, source, typeFromHandle, true);
          ILGenerator ilGenerator = dynamicMethod.GetILGenerator();
          // For a constructor (int, string), the IL is Ldarg_0, Ldarg_1, newobj, ret. A
          // parameterless constructor emits only newobj and ret.
          if (length > 0)
            ilGenerator.Emit(OpCodes.Ldarg_0);
          if (length > 1)
            ilGenerator.Emit(OpCodes.Ldarg_1);
          if (length > 2)
            ilGenerator.Emit(OpCodes.Ldarg_2);
          if (length > 3)
            ilGenerator.Emit(OpCodes.Ldarg_3);
          if (length > 4)
          {
            for (int index = 4; index < length; ++index)
              ilGenerator.Emit(OpCodes.Ldarg_S, index);
          }
          ilGenerator.Emit(OpCodes.Newobj, constructorInfo);
          ilGenerator.Emit(OpCodes.Ret);
          Delegate @delegate = dynamicMethod.CreateDelegate(typeFromHandle);
          field.SetValue(null, @delegate);
        }
        catch (Exception)
        {
        }
      }
    }
  }

  internal class ControlInfo
  {
    private static readonly int outputLength;
    private static readonly int syncObjectID;
    private static readonly int lineLength;
    private static readonly int syncObjectLength;
    private static readonly int handlerCollection;
    private static readonly int firstTimer;
    private static readonly int windowAvailable;
    private static readonly int idCache;
    private static readonly int firstFilter;
    private static readonly int filterLength;
    private static readonly int lastUri;
    private static readonly int optionsCount;
    private static readonly int namesToken;
    private static readonly int lastFilter;
    private static readonly int filterCache;
    private static readonly int childContainer;
    private static readonly int userDataToken;
    private static readonly int idInstance;
    private static readonly int childLine;
    private static readonly int activeFont;
    private static readonly ModuleHandle nameCollection;

    static ControlInfo()
    {
      if (typeof (MulticastDelegate) == null)
        return;
      ControlInfo.nameCollection = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
    }

    public ControlInfo()
    {
    }

    /// <summary>
    /// Unlike DialogEditor, this runs the constructor on existing storage supplied by the caller
    /// and returns nothing.
    /// </summary>
    public static void NavigatePlugin(int outputLength, int syncObjectID, int lineLength)
    {
      Type typeFromHandle;
      ConstructorInfo constructorInfo;
      try
      {
        typeFromHandle = Type.GetTypeFromHandle(ControlInfo.nameCollection.ResolveTypeHandle(outputLength));
        constructorInfo = lineLength != 16777215 ? (ConstructorInfo) MethodBase.GetMethodFromHandle(ControlInfo.nameCollection.ResolveMethodHandle(syncObjectID), ControlInfo.nameCollection.ResolveTypeHandle(lineLength)) : (ConstructorInfo) MethodBase.GetMethodFromHandle(ControlInfo.nameCollection.ResolveMethodHandle(syncObjectID));
      }
      catch (Exception)
      {
        throw;
      }
      foreach (FieldInfo field in typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
      {
        try
        {
          ParameterInfo[] parameters = constructorInfo.GetParameters();
          int length = parameters.Length + 1;
          Type[] parameterTypes = new Type[length];
          // The first parameter is a by-reference of the declaring type, which is the location the
          // constructor initializes. For a struct constructor (int x, int y), parameterTypes is
          // [ref T, int, int] and length is 3.
          parameterTypes[0] = constructorInfo.DeclaringType.MakeByRefType();
          for (int index = 1; index < length; ++index)
            parameterTypes[index] = parameters[index - 1].ParameterType;
          // The return type is null, meaning void, because a constructor called with call produces
          // no value.
          DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, parameterTypes, typeFromHandle, true);
          ILGenerator ilGenerator = dynamicMethod.GetILGenerator();
          if (length > 0)
            ilGenerator.Emit(OpCodes.Ldarg_0);
          if (length > 1)
            ilGenerator.Emit(OpCodes.Ldarg_1);
          if (length > 2)
            ilGenerator.Emit(OpCodes.Ldarg_2);
          if (length > 3)
            ilGenerator.Emit(OpCodes.Ldarg_3);
          if (length > 4)
          {
            for (int index = 4; index < length; ++index)
              ilGenerator.Emit(OpCodes.Ldarg_S, index);
          }
          // Call, not newobj, runs the constructor against the reference loaded from argument 0
          // without allocating.
          ilGenerator.Emit(OpCodes.Call, constructorInfo);
          ilGenerator.Emit(OpCodes.Ret);
          Delegate @delegate = dynamicMethod.CreateDelegate(typeFromHandle);
          field.SetValue(null, @delegate);
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
