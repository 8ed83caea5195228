/*
 * Fills static delegate fields with delegates that call a method resolved from metadata tokens.
 * FormatNetwork resolves a type and a method in the module captured by the static constructor. For
 * a static method it binds a delegate of each field's type directly. For an instance method it
 * emits a DynamicMethod whose first argument is the call target and whose other arguments are
 * forwarded. Every non-public static field of the resolved type receives a delegate.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
	internal class RegistryList
	{
		private static readonly int pathMap;

		private static readonly int addressList;

		private static readonly int lineList;

		private static readonly int nodeInstance;

		private static readonly int nodeList;

		private static readonly int uriMap;

		private static readonly int handlerSet;

		private static readonly int queryCount;

		private static readonly int nodeHeader;

		private static readonly int parentFont;

		private static readonly int optionsCollection;

		private static readonly int windowToken;

		private static readonly int userDataCount;

		private static readonly int keywordsCache;

		private static readonly int rootManager;

		private static readonly int firstLog;

		private static readonly int handlerLength;

		private static readonly int addressHeader;

		private static readonly int captionSet;

		private static readonly int generatorID;

		private static readonly ModuleHandle colorEnabled;

		private int UpdateImage
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Every token given to FormatNetwork is resolved in this first module of the executing
		/// assembly.
		/// </summary>
		static RegistryList()
		{
			if (typeof(MulticastDelegate) != null)
			{
				colorEnabled = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public static void FormatNetwork(int pathMap, int addressList, int lineList)
		{
			try
			{
				Type typeFromHandle = Type.GetTypeFromHandle(colorEnabled.ResolveTypeHandle(pathMap));
				// When lineList is 16777215, the method is resolved from its token alone; any
				// other value is resolved as the context type.
				MethodInfo methodInfo = ((lineList != 16777215) ? ((MethodInfo)MethodBase.GetMethodFromHandle(colorEnabled.ResolveMethodHandle(addressList), colorEnabled.ResolveTypeHandle(lineList))) : ((MethodInfo)MethodBase.GetMethodFromHandle(colorEnabled.ResolveMethodHandle(addressList))));
				FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.GetField | BindingFlags.NonPublic);
				foreach (FieldInfo fieldInfo in fields)
				{
					try
					{
						Delegate value;
						if (methodInfo.IsStatic)
						{
							value = Delegate.CreateDelegate(fieldInfo.FieldType, methodInfo);
						}
						else
						{
							ParameterInfo[] parameters = methodInfo.GetParameters();
							// The target takes slot 0, so a method with two parameters gives
							// argumentCount 3 and argument types (target, p1, p2).
							int argumentCount = parameters.Length + 1;
							Type[] argumentTypes = new Type[argumentCount];
							// A value-type target is passed by reference so the call acts on the
							// caller's instance; a reference-type target is taken as object.
							if (methodInfo.DeclaringType.IsValueType)
							{
								argumentTypes[0] = methodInfo.DeclaringType.MakeByRefType();
							}
							else
							{
								argumentTypes[0] = typeof(object);
							}
							for (int j = 1; j < argumentCount; j++)
							{
								argumentTypes[j] = parameters[j - 1].ParameterType;
							}
							DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, methodInfo.ReturnType, argumentTypes, typeFromHandle, true);
							ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
							iLGenerator.Emit(OpCodes.Ldarg_0);
							if (argumentCount > 1)
							{
								iLGenerator.Emit(OpCodes.Ldarg_1);
							}
							if (argumentCount > 2)
							{
								iLGenerator.Emit(OpCodes.Ldarg_2);
							}
							if (argumentCount > 3)
							{
								iLGenerator.Emit(OpCodes.Ldarg_3);
							}
							if (argumentCount > 4)
							{
								for (int k = 4; k < argumentCount; k++)
								{
									iLGenerator.Emit(OpCodes.Ldarg_S, k);
								}
							}
							// The choice between callvirt and call depends on the field's
							// IsFamilyOrAssembly flag, not on the method.
							iLGenerator.Emit(fieldInfo.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
							iLGenerator.Emit(OpCodes.Ret);
							// This branch creates the delegate as the resolved type itself,
							// whereas the static branch uses each field's own type; an error for
							// one field is swallowed and the loop continues.
							value = dynamicMethod.CreateDelegate(typeFromHandle);
						}
						fieldInfo.SetValue(null, value);
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
