using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Binds each non-public static delegate field of a resolved type to one method, given by
	/// metadata tokens of this module.
	/// </summary>
	internal class TextFileType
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

		private int AllocateStore => 1;

		static TextFileType()
		{
			if ((object)typeof(MulticastDelegate) != null)
			{
				// All tokens passed to the binders are resolved against the first module of the
				// executing assembly.
				childCancel = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public static void LoadPath(int logCollection, int nextUserData, int wrapperToken)
		{
			Type type;
			MethodInfo methodInfo;
			try
			{
				type = Type.GetTypeFromHandle(childCancel.ResolveTypeHandle(logCollection));
				MethodBase methodBase;
				// 16777215 means there is no declaring-type token. Any other value resolves the
				// method within that type.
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
				methodInfo = (MethodInfo)methodBase;
			}
			catch (Exception ex)
			{
				// Resolution failures propagate unchanged. Only the per-field binding failures
				// below are swallowed.
				throw;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
			foreach (FieldInfo fieldInfo in fields)
			{
				try
				{
					Delegate value;
					// Static targets bind directly to the field's own delegate type.
					if (methodInfo.IsStatic)
					{
						value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
					}
					else
					{
						ParameterInfo[] parameters = methodInfo.GetParameters();
						int num = parameters.Length + 1;
						Type[] array = new Type[num];
						// A value-type receiver is passed by reference, so the call acts on the
						// caller's instance rather than a copy.
						if (methodInfo.DeclaringType.IsValueType)
						{
							array[0] = methodInfo.DeclaringType.MakeByRefType();
						}
						else
						{
							array[0] = typeof(object);
						}
						// Example: two parameters give num 3 and types [receiver, p0, p1], which
						// are loaded as ldarg.0, ldarg.1 and ldarg.2.
						for (int j = 1; j < num; j++)
						{
							array[j] = parameters[j - 1].ParameterType;
						}
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, array, type, skipVisibility: true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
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
								// Ldarg_S takes a byte index, so the argument slots must stay
								// within 255.
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						// Fields that are protected internal get virtual dispatch, and all other
						// fields get a direct call.
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
						iLGenerator.Emit(OpCodes.Ret);
						// The delegate type here is the resolved type, not the field's type. A
						// mismatch throws, and that field is left unchanged.
						value = dynamicMethod.CreateDelegate(type);
					}
					fieldInfo.SetValue(null, value);
				}
				catch (Exception ex2)
				{
				}
			}
		}
	}
}
