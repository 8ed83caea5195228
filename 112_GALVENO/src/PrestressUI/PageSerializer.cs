using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
	/// <summary>
	/// Fills the static delegate fields of a type with delegates that call a method resolved from a
	/// metadata token.
	/// </summary>
	internal class PageSerializer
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

		private int ReplaceLine
		{
			get
			{
				return 1;
			}
		}

		static PageSerializer()
		{
			// typeof never yields null, so the module handle is always taken from the first module
			// of the executing assembly.
			if (typeof(MulticastDelegate) != null)
			{
				node = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public PageSerializer()
		{
		}

		/// <summary>
		/// nameHandle is a type token, cancelPosition is a method token, and currentKeywords is the
		/// token of the generic declaring type. The value 16777215 means no declaring type is
		/// given.
		/// </summary>
		public static void FreeGroup(int nameHandle, int cancelPosition, int currentKeywords)
		{
			Type typeFromHandle;
			MethodInfo methodFromHandle;
			try
			{
				typeFromHandle = Type.GetTypeFromHandle(node.ResolveTypeHandle(nameHandle));
				if (currentKeywords == 16777215)
				{
					methodFromHandle = (MethodInfo)MethodBase.GetMethodFromHandle(node.ResolveMethodHandle(cancelPosition));
				}
				else
				{
					methodFromHandle = (MethodInfo)MethodBase.GetMethodFromHandle(node.ResolveMethodHandle(cancelPosition), node.ResolveTypeHandle(currentKeywords));
				}
			}
			catch (Exception)
			{
				throw;
			}
			// Every static non-public field of the target type receives a delegate. A field whose
			// type does not fit is skipped silently by the empty catch.
			FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					Delegate @delegate;
					if (methodFromHandle.IsStatic)
					{
						@delegate = Delegate.CreateDelegate(fieldInfo.FieldType, methodFromHandle);
					}
					else
					{
						// For an instance method, the receiver becomes argument 0. A value-type
						// receiver is passed by reference so the call acts on the caller's copy.
						ParameterInfo[] parameters = methodFromHandle.GetParameters();
						int length = parameters.Length + 1;
						Type[] parameterType = new Type[length];
						if (methodFromHandle.DeclaringType.IsValueType)
						{
							parameterType[0] = methodFromHandle.DeclaringType.MakeByRefType();
						}
						else
						{
							parameterType[0] = typeof(object);
						}
						for (int j = 1; j < length; j++)
						{
							parameterType[j] = parameters[j - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodFromHandle.ReturnType, parameterType, typeFromHandle, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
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
								// Arguments 4 and up use Ldarg_S, whose operand is one byte. This
								// limits the method to at most 255 arguments.
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// Fields marked protected internal get a virtual call. All other fields
						// get a direct, non-virtual call.
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodFromHandle);
						iLGenerator.Emit(OpCodes.Ret);
						@delegate = dynamicMethod.CreateDelegate(typeFromHandle);
					}
					fieldInfo.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
