/*
 * Turns metadata tokens into delegates that create new objects, and stores them in a type's static
 * fields. The static constructor keeps the handle of the first module of the running assembly.
 * DeployIcon resolves a type token and a constructor token against that handle. For each static
 * non-public field of that type, it emits a dynamic method that passes its arguments to the
 * constructor with newobj and returns the new instance. It wraps that method in a delegate of the
 * resolved type and assigns it to the field.
 */
using System.Reflection.Emit;
using System.Reflection;
using System;

namespace DRDModeler.DataProviderService
{
	class TreeNodeProvider
	{
		static readonly int childWrapper, nextHandler, nextLine, previousFilter, dataCollection, outputLength, currentPropStore, childFont, previousSession, nextManager;
		static readonly int filterToken, nextUrl, previousPath, nameHeader, managerSet, cancelCount, managerCount, pathDisposed, urlCache, wrapperEnabled;
		/// <summary>
		/// Handle of the first module of the executing assembly, against which all tokens in
		/// DeployIcon are resolved.
		/// </summary>
		static readonly ModuleHandle sessionList;

		static TreeNodeProvider()
		{
			if (typeof(MulticastDelegate) != null)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				Module[] modules = assembly.GetModules();
				sessionList = modules[0].ModuleHandle;
			}
		}

		public TreeNodeProvider() { }

		/// <summary>
		/// childWrapper names the delegate type, which also owns the fields; nextHandler names the
		/// constructor; nextLine is 16777215 or a type token giving the constructor's
		/// declaring-type context.
		/// </summary>
		public static void DeployIcon(int childWrapper, int nextHandler, int nextLine)
		{
			Type runtimeType;
			ConstructorInfo constructorInfo;
			try
			{
				ModuleHandle zero = TreeNodeProvider.sessionList;
				runtimeType = System.Type.GetTypeFromHandle(zero.ResolveTypeHandle(childWrapper));
				if (nextLine == 16777215)
				{
					ModuleHandle moduleHandle = TreeNodeProvider.sessionList;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(nextHandler));
				}
				else
				{
					ModuleHandle moduleHandle1 = TreeNodeProvider.sessionList;
					constructorInfo = (ConstructorInfo)MethodBase.GetMethodFromHandle(moduleHandle1.ResolveMethodHandle(nextHandler), TreeNodeProvider.sessionList.ResolveTypeHandle(nextLine));
				}
			}
			catch (Exception exception)
			{
				// Token resolution errors reach the caller; only the per-field work below swallows
				// exceptions.
				throw;
			}
			FieldInfo[] fields = runtimeType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fieldInfo = fields[i];
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					// Unlike the by-ref variant, the signature mirrors the constructor exactly,
					// with no leading instance slot; a constructor (int, string) gives parameter
					// types int, string.
					int num = parameters.Length;
					Type[] parameterType = new Type[num];
					for (int j = 0; j < num; j++)
					{
						parameterType[j] = parameters[j].ParameterType;
					}
					// The return type is the declaring type, so the delegate hands back the object
					// it creates; skipping visibility allows non-public constructors.
					DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, constructorInfo.DeclaringType, parameterType, runtimeType, true);
					ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
					// Loads every argument in order; with zero parameters nothing is pushed and
					// the body is just newobj and ret.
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
					// newobj allocates the instance, runs the constructor with the pushed
					// arguments and leaves the new object on the stack for ret.
					iLGenerator.Emit(OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(OpCodes.Ret);
					// Fails when the field's type or the delegate signature does not match; the
					// empty catch leaves that field unset and moves on.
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
