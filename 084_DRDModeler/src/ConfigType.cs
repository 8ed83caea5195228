/*
 * Resolves a type and a method from metadata tokens against the executing assembly's first module,
 * then fills the static non-public fields of that type with delegates that forward to the method.
 * The static constructor captures the module handle once, and BindDelegateFields reads it for
 * every token. Static methods are bound directly. Instance methods get a generated forwarding
 * method whose first argument is the receiver. A field whose binding throws is skipped and keeps
 * its previous value, and the loop continues with the next field.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace DRDModeler
{
	internal class ConfigType
	{
		private static readonly Int32 lineSet;

		private static readonly Int32 containerEnabled;

		private static readonly Int32 childManager;

		private static readonly Int32 timerInitialized;

		private static readonly Int32 parentValues;

		private static readonly Int32 keywordsCount;

		private static readonly Int32 lineInstance;

		private static readonly Int32 firstGenerator;

		private static readonly Int32 sessionHandle;

		private static readonly Int32 timerInstance;

		private static readonly Int32 valuesCollection;

		private static readonly Int32 colorHeader;

		private static readonly Int32 idInstance;

		private static readonly Int32 lineList;

		private static readonly Int32 versionID;

		private static readonly Int32 previousId;

		private static readonly Int32 uriSet;

		private static readonly Int32 pathHeader;

		private static readonly Int32 userDataSet;

		private static readonly Int32 previousHandler;

		/// <summary>
		/// Handle of the executing assembly's first module; every token passed to
		/// BindDelegateFields is resolved against this module.
		/// </summary>
		private static readonly ModuleHandle sl;

		private Int32 Marker
		{
			get
			{
				return 1;
			}
		}

		static ConfigType()
		{
			if (typeof(MulticastDelegate) != null)
			{
				sl = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		/// <summary>
		/// lineSet is a type token, containerEnabled a method token, and childManager is either
		/// 0xffffff or a type token.
		/// </summary>
		public static void BindDelegateFields(Int32 lineSet, Int32 containerEnabled, Int32 childManager)
		{
			Type type;
			MethodInfo methodInfo;
			try
			{
				ModuleHandle moduleHandle = sl;
				type = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(lineSet));
				switch (childManager)
				{
					// The value 0xffffff resolves the method with no type context; any other value
					// is resolved as a type token and passed as the declaring type, which lets a
					// method on a generic type instantiation be found.
					case 0xffffff:
						{
							ModuleHandle moduleHandle2 = sl;
							methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle2.ResolveMethodHandle(containerEnabled));
							break;
						}
					default:
						{
							ModuleHandle moduleHandle3 = sl;
							methodInfo = (MethodInfo)MethodBase.GetMethodFromHandle(moduleHandle3.ResolveMethodHandle(containerEnabled), sl.ResolveTypeHandle(childManager));
							break;
						}
				}
			}
			catch (Exception)
			{
				throw;
			}
			// Each field's type must be a delegate type that the method can bind to, or the
			// creation below throws and the field is left as it was.
			FieldInfo[] fields = type.GetFields(BindingFlags.GetField | BindingFlags.Static | BindingFlags.NonPublic);
			foreach (FieldInfo fieldInfo in fields)
			{
				Object @delegate;
				try
				{
					if (methodInfo.IsStatic)
					{
						@delegate = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
					}
					else
					{
						ParameterInfo[] parameters = methodInfo.GetParameters();
						// The forwarding signature is the method's parameters with the receiver
						// prepended, so num is one more than the parameter count; for example, a
						// two-parameter instance method gives num 3 and the types receiver, p1,
						// p2.
						Int32 num = parameters.Length + 1;
						Type[] array = new Type[num];
						// A value-type receiver is taken by reference so the call acts on the
						// caller's instance rather than a boxed copy; reference receivers are
						// typed as Object.
						if (methodInfo.DeclaringType.IsValueType)
						{
							array[0] = methodInfo.DeclaringType.MakeByRefType();
						}
						else
						{
							array[0] = typeof(Object);
						}
						for (Int32 j = 1; j < num; j++)
						{
							array[j] = parameters[j - 1].ParameterType;
						}
						// The resolved type is the owner and skipVisibility is true, so the
						// generated IL may call non-public members.
						DynamicMethod dynamicMethod = new DynamicMethod(String.Empty, methodInfo.ReturnType, array, type, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						// Pushes every argument in order; indices 0 to 3 have dedicated opcodes,
						// and from 4 on Ldarg_S with a one-byte index is used.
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
							for (Int32 j = 4; j < num; j++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (Byte)j);
							}
						}
						// The field's accessibility chooses between a virtual and a direct call to
						// the target method.
						iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
						iLGenerator.Emit(OpCodes.Ret);
						@delegate = dynamicMethod.CreateDelegate(type);
					}
					// The field is static, so no target instance is passed.
					fieldInfo.SetValue(null, @delegate);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
