using System;
using System.Reflection;

namespace DRDModeler
{
	/// <summary>
	/// Fills static delegate fields of a type, resolved by metadata token, with delegates that
	/// construct a given object.
	/// </summary>
	internal class TextFileInvoker
	{
		private static readonly int lineSet;
		private static readonly int containerEnabled;
		private static readonly int childManager;
		private static readonly int timerInitialized;
		private static readonly int parentValues;
		private static readonly int keywordsCount;
		private static readonly int lineInstance;
		private static readonly int firstGenerator;
		private static readonly int sessionHandle;
		private static readonly int timerInstance;
		private static readonly int valuesCollection;
		private static readonly int colorHeader;
		private static readonly int idInstance;
		private static readonly int lineList;
		private static readonly int versionID;
		private static readonly int previousId;
		private static readonly int uriSet;
		private static readonly int pathHeader;
		private static readonly int userDataSet;
		private static readonly int previousHandler;
		private static readonly ModuleHandle moduleHandle;

		/// <summary>
		/// The handle of the first module of this assembly is what every metadata token below is
		/// resolved against.
		/// </summary>
		static TextFileInvoker()
		{
			if (typeof(MulticastDelegate) != null)
				moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
		}

		public static void QuotePlugin(int lineSet, int containerEnabled, int childManager)
		{
			Type type = null;
			ConstructorInfo constructorInfo = null;
			try
			{
				var resolveTypeHandle = moduleHandle.ResolveTypeHandle(lineSet);
				type = Type.GetTypeFromHandle(resolveTypeHandle);
				// The value 0xFFFFFF means no declaring type is given. Any other value is resolved
				// as the generic declaring type for the method handle.
				constructorInfo = (ConstructorInfo)((childManager == 0xFFFFFF) ? MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(containerEnabled)) : MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(containerEnabled), moduleHandle.ResolveTypeHandle(childManager)));
			}
			catch (Exception)
			{
				// Token resolution failures are rethrown unchanged to the caller.
				throw;
			}

			FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
			foreach (FieldInfo fieldInfo in fields)
			{
				try
				{
					ParameterInfo[] parameters = constructorInfo.GetParameters();
					int num = parameters.Length;
					var types = new Type[num];
					for (int j = 0; j < num; j++)
						types[j] = parameters[j].ParameterType;
					// The dynamic method takes the constructor's parameter types and returns its
					// declaring type. It is owned by the resolved type, with visibility checks
					// skipped.
					var value = new System.Reflection.Emit.DynamicMethod(string.Empty, constructorInfo.DeclaringType, types, type, true);
					var iLGenerator = value.GetILGenerator();
					if (num > 0)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
					if (num > 1)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
					if (num > 2)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);
					if (num > 3)
						iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);
					// Arguments from index 4 onward need Ldarg_S. For example, a six-parameter
					// constructor loads 0 to 3 with short opcodes, then 4 and 5 with Ldarg_S.
					if (num > 4)
					{
						for (int j = 4; j < num; j++)
							iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, j);
					}

					// Newobj calls the constructor with all loaded arguments and returns the new
					// instance.
					iLGenerator.Emit(System.Reflection.Emit.OpCodes.Newobj, constructorInfo);
					iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
					// Each static field gets a delegate of the resolved type. A field whose
					// assignment fails is skipped silently.
					Delegate d = value.CreateDelegate(type);
					fieldInfo.SetValue(null, d);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
