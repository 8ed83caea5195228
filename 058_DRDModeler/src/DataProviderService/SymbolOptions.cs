/*
 * Turns metadata tokens into delegates that run constructors, and stores them in a type's static
 * fields. The static constructor keeps the handle of the first module of the running assembly.
 * DeployIcon uses that handle to resolve a type token and a constructor token. For each static
 * non-public field of that type, it emits a small dynamic method that forwards its arguments to
 * the constructor. It wraps that method in a delegate of the resolved type and writes it into the
 * field.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;

namespace DRDModeler.DataProviderService
{
	class SymbolOptions
	{
		static readonly int childWrapper, nextHandler, nextLine, previousFilter, dataCollection, outputLength, currentPropStore, childFont, previousSession, nextManager;
		static readonly int filterToken, nextUrl, previousPath, nameHeader, managerSet, cancelCount, managerCount, pathDisposed, urlCache, wrapperEnabled;
		/// <summary>
		/// Handle of the first module of the executing assembly; DeployIcon resolves every type and
		/// method token against it.
		/// </summary>
		static readonly ModuleHandle sessionList;

		/// <summary>
		/// Runs once before first use, so sessionList is set before any DeployIcon call.
		/// </summary>
		static SymbolOptions()
		{
			if (typeof(MulticastDelegate) != null)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				Module[] modules = assembly.GetModules();
				sessionList = modules[0].ModuleHandle;
			}
		}

		public SymbolOptions() { }

		/// <summary>
		/// childWrapper is a type token whose type must be a delegate type; nextHandler is a
		/// constructor token; nextLine is either 16777215 or a type token that gives the
		/// constructor its declaring-type context.
		/// </summary>
		public static void DeployIcon(int childWrapper, int nextHandler, int nextLine)
		{
			Type runtimeType;
			ConstructorInfo constructorInfo;
			try
			{
				ModuleHandle zero = SymbolOptions.sessionList;
				runtimeType = System.Type.GetTypeFromHandle(zero.ResolveTypeHandle(childWrapper));
				// For 16777215 the constructor is resolved without a declaring type; any other
				// value resolves it in the context of the type that token names.
				if (nextLine == 16777215)
				{
					ModuleHandle moduleHandle = SymbolOptions.sessionList;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(nextHandler));
				}
				else
				{
					ModuleHandle moduleHandle1 = SymbolOptions.sessionList;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle1.ResolveMethodHandle(nextHandler), SymbolOptions.sessionList.ResolveTypeHandle(nextLine));
				}
			}
			catch (Exception exception)
			{
				// Resolution failures go to the caller unchanged, so a bad token stops the whole
				// call before any field is touched.
				throw;
			}
			// Each matching field is handled on its own; a failure inside the loop is swallowed
			// and leaves only that field unset.
			FieldInfo[] fields = runtimeType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					// One extra leading slot holds a by-ref to the instance, so the constructor
					// runs on storage the caller already owns; for two constructor parameters num
					// is 3 and the types are DeclaringType&, p0, p1.
					int num = parameters.Length + 1;
					Type[] parameterType = new Type[num];
					parameterType[0] = constructorInfo.DeclaringType.MakeByRefType();
					for (int j = 1; j < num; j++)
					{
						parameterType[j] = parameters[j - 1].ParameterType;
					}
					// Returns void and is owned by the resolved type with visibility checks
					// skipped, so the emitted call can reach non-public constructors.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, null, parameterType, runtimeType, true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					// Pushes arguments in order with the short forms for the first four; for num 3
					// this emits ldarg.0, ldarg.1, ldarg.2.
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
							iLGenerator.Emit(OpCodes.Ldarg_S, k);
						}
					}
					// A plain call, not newobj, so no object is allocated; the constructor
					// initializes the by-ref target.
					iLGenerator.Emit(OpCodes.Call, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					// Throws if the resolved type is not a delegate type matching the emitted
					// signature; the catch below then skips the field.
					Delegate @delegate = dynamicMethod.CreateDelegate(runtimeType);
					fieldInfo.SetValue(null, @delegate);
				}
				catch (Exception exception1)
				{
				}
			}
		}
	}
}
