using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
	/// <summary>
	/// Fills static delegate fields with factories that invoke a constructor resolved from a token
	/// and return the new object.
	/// </summary>
	internal class PaneEventArgs
	{
		private static readonly int nameHandle;

		private static readonly int cancelPosition;

		private static readonly int currentKeywords;

		private static readonly int propStoreInstance;

		private static readonly int wrapperToken;

		private static readonly int timerSet;

		private static readonly int rootContainer;

		private static readonly int managerMap;

		private static readonly int currentUrl;

		private static readonly int reasonHandle;

		private static readonly int managerCount;

		private static readonly int logCache;

		private static readonly int parentGenerator;

		private static readonly int nodeToken;

		private static readonly int activeLock;

		private static readonly int currentNode;

		private static readonly int lockCache;

		private static readonly int userDataSet;

		private static readonly int previousWrapper;

		private static readonly int addressCount;

		private static readonly ModuleHandle node;

		static PaneEventArgs()
		{
			if (typeof(MulticastDelegate) != null)
			{
				node = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public PaneEventArgs()
		{
		}

		public static void ReplaceLine(int nameHandle, int cancelPosition, int currentKeywords)
		{
			Type typeFromHandle;
			ConstructorInfo methodFromHandle;
			try
			{
				typeFromHandle = Type.GetTypeFromHandle(node.ResolveTypeHandle(nameHandle));
				if (currentKeywords == 16777215)
				{
					methodFromHandle = (ConstructorInfo)MethodBase.GetMethodFromHandle(node.ResolveMethodHandle(cancelPosition));
				}
				else
				{
					methodFromHandle = (ConstructorInfo)MethodBase.GetMethodFromHandle(node.ResolveMethodHandle(cancelPosition), node.ResolveTypeHandle(currentKeywords));
				}
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					ParameterInfo[] parameters = methodFromHandle.GetParameters();
					// No receiver slot is added here because Newobj creates the instance. The
					// delegate's parameters are exactly the constructor's parameters.
					int length = parameters.Length;
					Type[] parameterType = new Type[length];
					for (int j = 0; j < length; j++)
					{
						parameterType[j] = parameters[j].ParameterType;
					}
					// The dynamic method returns the declaring type, so each delegate field's type
					// must return that type or one it can be assigned to.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodFromHandle.DeclaringType, parameterType, typeFromHandle, true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					if (length > 0)
					{
						iLGenerator.Emit(OpCodes.Ldarg_0);
					}
					if (length > 1)
					{
						iLGenerator.Emit(OpCodes.Ldarg_1);
					}
					if (length > 2)
					{
						iLGenerator.Emit(OpCodes.Ldarg_2);
					}
					if (length > 3)
					{
						iLGenerator.Emit(OpCodes.Ldarg_3);
					}
					if (length > 4)
					{
						for (int k = 4; k < length; k++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
						}
					}
					iLGenerator.Emit(OpCodes.Newobj, methodFromHandle);
					iLGenerator.Emit(OpCodes.Ret);
					fieldInfo.SetValue(null, dynamicMethod.CreateDelegate(typeFromHandle));
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
