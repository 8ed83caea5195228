using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Binds each non-public static delegate field of a resolved type to a method that returns a
	/// new instance built by one constructor.
	/// </summary>
	internal class Window
	{
		private static readonly int logCollection = 0;

		private static readonly int nextUserData = 0;

		private static readonly int wrapperToken = 0;

		private static readonly int variableLength = 0;

		private static readonly int rootColor = 0;

		private static readonly int namesHandle = 0;

		private static readonly int messageLength = 0;

		private static readonly int versionAvailable = 0;

		private static readonly int captionAvailable = 0;

		private static readonly int activeSyncObject = 0;

		private static readonly int dataSet = 0;

		private static readonly int lockList = 0;

		private static readonly int activeHandler = 0;

		private static readonly int childVariable = 0;

		private static readonly int optionsInstance = 0;

		private static readonly int parentKeywords = 0;

		private static readonly int logInitialized = 0;

		private static readonly int nextHandler = 0;

		private static readonly int activeValues = 0;

		private static readonly int sessionHandle = 0;

		private static readonly ModuleHandle childCancel;

		static Window()
		{
			if ((object)typeof(MulticastDelegate) != null)
			{
				childCancel = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public static void AllocateStore(int logCollection, int nextUserData, int wrapperToken)
		{
			Type type;
			ConstructorInfo constructorInfo;
			try
			{
				// Follows the same token rules as the method binder: 16777215 means no declaring
				// type, and resolution failures propagate.
				type = Type.GetTypeFromHandle(childCancel.ResolveTypeHandle(logCollection));
				MethodBase methodBase;
				if (wrapperToken != 16777215)
				{
					ModuleHandle moduleHandle = childCancel;
					methodBase = MethodBase.GetMethodFromHandle(handle: moduleHandle.ResolveMethodHandle(nextUserData), declaringType: childCancel.ResolveTypeHandle(wrapperToken));
				}
				else
				{
					ModuleHandle moduleHandle = childCancel;
					methodBase = MethodBase.GetMethodFromHandle(handle: moduleHandle.ResolveMethodHandle(nextUserData));
				}
				// A token that resolves to something other than a constructor makes this cast
				// throw, and the exception is rethrown.
				constructorInfo = (ConstructorInfo)methodBase;
			}
			catch (Exception ex)
			{
				throw;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
			foreach (FieldInfo fieldInfo in fields)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num = parameters.Length;
					Type[] array = new Type[num];
					for (int j = 0; j < num; j++)
					{
						array[j] = parameters[j].ParameterType;
					}
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, array, type, skipVisibility: true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					// Arguments map one to one, and a parameterless constructor loads nothing.
					// Example: ctor(int, string) emits ldarg.0, ldarg.1, newobj.
					if (num > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (num > 1)
					{
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (num > 2)
					{
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (num > 3)
					{
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (num > 4)
					{
						for (int k = 4; k < num; k++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
						}
					}
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					// Any failure for a field is swallowed, and that field keeps its previous
					// value.
					Delegate value = dynamicMethod.CreateDelegate(type);
					fieldInfo.SetValue(null, value);
				}
				catch (Exception ex2)
				{
				}
			}
		}
	}
}
