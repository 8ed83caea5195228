/*
 * Fills static delegate fields with delegates that construct objects. UpdateImage resolves a
 * delegate type and a constructor from metadata tokens in the module captured by the static
 * constructor. It then emits a DynamicMethod that forwards all its arguments to that constructor
 * and returns the new object. A delegate of the resolved type is stored in every non-public static
 * field of that type.
 */
using SyneLin.WsBasicTypes;
using SyneLin.WsBasicTypes.Data;
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GALVENO.PrestressUI
{
	internal class ProcessDesigner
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

		/// <summary>
		/// Captures the handle of the executing assembly's first module; every token given to
		/// UpdateImage is resolved against this module, so the tokens must come from it.
		/// </summary>
		static ProcessDesigner()
		{
			if (typeof(MulticastDelegate) != null)
			{
				colorEnabled = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
			}
		}

		public static void UpdateImage(int pathMap, int addressList, int lineList)
		{
			try
			{
				Type typeFromHandle = Type.GetTypeFromHandle(colorEnabled.ResolveTypeHandle(pathMap));
				// When lineList is 16777215, the constructor is resolved from its token alone; any
				// other value is resolved as a type token and supplies the context.
				ConstructorInfo constructorInfo = ((lineList != 16777215) ? ((ConstructorInfo)MethodBase.GetMethodFromHandle(colorEnabled.ResolveMethodHandle(addressList), colorEnabled.ResolveTypeHandle(lineList))) : ((ConstructorInfo)MethodBase.GetMethodFromHandle(colorEnabled.ResolveMethodHandle(addressList))));
				FieldInfo[] fields = typeFromHandle.GetFields(BindingFlags.Static | BindingFlags.GetField | BindingFlags.NonPublic);
				foreach (FieldInfo fieldInfo in fields)
				{
					try
					{
						ParameterInfo[] parameters = constructorInfo.GetParameters();
						int parameterCount = parameters.Length;
						Type[] parameterTypes = new Type[parameterCount];
						for (int j = 0; j < parameterCount; j++)
						{
							parameterTypes[j] = parameters[j].ParameterType;
						}
						// The method is owned by the delegate type with visibility checks skipped,
						// takes the constructor's parameter types and returns its declaring type;
						// it is rebuilt for each field.
						DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, parameterTypes, typeFromHandle, true);
						ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
						// Arguments 0 to 3 use the short opcodes and later ones use ldarg.s with a
						// byte index, so three parameters emit ldarg.0, ldarg.1, ldarg.2 and then
						// newobj.
						if (parameterCount > 0)
						{
							iLGenerator.Emit(OpCodes.Ldarg_0);
						}
						if (parameterCount > 1)
						{
							iLGenerator.Emit(OpCodes.Ldarg_1);
						}
						if (parameterCount > 2)
						{
							iLGenerator.Emit(OpCodes.Ldarg_2);
						}
						if (parameterCount > 3)
						{
							iLGenerator.Emit(OpCodes.Ldarg_3);
						}
						if (parameterCount > 4)
						{
							for (int k = 4; k < parameterCount; k++)
							{
								iLGenerator.Emit(OpCodes.Ldarg_S, (byte)k);
							}
						}
						iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
						iLGenerator.Emit(OpCodes.Ret);
						// The delegate is created as the type resolved from pathMap, so that token
						// must name a delegate type matching the constructor's signature. A field
						// whose assignment fails is skipped by the empty catch, while resolution
						// failures above are rethrown.
						Delegate value = dynamicMethod.CreateDelegate(typeFromHandle);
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
