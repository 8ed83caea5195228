using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Binds the static delegate fields of a resolved type to a resolved method, either directly or
	/// through a generated forwarding stub.
	/// </summary>
	internal class FunctionSite
	{
		private static readonly int outputMap;
		private static readonly int uriCache;
		private static readonly int lastColor;
		private static readonly int valuesPosition;
		private static readonly int captionCache;
		private static readonly int timerCache;
		private static readonly int rootHandler;
		private static readonly int addressList;
		private static readonly int variableMap;
		private static readonly int valuesID;
		private static readonly int lastSyncObject;
		private static readonly int firstColor;
		private static readonly int keywordsPosition;
		private static readonly int nextSession;
		private static readonly int colorID;
		private static readonly int filterPosition;
		private static readonly int lineHeader;
		private static readonly int childLock;
		private static readonly int logInstance;
		private static readonly int parentValues;
		private static readonly ModuleHandle activeMessage;

		static FunctionSite()
		{
			if (typeof(MulticastDelegate) != null)
			{
				// Tokens passed to CloseTemplate are resolved against the first module of this
				// assembly, so they must come from that module.
				FunctionSite.activeMessage = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public FunctionSite()
		{
		}

		private int SelectBookmark
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// outputMap is a type token, uriCache a method token, and lastColor either 16777215 or a
		/// type token used as generic context.
		/// </summary>
		public static void CloseTemplate(int outputMap, int uriCache, int lastColor)
		{
			Type type;
			MethodInfo method;
			FieldInfo[] fields;
			Delegate @delegate;
			ParameterInfo[] parameters;
			int length;
			Type[] array;
			int i;
			DynamicMethod dynamicMethod;
			ILGenerator iLGenerator;
			int j;
			try
			{
				type = Type.GetTypeFromHandle(FunctionSite.activeMessage.ResolveTypeHandle(outputMap));
				object obj;
				// With 16777215 the method is resolved without a declaring type handle; any other
				// value resolves it in the context of that type.
				if (lastColor == 16777215)
				{
					obj = MethodBase.GetMethodFromHandle(FunctionSite.activeMessage.ResolveMethodHandle(uriCache));
				}
				else
				{
					obj = MethodBase.GetMethodFromHandle(FunctionSite.activeMessage.ResolveMethodHandle(uriCache), FunctionSite.activeMessage.ResolveTypeHandle(lastColor));
				}
				method = (MethodInfo)obj;
			}
			catch (Exception)
			{
				// A resolution failure or a non-MethodInfo result propagates to the caller; no
				// field is touched in that case.
				throw;
			}
			// Every static non-public field of the type receives a delegate, so all of them must
			// share a compatible delegate signature.
			fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int k = 0; k < fields.Length; k++)
			{
				FieldInfo fieldInfo = fields[k];
				try
				{
					// A static method binds directly; an instance method needs a stub that takes
					// the receiver as its first argument.
					if (method.IsStatic)
					{
						@delegate = Delegate.CreateDelegate(fieldInfo.FieldType, method);
					}
					else
					{
						parameters = method.GetParameters();
						length = parameters.Length + 1;
						array = new Type[length];
						// A value-type receiver is passed by reference so the call acts on the
						// caller's storage rather than on a copy.
						if (method.DeclaringType.IsValueType)
						{
							array[0] = method.DeclaringType.MakeByRefType();
						}
						else
						{
							array[0] = typeof(object);
						}
						for (i = 1; i < length; i++)
						{
							array[i] = parameters[i - 1].ParameterType;
						}
						dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, array, type, true);
						iLGenerator = dynamicMethod.GetILGenerator();
						iLGenerator.Emit(OpCodes.Ldarg_0);
						// Arguments 0 to 3 have short opcodes; from index 4 on, Ldarg_S takes the
						// index, e.g. five parameters give length 6 and indices 4 and 5.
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
							for (j = 4; j < length; j++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, j);
							}
						}
						// The field's access modifier picks Callvirt over Call, which decides
						// whether virtual dispatch applies.
						iLGenerator.Emit((fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call), method);
						iLGenerator.Emit(OpCodes.Ret);
						@delegate = dynamicMethod.CreateDelegate(type);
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
