namespace GALVENO.SteelServiceOne
{
  using System;
  using System.CodeDom;
  using System.ComponentModel.Design;
  using System.Reflection;
  using System.Reflection.Emit;
  using System.Windows;
  using System.Windows.Controls;
  using System.Xml.Serialization;
  using CI.BasicTypes;
  using Diag = System.Diagnostics;
  using ComponentModel = System.ComponentModel;
  using App = System.Windows.Application;
  using System.Windows.Threading;

  /// <summary>
  /// Fills the static delegate fields of a type found by a metadata token with delegates that call
  /// a method found by another token.
  /// </summary>
  internal class TemplateSettings
  {
    static public void RegisterDeployment(int addressAvailable, int timer, int lineAvailable)
    {
      Type exportableAccountSettings = default(Type);
      MethodInfo setter = default(MethodInfo);
      try
      {
        exportableAccountSettings = Type.GetTypeFromHandle(nextOutput.ResolveTypeHandle(addressAvailable));
        // 0xffffff marks that there is no generic context type; any other value is resolved as the
        // declaring type for the method.
        setter = (MethodInfo)((lineAvailable == 0xffffff) ? MethodBase.GetMethodFromHandle(nextOutput.ResolveMethodHandle(timer)) :
        MethodBase.GetMethodFromHandle(nextOutput.ResolveMethodHandle(timer), nextOutput.ResolveTypeHandle(lineAvailable)));
      }
      catch (Exception)
      {
        // A token that does not resolve is rethrown, so nothing is bound at all.
        throw;
      }
      foreach (var field in exportableAccountSettings.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
      {
        try
        {
          Delegate getter;
          // A static target can be bound directly to the field's delegate type.
          if (setter.IsStatic)
          {
            getter = Delegate.CreateDelegate(field.FieldType, setter);
          }
          else
          {
            var includes = setter.GetParameters();
            int count = includes.Length + 1;
            Type[] map = new Type[count];
            // For an instance target the receiver becomes argument 0: by reference for value
            // types, as object otherwise.
            if (setter.DeclaringType.IsValueType)
            {
              map[0] = setter.DeclaringType.MakeByRefType();
            }
            else
            {
              map[0] = typeof(object);
            }
            for (int i = 1; i < count; i++)
            {
              map[i] = includes[i - 1].ParameterType;
            }
            DynamicMethod reader = new DynamicMethod(string.Empty, setter.ReturnType, map, exportableAccountSettings, true);
            ILGenerator textWriter = reader.GetILGenerator();
            textWriter.Emit(OpCodes.Ldarg_0);
            // The first four arguments have short opcodes; later ones use Ldarg_S with their
            // index.
            if (count > 1)
            {
              textWriter.Emit(OpCodes.Ldarg_1);
            }
            if (count > 2)
            {
              textWriter.Emit(OpCodes.Ldarg_2);
            }
            if (count > 3)
            {
              textWriter.Emit(OpCodes.Ldarg_3);
            }
            if (count > 4)
            {
              for (int i = 4; i < count; i++)
              {
                textWriter.Emit(OpCodes.Ldarg_S, i);
              }
            }
            // Fields marked family-or-assembly get a virtual call; all others get a direct call.
            textWriter.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, setter);
            textWriter.Emit(OpCodes.Ret);
            getter = reader.CreateDelegate(exportableAccountSettings);
          }
          // A field whose delegate type does not match is skipped silently, so the rest still get
          // bound.
          field.SetValue(null, getter);
        }
        catch (Exception) { }
      }
    }
    private int SortServer { get { return 1; } }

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
    /// <summary>
    /// Tokens are resolved against the first module of this assembly only.
    /// </summary>
    static readonly ModuleHandle nextOutput = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
  }
}
