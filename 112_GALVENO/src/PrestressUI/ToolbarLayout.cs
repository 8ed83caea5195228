using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
	internal class ToolbarLayout
	{
		private static readonly ModuleHandle moduleHandle;

		public ToolbarLayout()
		{
		}

		static ToolbarLayout()
		{
			if ((object)typeof(MulticastDelegate) != null)
			{
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// Resolves a type and constructor from this module's tokens, then sets each static
		/// non-public field of that type to a delegate calling the constructor.
		/// </summary>
		public static void UncheckActivity(int typeToken, int methodToken, int genericTypeToken)
		{
			Type declaringType;
			ConstructorInfo constructorInfo;
			try
			{
				ModuleHandle handle = moduleHandle;
				declaringType = Type.GetTypeFromHandle(handle.ResolveTypeHandle(typeToken));
				// Token 16777215 selects resolution without a generic type context.
				constructorInfo = (ConstructorInfo)((!(genericTypeToken == 16777215))
					? MethodBase.GetMethodFromHandle(ToolbarLayout.moduleHandle.ResolveMethodHandle(methodToken), ToolbarLayout.moduleHandle.ResolveTypeHandle(genericTypeToken))
					: MethodBase.GetMethodFromHandle(ToolbarLayout.moduleHandle.ResolveMethodHandle(methodToken)));
			}
			catch (Exception)
			{
				throw;
			}
			FieldInfo[] fields = declaringType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			Delegate @delegate;
			foreach (FieldInfo field in fields)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num = parameters.Length + 1;
					Type[] array = new Type[num];
					// The first argument is a by-ref to the constructor's type; the rest mirror
					// the constructor's parameters in order.
					array[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int j = 1; j < num; j++)
					{
						array[j] = parameters[j - 1].ParameterType;
					}
					// skipVisibility lets the emitted body call non-public constructors.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, array, declaringType, skipVisibility: true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					// num is always at least 1, so argument 0 is always loaded.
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
						for (int i = 4; i < num; i++)
						{
							iLGenerator.Emit(OpCodes.Ldarg_S, i);
						}
					}
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					@delegate = dynamicMethod.CreateDelegate(declaringType);
					field.SetValue(null, @delegate);
				}
				catch (Exception)
				{
					// A field that cannot take the delegate keeps its current value.
					continue;
				}
			}
		}
	}
}
