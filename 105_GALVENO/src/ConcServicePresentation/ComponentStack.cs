using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Binds delegate fields to a constructor that runs in place on an existing instance passed by
	/// reference. Nothing is allocated or returned.
	/// </summary>
	internal class ComponentStack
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

		static ComponentStack()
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
					int num = parameters.Length + 1;
					Type[] array = new Type[num];
					// Slot 0 is always the by-ref instance, so num is at least 1. Example:
					// ctor(int) gives the types [T&, int].
					array[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int j = 1; j < num; j++)
					{
						array[j] = parameters[j - 1].ParameterType;
					}
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, array, type, skipVisibility: true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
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
					// Call is used instead of newobj, so the constructor runs on the referenced
					// instance rather than creating a new one.
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					Delegate value = dynamicMethod.CreateDelegate(type);
					// A failure for one field is swallowed. Fields bound earlier stay bound, and
					// later fields are still tried.
					fieldInfo.SetValue(null, value);
				}
				catch (Exception ex2)
				{
				}
			}
		}
	}
}
